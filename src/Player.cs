/*
 * Holds one player's turn state. It spawns the character, fades it in and out on StartTurn and
 * EndTurn, shows or hides the current room, and passes the turn back to GameManager when the turn
 * ends. Treasures are collected strictly in TreasureToCollect order, with the UI target updated
 * and WinGame called when the list empties. Flee and Cautious let triggers switch Movement's
 * state.
 */
using UnityEngine;
using System.Collections.Generic;

public class Player : MonoBehaviour 
{
    public AudioClip scared,scared2 , itempick1, itempick2;

	[HideInInspector]
    public bool PlayerTurn = false;

    public List<TreasureObject> TreasureToCollect = new List<TreasureObject>();
	public GameObject CharacterPrefab;

	public PlayerData data;
	public Room rCurrentRoom;

	private int Score;

	[HideInInspector]
	public Character _character;
	private Movement movement;
	private GameManager mngr;

	[HideInInspector]
	public bool AndroPhobiaUsed;
	public Transform fleeTarget;
	public Item CarryItem;

	// Use this for initialization
	void Start () 
	{
		// The character is parented under this object, which Character.Start relies on to find
		// this Player.
		GameObject ob = Instantiate(CharacterPrefab, transform.position, Quaternion.identity) as GameObject;
		ob.transform.parent = transform;
		_character = ob.GetComponent<Character>();
		movement = GetComponent<Movement>();
		mngr = FindObjectOfType<GameManager>();
	}

	public void EndTurn()
	{
		PlayerTurn = false;

		// make character transparent
		SpriteRenderer[] rends = _character.GetComponentsInChildren<SpriteRenderer>();
		for (int i = 0; i < rends.Length; i++) 
		{
			iTween.FadeTo(rends[i].gameObject, 0, 1f);
		}


        if (rCurrentRoom != null)
        {
            rCurrentRoom.Hide(this);
        }


		// AP is refilled before ChangeTurn, so this player's next turn begins at BaseAP.
		data.AP = data.BaseAP;
		mngr.ChangeTurn();
	}

	public void StartTurn()
	{
		if (GameManager.Instance.UI == null)
			Debug.Log ("UI IS NULL");
		// TreasureToCollect must not be empty here: index 0 throws on an empty list, and no turn
		// starts after a win.
		if (TreasureToCollect[0] == null)
			Debug.Log ("treasure IS NULL");		
		GameManager.Instance.UI.SetTarget(TreasureToCollect[0].TreasureSprite);

		if (rCurrentRoom != null)
		{
           
			rCurrentRoom.Show(this);
		}


		PlayerTurn = true;
		if (_character == null) return;
		SpriteRenderer[] rends = _character.GetComponentsInChildren<SpriteRenderer>();
		for (int i = 0; i < rends.Length; i++) 
		{
			iTween.FadeTo(rends[i].gameObject, 1, 1f);
		}

		// If a fear-of-men trigger on this character fired since its last turn, that trigger stays
		// off for this turn; otherwise it is turned back on.
		if (AndroPhobiaUsed) 
		{
			AndroPhobiaUsed = false;
			MakeFlee flee = _character.GetComponentInChildren<MakeFlee>();
			if (flee != null) flee.InUse = false;
		} 
		else 
		{
			MakeFlee flee = _character.GetComponentInChildren<MakeFlee>();
			if (flee != null) flee.InUse = true;
		}
	}

	/// <summary>
	/// Reached by SendMessage from Room.OnTriggerEnter2D.
	/// </summary>
	void ChangeCurRoom(Room curRoom) 
	{
        rCurrentRoom = curRoom;
        Debug.Log(rCurrentRoom + "  :  " + _character);
	}
		
	public void PickUp(TreasureObject obj) 
	{
	    // Only the first listed treasure counts, and only within 1.5 units; other treasures are
	    // ignored.
	    if (Vector3.Distance(transform.position, obj.transform.position) < 1.5f && obj == TreasureToCollect[0]) 
		{
            if (name == "Player1")
            {
                audio.PlayOneShot(itempick1);
            }
            else
            {
                audio.PlayOneShot(itempick2);
            }
			// Removing the first entry keeps index 0 as the next target: with two left, one
			// remains and the UI shows it.
			TreasureToCollect.RemoveAt(0);
			obj.Collected();
			if (TreasureToCollect.Count > 0) {
			GameManager.Instance.UI.SetTarget(TreasureToCollect[0].TreasureSprite);
			}
			else
			{
				GameManager.Instance.UI.SetTarget(null);
			}

			if (TreasureToCollect.Count < 1)
			    GameManager.Instance.WinGame();
		}
	}


	public bool HasPhobia(Phobia p) 
	{
		if (_character == null) return false;
		// A linear scan of the character's phobias; a player with no character has no phobia.
		for (int i = 0; i < _character.phobias.Length; i++) if (_character.phobias[i] == p) return true;
		return false;
	}


	public void Flee(Transform target) 
	{
        if (name == "Player1")
        {
            audio.PlayOneShot(scared);

        }
        else
        {
            audio.PlayOneShot(scared2);
        }

		fleeTarget = target;
		// Movement steers away from fleeTarget until the player is more than 3 units away.
		movement.state = Movement.movementState.Fleeing;
	}

	public void Cautious(bool value) 
	{
		if (value) 
		{
			movement.state = Movement.movementState.Overcautious;
		} 
		else 
		{
			movement.state = Movement.movementState.Normal;
		}
	}

	public void PickUpItem(Item item) 
	{
		// The item sits half a unit above the player and, once parented, moves with it until
		// DropItem.
		item.transform.position = transform.position + Vector3.up * 0.5f;
		_character.Anim.SetBool("Use", true);
		CarryItem = item;
		item.transform.parent = transform;
	}

	public void UseItem(Item item) 
	{
		Debug.Log("Item used");
	}

	public void DropItem(Item item) 
	{
		CarryItem = null;
		item.transform.parent = null;
	}
}
