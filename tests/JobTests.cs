/*
 * Plays the game's rules through the example's scene. Each test rebuilds the scene with
 * Scene.Build and runs frames with Engine.Step. It drives input through Program.Hold,
 * Program.Press and Engine.Click as the example's commands do, then checks component state, the
 * GUI draw list or iTween's fade alpha. Begin builds the scene and starts player 1's turn;
 * NextTurn ends the current turn, waits out the fade and starts the next. The numbers rest on the
 * fixed 0.02 s frame and a player speed of 6, so a frame of movement costs 6 × 0.1 = 0.6 AP.
 */
using UnityEngine;
using Xunit;

// The game keeps its scene in static state, as the engine does: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The jobs of shared/JOBS.md, played through the example's scene: frames, input and clicks.
/// </summary>
public class JobTests
{
	static GameManager Game { get { return GameManager.Instance; } }

	// The scene laid out, its first frame run, and player 1's turn started.
	static void Begin()
	{
		Scene.Build();
		Engine.Step();
		// The game opens in fade state 2, so Space is what starts the first turn.
		Program.Press("space");
	}

	[Fact]
	public void TurnsPassWhenAPRunsOut()
	{
		Scene.Build();
		Engine.Step();
		Assert.True(Game.FadeStates(2));
		Assert.False(Scene.Player1.PlayerTurn);
		Program.Press("space");
		Assert.True(Scene.Player1.PlayerTurn);
		Assert.Equal("Ring", Scene.Hud.TargetItem.sprite.name);
		Program.Hold("Horizontal", 1, 10);
		// Ten frames at 0.6 AP each cost 6, leaving 94, and Player2 has not moved.
		Assert.Equal(94f, Scene.Player1.data.AP, 3);
		Assert.Equal(-4f, Scene.Player2.transform.position.x);

		// 94 AP at 0.6 a frame lasts about 156.7 frames, so the 157th ends the turn. AP is
		// refilled to 100 and the fade begins, with the player number not yet changed.
		Program.Hold("Vertical", 1, 157);
		Assert.True(Game.FadeStates(1));
		Assert.False(Scene.Player1.PlayerTurn);
		Assert.Equal(100f, Scene.Player1.data.AP);
		Assert.Equal(0, Game.ActivePlayerNum);
		// The fade timer of 1 s drains by 0.02 each frame, so 50 frames of waiting run it out and
		// hand the turn to Player2.
		Program.Hold("Horizontal", 0, 50);
		Assert.True(Game.FadeStates(2));
		Assert.Equal(1, Game.ActivePlayerNum);
		Program.Press("space");
		Assert.True(Scene.Player2.PlayerTurn);
	}

	[Fact]
	public void CollectingOwnTreasuresInOrderWins()
	{
		Begin();
		Player player = Scene.Player1;
		player.transform.position = new Vector3(-1.5f, -1);
		// The first click is Player2's Ring and the second is Player1's own Locket out of order;
		// neither is collected.
		Engine.Click(new Vector2(-1, -2));
		Engine.Click(new Vector2(9, 0));
		Assert.Equal(2, player.TreasureToCollect.Count);
		// Player1's Ring at (-1, 0) lies about 1.12 from the player and is first in order, so it
		// is collected and its object leaves the scene.
		Engine.Click(new Vector2(-1, 0));
		Assert.Single(player.TreasureToCollect);
		Assert.Equal("itempick1", player.audio.lastPlayed.name);
		Assert.Equal("Locket", Scene.Hud.TargetItem.sprite.name);
		Assert.Equal(3, Object.FindObjectsOfType<TreasureObject>().Length);

		// At 7.4 the Locket at (9, 0) is 1.6 away and stays; at 7.6 it is 1.4 away and is taken,
		// so the pick-up reach lies between the two.
		player.transform.position = new Vector3(7.4f, 0);
		Engine.Click(new Vector2(9, 0));
		Assert.Single(player.TreasureToCollect);
		player.transform.position = new Vector3(7.6f, 0);
		Engine.Click(new Vector2(9, 0));
		Assert.Equal(1f, Scene.Win.color.a);
		Assert.Null(Scene.Hud.TargetItem.sprite);
		Program.Press("space");
		Program.Hold("Horizontal", 1, 5);
		Assert.False(player.PlayerTurn || Scene.Player2.PlayerTurn);
		Assert.Equal(7.6f, player.transform.position.x, 3);
	}

