using UnityEngine;

public class FirePlace : MonoBehaviour 
{

	private fireState state;
	private enum fireState { None, Fire, extinguished }

	private SpriteRenderer spriterenderer;

	// Use this for initialization
	void Start () 
	{
		spriterenderer = GetComponent<SpriteRenderer>();
		gameObject.GetComponentInChildren<ParticleSystem>().Stop();
		gameObject.GetComponentInChildren<MakeFlee>().enabled = false;


		// Registers with the shared list so the fireplace can be reached along with other phobia
		// objects.
		InstanceManager.Instance._PhobiaObjects.Add(gameObject);
	}

	/// <summary>
	/// Swaps the look for the current player: the "Bada" sprite and no particles for a player
	/// afraid of fire, flames and particles otherwise. Any state other than Fire resets to the
	/// unlit sprite.
	/// </summary>
	public void SetPhobia(bool value)
	{
		if (state == fireState.Fire) 
		{
			if (value) 
			{
				spriterenderer.sprite = SpriteManager.Instance.GetHHSprite("TakkaTuliBada");
				gameObject.GetComponentInChildren<ParticleSystem>().Stop();
			}
			else
			 {
                spriterenderer.sprite = SpriteManager.Instance.GetHHSprite("TakkaTuli");
                gameObject.GetComponentInChildren<ParticleSystem>().Play();
			}
		} 
		else 
		{
			spriterenderer.sprite = SpriteManager.Instance.GetHHSprite("Takka");
			gameObject.GetComponentInChildren<MakeFlee>().enabled = false;
			gameObject.GetComponentInChildren<ParticleSystem>().Stop();
		}

	}

	public void OnMouseDown()
	{

        Debug.Log("Wat");
        Player current_player = GameManager.Instance.CurrentPlayer;
		// A player afraid of fire cannot light the fireplace.
		if (!current_player.HasPhobia(Phobia.Fire)) 
		{
            Debug.Log("Wot");
            Activate();
		}

	}

	/// <summary>
	/// Lights the fire unless it was put out.
	/// </summary>
	public void Activate()
	{
		if (state != fireState.extinguished)
        {
            state = fireState.Fire;
			spriterenderer.sprite = SpriteManager.Instance.GetHHSprite("TakkaTuli");
		}
	}

	/// <summary>
	/// Only changes the state when it is Fire, so it leaves None and extinguished untouched.
	/// </summary>
	public void PutOut()
	{
		if (state != fireState.extinguished && state != fireState.None)
        {
            state = fireState.extinguished;
		}
	}

	/// <summary>
	/// Reached by message from GameManager on each turn change, so the look follows the new
	/// player's fear.
	/// </summary>
	void TurnChange()
	{
		SetPhobia(GameManager.Instance.CurrentPlayer.HasPhobia(Phobia.Fire));
	}

}
