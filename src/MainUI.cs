using UnityEngine;

public class MainUI : MonoBehaviour {

	//UI
	public GameObject LoadGameButton;

	//PAUSE
	public bool pause;
	public GameObject pausePanel;
	 
	public int levelscene;
	public bool waited = true;
	
	void Start ()
	{
		Time.timeScale = 1; //To make sure game is running when the main menu loads
	}

	void Update()
	{
		levelscene = Application.loadedLevel; //Reference to the scene

		
		// Pause handling only runs in the scene with build index 1.
		if(levelscene == 1)
		{
			if(pause) //Si el player pulsa para parar el juego
			{
				pausePanel.SetActive(true);
				Time.timeScale = 0;
			}
			
			else
			{
				if(!pause)
				{
					// waited blocks the Pause key until waiting() runs 0.3 s later, so a held key
					// does not toggle every frame.
					if(waited)
					{
						if(Input.GetKey(KeyCode.Pause))
						{
							TogglePauseMenu();
							waited = false;
							Invoke("waiting", 0.3f);
						}
					}
				}
				// Only on resuming, so a game over's stopped time is not restarted.
				if(pausePanel.activeSelf)
				{
					pausePanel.SetActive(false);
					Time.timeScale = 1;
				}
			}

		}
	}
	
	void waiting() //poder volver a pausar el juego
	{
		waited = true;
	}

	//Function load a given scene
	public void LoadScene(int scene)       
	{
		Application.LoadLevel(scene);
	}

	public void TogglePauseMenu()
	{
		pause = !pause;
	}
}
