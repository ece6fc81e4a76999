using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state is static: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the player afresh, with nothing saved.</summary>
public abstract class PlayerTest
{
	protected PlayerTest()
	{
		PlayerPrefs.DeleteAll();
		Program.Start();
	}

	/// <summary>Runs the typed commands; returns the last screen.</summary>
	protected static string Do(params string[] commands)
	{
		string screen = null;
		foreach (var command in commands)
			screen = Program.Do(command);
		return screen;
	}

	protected static void Open(string scene)
	{
		Engine.Load(Engine.Scenes.FindIndex(s => s.name == scene));
	}

	/// <summary>From the Menu, Play opens the Game at the saved level and mode.</summary>
	protected static string Play(int level, bool hard = false)
	{
		PlayerPrefs.SetInt("levelCurrent", level);
		PlayerPrefs.SetInt("isHard", hard ? 1 : 0);
		Open("Menu");
		return Do("click ButtonPlay NextScene", "wait 0.1");
	}

	protected static GameObject Obj(string name)
	{
		return Engine.Objects.First(o => o.name == name);
	}

	protected static string Text(string name)
	{
		return Obj(name).GetComponent<UnityEngine.UI.Text>().text;
	}
}
