using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Knows the scene's players and the objects that change with each turn, and gives every player
/// their own treasures at start.
/// </summary>
public class InstanceManager : MonoBehaviour
{
	public static InstanceManager Instance;
	public static List<Player> Players;

	// Each gets the TurnChange message when a turn starts.
	public List<GameObject> _PhobiaObjects = new List<GameObject>();

	public GameObject TreasurePrefab;
	public Transform[] SpawnPoints;

	void Awake()
	{
		Instance = this;
		// Player1 first, so a player's index is its number less one.
		Players = new List<Player>(FindObjectsOfType<Player>());
		Players.Sort((a, b) => a.name.CompareTo(b.name));
	}

	void Start()
	{
		// One treasure of each type for each player, in the enum's order, at the next spawn point.
		int spawn = 0;
		for (int i = 0; i < Players.Count; i++)
		{
			foreach (TreasureType type in System.Enum.GetValues(typeof(TreasureType)))
			{
				GameObject ob = Instantiate(TreasurePrefab, SpawnPoints[spawn++].position, Quaternion.identity) as GameObject;
				TreasureObject treasure = ob.GetComponent<TreasureObject>();
				treasure.Initialize(type, SpriteManager.Instance.GetObjectSprite(type.ToString()));
				Players[i].TreasureToCollect.Add(treasure);
			}
		}
	}
}
