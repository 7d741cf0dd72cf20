using UnityEngine;

public class RandomRain : MonoBehaviour {

	public bool isRaining;
	public int minChanceOfRain;
	public int maxChanceOfRain;
	public GameObject RainingSystem;
	public int chance = 50; 

	public bool playerNear; //esta el player cerca
	 public int random;
	

	// Use this for initialization
	void Start ()
	{
		// The first roll comes after 10 s, then another every 10 s.
		InvokeRepeating("EnableRain", 10f, 10f); //Funció per fer random

	}



	// Update is called once per frame
	void Update () 
	{



	}

	public void EnableRain() //Funcio que activa o desactiva la lluvia mitjançant el valor del random i del chance
	{
		
		// Leaving the area stops the rain at the next roll, not the moment the player exits.
		if(playerNear == false) // si el player desapareix sense que s'hagi acabat la lluvia la desactivem
		{
			RainingSystem.SetActive(false);
			isRaining = false;
		}
		
		// The integer Random.Range excludes the max. With 0 and 100 it gives 0 to 99, so chance 50
		// makes each roll an even split.
		random = Random.Range(minChanceOfRain, maxChanceOfRain);

		//si el player esta a prop i el random es major que o igual que chance s'activa la lluvia
		if(isRaining == false)
		{
			if(playerNear == true)
			{
				if(random >= chance)
				{
					RainingSystem.SetActive(true);
					isRaining = true;
				}
			}
		}
		else
		{
			// Once it is raining, a low roll stops it whether or not the player is near.
			if(random < chance) //si el random es menor que chance, DESACTIVA la pluija
			{
				RainingSystem.SetActive(false);
				isRaining = false;
			}
		}


	}

	public void OnTriggerEnter(Collider other) //Activa si el player entra dintre el trigger
	{
		Debug.Log ("ENTER TRIGGER");
		if(other.CompareTag ("Player"))
		{
			playerNear = true;
		}
	}
	
	public void OnTriggerExit(Collider other) //desactiva si el player surt del trigger
	{
		Debug.Log ("EXIT TRIGGER");
		if(other.CompareTag ("Player"))
		{

			playerNear = false;


		}
	}

	}
