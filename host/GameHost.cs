// The start's command loop: feeds typed input to the engine stand-in, runs frames and prints what a
// player would see. The tests drive the game through this same class, in a process of its own.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace Host
{
	public class GameHost
	{
		public const string BootScene = "Boot";
		public const string Ready = "-- ready";

		public void Start()
		{
			Scenes.RegisterAll();
			Engine.LoadScene(BootScene);
			Engine.Step();
			Console.WriteLine(Ready);
		}

		public void Quit()
		{
			if (!Engine.QuitRequested)
			{
				Engine.Quit();
			}
		}

		/// <summary>Runs one command line; false ends the program.</summary>
		public bool Run(string line)
		{
			string[] words = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0)
			{
				return true;
			}
			string arg = words.Length > 1 ? words[1].Trim() : "";
			try
			{
				switch (words[0])
				{
				case "quit":
					return false;
				case "wait":
					Engine.RunSeconds(float.Parse(arg, CultureInfo.InvariantCulture));
					break;
				case "tap":
					Tap(arg);
					break;
				case "key":
					Key(arg);
					break;
				case "click":
					GUI.SimulateClick(arg);
					Engine.Step();
					break;
				case "type":
					string[] parts = arg.Split(new[] { ' ' }, 2);
					GUI.SimulateType(int.Parse(parts[0]), parts.Length > 1 ? parts[1] : "");
					Engine.Step();
					break;
				case "swipe":
					Swipe(arg);
					break;
				case "look":
					Look();
					break;
				case "touch":
					Touch(arg);
					break;
				case "hold":
					Hold(arg);
					break;
				default:
					Console.WriteLine("unknown command: " + words[0] + " (tap NAME, key NAME, click LABEL, type N TEXT, swipe up|down|left|right, touch NAME|up|down|left|right [SECONDS], hold NAME|off, wait SECONDS, look, quit)");
					break;
				}
			}
			catch (Exception e)
			{
				Console.WriteLine("error: " + e.Message);
			}
			// The game quit (Application.Quit): the program ends, as the app closes on a phone.
			if (Engine.QuitRequested)
			{
				return false;
			}
			Console.WriteLine(Ready);
			return true;
		}

		/// <summary>The active object of that name (or path), pressed and released through the camera that shows it.</summary>
		void Tap(string name)
		{
			GameObject target = Target(name);
			if (target == null)
			{
				return;
			}
			Vector3 point = ScreenPoint(target);
			Input.SimulateMouse(true, point);
			Engine.Step();
			Input.SimulateMouse(false, point);
			Engine.Step();
		}

		/// <summary>The active object of that name or path; says so when there is none.</summary>
		static GameObject Target(string name)
		{
			GameObject target = GameObject.Find(name);
			if (target == null)
			{
				Console.WriteLine("no active object named " + name);
			}
			return target;
		}

		static Vector3 ScreenPoint(GameObject target)
		{
			Camera camera = null;
			UIInputManager input = UnityEngine.Object.FindObjectOfType(typeof(UIInputManager)) as UIInputManager;
			if (input != null && input.m_UICamera != null && (input.m_UICamera.cullingMask & (1 << target.layer)) != 0)
			{
				camera = input.m_UICamera;
			}
			foreach (Camera c in Camera.allCameras)
			{
				if (camera == null && (c.cullingMask & (1 << target.layer)) != 0)
				{
					camera = c;
				}
			}
			Collider collider = target.GetComponent<Collider>();
			Vector3 centre = collider != null ? collider.bounds.center : target.transform.position;
			return camera != null ? camera.WorldToScreenPoint(centre) : new Vector3(Screen.width / 2, Screen.height / 2, 0);
		}

		void Key(string name)
		{
			KeyCode key = (KeyCode)Enum.Parse(typeof(KeyCode), name, true);
			Input.SimulateKey(key, true);
			Engine.Step();
			Input.SimulateKey(key, false);
			Engine.Step();
		}

		/// <summary>A finger drawn across the middle of the screen over a few frames.</summary>
		void Swipe(string direction)
		{
			Vector3 from = new Vector3(Screen.width / 2, Screen.height / 2, 0);
			Vector3 step;
			switch (direction)
			{
			case "up": step = new Vector3(0, 40, 0); break;
			case "down": step = new Vector3(0, -40, 0); break;
			case "left": step = new Vector3(-60, 0, 0); break;
			case "right": step = new Vector3(60, 0, 0); break;
			default: Console.WriteLine("swipe up, down, left or right"); return;
			}
			for (int i = 0; i <= 5; i++)
			{
				Input.SimulateMouse(true, from + step * i);
				Engine.Step();
			}
			Input.SimulateMouse(false, from + step * 5);
			Engine.Step();
		}

		// The finger that "hold" keeps on the screen (standing still) until "hold off".
		Vector2? m_Held;

		/// <summary>
		/// A finger (a touch, as the story's HUD and comic read input) on the active object of that name,
		/// kept down SECONDS (a tap when none), or drawn up/down/left/right from the middle of the screen.
		/// While "hold" keeps a finger down, this is the second finger.
		/// </summary>
		void Touch(string arg)
		{
			string[] parts = arg.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			Vector2 from, to;
			if (parts.Length == 0 || !FingerPoints(parts[0], out from, out to))
			{
				return;
			}
			int finger = m_Held.HasValue ? 1 : 0;
			Input.SimulateTouch(finger, from, TouchPhase.Began);
			Engine.Step();
			if (to.x != from.x || to.y != from.y)
			{
				Input.SimulateTouch(finger, to, TouchPhase.Moved);
				Engine.Step();
			}
			if (parts.Length > 1)
			{
				Engine.RunSeconds(float.Parse(parts[1], CultureInfo.InvariantCulture));
			}
			Input.SimulateTouch(finger, to, TouchPhase.Ended);
			Engine.Step();
		}

		/// <summary>A finger put down on the object of that name and left there while later commands run; "hold off" lifts it.</summary>
		void Hold(string name)
		{
			Vector2 from, to;
			if (name == "off" && m_Held.HasValue)
			{
				Input.SimulateTouch(0, m_Held.Value, TouchPhase.Ended);
				m_Held = null;
				Engine.Step();
			}
			else if (name != "off" && !m_Held.HasValue && FingerPoints(name, out from, out to))
			{
				m_Held = from;
				Input.SimulateTouch(0, from, TouchPhase.Began);
				Engine.Step();
			}
		}

		static bool FingerPoints(string target, out Vector2 from, out Vector2 to)
		{
			from = new Vector2(Screen.width / 2, Screen.height / 2);
			switch (target)
			{
			case "up": to = from + new Vector2(0, 200); return true;
			case "down": to = from - new Vector2(0, 200); return true;
			case "left": to = from - new Vector2(200, 0); return true;
			case "right": to = from + new Vector2(200, 0); return true;
			}
			GameObject obj = Target(target);
			if (obj == null)
			{
				to = from;
				return false;
			}
			from = to = ScreenPoint(obj);
			return true;
		}

		/// <summary>The scene, the current menu screen and the texts shown.</summary>
		static void Look()
		{
			Console.WriteLine("scene: " + Application.loadedLevelName);
			if (UnityEngine.Object.FindObjectOfType(typeof(UIHelper)) != null)
			{
				Console.WriteLine("screen: " + UIHelper.currentScreen);
			}
			foreach (TextMesh text in UnityEngine.Object.FindObjectsOfType(typeof(TextMesh)))
			{
				if (text.gameObject.activeInHierarchy && !string.IsNullOrEmpty(text.text))
				{
					string name = text.gameObject.name == "Name" && text.transform.parent != null ? text.transform.parent.name : text.gameObject.name;
					Console.WriteLine("text " + name + ": " + text.text.Replace("\n", " "));
				}
			}
			foreach (string text in GUI.LastFrameTexts)
			{
				Console.WriteLine("gui: " + text);
			}
			// The story's hero: his health bar and where he is along the stage.
			PlayerSP hero = UnityEngine.Object.FindObjectOfType(typeof(PlayerSP)) as PlayerSP;
			if (hero != null)
			{
				Console.WriteLine("hero " + hero.name + ": health " + hero.CurrHealth.ToString(CultureInfo.InvariantCulture) + "/"
					+ hero.Health.ToString(CultureInfo.InvariantCulture) + ", z " + hero.transform.position.z.ToString("0.0", CultureInfo.InvariantCulture));
			}
		}
	}
}
