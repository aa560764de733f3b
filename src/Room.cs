/*
 * Controls a room's visibility by fading every sprite and mesh renderer under it. The room starts
 * hidden, is shown when a Player-tagged collider enters and is hidden when it leaves, and Player
 * also shows or hides it on turn start and end. On entry and in Show, characters of players whose
 * rCurrentRoom is this room fade in and all others fade out.
 */
using UnityEngine;


public class Room : MonoBehaviour {

    int RoomIndex;
	
	MansionObject[] ChildObjects;
	SpriteRenderer[] Graphics;
	MeshRenderer[] MeshGraphics;
	
	GameManager mngr;

	// Use this for initialization
	void Start () 
	{
		mngr = FindObjectOfType<GameManager>();

		// Children are collected once at Start, so renderers added later are not faded.
		ChildObjects = GetComponentsInChildren<MansionObject>();
		Graphics = GetComponentsInChildren<SpriteRenderer>();
		MeshGraphics = GetComponentsInChildren<MeshRenderer>();


		Debug.Log(MeshGraphics.Length);
		for (int i = 0; i < Graphics.Length; i++) 
		{
			// Zero duration makes the room start out hidden.
			iTween.FadeTo(Graphics[i].gameObject, 0, 0);
		}

		for (int i = 0; i < MeshGraphics.Length; i++) 
		{
			iTween.FadeTo(MeshGraphics[i].gameObject, 0, 0);
		}
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		// Only objects tagged Player reveal the room, and only they hide it again on leaving.
		if (other.tag == "Player") 
		{
			for (int i = 0; i < Graphics.Length; i++) 
			{
				iTween.FadeTo(Graphics[i].gameObject, 1f, 1f);
			}
			for (int i = 0; i < MeshGraphics.Length; i++) 
			{
				iTween.FadeTo(MeshGraphics[i].gameObject, 1f, 1f);
			}

			// Sent before the loop, so the entering player's rCurrentRoom is already this room
			// when characters are compared.
			other.SendMessage("ChangeCurRoom",this);

			// Characters in this room fade in over one second and every other character fades out,
			// so only occupants show.
			for (int j = 0; j < InstanceManager.Players.Count; j++) 
			{
				Player player = InstanceManager.Players[j];
                Debug.Log("Player room: " + player.rCurrentRoom + ".  current room: " + this);

                if (player.rCurrentRoom == this )
				{
					if (player._character != null) 
					{
						SpriteRenderer[] rends = player._character.GetComponentsInChildren<SpriteRenderer>();
						for (int i = 0; i < rends.Length; i++) 
						{
							iTween.FadeTo(rends[i].gameObject, 1f, 1f);
						}


					}
					
				}
				
				else if (player._character != null)
				{ 
					SpriteRenderer[] rends = player._character.GetComponentsInChildren<SpriteRenderer>();
					for (int i = 0; i < rends.Length; i++) 
					{
						iTween.FadeTo(rends[i].gameObject, 0, 1f);
					}
				}
			}
            
		}
	}
	
	void OnTriggerExit2D(Collider2D other)
	{
		// Leaving fades the graphics out but does not clear the player's rCurrentRoom.
		if (other.tag != "Player")
		{
			return;
		}
		for (int i = 0; i < Graphics.Length; i++) 
		{
			iTween.FadeTo(Graphics[i].gameObject, 0f, 1f);
		}
		for (int i = 0; i < MeshGraphics.Length; i++) 
		{
			iTween.FadeTo(MeshGraphics[i].gameObject, 0f, 1f);
		}
	}

	/// <summary>
	/// Called from Player.StartTurn for the room the player last entered; it repeats the entry
	/// fades without sending ChangeCurRoom.
	/// </summary>
	public void Show(Player other)
	{
        for (int i = 0; i < Graphics.Length; i++)
        {
            iTween.FadeTo(Graphics[i].gameObject, 1f, 1f);
        }
        for (int i = 0; i < MeshGraphics.Length; i++)
        {
            iTween.FadeTo(MeshGraphics[i].gameObject, 1f, 1f);
        }

        for (int j = 0; j < InstanceManager.Players.Count; j++)
        {
            Player player = InstanceManager.Players[j];
            // As in OnTriggerEnter2D, a player with no character is passed over.
            if (player._character == null)
            {
                continue;
            }

            // With both players in this room both characters fade in, while a player elsewhere
            // fades out.
            if (player.rCurrentRoom == this)
            {
                SpriteRenderer[] rends = player._character.GetComponentsInChildren<SpriteRenderer>();
                for (int i = 0; i < rends.Length; i++)
                {
                    iTween.FadeTo(rends[i].gameObject, 1f, 1f);
                }

            }

            else
            {
                SpriteRenderer[] rends = player._character.GetComponentsInChildren<SpriteRenderer>();
                for (int i = 0; i < rends.Length; i++)
                {
                    iTween.FadeTo(rends[i].gameObject, 0f, 1f);
                }
            }
        }	
    }
	
    /// <summary>
    /// Called from Player.EndTurn, which fades its own character, so only room graphics fade here.
    /// </summary>
    public void Hide(Player other)
    {
        for (int i = 0; i < Graphics.Length; i++)
        {
            iTween.FadeTo(Graphics[i].gameObject, 0f, 1f);
        }
        for (int i = 0; i < MeshGraphics.Length; i++)
        {
            iTween.FadeTo(MeshGraphics[i].gameObject, 0f, 1f);
        }


    }
}