	// The current player's turn ends, the fade passes, and Space starts the next one's.
	static void NextTurn()
	{
		Game.CurrentPlayer.EndTurn();
		Program.Hold("Horizontal", 0, 60);
		Program.Press("space");
	}

	[Fact]
	public void FireplaceLightsForThoseUnafraidAndStaysOutOncePutOut()
	{
		Begin();
		SpriteRenderer look = Scene.Fire.GetComponent<SpriteRenderer>();
		ParticleSystem flames = Scene.Fire.GetComponentInChildren<ParticleSystem>();
		Vector2 fire = Scene.Fire.transform.position;
		Engine.Click(fire);
		NextTurn();
		// Player1 fears fire, so its click left the fire unlit; Player2's click lights it.
		Assert.Equal("Takka", look.sprite.name);
		Engine.Click(fire);
		Assert.Equal("TakkaTuli", look.sprite.name);
		NextTurn();
		// On the turn of Player1, who fears fire, the lit fire shows its other look without
		// flames; on Player2's next turn it burns again.
		Assert.Equal("TakkaTuliBada", look.sprite.name);
		Assert.False(flames.isPlaying);
		NextTurn();
		Assert.Equal("TakkaTuli", look.sprite.name);
		Assert.True(flames.isPlaying);

		Scene.Fire.PutOut();
		NextTurn();
		Assert.Equal("Takka", look.sprite.name);
		Assert.False(flames.isPlaying);
		NextTurn();
		Engine.Click(fire);
		Assert.Equal("Takka", look.sprite.name);
	}

	[Fact]
	public void DogFollowsFasterAsItFallsBehindAndLooksAsTheTurnsPlayerFears()
	{
		Begin();
		Assert.Equal("01_head", Scene.Dog.Head.sprite.name);
		Engine.Click(Scene.Dog.transform.position);
		Assert.True(Scene.Dog.picked);
		Transform player = Scene.Player1.transform;
		// Before each frame the dog is set at a known gap. The speeds 1.25, 3.75 and 5 at gaps
		// 1.5, 2.5 and 4 rise by 2.5 per unit between the first two.
		Scene.Dog.transform.position = player.position + new Vector3(1.5f, 0);
		Program.Hold("Vertical", 1, 1);
		Assert.Equal(1.25f, Scene.Dog.Speed, 3);
		Scene.Dog.transform.position = player.position + new Vector3(2.5f, 0);
		Program.Hold("Vertical", 1, 1);
		Assert.Equal(3.75f, Scene.Dog.Speed, 3);
		Scene.Dog.transform.position = player.position + new Vector3(4, 0);
		Program.Hold("Vertical", 1, 1);
		Assert.Equal(5f, Scene.Dog.Speed);
		Engine.Click(Scene.Dog.transform.position);
		Assert.False(Scene.Dog.picked);

		NextTurn();
		// Player2 fears dogs, so on its turn the dog takes the second set of sprites and its fleas
		// play.
		Assert.Equal("04_head", Scene.Dog.Head.sprite.name);
		Assert.True(Scene.Dog.GetComponentInChildren<ParticleSystem>().isPlaying);
	}

	[Fact]
	public void GhostHauntsItsPlayerInRangeAndTheLanternHalvesIt()
	{
		Begin();
		Player player = Scene.Player1;
		// Both players stand 1 from the ghost, but only Player1 is haunted: its usage rises from
		// 0.1 to 1.1 and it drifts at (1, -1) with no input.
		player.transform.position = new Vector3(3, -1.5f);
		Scene.Player2.transform.position = new Vector3(3, -3.5f);
		Program.Hold("Horizontal", 0, 2);
		Assert.Equal(1.1f, player.data.APUsage, 3);
		Assert.Equal(0.1f, Scene.Player2.data.APUsage, 3);
		Assert.Equal(1f, player.rigidbody2D.velocity.x, 3);
		Assert.Equal(-1f, player.rigidbody2D.velocity.y, 3);

		// Carrying the lantern, the ghost's named prevention, halves the haunting: usage becomes
		// 0.6 and the push 0.5.
		Engine.Click(Scene.Lantern.transform.position);
		Program.Hold("Horizontal", 0, 2);
		Assert.Equal(0.6f, player.data.APUsage, 3);
		Assert.Equal(0.5f, player.rigidbody2D.velocity.x, 1);

		// At (3, 1) the player is 3.5 from the ghost, beyond its 1.5 radius, so usage and drift
		// return to rest.
		player.transform.position = new Vector3(3, 1);
		Program.Hold("Horizontal", 0, 2);
		Assert.Equal(0.1f, player.data.APUsage, 3);
		Assert.Equal(0f, player.rigidbody2D.velocity.magnitude);
	}

