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
		Assert.Equal(94f, Scene.Player1.data.AP, 3);
		Assert.Equal(-4f, Scene.Player2.transform.position.x);

		Program.Hold("Vertical", 1, 157);
		Assert.True(Game.FadeStates(1));
		Assert.False(Scene.Player1.PlayerTurn);
		Assert.Equal(100f, Scene.Player1.data.AP);
		Assert.Equal(1f, iTween.cameraFadeAlpha);
		Assert.Equal(0, Game.ActivePlayerNum);
		Program.Hold("Horizontal", 0, 50);
		Assert.True(Game.FadeStates(2));
		Assert.Equal(1, Game.ActivePlayerNum);
		Program.Press("space");
		Assert.True(Scene.Player2.PlayerTurn);
		Assert.Equal(0f, iTween.cameraFadeAlpha);
	}

	[Fact]
	public void CollectingOwnTreasuresInOrderWins()
	{
		Begin();
		Player player = Scene.Player1;
		player.transform.position = new Vector3(-1.5f, -1);
		Engine.Click(new Vector2(-1, -2));
		Engine.Click(new Vector2(9, 0));
		Assert.Equal(2, player.TreasureToCollect.Count);
		Engine.Click(new Vector2(-1, 0));
		Assert.Single(player.TreasureToCollect);
		Assert.Equal("itempick1", player.audio.lastPlayed.name);
		Assert.Equal("Locket", Scene.Hud.TargetItem.sprite.name);
		Assert.Equal(3, Object.FindObjectsOfType<TreasureObject>().Length);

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
		Assert.Equal("Takka", look.sprite.name);
		Engine.Click(fire);
		Assert.Equal("TakkaTuli", look.sprite.name);
		NextTurn();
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
		Assert.Equal("04_head", Scene.Dog.Head.sprite.name);
		Assert.True(Scene.Dog.GetComponentInChildren<ParticleSystem>().isPlaying);
	}

	[Fact]
	public void GhostHauntsItsPlayerInRangeAndTheLanternHalvesIt()
	{
		Begin();
		Player player = Scene.Player1;
		player.transform.position = new Vector3(3, -1.5f);
		Scene.Player2.transform.position = new Vector3(3, -3.5f);
		Program.Hold("Horizontal", 0, 2);
		Assert.Equal(1.1f, player.data.APUsage, 3);
		Assert.Equal(0.1f, Scene.Player2.data.APUsage, 3);
		Assert.Equal(1f, player.rigidbody2D.velocity.x, 3);
		Assert.Equal(-1f, player.rigidbody2D.velocity.y, 3);

		Engine.Click(Scene.Lantern.transform.position);
		Program.Hold("Horizontal", 0, 2);
		Assert.Equal(0.6f, player.data.APUsage, 3);
		Assert.Equal(0.5f, player.rigidbody2D.velocity.x, 1);

		player.transform.position = new Vector3(3, 1);
		Program.Hold("Horizontal", 0, 2);
		Assert.Equal(0.1f, player.data.APUsage, 3);
		Assert.Equal(0f, player.rigidbody2D.velocity.magnitude);
	}
}
