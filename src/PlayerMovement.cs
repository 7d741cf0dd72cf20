using UnityEngine;
using UnityEngine.UI;

public class PlayerMovement : MonoBehaviour {

	//PLAYER
	public float speed = 6.0f;
	public float rotationSpeed = 10.0f;
	public float jumpSpeed = 8.0f;
	public float gravity = 20.0f;
	Vector3 moveDirection = Vector3.zero;
	public GameObject collectableTextGO;
	Text collectableTextTXT;
	public int collectableAmount;
	public bool isKicking;
	public int lifes;
	public GameObject heartfull1;
	public GameObject heartfull2;
	public GameObject heartfull3;
	public GameObject gameOverPanel;
	public int selectedWeapon;
	public bool nearChest;
	public int animStatus; //Segons el valor animarem una animació o altra. Valor 0 = idle: correrà l'animació d'idle       valor 1 = running: correrà l'animació de running   valor 2 = atacar: correrà l'animació d'ataque   valor 3 = saltar: correrà l'animació de saltar (jump)

	//BOOMERANG
	public GameObject boomerangProjectilePrefab;
	public GameObject boomerangProjectile;
	public bool isShooting;
	public GameObject shooterPoint;
	public GameObject boomerangDisplay;
	public float fireRate = 0.5f;
	private float nextFire = 0.5f;
	public float shootSpeed = 2f;
	
	//KICK
	private float nextKick = 0.5f;
	public float kickSpeed = 2f;
	
	

	void Start () 
	{
		animStatus = 0;
		lifes = 3;
		gameOverPanel.SetActive(false);
	}

	void Update () 
	{
		//Animation method
		if(animStatus == 0)
		{
			animation.PlayQueued ("KangIdle"); //idle 
		}
		else if(animStatus == 1)
		{
			animation.Play("KangRun"); //running 
		}
		
		else if(animStatus == 2)
		{
			animation.CrossFade("KangBoomerang"); 
		}
		
		else if(animStatus == 3)
		{
			animation.Play("KangJump");//jump
		}
		
		//Canvi del animStatus 
		if(Input.GetKey(KeyCode.W) || Input.GetKey (KeyCode.S))
		{
			animStatus = 1;
		}
		else if(Input.GetButton ("Jump"))
		{
			animStatus = 3;
		}
		else if(Input.GetButton ("Fire1") && Time.time > nextFire)
		{
			animStatus = 2;
		}
		else 
		{
			animStatus = 0;
		}
		
		//Recollectables
		collectableTextTXT = collectableTextGO.GetComponent<Text>();
		collectableTextTXT.text = collectableAmount.ToString();
		
		//Lifes Manager
		LifesManager();
		
		if(Input.GetKey(KeyCode.A))
		{
			transform.Rotate(-Vector3.up * rotationSpeed * Time.deltaTime);
		}
		if(Input.GetKey (KeyCode.D))
		{
			transform.Rotate(Vector3.up * rotationSpeed * Time.deltaTime);
		}
		
		CharacterController controller = GetComponent<CharacterController>();
		// moveDirection is only rebuilt on the ground. In the air, horizontal speed carries over
		// and only gravity changes y.
		if (controller.isGrounded)
		{
			// Only the Vertical axis moves the player. A/D turn by rotationSpeed degrees per
			// second.
			moveDirection = new Vector3(0, 0, Input.GetAxis ("Vertical"));
			moveDirection = transform.TransformDirection(moveDirection);
			moveDirection *= speed;
			if (Input.GetButton ("Jump"))
			{
				moveDirection.y = jumpSpeed;
			}
		}
		
		// isShooting stays true until ReloadBoomerang runs 2.5 s later, so at most one throw per
		// 2.5 s. The boomerang spawns 0.5 s after the press.
		if(Input.GetButton("Fire1") && Time.time > nextFire && nearChest == false)
		{
			if(isShooting == false)
			{
				nextFire = Time.time + fireRate;
				Invoke ("ShootBoomerang", 0.5f);
				Invoke("ReloadBoomerang", 2.5f);
				isShooting = true;
			}
		}
		
		
		
		
		// On the ground, y is reset to 0 and then pulled down slightly, which keeps the controller
		// touching the floor so isGrounded stays true.
		moveDirection.y -= gravity * Time.deltaTime;
		controller.Move(moveDirection * Time.deltaTime);
		
	}
	
	public void ShootBoomerang() //Instantiate the boomerang projectile
	{
		// boomerangProjectile is the object cloned. The new copy is stored in
		// boomerangProjectilePrefab.
		boomerangProjectilePrefab = Instantiate(boomerangProjectile, shooterPoint.transform.position, Quaternion.identity) as GameObject;
		// With shootSpeed 2, the force is forward times 200.
		boomerangProjectilePrefab.rigidbody.AddForce(transform.forward * (shootSpeed*100));
	}
	
	public void LifesManager() //Updater per tenir un control del numero de vides to de cada moment + gameOver
	{
		//Gameover
		if(lifes == 3)
		{
			heartfull1.SetActive(true);
			heartfull2.SetActive(true);
			heartfull3.SetActive(true);
		}
		
		else if(lifes == 2)
		{
			heartfull1.SetActive(true);
			heartfull2.SetActive(true);
			heartfull3.SetActive(false);
		}
		else if(lifes == 1)
		{
			heartfull1.SetActive(true);
			heartfull2.SetActive(false);
			heartfull3.SetActive(false);
		}
		else if(lifes <= 0)
		{
			heartfull1.SetActive(false);
			heartfull2.SetActive(false);
			heartfull3.SetActive(false);
			// Game over triggers at 0 or below. Freezing time stops movement, but Update keeps
			// running.
			Time.timeScale = 0;
			gameOverPanel.SetActive(true);
		}
	}
	
	public void ToggleNearChest() //Saber si el player esta prop d'un cofre o no
	{
		// This is a flip, so callers must call it once on entering and once on leaving.
		nearChest = !nearChest;
	}
	
	public void OnTriggerEnter(Collider other)
	{
		if (other.CompareTag("Enemy")) // El player perd una vida si es enfronta amb el enemic
		{
			// Touching an enemy costs one life, separate from AdjustHealth.
			lifes--;
		}
		
		if(other.CompareTag ("Water")) //S'utilitza per fer un gameover quan el player entri en contacte amb el mapa
		{
			// Water sets lifes to 0, so the next LifesManager call shows game over.
			lifes = 0;
		}
	}
	
	public void AdjustHealth(int damage) //Funció per ajustar la salut del player mitjançant el numero que introdueix
	{
		lifes = lifes - damage;
	}
	
	public void AddCollectable() //Afegir collectable al comptador
	{
		collectableAmount ++;
		// Every collectable adds a life, with no upper limit.
		lifes ++; //S'afegeix una vida
	}

	public void ReloadKick() //Recarregar la puntada
	{
		isKicking = false;
	}
	
	public void ReloadBoomerang() //Recarregar el boomerang
	{
		isShooting = false;
	}
}
