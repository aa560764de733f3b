/*
 * Builds the scene, runs its first frame so every behaviour gets Awake and Start, lists each
 * behaviour that defines OnMouseDown with its position, and prints a report of the HUD, players
 * and rooms. It then reads commands from standard input until input ends. Each command becomes
 * axis or key input held over frames, or a click followed by one frame, and a report follows each.
 * Hold and Press set the static Input state, step the engine, then clear that state, so no input
 * carries into the next command.
 */
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// The start: does the engine's part. It lays out the scene, then runs frames with a player's
/// input read from standard input, one command a line (see README.md), and prints what the game
/// shows after each.
/// </summary>
public static class Program
{
	public static void Main()
	{
		Scene.Build();
		Engine.Step();
		Console.WriteLine("Clickable:");
		foreach (MonoBehaviour b in UnityEngine.Object.FindObjectsOfType<MonoBehaviour>().Where(b => b.GetType().GetMethod("OnMouseDown") != null))
			Console.WriteLine("  " + b.name + " at " + b.transform.position);
		Report();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			// Blank lines and lines starting with # are skipped without echo or report.
			if (word.Length == 0 || word[0].StartsWith("#")) continue;
			Console.WriteLine("> " + line);
			switch (word[0])
			{
				case "left": Hold("Horizontal", -1, int.Parse(word[1])); break;
				case "right": Hold("Horizontal", 1, int.Parse(word[1])); break;
				case "down": Hold("Vertical", -1, int.Parse(word[1])); break;
				case "up": Hold("Vertical", 1, int.Parse(word[1])); break;
				// Waiting holds Horizontal at 0, so frames pass with no movement input.
				case "wait": Hold("Horizontal", 0, int.Parse(word[1])); break;
				case "space": Press("space"); break;
				case "click":
					Engine.Click(new Vector2(float.Parse(word[1]), float.Parse(word[2])));
					// The step after the click lets Update and OnGUI run, so the report shows the
					// click's effect.
					Engine.Step();
					break;
				default: Console.WriteLine("Commands: left|right|up|down N, wait N, space, click X Y"); break;
			}
			Report();
		}
	}

	// Holds an axis at the value for that many frames.
	public static void Hold(string axis, float value, int frames)
	{
		Input.axes[axis] = value;
		for (int i = 0; i < frames; i++) Engine.Step();
		// Clearing drops every axis, so the next command starts with none held.
		Input.axes.Clear();
	}

	// Presses a key for one frame.
	public static void Press(string key)
	{
		Input.keysDown.Add(key);
		Engine.Step();
		Input.keysDown.Clear();
	}

	static void Report()
	{
		// The HUD's bar texture is reported with its width, which tracks the current AP.
		Console.WriteLine("  HUD: " + string.Join(" | ", GUI.drawn.Select(d => d.text == "bar" ? "bar " + d.rect.width : d.text))
			+ " | target: " + Scene.Hud.TargetItem.sprite + " | camera " + Scene.Camera.transform.position + " fade " + iTween.cameraFadeAlpha);
		foreach (Player p in new[] { Scene.Player1, Scene.Player2 })
			Console.WriteLine("  " + p.name + " at " + p.transform.position + " in " + p.rCurrentRoom + ", alpha " + p._character.GetComponent<SpriteRenderer>().color.a
				+ ", " + p.GetComponent<Movement>().state + ", Velocity " + p._character.Anim.GetFloat("Velocity") + ", AP usage " + p.data.APUsage
				+ (p.CarryItem != null ? ", carries " + p.CarryItem + (p._character.Anim.GetBool("Use") ? " (Use)" : "") : "") + ", treasures left " + p.TreasureToCollect.Count);
		Console.WriteLine("  Hall alpha " + Scene.Hall.GetComponentInChildren<SpriteRenderer>().color.a + " | Library alpha " + Scene.Library.GetComponentInChildren<SpriteRenderer>().color.a
			+ " | Fire " + Scene.Fire.GetComponent<SpriteRenderer>().sprite + (Scene.Fire.GetComponentInChildren<ParticleSystem>().isPlaying ? " burning" : "")
			+ " | Dog at " + Scene.Dog.transform.position + " " + Scene.Dog.Head.sprite + (Scene.Dog.picked ? " following" : "")
			+ (Scene.Win.color.a == 1 ? " | WIN: " + GameManager.Instance.CurrentPlayer.name : ""));
	}
}
