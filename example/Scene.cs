/*
 * Builds the whole scene anew in code. Engine.Clear empties the running scene, then each object is
 * made at a world position, optionally under a parent, and given colliders, named sprites and its
 * game components. No Awake or Start runs here; they run on the next Engine.Step, so every field
 * set here is in place before the components' own setup. The treasure and character prefabs are
 * built the same way and then destroyed, which takes them out of the running scene while the
 * objects stay usable as originals to copy.
 */
using System.Linq;
using UnityEngine;

/// <summary>
/// Lays out in code what the game's scene holds: two rooms, two players, the managers, the HUD and
/// the camera, and one of each mansion piece. The art is blank named sprites.
/// </summary>
public static class Scene
{
	public static Player Player1, Player2;
	public static Room Hall, Library;
	public static FirePlace Fire;
	public static dog Dog;
	public static Item Lantern;
	public static MakeCautious Cobwebs;
	public static Spookyness Ghost;
	public static MansionObject Painting;
	public static ShowRooms Table;
	public static SpriteRenderer Win;
	public static Interface Hud;
	public static CameraControl Camera;

	public static void Build()
	{
		// Without this, objects from an earlier build would keep running alongside the new ones.
		Engine.Clear();

		Hall = Make("Hall", 0, 0).AddComponent<Room>();
		// Each room is a 10 by 6 trigger around its centre, so the Hall spans x -5 to 5 and the
		// Library, at 10, spans 5 to 15; they meet at x 5.
		Box(Hall.gameObject, 10, 6, true);
		Look(Make("HallFloor", 0, 0, Hall.transform), "HallFloor");
		GameObject painting = Make("Painting", -2, 2.5f, Hall.transform);
		Look(painting, "Painting");
		Painting = painting.AddComponent<MansionObject>();
		Painting.DefaultSprite = "Painting";
		Painting.CrazySprite = "PaintingCrazy";
		Painting.PhobiaSprite = "PaintingPhobia";
		Library = Make("Library", 10, 0).AddComponent<Room>();
		Box(Library.gameObject, 10, 6, true);
		Look(Make("LibraryFloor", 10, 0, Library.transform), "LibraryFloor");

		Player1 = MakePlayer("Player1", -4, 0, Character("Character1", Phobia.Fire, Phobia.fearOfMen));
		Player2 = MakePlayer("Player2", -4, -2, Character("Character2", Phobia.Dogs));

		GameObject managers = Make("Managers", 0, 0);
		SpriteManager sprites = managers.AddComponent<SpriteManager>();
		sprites.HouseSprites = Sprites("Takka", "TakkaTuli", "TakkaTuliBada");
		// Ring and Locket match the TreasureType names, which InstanceManager looks up here to
		// give each treasure its sprite.
		sprites.ObjectSprites = Sprites("Ring", "Locket", "Painting", "PaintingCrazy", "PaintingPhobia");
		sprites.DogSprites = Sprites("01_head", "02_torso", "03_tail", "04_head", "05_torso", "06_tail");
		InstanceManager instances = managers.AddComponent<InstanceManager>();
		// Its look, trigger box and TreasureObject are added before it is destroyed, so each copy
		// InstanceManager makes carries them. With the spawn order, Player1's Ring and Locket land
		// at (-1, 0) and (9, 0), and Player2's at (-1, -2) and (9, -2).
		instances.TreasurePrefab = Make("Treasure", 0, 0);
		Look(instances.TreasurePrefab, "Treasure");
		Box(instances.TreasurePrefab, 0.6f, 0.6f, true);
		instances.TreasurePrefab.AddComponent<TreasureObject>();
		// A prefab is kept out of the running scene.
		Object.Destroy(instances.TreasurePrefab);
		// Player1's treasures first, then Player2's.
		instances.SpawnPoints = new[] { Make("Spawn1", -1, 0), Make("Spawn2", 9, 0), Make("Spawn3", -1, -2), Make("Spawn4", 9, -2) }.Select(s => s.transform).ToArray();

		GameObject hud = Make("HUD", 0, 0);
		Hud = hud.AddComponent<Interface>();
		// GUI.DrawTexture records the name "bar" for it, and Program and the tests pick the bar
		// out by that name.
		Hud.barTexture = new Texture2D { name = "bar" };
		Hud.TargetItem = Make("TargetItem", 0, 0, hud.transform).AddComponent<SpriteRenderer>();
		managers.AddComponent<GameManager>().UI = Hud;
		Camera = Make("Camera", 0, 0).AddComponent<CameraControl>();
		// The win screen starts clear; GameManager.WinGame fades it to alpha 1, the value Program
		// checks for a win.
		Win = Look(Make("WinScreen", 0, 0).AddComponent<ShowWin>().gameObject, "WinScreen");
		Win.color = new Color(1, 1, 1, 0);

		GameObject fire = Make("FirePlace", 2, 2.5f);
		Look(fire, "Takka");
		Box(fire, 1, 1, true);
		Make("Flames", 2, 2.5f, fire.transform).AddComponent<ParticleSystem>();
		Flee(Make("FireFear", 2, 2.5f, fire.transform), Phobia.Fire, 2);
		Fire = fire.AddComponent<FirePlace>();

		GameObject dogObject = Make("Dog", 12, 0);
		// Slowed, so the dog stops soon when it is no longer driven.
		dogObject.AddComponent<Rigidbody2D>().drag = 10;
		Box(dogObject, 1, 1, false);
		Dog = dogObject.AddComponent<dog>();
		// Make places children in world coordinates, so the head at (12.4, 0.3) under the dog at
		// (12, 0) ends up at local position (0.4, 0.3).
		Dog.Head = Look(Make("Head", 12.4f, 0.3f, dogObject.transform), "01_head");
		Dog.Torso = Look(Make("Torso", 12, 0, dogObject.transform), "02_torso");
		Dog.Tail = Look(Make("Tail", 11.6f, 0.2f, dogObject.transform), "03_tail");
		Make("Fleas", 12, 0, dogObject.transform).AddComponent<ParticleSystem>();

		GameObject lantern = Make("Lantern", -3, 2);
		Look(lantern, "Lantern");
		Box(lantern, 0.5f, 0.5f, true);
		Lantern = lantern.AddComponent<Item>();
		Lantern.type = ItemType.Lantern;

		GameObject cobwebs = Make("Cobwebs", 7, 2);
		Box(cobwebs, 2, 2, true);
		Cobwebs = cobwebs.AddComponent<MakeCautious>();
		Cobwebs.phobiatype = Phobia.Dogs;

		Ghost = Make("Ghost", 3, -2.5f).AddComponent<Spookyness>();
		Ghost.scaresPlayer1 = true;
		Ghost.effectRadius = 1.5f;
		Ghost.scaryForce = new Vector3(1, 0);
		Ghost.workablePreventMethod = "Lantern";

		Table = Make("RoomTable", 0, 0).AddComponent<ShowRooms>();
		Table.iPlayerCount = 2;
		Table.iCurrentPlayer = 1;
		Table.iAmmount_of_Rooms = 6;
	}

