// Stand-in for Unity's UI, event system, audio mixer and scene manager: the fields and calls the
// game's scripts use, with nothing drawn and nothing heard.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
	public class Text : MonoBehaviour { public string text; }

	public class Image : MonoBehaviour
	{
		public Color color = new Color(1, 1, 1);
		public Sprite sprite;
	}

	public class Button : MonoBehaviour
	{
		public bool interactable = true;
		public ButtonClickedEvent onClick = new ButtonClickedEvent();
		public Image image { get { return GetComponent<Image>(); } }

		public class ButtonClickedEvent
		{
			Action calls;
			public void AddListener(Action call) { calls += call; }
			public void Invoke() { calls?.Invoke(); }
		}
	}
}

namespace UnityEngine.EventSystems
{
	public class EventSystem
	{
		public static EventSystem current = new EventSystem();
		public GameObject currentSelectedGameObject { get; private set; }
		public void SetSelectedGameObject(GameObject selected) { currentSelectedGameObject = selected; }
	}
}

namespace UnityEngine.Audio
{
	public class AudioMixer : Object
	{
		readonly Dictionary<string, float> exposed = new Dictionary<string, float>();
		// The parameters the mixer exposes to scripts, each starting at 0.
		public AudioMixer(params string[] exposedParameters) { foreach (string p in exposedParameters) exposed[p] = 0; }
		public bool GetFloat(string name, out float value) { return exposed.TryGetValue(name, out value); }
		public bool SetFloat(string name, float value)
		{
			if (!exposed.ContainsKey(name)) return false;
			exposed[name] = value;
			return true;
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		// The objects not kept by DontDestroyOnLoad go, the scene is built, then every behaviour
		// gets OnLevelWasLoaded.
		public static void LoadScene(int sceneBuildIndex) { Host.LoadScene(sceneBuildIndex); }
	}
}