	static float Alpha(Player player)
	{
		return player._character.GetComponent<SpriteRenderer>().color.a;
	}

	[Fact]
	public void WalkingIntoARoomShowsItAndWhoIsInIt()
	{
		Begin();
		SpriteRenderer hall = Scene.Hall.GetComponentInChildren<SpriteRenderer>();
		SpriteRenderer library = Scene.Library.GetComponentInChildren<SpriteRenderer>();
		Assert.Equal(0f, library.color.a);
		// 76 frames at 0.12 a frame carry Player1 from x -4 to 5.12. Its 1 by 1 box then overlaps
		// the Library, which starts at x 4.5, and still the Hall, which reaches to 5.5.
		Program.Hold("Horizontal", 1, 76);
		Assert.Same(Scene.Library, Scene.Player1.rCurrentRoom);
		Assert.Equal(1f, library.color.a);
		Assert.Equal(1f, Alpha(Scene.Player1));
		Assert.Equal(0f, Alpha(Scene.Player2));
		Assert.Equal(1f, hall.color.a);
		// Ten more frames reach x 6.32, past 5.5, so the player leaves the Hall and the Hall is
		// hidden.
		Program.Hold("Horizontal", 1, 10);
		Assert.Equal(0f, hall.color.a);

		NextTurn();
		Assert.Equal(0f, library.color.a);
		Assert.Equal(1f, hall.color.a);
		Assert.Equal(1f, Alpha(Scene.Player2));

		// The dog crossing out of the room leaves it shown.
		Scene.Dog.transform.position = new Vector3(4, 0);
		Program.Hold("Horizontal", 0, 1);
		Scene.Dog.transform.position = new Vector3(12, 0);
		Program.Hold("Horizontal", 0, 1);
		Assert.Equal(1f, hall.color.a);
	}

	[Fact]
	public void CobwebsSlowWhoFearsTheirPhobiaWhileInside()
	{
		Begin();
		NextTurn();
		Player player = Scene.Player2;
		player.transform.position = Scene.Cobwebs.transform.position;
		// Inside the cobwebs Player2, who fears dogs, moves at 3, half speed, while AP drops by 3
		// over five frames.
		Program.Hold("Horizontal", 1, 5);
		Assert.Equal(3f, player.rigidbody2D.velocity.magnitude, 3);
		Assert.Equal(97f, player.data.AP, 3);
		// At (7, -1) its box is clear of the 2 by 2 web at (7, 2), so full speed 6 returns.
		player.transform.position = new Vector3(7, -1);
		Program.Hold("Horizontal", 1, 2);
		Assert.Equal(6f, player.rigidbody2D.velocity.magnitude, 3);
	}

	[Fact]
	public void FearOfMenMakesThePlayerFleeAndTheTriggerRestsANextTurn()
	{
		Begin();
		Movement movement = Scene.Player1.GetComponent<Movement>();
		// Walking down toward Player2, whose character carries the fear-of-men trigger, sets
		// Player1 fleeing upward at 9. Nine frames later it walks normally again, more than 3
		// away.
		Program.Hold("Vertical", -1, 5);
		Assert.Equal(Movement.movementState.Fleeing, movement.state);
		Program.Hold("Vertical", -1, 1);
		Assert.Equal(9f, Scene.Player1.rigidbody2D.velocity.y, 3);
		Program.Hold("Vertical", -1, 9);
		Assert.Equal(Movement.movementState.Normal, movement.state);
		Assert.True(Vector3.Distance(Scene.Player1.transform.position, Scene.Player2.transform.position) > 3);

		// The trigger that fired rests through Player2's next turn and is in use again by
		// Player2's turn after that.
		NextTurn();
		Assert.False(Scene.Player2._character.GetComponentInChildren<MakeFlee>().InUse);
		NextTurn();
		NextTurn();
		Assert.True(Scene.Player2._character.GetComponentInChildren<MakeFlee>().InUse);
	}

