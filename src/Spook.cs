using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Adds up the AP cost and push from nearby Spookyness sources aimed at this player each frame.
/// </summary>
public class Spook : MonoBehaviour 
{
	public Transform[] spok;
	public List<Transform> scaryList = new List<Transform>();
	
	public float timer = 1f;

	public bool player1;
	public string equippedItem;

	public Vector3 addedForce;
	public float lostAP;

	Player player;
	Movement movement;

	// Use this for initialization
	void Start () 
	{
		player = GetComponent<Player>();
		movement = GetComponent<Movement>();
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Reset each frame, so the penalty lasts only while sources are near.
		player.data.APUsage = 0.1f;
		movement.extraVelocity = Vector2.zero;
		addedForce = Vector3.zero;
		lostAP = 0;
		equippedItem = player.CarryItem != null ? player.CarryItem.type.ToString() : null;

		Spookyness[] list = FindObjectsOfType<Spookyness>();
		for (int i = 0; i < list.Length; i++) 
		{
			// A source affects player 1 only when scaresPlayer1 is true, and the other player
			// only when it is false.
			if ((list[i].scaresPlayer1 && player1) || (!list[i].scaresPlayer1 && !player1)) 
			{
				// Prevention works only when the equipped item name equals the source's method
				// string.
				list[i].possibleToPrevent = equippedItem == list[i].workablePreventMethod;
				if (list[i].possibleToPrevent) 
				{
					if (list[i].fullPrevent == false) 
					{
						if ((list[i].transform.position - transform.position).magnitude < list[i].effectRadius)
						{
							// A prevented source adds half the push and 0.5 AP.
							addedForce += (list[i].scaryForce + (list[i].transform.position - transform.position)) / 2;
							lostAP += 0.5f;
						}
					}
				}
				else if ((list[i].transform.position - transform.position).magnitude < list[i].effectRadius)
				{
					lostAP ++;
					addedForce += (list[i].scaryForce + (list[i].transform.position - transform.position));
				}
			}
		}
		player.data.APUsage += lostAP;
		movement.extraVelocity = addedForce;
	}
}
