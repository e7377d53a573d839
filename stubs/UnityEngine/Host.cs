// Stand-in for the game engine (a host that is not rebuilt): the scene and its loop, which the
// host program drives.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		/// <summary>The live objects in creation order.</summary>
		public static List<GameObject> objects = new List<GameObject>();
		public static bool quit;
		static string[] messages = { "Start", "FixedUpdate", "Update", "OnGUI" };

		/// <summary>Empties the scene and starts time, chance and input again; prefs live in the named file, if any.</summary>
		public static void Reset(string prefsFile)
		{
			objects.Clear();
			quit = false;
			Time.time = 0;
			Random.numbers = new System.Random(1);
			Input.held = false;
			GUI.drawn.Clear();
			PlayerPrefs.Open(prefsFile);
		}

		/// <summary>An object that is not live: Find never returns it and its methods never run.</summary>
		public static GameObject Prefab(string name)
		{
			GameObject prefab = new GameObject(name);
			prefab.live = false;
			objects.Remove(prefab);
			return prefab;
		}

		/// <summary>
		/// One step: Start once on each live behaviour that has not started, then FixedUpdate,
		/// Update and OnGUI on each live behaviour, in creation order.
		/// </summary>
		public static void Step()
		{
			List<MonoBehaviour> running = new List<MonoBehaviour>();
			foreach (GameObject item in objects)
				foreach (Component part in item.components)
					if (part is MonoBehaviour behaviour) running.Add(behaviour);
			foreach (MonoBehaviour behaviour in running)
			{
				if (behaviour.started || !behaviour.gameObject.live) continue;
				behaviour.started = true;
				Call(behaviour, 0);
			}
			Call(running, 1);
			Call(running, 2);
			GUI.drawn.Clear();
			Call(running, 3);
			Time.time += 0.02f;
		}

		static void Call(List<MonoBehaviour> running, int message)
		{
			foreach (MonoBehaviour behaviour in running)
				if (behaviour.gameObject.live) Call(behaviour, message);
		}

		static void Call(MonoBehaviour behaviour, int message)
		{
			if (behaviour.calls == null)
			{
				behaviour.calls = new Action[messages.Length];
				for (int i = 0; i < messages.Length; i++)
				{
					MethodInfo method = behaviour.GetType().GetMethod(messages[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
					if (method != null) behaviour.calls[i] = (Action)Delegate.CreateDelegate(typeof(Action), behaviour, method);
				}
			}
			if (behaviour.calls[message] != null) behaviour.calls[message]();
		}
	}
}
