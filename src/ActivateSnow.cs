using UnityEngine;

public class ActivateSnow : MonoBehaviour
{
	public bool playerNear; 
	 public GameObject Snow;
	
	void Start()
	{
		
	}
	/// <summary>
	/// The trigger callbacks only flip playerNear. Snow is switched here every frame to match it.
	/// </summary>
	void Update () 
	{
		if(playerNear == true)
		{
			Snow.SetActive(true);
		}
		else
		{
			Snow.SetActive(false);
		}
	
	}

	public void OnTriggerEnter(Collider other) //Actiu si el player entra dintre el trigger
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
