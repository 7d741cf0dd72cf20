/*
 * Spawns an enemy prefab at the respawn point as a child of this object, and respawns it after a
 * death. CreateNewEnemy waits timeToRespawn seconds, then CreateEnemy spawns only if the player is
 * far enough away; otherwise it sets respawnLater, and Update spawns once the player leaves.
 */
using UnityEngine;


public class EnemyRespawn : MonoBehaviour
{

	public GameObject respawnPoint; //su padre
	public GameObject player;
	public GameObject enemy;
	public GameObject actualEnemy; //es el objeto enemigo
	public bool isEnemy;
	public bool respawnLater;
	public float distanceSqr;
	/// <summary>
	/// This is compared with a squared distance, so 800 means about 28.3 units.
	/// </summary>
	public float minDistance = 800;
	public int timeToRespawn = 5;  //tiempo que tarda en respawnear
	
	void Start()
	{
		player = GameObject.FindGameObjectWithTag("Player");
		actualEnemy = Instantiate(enemy, respawnPoint.transform.position, Quaternion.identity) as GameObject;
		actualEnemy.transform.parent = transform;
	}
	
	void Update()
	{
		distanceSqr = (respawnPoint.transform.position - player.transform.position).sqrMagnitude;

		if(respawnLater && distanceSqr >= minDistance) //respawna por distancia
		{

			actualEnemy = Instantiate(enemy, respawnPoint.transform.position, Quaternion.identity) as GameObject;
			actualEnemy.transform.parent = transform;

			respawnLater = false;

		}


	}

	public void CreateNewEnemy() //cuando empieza a respawnear
	{
		Invoke("CreateEnemy", timeToRespawn);
	}

	public void CreateEnemy() //función para respawnear a pejadas
	{
		// This uses the distanceSqr cached by the last Update rather than measuring anew.
		if(distanceSqr >= minDistance)
		{
			Debug.Log("ITS MAYOR");
			actualEnemy = Instantiate(enemy, respawnPoint.transform.position, Quaternion.identity) as GameObject;
			actualEnemy.transform.parent = transform;
		}
		else
		{
			respawnLater = true;
		}
	}
}
