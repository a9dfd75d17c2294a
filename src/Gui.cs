/*
 * Runs the game's screen flow as a string state machine that OnGUI draws each call: main menu,
 * name entry, in-game HUD, game over, success and loading. Static fields hold score, health and
 * integrity, so other scripts write them directly. Buttons load scene 0 or 1 and set the loading
 * state. OnLevelWasLoaded then sets inGame or mainMenu, and it resets the counters on a return to
 * the menu.
 */
using UnityEngine;
using System.Collections;

public class Gui : MonoBehaviour 
{
	/// <summary>
	/// Other scripts set this directly; for example, the ship sets success and EndGame sets
	/// gameOver.
	/// </summary>
	public static string state = "mainMenu";
	public static int health = 100;
	public static int integrity = 100;
	public static int score = 0;
	public static int numberOfParts = 20;
	private NameGenerator nameGenerator = new NameGenerator();
	public GUISkin skin;
	private SoundSource soundSource;
	private string playerName = string.Empty;
	public static int gearsCollected = 0;
	private bool tutorialActive = false;
	
	public void Awake()
	{
		// Keeping this object across scene loads lets OnLevelWasLoaded run after each change and
		// keeps the entered player name.
		DontDestroyOnLoad(gameObject); 
	}
	
	void Start()
	{
		// Scene 0 is the menu, and any other starting scene goes straight into play.
		if(Application.loadedLevel == 0)
			state = "mainMenu";
		
		else
			state = "inGame";
	}
	
	void Update()
	{
		// Looked up each frame until found, because SoundButton needs this reference to toggle the
		// sound.
		if(!soundSource)
			soundSource = (SoundSource)GameObject.FindGameObjectWithTag("SoundSource").GetComponent(typeof(SoundSource));
	}
	
	IEnumerator OnLevelWasLoaded(int level)
	{
		if(level == 1)
		{
			state = "inGame";
			
			tutorialActive = true;
			
			// The intro box shows for ten seconds after the play scene loads.
			yield return new WaitForSeconds(10);
			
			tutorialActive = false;
		}
		
		else if(level == 0)
		{
			state = "mainMenu";
			
			// Returning to the menu resets the static counters for the next run.
			score = 0;
			health = 100;
			integrity = 100;
			gearsCollected = 0;
		}
	}
	
	public void OnGUI()
	{
		if(skin)
			GUI.skin = skin;
		
		if(state == "mainMenu")
		{
			//START GAME
			if(GUI.Button(rectAdapt(770, 550, 180, 80), "Start Game"))
			{
				ButtonSwitchState("selectName");
				NewName();
			}
			
			//MADE BY
			GUI.Box(rectAdapt(10, 550, 180, 80), "Created by\nJonas Whitfield\nin 48h\nfor Ludum Dare");
		}
		
		else if(state == "selectName")
		{
			//TEXT
			GUI.Box(rectAdapt(330, 270, 300, 80), "What's you name, Commander?");
			
			//NAME
			playerName = GUI.TextField(rectAdapt(330, 360, 210, 80), playerName, 15);
			
			//RANDOM NAME
			if(GUI.Button(rectAdapt(550, 360, 80, 80), "Random\nName"))
				NewName();
			
			//START
			if(GUI.Button(rectAdapt(390, 550, 180, 80), "Let's Go!"))
				StartGame();
		}
		
		else if(state == "inGame")
		{
			//SCORE
			GUI.Box(rectAdapt(10, 10, 200, 50), "Hull-Integrity: " + health + "%");
			// The part count shown here is the static score, which Gem adds to on each pickup.
			GUI.Box(rectAdapt(750, 10, 200, 50), "Parts Found: " + score);
			GUI.Box(rectAdapt(390, 10, 180, 50), "Cmdr. " + playerName);
			
			if(tutorialActive)
			{
				string intro = "Commander " + playerName + "!\nWe've crashed in this cave!\nFind " + numberOfParts + " Replacement Parts\nso we can escape!";
				GUI.Box(rectAdapt(10, 490, 380, 140), intro);
			}
			
			// Once enough parts are found, this box is drawn in the same place as the intro and
			// covers it if both show.
			if(score >= numberOfParts)
			{
				string returnToShip = " Nice work, Commander " + playerName + "!\nNow return to the ship!!";
				GUI.Box(rectAdapt(10, 490, 380, 140), returnToShip);
			}
		}
		
		else if(state == "gameOver")
		{
			//GAME OVER
			string gameOverText = "Commander " + playerName + "? Answer me!\n" + playerName +"!\n NOOOOOOOOOOO";
			GUI.Box(rectAdapt(10, 490, 380, 140), gameOverText);
			
			//CONTINUE
			if(GUI.Button(rectAdapt(770, 550, 180, 80), "Continue"))
				LoadMenu();
		}
		
		else if(state == "success")
		{
			//WELL DONE
			string successText = "Wonderful, Commander " + playerName + "\nWe made it!";
			GUI.Box(rectAdapt(10, 490, 380, 140), successText);
			
			//AGAIN
			if(GUI.Button(rectAdapt(770, 550, 180, 80), "Again!"))
				LoadMenu();
		}
		
		else if(state == "loading")
		{
			//LOADING
			GUI.Box(rectAdapt(340, 550, 280, 80), "Loading");
		}
	}
	
	public void NewName()
	{
		playerName = nameGenerator.getFirstName();
	}
		
	public void EndGame()
	{
		state = "gameOver";		
	}

	public void ButtonSwitchState(string newState)
	{
		state = newState;
	}
	
	public void LoadMenu()
	{
		// The level load finishes later, so the loading screen shows until OnLevelWasLoaded sets
		// the next state.
		Application.LoadLevel(0);
		state = "loading";
	}
	
	public void StartGame()
	{
		Application.LoadLevel(1);
		state = "loading";
	}

	/// <summary>
	/// Labels the button from the static soundOn flag and toggles through the SoundSource
	/// coroutine, so its 0.3 second lock applies.
	/// </summary>
	public void SoundButton()
	{
		string soundButtonText = string.Empty;
		
		//SOUND ON OR OFF
		if(SoundSource.soundOn)
			soundButtonText = "Sound On";
		
		else
			soundButtonText = "Sound Off";
		
		//DRAW
		if(GUI.Button(rectAdapt(910, 10, 40, 40), soundButtonText))
			StartCoroutine(soundSource.SwitchSoundOff());
	}
	
	private Rect rectAdapt(int x, int y, int width, int height)
	{
		// Scales a rectangle laid out for 960 by 640 to the current screen; for example, x 480 on
		// a 1920-wide screen becomes 960. Integer division drops any fraction.
		return new Rect(x * Screen.width / 960, y * Screen.height / 640, width * Screen.width / 960, height * Screen.height / 640);
	}
}
