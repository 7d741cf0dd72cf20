using UnityEngine;



/// <summary>
/// Each enemy tries one attack every coolDown seconds. The attack only lands if the player is
/// within reach when the timer fires.
/// </summary>
public class EnemyAttack : MonoBehaviour
{

	GameObject target; //Referencia al player
	public float attackTime; //si este tiempo llega a 0 el enemigo atacará
	public float coolDown; //tiempo que tarda en pegar de nuevo
	public bool isSnake; //si es una serpiente, para cambiar la distancia mínima
	public string attackAnimation; //animación de ataque
	public int damage = 1; 

	void Start()
	{


		attackTime = 0; 
		coolDown = 2;
		target = GameObject.FindGameObjectWithTag("Player"); //<--- IMPORTANTE PARA QUE EL ENEMIGO CONOZCA AL PLAYER

	}


	void Update()
	{
		//el cooldown que tarda en atacar
		if(attackTime > 0)
		{
			attackTime = attackTime - Time.deltaTime; //el tempo para atacar
		}

		// Clamping to exactly 0 is what lets the equality check below fire. Without it, a negative
		// remainder would never equal 0 and the enemy would stop attacking.
		if(attackTime < 0)
		{
			attackTime = 0;
		}


		// attackTime starts at 0, so the first attempt happens on the first frame.
		if(attackTime == 0)
		{
			Attack();

			attackTime = coolDown;
		}
	}


	void Attack() //la función de ataque
	{
		float distance = Vector3.Distance(target.transform.position, transform.position); //la distancia para pegar a player
		Vector3 dir = (target.transform.position - transform.position).normalized; //saber donde esta la posición del player
		// Both vectors are unit length, so a value above 0 means the player is less than 90
		// degrees off the enemy's forward.
		float direction = Vector3.Dot(dir, transform.forward); //el ángulo que debe apuntar el enemig para empezar el ataque

		Debug.Log("DISTANCE 2.5 = " + distance);
		if(isSnake) //si es la serpiente le damos más alcance
		{
			// Snakes ignore facing and only check range.
			if(distance < 5) 
			{
				PlayerMovement Health = (PlayerMovement)target.GetComponent("PlayerMovement"); //pilla la referencia del script del player
				Health.AdjustHealth(damage);
				animation.Play(attackAnimation);
			}
		}
		else //menos radio para los demás animales
		{
			if(distance < 2.5f && direction > 0)
			{
				PlayerMovement Health = (PlayerMovement)target.GetComponent("PlayerMovement");//pilla la referencia del script del player
				Health.AdjustHealth(damage);
				animation.Play(attackAnimation);
			}
		}
	}
}
