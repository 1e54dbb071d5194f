// Stand-in for the Unity engine: the host's side, which Unity keeps to itself. It holds the
// scenes, steps frames and passes on input. Making a Host starts the engine afresh.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Host
	{
		public const float FrameTime = 0.02f;

		internal static Host current;

		internal class Call
		{
			public MonoBehaviour target;
			public string method;
			public double due;
			public int order;
		}

		readonly Dictionary<int, KeyValuePair<string, Action>> scenes = new Dictionary<int, KeyValuePair<string, Action>>();
		internal List<GameObject> objects = new List<GameObject>();
		internal List<Call> invokes = new List<Call>();
		internal int invokeCount;
		internal List<KeyValuePair<Object, double>> destroys = new List<KeyValuePair<Object, double>>();
		internal HashSet<Tuple<Collider, Collider>> ignored = new HashSet<Tuple<Collider, Collider>>(), overlapping = new HashSet<Tuple<Collider, Collider>>();
		internal int? levelToLoad;
		readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		readonly HashSet<string> buttons = new HashSet<string>();
		Vector2? click;
		bool releasing;

		/// <summary>What the screen showed in the last frame.</summary>
		public readonly List<Drawn> drawn = new List<Drawn>();

		/// <summary>Set by Application.Quit: the host's loop ends.</summary>
		public bool quit;

		/// <summary>Settings are read from prefsFile, and saved there.</summary>
		public Host(string prefsFile)
		{
			current = this;
			PlayerPrefs.Load(prefsFile);
			Time.elapsed = 0;
			Time.timeScale = 1;
			SetScreen(800, 480);
			Input.keysDown.Clear();
			Input.buttonsDown.Clear();
			Input.mouseDown = Input.mouseUp = false;
		}

		public void SetScreen(int width, int height)
		{
			Screen.width = width;
			Screen.height = height;
		}

		public void AddScene(int index, string name, Action makeObjects)
		{
			scenes[index] = new KeyValuePair<string, Action>(name, makeObjects);
		}

		public void LoadLevel(int index)
		{
			levelToLoad = index;
			EndFrame();
		}

		/// <summary>The key is down in the next frame only.</summary>
		public void PressKey(KeyCode key) => keys.Add(key);

		public void PressButton(string buttonName) => buttons.Add(buttonName);

		/// <summary>The mouse is pressed at the point in the next frame and released in the one after.</summary>
		public void Click(float x, float y) => click = new Vector2(x, y);

		public void Step(int frames = 1)
		{
			for (int i = 0; i < frames && !quit; i++)
				Frame();
		}

		internal IEnumerable<GameObject> Active() => objects.Where(o => o.active && !o.destroyed).ToList();

		internal IEnumerable<Collider> Colliders() => Active().SelectMany(o => o.components.OfType<Collider>()).Where(c => c.enabled).ToList();

		IEnumerable<MonoBehaviour> Scripts() => Active().SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

		void Frame()
		{
			TakeInput();
			// Each frame advances a fixed 0.02 seconds times timeScale, unlike Unity, where
			// deltaTime follows the real frame time.
			Time.deltaTime = FrameTime * Time.timeScale;
			Time.elapsed += Time.deltaTime;
			foreach (MonoBehaviour script in Scripts())
				if (Live(script) && !script.awoken)
				{
					script.awoken = true;
					// Awake runs at the start of the next frame, unlike Unity, which calls it as
					// soon as a component is added to an active object.
					Send(script, "Awake");
				}
			foreach (MonoBehaviour script in Scripts())
				if (Live(script) && script.enabled && !script.started)
				{
					script.started = true;
					Send(script, "Start");
				}
			if (Time.timeScale > 0)
			{
				// FixedUpdate runs exactly once per frame, unlike Unity, which runs it as many
				// times as fixed steps have passed.
				SendAll("FixedUpdate");
				Physics.Step(Time.deltaTime);
			}
			SendAll("Update");
			RunInvokes();
			foreach (GameObject o in Active())
			{
				o.GetComponent<Animation>()?.Advance(Time.deltaTime);
				o.GetComponent<NavMeshAgent>()?.Walk(Time.deltaTime);
			}
			drawn.Clear();
			foreach (MonoBehaviour script in Scripts())
				if (Live(script) && script.enabled)
				{
					GUI.Reset();
					// OnGUI is called once per frame, unlike Unity, which calls it several times
					// per frame, once per GUI event.
					Send(script, "OnGUI");
				}
			EndFrame();
		}

		void TakeInput()
		{
			Input.keysDown = new HashSet<KeyCode>(keys);
			Input.buttonsDown = new HashSet<string>(buttons);
			keys.Clear();
			buttons.Clear();
			Input.mouseUp = releasing;
			Input.mouseDown = !releasing && click.HasValue;
			releasing = Input.mouseDown;
			if (Input.mouseDown)
				Input.mousePoint = click.Value;
			else if (Input.mouseUp)
				click = null;
		}

		static bool Live(MonoBehaviour script) => !script.destroyed && script.gameObject.active;

		void SendAll(string message)
		{
			foreach (MonoBehaviour script in Scripts())
				if (Live(script) && script.enabled && script.started)
					Send(script, message);
		}

		void RunInvokes()
		{
			Call call;
			while ((call = invokes.Where(c => c.due <= Time.elapsed).OrderBy(c => c.due).ThenBy(c => c.order).FirstOrDefault()) != null)
			{
				invokes.Remove(call);
				if (!call.target.destroyed)
					Send(call.target, call.method);
			}
		}

		/// <summary>The message goes to the method of that name, whatever its access; an exception goes to the log.</summary>
		internal void Send(Object target, string message, params object[] args)
		{
			GameObject o = target as GameObject;
			if (o)
			{
				foreach (MonoBehaviour script in o.components.OfType<MonoBehaviour>().ToList())
					Send(script, message, args);
				return;
			}
			MethodInfo method = target.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, args.Select(a => a.GetType()).ToArray(), null);
			try
			{
				method?.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.Log(e.InnerException);
			}
		}

		void EndFrame()
		{
			foreach (var destroy in destroys.Where(d => d.Value <= Time.elapsed).ToList())
			{
				destroys.Remove(destroy);
				destroy.Key.Remove();
			}
			if (levelToLoad == null)
				return;
			int index = levelToLoad.Value;
			levelToLoad = null;
			if (!scenes.ContainsKey(index))
			{
				Debug.Log("Scene " + index + " is not in the build");
				return;
			}
			foreach (GameObject o in objects.ToList())
				o.Remove();
			invokes.Clear();
			destroys.Clear();
			ignored.Clear();
			overlapping.Clear();
			Application.loadedLevel = index;
			Application.loadedLevelName = scenes[index].Key;
			scenes[index].Value();
		}
	}
}
