/*
 * Draws the turn HUD, laid out at 1280 by 768 and scaled to the screen. It shows the current
 * player number, action points and a bar, plus a prompt between turns. SetTarget shows the next
 * treasure sprite.
 */
using UnityEngine;

public class Interface : MonoBehaviour
{
	private Vector2 margin;
	public Texture2D barTexture;
	GameManager gameManager;
	private float countdown = 100f;
	private Sprite TargetObject;

	private float Native_width = 1280f;
	private float Native_height = 768f;

	public SpriteRenderer TargetItem;

	// Use this for initialization
	void Start () 
	{
		 gameManager = FindObjectOfType<GameManager>();
	

	}

	public void SetTarget(Sprite sp)
	{
		TargetItem.sprite = sp;

	}

	// Update is called once per frame
	void Update () 
	{
		countdown -= Time.deltaTime;

		if (countdown <= 0) 
		{
			countdown = 100f;
		}
	}

	void OnGUI()
	{
		margin = new Vector2( Native_width/2, Native_height/2 );

		float ratio_width = Screen.width  / Native_width;
		float ratio_height = Screen.height / Native_height;

		// Separate width and height ratios keep the fixed rects below in layout units; at 1920 by
		// 1080 the ratios are 1.5 and 1.40625.
		GUI.matrix = Matrix4x4.TRS( Vector3.zero, Quaternion.identity, new Vector3( ratio_width, ratio_height, 1f ) );

		Player activePlayer = gameManager.CurrentPlayer;
		float ap = activePlayer.data.AP;
		if (!gameManager.FadeStates (1)) {
			GUI.Box (new Rect (75, 23, 100, 27), "Player: " + (gameManager.ActivePlayerNum + 1));
			GUI.Box (new Rect (75, 50, 100, 27), "AP: " + (int)ap + " / 100");
			// Bar width equals AP in layout pixels, truncated, so 100 AP gives a 100-wide bar.
			GUI.DrawTexture (new Rect (75, 77, (int)ap, 25), barTexture);
		}
		if (gameManager.FadeStates(2)) {
			GUI.Label(new Rect(500, Native_height/2 - 100, 250, 75), "Press Space to proceed next players Turn" );
		}



	}

}
