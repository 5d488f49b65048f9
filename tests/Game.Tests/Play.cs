using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Plays the start's scenes through the host's calls and the start's own input lines.
public abstract class Play
{
	protected static GameManager gm { get { return GameManager.Instance; } }

	protected static void Load(int level, int frames = 30)
	{
		Host.Reset();
		QualitySettings.SetQualityLevel(0);
		Scenes.Register();
		SceneManager.LoadScene(level);
		Do(frames.ToString());
	}

	protected static void Do(params string[] lines)
	{
		foreach (string line in lines) Scenes.Command(line);
	}

	protected static T Get<T>(string name) { return GameObject.Find(name).GetComponent<T>(); }

	// Talks to someone and picks replies by button number, a frame after each.
	protected static void Talk(string who, params int[] replies)
	{
		Do("goto " + who, "key E", "1");
		foreach (int r in replies) Do("click dialButton" + r, "1");
	}

	protected static Transform Pocket(int index)
	{
		return gm.itemManager.SpawnItem("itemSheet_" + index, Vector3.zero, false, true);
	}

	protected static string Says { get { return gm.dialText.text; } }
	protected static bool Shown(string name) { return GameObject.Find(name) != null; }
}
