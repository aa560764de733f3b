using UnityEngine;

/// <summary>
/// Runs the turns. Fade state 1: the camera fades to black after a turn; 2: waiting for Space to
/// start the next player's turn; 0: a turn is on; 3: the game is won.
/// </summary>
public class GameManager : MonoBehaviour
{
	public static GameManager Instance;

	public Interface UI;
	public int ActivePlayerNum;

	// The game opens waiting for Space, so the first turn starts like every other.
	private int fadeState = 2;
	private float fadeTimer;
	private CameraControl cam;

	public Player CurrentPlayer
	{
		get { return InstanceManager.Players[ActivePlayerNum]; }
	}

	void Awake()
	{
		Instance = this;
	}

	void Start()
	{
		cam = FindObjectOfType<CameraControl>();
	}

	public bool FadeStates(int state)
	{
		return fadeState == state;
	}

	public void ChangeTurn()
	{
		fadeState = 1;
		// As long as the camera's fade.
		fadeTimer = 1f;
		cam.CameraFadeTo();
	}

	void Update()
	{
		if (fadeState == 1)
		{
			fadeTimer -= Time.deltaTime;
			if (fadeTimer <= 0)
			{
				ActivePlayerNum = (ActivePlayerNum + 1) % InstanceManager.Players.Count;
				fadeState = 2;
			}
		}
		else if (fadeState == 2 && Input.GetKeyDown("space"))
		{
			fadeState = 0;
			cam.target = CurrentPlayer.transform;
			cam.CameraFadeFrom();
			CurrentPlayer.StartTurn();
			for (int i = 0; i < InstanceManager.Instance._PhobiaObjects.Count; i++)
			{
				InstanceManager.Instance._PhobiaObjects[i].SendMessage("TurnChange");
			}
		}
	}

	/// <summary>
	/// Ends the game: the winner's turn ends without a turn change and the win screen fades in.
	/// </summary>
	public void WinGame()
	{
		fadeState = 3;
		CurrentPlayer.PlayerTurn = false;
		iTween.FadeTo(FindObjectOfType<ShowWin>().gameObject, 1, 1);
	}
}
