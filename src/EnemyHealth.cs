/*
 * Tracks enemy health; when damage drops it to zero or below, the parent's EnemyRespawn schedules
 * a replacement and this object is destroyed.
 */
using UnityEngine;


public class EnemyHealth : MonoBehaviour
{
	public int enemyHealth;
	public Transform respawnPoint; //padre del enemigo
	public GameObject enemy;
	
	void Update()
	{
		

	}

	void Start()
	{
		respawnPoint = enemy.transform.parent; 
	}


	public void AdjustEnemyHealth(int damage)
	{
		enemyHealth = enemyHealth- damage;

		if(enemyHealth <= 0)
		{
			// The parent is read again at death time.
			respawnPoint = enemy.transform.parent;

			EnemyRespawn enemyRespawn = (EnemyRespawn)respawnPoint.GetComponent("EnemyRespawn");
			enemyRespawn.CreateNewEnemy();

			Destroy(gameObject);
		}
	}
}