	/// <summary>
	/// A player is a tagged object with a body, a solid 1 by 1 box, an audio source for its clips
	/// and its game components. Spook's player1 flag is set only for the object named Player1.
	/// </summary>
	static Player MakePlayer(string name, float x, float y, GameObject character)
	{
		GameObject ob = Make(name, x, y);
		ob.tag = "Player";
		ob.AddComponent<Rigidbody2D>();
		Box(ob, 1, 1, false);
		ob.AddComponent<AudioSource>();
		Player player = ob.AddComponent<Player>();
		player.CharacterPrefab = character;
		player.data = new PlayerData();
		player.scared = new AudioClip { name = "scared" };
		player.scared2 = new AudioClip { name = "scared2" };
		player.itempick1 = new AudioClip { name = "itempick1" };
		player.itempick2 = new AudioClip { name = "itempick2" };
		ob.AddComponent<Movement>();
		ob.AddComponent<Spook>().player1 = name == "Player1";
		return player;
	}

	// A character prefab with its fear-of-men trigger, kept out of the running scene.
	static GameObject Character(string name, params Phobia[] phobias)
	{
		GameObject ob = Make(name, 0, 0);
		Look(ob, name);
		ob.AddComponent<Animator>();
		ob.AddComponent<Character>().phobias = phobias;
		Flee(Make("MenTrigger", 0, 0, ob.transform), Phobia.fearOfMen, 2);
		// Destroying it takes the character and its MenTrigger child out of the running scene, yet
		// the returned object stays whole as the prefab.
		Object.Destroy(ob);
		return ob;
	}

	static void Flee(GameObject ob, Phobia phobia, float size)
	{
		Box(ob, size, size, true);
		ob.AddComponent<MakeFlee>().phobiatype = phobia;
	}

	static GameObject Make(string name, float x, float y, Transform parent = null)
	{
		GameObject ob = new GameObject(name);
		// The position is set before the parent, and setting a parent keeps the world position, so
		// x and y are world coordinates even for a child.
		ob.transform.position = new Vector3(x, y);
		ob.transform.parent = parent;
		return ob;
	}

	static void Box(GameObject ob, float width, float height, bool trigger)
	{
		Collider2D box = ob.AddComponent<Collider2D>();
		box.size = new Vector2(width, height);
		box.isTrigger = trigger;
	}

	static SpriteRenderer Look(GameObject ob, string sprite)
	{
		SpriteRenderer renderer = ob.AddComponent<SpriteRenderer>();
		renderer.sprite = new Sprite { name = sprite };
		return renderer;
	}

	static Sprite[] Sprites(params string[] names)
	{
		return names.Select(n => new Sprite { name = n }).ToArray();
	}
}