	[Fact]
	public void ClickedItemIsCarriedAboveThePlayer()
	{
		Begin();
		Player player = Scene.Player1;
		Engine.Click(Scene.Lantern.transform.position);
		Assert.Same(Scene.Lantern, player.CarryItem);
		Assert.True(player._character.Anim.GetBool("Use"));
		Program.Hold("Horizontal", 1, 10);
		Assert.Equal(player.transform.position.x, Scene.Lantern.transform.position.x, 3);
		Assert.Equal(player.transform.position.y + 0.5f, Scene.Lantern.transform.position.y, 3);

		System.IO.TextWriter console = System.Console.Out;
		System.IO.StringWriter log = new System.IO.StringWriter();
		// Debug.Log writes to the console, so capturing Console.Out shows the use message; the old
		// writer is put back at once.
		System.Console.SetOut(log);
		player.UseItem(Scene.Lantern);
		System.Console.SetOut(console);
		Assert.Contains("Item used", log.ToString());
		player.DropItem(Scene.Lantern);
		Assert.Null(player.CarryItem);
		Assert.Null(Scene.Lantern.transform.parent);
	}

	[Fact]
	public void CameraFollowsTheCurrentPlayerAndFadesBetweenTurns()
	{
		Begin();
		Transform camera = Scene.Camera.transform;
		float before = Vector3.Distance(camera.position, Scene.Player1.transform.position);
		Program.Hold("Horizontal", 0, 10);
		Assert.True(Vector3.Distance(camera.position, Scene.Player1.transform.position) < before);
		Assert.Equal(0f, iTween.cameraFadeAlpha);
		Scene.Player1.EndTurn();
		Assert.Equal(1f, iTween.cameraFadeAlpha);

		Program.Hold("Horizontal", 0, 60);
		Program.Press("space");
		Assert.Equal(0f, iTween.cameraFadeAlpha);
		Program.Hold("Horizontal", 0, 100);
		Assert.True(Vector3.Distance(camera.position, Scene.Player2.transform.position) < 0.1f);
	}

	[Fact]
	public void HudShowsTurnAndAPOrThePromptByFadeState()
	{
		Scene.Build();
		Screen.height = 1080;
		Engine.Step();
		Screen.height = 768;
		Assert.Equal(284f, GUI.drawn.Find(d => d.text == "Press Space to proceed next players Turn").rect.y);
		Program.Press("space");
		Program.Hold("Horizontal", 1, 10);
		Assert.Equal(new[] { "Player: 1", "AP: " + (int)Scene.Player1.data.AP + " / 100", "bar" }, GUI.drawn.ConvertAll(d => d.text));
		Assert.Equal((int)Scene.Player1.data.AP, GUI.drawn[2].rect.width);
		Scene.Player1.EndTurn();
		Engine.Step();
		Assert.Empty(GUI.drawn);
	}

	[Fact]
	public void AnimatorVelocityFollowsThePlayersSpeed()
	{
		Begin();
		Animator anim = Scene.Player1._character.Anim;
		Program.Hold("Horizontal", 1, 1);
		Assert.Equal(6f, anim.GetFloat("Velocity"), 3);
		Program.Hold("Horizontal", 0, 1);
		Assert.Equal(0f, anim.GetFloat("Velocity"));
	}

	[Fact]
	public void MansionObjectTakesTheLookOfItsTypeAndHides()
	{
		Begin();
		SpriteRenderer look = Scene.Painting.GetComponent<SpriteRenderer>();
		Scene.Painting.ChangeSprite(SpriteType.Crazy);
		Assert.Equal("PaintingCrazy", look.sprite.name);
		Scene.Painting.ChangeSprite(SpriteType.Phobia);
		Assert.Equal("PaintingPhobia", look.sprite.name);
		Scene.Painting.ChangeSprite(SpriteType.Normal);
		Assert.Equal("Painting", look.sprite.name);
		Scene.Painting.Hide();
		Assert.False(look.enabled);
	}

	[Fact]
	public void RoomTableShowsEveryRoomButFiveOnce()
	{
		Scene.Build();
		Engine.Step();
		for (int room = 1; room <= 6; room++)
			Assert.Equal(room != 5, Scene.Table.bArray_ShowRooms[1, room]);
		Assert.False(Scene.Table.bRefreshRooms);
	}
}
