// Stand-in for the Unity engine (UnityEngine): Host, the player's side of the engine (not Unity API): runs frames, feeds input, registers prefabs.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Host
	{
		// Every line the game logs (Debug.Log, print, warnings, errors, exceptions), as written to standard output.
		public static event Action<string> Log;

		// The names of the clips that AudioSource.Play / PlayOneShot played, in order.
		public static readonly List<string> PlayedClips = new List<string>();

		// Set once the game calls Application.Quit.
		public static bool QuitRequested => Application.s_Quit;

		internal static void Emit(string line) => Log?.Invoke(line);

		// Clears the scene, time, input, prefs, registered assets, played clips, log listeners and the quit flag.
		public static void Reset()
		{
			foreach (Object o in GameObject.AllObjects()) o.m_Destroyed = true;
			GameObject.s_All.Clear();
			MonoBehaviour.s_All.Clear();
			Coroutine.s_Running.Clear();
			Object.s_ToDestroy.Clear();
			WWW.s_Pending.Clear();
			Resources.s_Assets.Clear();
			PlayerPrefs.DeleteAll();
			Time.Reset();
			Input.Reset();
			Seed(0);
			ScreenSize(720, 1280);
			Application.s_Quit = false;
			Application.s_LoadedLevelName = "";
			PlayedClips.Clear();
			Log = null;
		}

		// One frame: Start where due, FixedUpdate (each 1/50 s of game time), Update, coroutines, LateUpdate,
		// the destroys of the frame; then one-frame input is cleared.
		public static void RunFrame()
		{
			Time.BeginFrame();
			for (int pass = 0; pass < 10 && StartDue(); pass++) { }
			while (Time.fixedDeltaTime > 0f && Time.s_FixedTime + Time.fixedDeltaTime <= Time.s_Time + 1e-6)
			{
				Time.s_FixedTime += Time.fixedDeltaTime;
				Time.s_InFixedUpdate = true;
				Send("FixedUpdate");
				Time.s_InFixedUpdate = false;
			}
			Send("Update");
			WWW.CompleteAll();
			foreach (Coroutine c in Coroutine.s_Running.ToArray()) if (!c.m_Done && c.m_Frame != Time.frameCount && c.Ready()) c.Step();
			Send("LateUpdate");
			for (int pass = 0; pass < 10 && Object.s_ToDestroy.Count > 0; pass++)
			{
				Object[] due = Object.s_ToDestroy.ToArray();
				Object.s_ToDestroy.Clear();
				foreach (Object o in due)
				{
					try { Object.DestroyImmediate(o); }
					catch (Exception e) { Debug.LogException(e); }
				}
			}
			Input.EndFrame();
		}

		static bool StartDue()
		{
			bool any = false;
			foreach (MonoBehaviour mb in MonoBehaviour.s_All.ToArray())
			{
				if (!mb.m_OnEnabled || mb.m_Started) continue;
				mb.m_Started = any = true;
				mb.Message("Start");
			}
			return any;
		}

		static void Send(string message)
		{
			foreach (MonoBehaviour mb in MonoBehaviour.s_All.ToArray()) if (mb.m_OnEnabled && mb.m_Started) mb.Message(message);
		}

		// Runs frames until the given real time has passed (the game time runs on by timeScale), or the game quits.
		public static void RunFor(float seconds)
		{
			double real = Time.s_RealTime;
			while (!QuitRequested && Time.s_RealTime - real < seconds - 1e-6) RunFrame();
		}

		public static void SetKey(KeyCode key, bool down)
		{
			if (down == Input.s_Keys.Contains(key)) return;
			if (down) { Input.s_Keys.Add(key); Input.s_KeysDown.Add(key); }
			else { Input.s_Keys.Remove(key); Input.s_KeysUp.Add(key); }
		}

		public static void SetMouse(int button, bool down, Vector3 position)
		{
			Input.s_MousePosition = position;
			if (down == Input.s_Mouse[button]) return;
			Input.s_Mouse[button] = down;
			if (down) Input.s_MouseDown[button] = true; else Input.s_MouseUp[button] = true;
		}

		// The touches of the next frame (they last one frame).
		public static void SetTouches(params Touch[] touches) { Input.s_Touches = touches ?? new Touch[0]; }

		// Resources.Load(path) hands this out. A GameObject becomes a prefab asset: out of the scene, it gets no
		// messages (register the root before adding components, or their Awake runs while it is still in the scene).
		public static void RegisterPrefab(string path, Object asset)
		{
			Resources.s_Assets[path] = asset;
			if (asset is GameObject go)
			{
				go.m_IsAsset = true;
				go.Refresh();
			}
		}

		public static void Seed(int seed) { Random.s_Random = new System.Random(seed); }

		public static void ScreenSize(int width, int height)
		{
			Screen.s_Width = width;
			Screen.s_Height = height;
		}
	}
}
