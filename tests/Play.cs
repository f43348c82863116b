// Test helpers: every test runs as a new start of the app, through the scene that the example builds.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.Loader;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Runs a test's body on fresh copies of the game, the engine stand-in and the example, so
/// that the game's statics start anew, as at a new launch.</summary>
static class Fresh
{
	class Context : AssemblyLoadContext
	{
		protected override Assembly Load(AssemblyName name)
		{
			return name.Name is "UnityEngine" or "Assembly-CSharp" or "example" or "tests"
				? LoadFromAssemblyPath(Path.Combine(AppContext.BaseDirectory, name.Name + ".dll")) : null;
		}
	}

	public static void Run(Action body)
	{
		MethodBase copy = new Context().LoadFromAssemblyName(typeof(Fresh).Assembly.GetName()).ManifestModule.ResolveMethod(body.Method.MetadataToken);
		object target = RuntimeHelpers.GetUninitializedObject(copy.DeclaringType);
		foreach (FieldInfo field in body.Target.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public)) { copy.DeclaringType.GetField(field.Name).SetValue(target, field.GetValue(body.Target)); }
		TextWriter console = Console.Out;
		try { copy.Invoke(target, null); }
		catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
		finally { Console.SetOut(console); }
	}
}

/// <summary>One start of the example, with what it prints.</summary>
class Play
{
	/// <summary>The grumpy shapes' tags; the happy ones are these behind "Player".</summary>
	public static readonly string[] Kinds = { "Circle", "Square", "Triangle" };
	public readonly Game game;
	readonly StringWriter output = new StringWriter();

	/// <summary>Builds the scene, lets the test set it up as the editor would, and launches.</summary>
	public Play(string prefs = null, Action<Game> setUp = null)
	{
		Console.SetOut(output);
		game = new Game(prefs ?? Prefs());
		if (setUp != null) { setUp(game); }
		game.Launch();
	}

	/// <summary>A later launch with sound on, at the main menu.</summary>
	public static Play Menu(params string[] saved)
	{
		string[] usual = { "First Time=1", "Times Opened=1", "AudioEnabled=1" };
		Play play = new Play(Prefs(saved.Concat(usual.Where(u => !saved.Any(s => s.Split('=')[0] == u.Split('=')[0]))).ToArray()));
		play.Type("closeOtherLORSADEX");
		return play;
	}

	public static string[] Saved() { return File.ReadAllLines(PlayerPrefs.path); }

	public static string Prefs(params string[] saved)
	{
		string path = Path.GetTempFileName();
		File.WriteAllLines(path, saved);
		return path;
	}

	public string Output { get { return output.ToString(); } }

	/// <summary>Whether the screen, as the example prints it now, shows the object (with its text or sprite).</summary>
	public bool Shows(string name)
	{
		return game.Screen().Split('\n').Any(line => line.Trim() == name || line.TrimStart().StartsWith(name + " "));
	}

	/// <summary>Types lines as a player would, and returns what they printed.</summary>
	public string Type(params string[] lines)
	{
		output.GetStringBuilder().Clear();
		foreach (string line in lines) { game.Type(line); }
		return Output;
	}

	/// <summary>Runs frames until the condition holds, and returns what they printed.</summary>
	public string WaitFor(Func<bool> condition, float seconds = 10)
	{
		output.GetStringBuilder().Clear();
		for (float t = 0; !condition(); t += Game.Frame)
		{
			Assert.True(t < seconds, "waited " + seconds + " s in vain");
			game.Wait(Game.Frame);
		}
		return Output;
	}

	public static int Count(string tag) { return GameObject.FindGameObjectsWithTag(tag).Length; }

	public GameObject Find(string name) { return game.Find(name); }

	/// <summary>A later launch, in the first round of a game, with every grumpy in.</summary>
	public static Play FirstRound(params string[] saved)
	{
		Play play = Menu(saved);
		play.Type("PlayNow");
		play.StartRound();
		return play;
	}

	/// <summary>From the game screen: Go, then waits until every grumpy of the round is in.</summary>
	public void StartRound()
	{
		Type("GoButton");
		WaitRound();
	}

	public void WaitRound() { WaitFor(() => Gameplay.roundGo && game.gameplay.enemyCurrent >= game.gameplay.enemyMax); }

	/// <summary>Once Go is pressed: a game of three misses.</summary>
	public string LoseGame()
	{
		string lost = "";
		for (int miss = 1; miss <= 3; miss++)
		{
			WaitRound();
			lost += Answer(false);
		}
		return lost;
	}

	/// <summary>Adds the happy shapes that each grumpy still lacks (and one circle more for a miss), then waits for the round's end.</summary>
	public string Answer(bool match)
	{
		string typed = "";
		foreach (string kind in Kinds)
		{
			for (int i = Count(kind) - Count("Player" + kind); i > 0; i--) { typed += Type(kind + "Button"); }
		}
		if (!match) { typed += Type("CircleButton"); }
		return typed + WaitFor(() => Gameplay.roundEnded);
	}
}
