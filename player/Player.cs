// The start: does the Unity player's part. It builds the blank scene (Scene.txt names the UI ids, the
// prefabs and the inspector references that the scripts read; nothing is placed or drawn), points the
// game at the server, runs frames and reads typed commands.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;

public static class Player
{
	static readonly Assembly m_Game = typeof(Main).Assembly;
	static readonly Dictionary<string, string[]> m_Fields = new Dictionary<string, string[]>();
	static readonly Dictionary<string, string[]> m_Values = new Dictionary<string, string[]>();
	static Main m_Main;
	static StringBuilder m_Output = new StringBuilder();

	public static int Run(string[] args)
	{
		string server = Environment.GetEnvironmentVariable("GAMESERVER_URL");
		for (int i = 0; i + 1 < args.Length; i++)
			if (args[i] == "--server") server = args[i + 1];
		BuildScene(server ?? "http://127.0.0.1:8090/");
		string line;
		while (!Host.QuitRequested && (line = Console.ReadLine()) != null)
		{
			string shown = Execute(line, false);
			if (shown.Length > 0) Console.Write(shown);
			if (line.Trim() == "quit") break;
		}
		return 0;
	}

	/// <summary>
	/// A fresh scene, as a scene load makes it: the UI root with one placeholder a UI id, Main with
	/// its managers and windows, the prefabs; then Main wakes and the game runs its first second.
	/// Returns what the game logged.
	/// </summary>
	public static string BuildScene(string server)
	{
		Host.Reset();
		Host.Log += line => m_Output.AppendLine(line);
		PHPServerLayer.url = server;
		NGUI_IDManager.m_IDList.Clear();
		typeof(NGUI_IDManager).GetField("m_Init", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
		// The error texts load after each login and append: a fresh start has none yet.
		((IList)typeof(ErrorList).GetField("m_ErrorList", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
		m_Fields.Clear();
		m_Values.Clear();

		GameObject cameraObj = new GameObject("Main Camera");
		cameraObj.tag = "MainCamera";
		Camera camera = cameraObj.AddComponent<Camera>();
		camera.orthographicSize = 1f;
		camera.nearClipPlane = -10f;
		UICamera.currentCamera = camera;

		// As NGUI's UIRoot: the screen is 2 world units tall, and a UI part's local unit is a pixel.
		GameObject uiRoot = new GameObject("UI Root (2D)");
		uiRoot.transform.localScale = Vector3.one * (2f / Screen.height);
		uiRoot.SetActive(false);
		GameObject mainObj = new GameObject("Main");
		mainObj.SetActive(false);
		m_Main = mainObj.AddComponent<Main>();

		List<Component> filled = new List<Component>();
		string path = Path.Combine(AppContext.BaseDirectory, "Scene.txt");
		foreach (string raw in File.ReadAllLines(path))
		{
			string[] w = raw.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			if (w.Length < 2 || w[0].StartsWith("#")) continue;
			string[] types = w.Skip(2).ToArray();
			switch (w[0])
			{
			case "id":
				foreach (int id in Range(w[1]))
				{
					// A window of its own (an NGUI_MyPanelManager at N0) holds N1-N9 and sits beside
					// its N00 window, not in it.
					NGUI_ID[] placed = uiRoot.GetComponentsInChildren<NGUI_ID>(true);
					NGUI_ID panel = placed.FirstOrDefault(p => "in=" + p.m_ID == types.FirstOrDefault(t => t.StartsWith("in=")))
						?? placed.FirstOrDefault(p => p.m_ID == id / 10 * 10 && p.m_ID != id && p.GetComponent<NGUI_MyPanelManager>() != null)
						?? (types.Contains("NGUI_MyPanelManager") && id % 100 != 0 ? null : placed.FirstOrDefault(p => p.m_ID == id / 100 * 100 && p.m_ID != id));
					GameObject obj = Child(panel != null ? panel.gameObject : uiRoot, "id" + id);
					obj.AddComponent<NGUI_ID>().m_ID = id;
					filled.AddRange(AddComponents(obj, types.Where(t => t != "hidden")));
					obj.SetActive(!types.Contains("hidden"));
				}
				break;
			case "prefab":
				GameObject prefab = new GameObject(w[1]);
				Host.RegisterPrefab(w[1], prefab);
				filled.AddRange(AddComponents(prefab, types));
				break;
			case "field":
				m_Fields[w[1]] = types;
				break;
			case "value":
				m_Values[w[1]] = types;
				break;
			}
		}

		foreach (FieldInfo field in typeof(Main).GetFields().Where(f => f.Name.StartsWith("temp_")))
		{
			Component c = Child(mainObj, field.FieldType.Name).AddComponent(field.FieldType);
			field.SetValue(m_Main, c);
			filled.Add(c);
		}
		for (int i = 0; i < filled.Count; i++)
			Fill(filled[i], filled);
		// The sound manager's clip list: a silent clip for each sound that SDT names.
		string sounds = Path.Combine(AppContext.BaseDirectory, "Resources", "GameTable", "SDT.txt");
		m_Main.temp_SFXManager.m_AudioSource = File.ReadAllLines(sounds).Skip(1).Select(l => l.Split('|')).Where(c => c.Length > 1).Select(c => new AudioClip { name = c[1] }).ToArray();

		uiRoot.SetActive(true);
		mainObj.SetActive(true);
		Host.RunFor(1f);
		return m_Output.ToString();
	}

	static IEnumerable<int> Range(string ids)
	{
		string[] ends = ids.Split('-');
		int first = int.Parse(ends[0]), last = int.Parse(ends[ends.Length - 1]);
		for (int id = first; id <= last; id++)
			yield return id;
	}

	/// <summary>
	/// A new object placed in its parent, as the editor places a child: at the parent's point and
	/// scale (a Transform's parent setter would keep the new object's world place instead).
	/// </summary>
	static GameObject Child(GameObject parent, string name)
	{
		GameObject obj = new GameObject(name);
		obj.transform.SetParent(parent.transform, false);
		return obj;
	}

	static List<Component> AddComponents(GameObject obj, IEnumerable<string> types)
	{
		List<Component> added = new List<Component>();
		foreach (string name in types)
		{
			// "field=value": that field of the parts named before it ("in=" is where the object sits,
			// "at=x,y" its place in its parent).
			string[] set = name.Split('=');
			if (set[0] == "at")
				obj.transform.localPosition = new Vector3(float.Parse(set[1].Split(',')[0], CultureInfo.InvariantCulture), float.Parse(set[1].Split(',')[1], CultureInfo.InvariantCulture), 0f);
			if (set.Length > 1)
			{
				foreach (Component part in added)
					if (part.GetType().GetField(set[0]) != null)
						part.GetType().GetField(set[0]).SetValue(part, Value(part.GetType().GetField(set[0]).FieldType, set[1]));
					else if (part.GetType().GetProperty(set[0]) != null)
						part.GetType().GetProperty(set[0]).SetValue(part, Value(part.GetType().GetProperty(set[0]).PropertyType, set[1]));
				continue;
			}
			// "UIButtonMessage:Function[:OnPress]": a relay of a click (or a press) to the object itself.
			string[] relay = name.Split(':');
			if (relay.Length > 1)
			{
				UIButtonMessage message = obj.AddComponent<UIButtonMessage>();
				message.functionName = relay[1];
				message.trigger = relay.Length > 2 ? UIButtonMessage.Trigger.OnPress : UIButtonMessage.Trigger.OnClick;
				added.Add(message);
				continue;
			}
			Type type = FindType(name);
			added.Add(obj.GetComponent(type) ?? obj.AddComponent(type));
		}
		return added;
	}

	static Type FindType(string name)
	{
		Type type = m_Game.GetType(name) ?? typeof(UIWidget).Assembly.GetType(name) ?? typeof(GameObject).Assembly.GetType("UnityEngine." + name);
		if (type == null)
			throw new ArgumentException("Scene.txt names an unknown type: " + name);
		return type;
	}

	/// <summary>
	/// The inspector references of a script: an unset field of an engine or plugin type gets a
	/// blank child of that type; a manager type gets Main's; Scene.txt names the rest.
	/// </summary>
	static void Fill(Component c, List<Component> filled)
	{
		for (Type t = c.GetType(); t != null && t.Assembly == m_Game; t = t.BaseType)
		{
			foreach (FieldInfo field in t.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly))
			{
				if (!field.IsPublic && field.GetCustomAttribute<SerializeField>() == null)
					continue;
				Type type = field.FieldType;
				object value = field.GetValue(c);
				string[] spec;
				if (m_Values.TryGetValue(t.Name + "." + field.Name, out spec))
					field.SetValue(c, Value(type, spec[0]));
				else if (m_Fields.TryGetValue(t.Name + "." + field.Name, out spec))
				{
					if (value is UnityEngine.Object && (UnityEngine.Object)value != null)
						continue;
					field.SetValue(c, FromSpec(c, field, spec, filled));
				}
				else if (type.IsArray && value is Array array && IsBlank(type.GetElementType()))
				{
					for (int i = 0; i < array.Length; i++)
						if (array.GetValue(i) == null || (UnityEngine.Object)array.GetValue(i) == null)
							array.SetValue(Blank(c.gameObject, type.GetElementType(), field.Name + i), i);
				}
				else if (value == null && type.IsArray && typeof(UnityEngine.Object).IsAssignableFrom(type.GetElementType()))
					field.SetValue(c, Array.CreateInstance(type.GetElementType(), 0)); // as Unity's serializer: never null
				else if ((value == null || (value is UnityEngine.Object o && o == null)) && IsBlank(type))
					field.SetValue(c, Blank(c.gameObject, type, field.Name));
				else if (value == null && typeof(Main).GetField("temp_" + type.Name) != null)
					field.SetValue(c, typeof(Main).GetField("temp_" + type.Name).GetValue(m_Main));
			}
		}
	}

	static object Value(Type type, string text)
	{
		// A Vector3 is written "x,y,z".
		if (type == typeof(Vector3))
		{
			float[] v = text.Split(',').Select(n => float.Parse(n, CultureInfo.InvariantCulture)).ToArray();
			return new Vector3(v[0], v[1], v[2]);
		}
		return type.IsEnum ? Enum.Parse(type, text) : Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
	}

	static bool IsBlank(Type type)
	{
		return type == typeof(GameObject) || (typeof(Component).IsAssignableFrom(type) && type.Assembly != m_Game);
	}

	static UnityEngine.Object Blank(GameObject parent, Type type, string name)
	{
		GameObject obj = Child(parent, name);
		if (type == typeof(GameObject))
			return obj;
		return obj.GetComponent(type) ?? obj.AddComponent(type);
	}

	/// <summary>
	/// "field Type.m_X A B": a child with components A and B; "prefab" first makes it a blank
	/// prefab out of the scene, and an array field gets one such element a count ("x3").
	/// </summary>
	static object FromSpec(Component c, FieldInfo field, string[] spec, List<Component> filled)
	{
		// "id N": the scene's placeholder of that UI id.
		if (spec.Length == 2 && spec[0] == "id")
		{
			GameObject found = Resources.FindObjectsOfTypeAll(typeof(NGUI_ID)).Cast<NGUI_ID>().First(n => n.m_ID == int.Parse(spec[1])).gameObject;
			return field.FieldType == typeof(GameObject) ? (object)found : found.GetComponent(field.FieldType);
		}
		// "main": the main camera; "self": the part on the script's own object (with its values).
		if (spec.Length == 1 && spec[0] == "main")
			return Camera.main;
		if (spec.Length == 1 && spec[0] == "self")
		{
			Component part = c.GetComponent(field.FieldType) ?? c.gameObject.AddComponent(field.FieldType);
			foreach (KeyValuePair<string, string[]> v in m_Values.Where(v => v.Key.StartsWith(c.GetType().Name + "." + field.Name + ".")))
			{
				FieldInfo f = part.GetType().GetField(v.Key.Substring(v.Key.LastIndexOf('.') + 1));
				f.SetValue(part, Value(f.FieldType, v.Value[0]));
			}
			return part;
		}
		// "parent": the object that holds the script's object.
		if (spec.Length == 1 && spec[0] == "parent")
			return c.transform.parent.gameObject;
		bool prefab = spec.Length > 0 && spec[0] == "prefab";
		int count = spec.Length > 1 && spec[spec.Length - 1].StartsWith("x") ? int.Parse(spec[spec.Length - 1].Substring(1)) : 1;
		string[] types = spec.Skip(prefab ? 1 : 0).Take(spec.Length - (prefab ? 1 : 0) - (count > 1 || spec[spec.Length - 1] == "x1" ? 1 : 0)).ToArray();
		Type elementType = field.FieldType.IsArray ? field.FieldType.GetElementType() : field.FieldType;
		Array items = Array.CreateInstance(elementType, count);
		for (int i = 0; i < count; i++)
		{
			// An asset (a texture): a blank one.
			if (!typeof(Component).IsAssignableFrom(elementType) && elementType != typeof(GameObject))
			{
				items.SetValue(Activator.CreateInstance(elementType), i);
				continue;
			}
			GameObject obj = new GameObject(field.Name + (count > 1 ? i.ToString() : ""));
			if (prefab)
				Host.RegisterPrefab(c.GetType().Name + "." + field.Name + i, obj);
			else if (types.Any(t => t.StartsWith("in=")))
			{
				object root = c.GetType().GetField(types.First(t => t.StartsWith("in=")).Substring(3)).GetValue(c);
				obj.transform.SetParent(root is GameObject ? ((GameObject)root).transform : ((Component)root).transform, false);
			}
			else
				obj.transform.SetParent(c.transform, false);
			List<Component> added = AddComponents(obj, types.Where(t => t != "hidden"));
			obj.SetActive(!types.Contains("hidden"));
			// A button that is a part of a script's object relays its click to that object.
			if (!prefab)
				foreach (UIButtonMessage message in added.OfType<UIButtonMessage>())
					message.target = c.gameObject;
			filled.AddRange(added);
			items.SetValue(elementType == typeof(GameObject) ? (object)obj : elementType == typeof(Transform) ? obj.transform : obj.GetComponent(elementType), i);
			// "value Type.m_array.m_x.y v0 v1 ...": element i's m_x.y is vi.
			string prefix = c.GetType().Name + "." + field.Name + ".";
			if (m_Values.Keys.Any(k => k.StartsWith(prefix)))
				foreach (Component part in added)
					Fill(part, filled);
			foreach (KeyValuePair<string, string[]> v in m_Values.Where(v => v.Key.StartsWith(prefix)))
			{
				object target = items.GetValue(i);
				string[] path = v.Key.Substring(prefix.Length).Split('.');
				for (int p = 0; p < path.Length; p++)
				{
					FieldInfo f = target.GetType().GetField(path[p], BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
					PropertyInfo pi = f == null ? target.GetType().GetProperty(path[p]) : null;
					if (p < path.Length - 1)
						target = f != null ? f.GetValue(target) : pi.GetValue(target);
					else if (f != null)
						f.SetValue(target, Value(f.FieldType, v.Value[i]));
					else
						pi.SetValue(target, Value(pi.PropertyType, v.Value[i]));
				}
			}
		}
		return field.FieldType.IsArray ? items : items.GetValue(0);
	}

	/// <summary>
	/// One typed command; then the game runs on (one second, or the wait) and what it logged is
	/// returned.
	/// </summary>
	public static string Execute(string line, bool keepLog = true)
	{
		m_Output.Clear();
		Zoom();
		string[] w = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
		float wait = 1f;
		StringBuilder answer = new StringBuilder();
		switch (w.Length > 0 ? w[0] : "")
		{
		case "click":
			GameObject target = Find(w[1]);
			// As a finger: a button whose collider the game turned off takes no click.
			if (target == null || !Visible(target) || (target.collider != null && !target.collider.enabled))
				answer.AppendLine("not shown: " + w[1]);
			else
				target.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
			break;
		case "type":
			GameObject input = Find(w[1]);
			// A popup list takes the text as the item chosen.
			if (input != null && input.GetComponent<UIPopupList>() != null)
				input.GetComponent<UIPopupList>().value = w.Length > 2 ? w[2] : "";
			else if (input == null || input.GetComponent<UIInput>() == null)
				answer.AppendLine("no input " + w[1]);
			else
				input.GetComponent<UIInput>().value = w.Length > 2 ? w[2] : "";
			break;
		case "key":
			// "key <KeyCode> down" holds it (as a modifier held over the next commands), "up" lets go.
			KeyCode key = (KeyCode)Enum.Parse(typeof(KeyCode), w[1], true);
			Host.SetKey(key, w.Length < 3 || w[2] == "down");
			Host.RunFrame();
			if (w.Length < 3)
				Host.SetKey(key, false);
			break;
		case "drag":
			Vector3[] points = line.Trim().Split(' ').Skip(1).Select(p => p.Split(',')).Select(p => new Vector3(float.Parse(p[0], CultureInfo.InvariantCulture), float.Parse(p[1], CultureInfo.InvariantCulture), 0f)).ToArray();
			// The finger also touches, and what it presses first (a collider under it) hears OnPress, then OnClick on a tap.
			GameObject pressed = Hit(points[0]);
			pressed?.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
			for (int i = 0; i < points.Length; i++)
			{
				Host.SetMouse(0, true, points[i]);
				Host.SetTouches(new Touch { position = points[i] });
				Host.RunFrame();
			}
			Host.SetMouse(0, false, points[points.Length - 1]);
			pressed?.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
			if (points.Length == 1)
				pressed?.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
			break;
		case "wait":
			wait = float.Parse(w[1], CultureInfo.InvariantCulture);
			break;
		case "show":
			Show(answer);
			wait = 0f;
			break;
		case "quit":
			Application.Quit();
			return "";
		case "":
			break;
		default:
			answer.AppendLine("commands: click <id|name>, type <id> <text>, key <KeyCode> [down|up], drag <x,y> <x,y> ..., wait <seconds>, show, quit");
			wait = 0f;
			break;
		}
		Host.RunFor(wait);
		Zoom();
		return (keepLog ? m_Output.ToString() : "") + answer;
	}

	/// <summary>
	/// The view that is shown and tapped follows camera 1's size (1 in the lobby and the stage, 2 in
	/// the editor), as the game's camera zooms the scene.
	/// </summary>
	static void Zoom()
	{
		Camera zoom = Find("1")?.GetComponent<Camera>();
		UICamera.currentCamera.orthographicSize = zoom != null ? zoom.orthographicSize : 1f;
	}

	static GameObject Hit(Vector3 point)
	{
		Ray ray = UICamera.currentCamera.ScreenPointToRay(point);
		RaycastHit hit;
		// The one on top: as NGUI's UICamera, the deepest by panel and widget depth; then the nearest
		// hit, then the one drawn nearest the camera (a collider that draws nothing of its own lies
		// where its parent is drawn).
		return UnityEngine.Object.FindObjectsOfType<Collider>()
			.Where(c => c.transform.root.name == "UI Root (2D)" && Visible(c.gameObject) && c.Raycast(ray, out hit, float.MaxValue))
			.OrderByDescending(c => Depth(c.gameObject))
			.ThenBy(c => { c.Raycast(ray, out hit, float.MaxValue); return hit.distance; })
			.ThenBy(c => Front(c.transform) ?? Front(c.transform.parent) ?? c.transform.position.z)
			.Select(c => c.gameObject).FirstOrDefault();
	}

	/// <summary>
	/// NGUI's raycast depth of a collider: its own widget's, else the lowest of the widgets inside it
	/// (0 where there is none); a widget's is its panel's depth times 1000 plus its own.
	/// </summary>
	static int Depth(GameObject obj)
	{
		UIWidget own = obj.GetComponent<UIWidget>();
		IEnumerable<UIWidget> widgets = own != null ? new[] { own } : obj.GetComponentsInChildren<UIWidget>().Where(w => w.enabled);
		return widgets.Select(w => (w.GetComponentInParent<UIPanel>()?.depth ?? 0) * 1000 + w.depth).DefaultIfEmpty(0).Min();
	}

	/// <summary>
	/// The z nearest the camera of what the object and its children draw (a sprite or a text), or
	/// null where they draw nothing.
	/// </summary>
	static float? Front(Transform t)
	{
		return t.GetComponentsInChildren<Component>()
			.Where(d => d is tk2dBaseSprite s ? s.GetCurrentSpriteDef().name != null : d is UILabel l ? !string.IsNullOrEmpty(l.text) : d is UISprite u && !string.IsNullOrEmpty(u.spriteName))
			.Select(d => (float?)d.transform.position.z).Min();
	}

	static GameObject Find(string idOrName)
	{
		int id;
		if (int.TryParse(idOrName, out id))
		{
			NGUI_ID found = NGUI_IDManager.m_IDList.Find(rdm => rdm != null && rdm.m_ID == id);
			return found != null ? found.gameObject : null;
		}
		return GameObject.Find(idOrName);
	}

	/// <summary>
	/// Live, and no panel above it faded out or moved off the screen.
	/// </summary>
	static bool Visible(GameObject obj)
	{
		Vector3 p = UICamera.currentCamera.WorldToScreenPoint(obj.transform.position);
		if (!obj.activeInHierarchy || p.x < 0 || p.y < 0 || p.x > Screen.width || p.y > Screen.height)
			return false;
		for (Transform t = obj.transform; t != null; t = t.parent)
			if (t.GetComponent<NGUI_MyPanelManager>() != null && t.GetComponent<NGUI_MyPanelManager>().alpha <= 0f)
				return false;
		return true;
	}

	static void Show(StringBuilder answer)
	{
		Camera camera = UICamera.currentCamera;
		foreach (Component widget in UnityEngine.Object.FindObjectsOfType<Component>())
		{
			string what = widget is UILabel ? "label \"" + ((UILabel)widget).text + "\"" : widget is UISprite ? "sprite " + ((UISprite)widget).spriteName : widget is UIButton ? "button" : null;
			if (what == null || !((Behaviour)widget).enabled || !Visible(widget.gameObject) || widget.transform.root.name != "UI Root (2D)")
				continue;
			NGUI_ID id = widget.GetComponent<NGUI_ID>();
			Vector3 p = camera.WorldToScreenPoint(widget.transform.position);
			answer.AppendLine((id != null ? id.m_ID.ToString() : widget.name) + " " + what + " at " + (int)p.x + "," + (int)p.y);
		}
	}
}
