/*
 * The start: does the host's part and no more. It sets up the world, loads "init" (or the scene
 * its argument names, e.g. "norteza_logo") and runs frames driven by typed lines, feeding input
 * through the "touchi" custom controller and the touch controls:
 *   press ACTION            the button down for one frame, then up
 *   hold ACTION FRAMES      the button down for that many frames, then up
 *   move X Y FRAMES         the move axes at X (right) and Y (up) for that many frames
 *   click NAME              the active, interactable button of that name is clicked
 *   slide NAME VALUE        the active slider of that name is set to VALUE
 *   drag X Y FRAMES         the joystick knob X right and Y up (pixels) for FRAMES, then let go
 *   tap NAME                the touch button of that name down for one frame, then up
 *   escape                  the Escape key pressed for one frame
 *   wait FRAMES             frames with no input
 *   look                    what the screen shows: the enemies, traps, wisp, doors and drops, and where
 *   quit
 * It prints the game's Debug.Log output and, after each line, a status line.
 */
using System;
using System.Globalization;
using NORTEZA.Helpers;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace RogueAdventure.Example
{
	public static class Program
	{
		public static void Main(string[] args)
		{
			World.Setup();
			SceneManager.LoadScene(args.Length > 0 ? args[0] : "init");
			Host.Frames(3);
			Console.WriteLine(Status());
			string line;
			while ((line = Console.ReadLine()) != null)
			{
				string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
				if (words.Length == 0)
				{
					continue;
				}
				if (words[0] == "quit")
				{
					break;
				}
				try
				{
					Run(words);
				}
				catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
				{
					Console.WriteLine("Usage: press ACTION | hold ACTION FRAMES | move X Y FRAMES | click NAME | slide NAME VALUE | drag X Y FRAMES | tap NAME | escape | wait FRAMES | look | quit");
				}
				Console.WriteLine(Status());
			}
		}

		public static void Run(string[] words)
		{
			switch (words[0])
			{
				case "press":
				case "hold":
					World.Touch.SetButtonValue(words[1], true);
					Host.Frames(words[0] == "press" ? 1 : Number(words[2]));
					World.Touch.SetButtonValue(words[1], false);
					Host.Frame();
					break;
				case "move":
					World.Touch.SetAxisValue(0, float.Parse(words[1], CultureInfo.InvariantCulture));
					World.Touch.SetAxisValue(1, float.Parse(words[2], CultureInfo.InvariantCulture));
					Host.Frames(Number(words[3]));
					World.Touch.SetAxisValue(0, 0);
					World.Touch.SetAxisValue(1, 0);
					Host.Frame();
					break;
				case "click":
					GameObject target = GameObject.Find(words[1]);
					Button button = target == null ? null : target.GetComponent<Button>();
					if (button == null || !button.interactable || !button.enabled)
					{
						Console.WriteLine("No button to click: " + words[1]);
						break;
					}
					Call(button.onClick.Invoke);
					Host.Frame();
					break;
				case "slide":
					float value = float.Parse(words[2], CultureInfo.InvariantCulture);
					Slider slider = Find<Slider>(words[1]);
					if (slider != null)
					{
						Call(() => slider.value = value);
					}
					break;
				case "drag":
					var pointer = new PointerEventData(EventSystem.current);
					pointer.position = World.JoystickRest + new Vector3(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture), 0);
					int frames = Number(words[3]);
					var joystick = Find<BobMobileJoystick>("Joystick");
					if (joystick == null)
					{
						break;
					}
					Call(() => joystick.OnDrag(pointer));
					Host.Frames(frames);
					Call(() => joystick.OnPointerUp(pointer));
					Host.Frame();
					break;
				case "tap":
					var touch = Find<BobMobileButton>(words[1]);
					if (touch == null)
					{
						break;
					}
					Call(touch.SetDownState);
					Host.Frame();
					Call(touch.SetUpState);
					Host.Frame();
					break;
				case "escape":
					Input.SetKey(KeyCode.Escape, true);
					Host.Frame();
					Input.SetKey(KeyCode.Escape, false);
					break;
				case "wait":
					Host.Frames(Number(words[1]));
					break;
				case "look":
					foreach (GameObject enemy in GameObject.FindGameObjectsWithTag("Enemy"))
					{
						Show(enemy);
					}
					foreach (Type type in new[] { typeof(DamagePlayerTrigger), typeof(DisorientPlayerTrigger), typeof(SlowDownTrigger), typeof(SelfGuidedProjectile), typeof(Objects.Door), typeof(Objects.InteractiveObject) })
					{
						foreach (Component found in Object.FindObjectsOfType(type))
						{
							Show(found.gameObject);
						}
					}
					break;
				default:
					throw new FormatException();
			}
		}

		static void Show(GameObject go)
		{
			Vector3 p = go.transform.position;
			Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "  {0} at ({1:0.0}, {2:0.0})", go.name.Replace("(Clone)", ""), p.x, p.z));
		}

		static int Number(string word)
		{
			return int.Parse(word, CultureInfo.InvariantCulture);
		}

		// The component on the active object of that name, or null once it has said there is none.
		static T Find<T>(string name) where T : Component
		{
			GameObject target = GameObject.Find(name);
			T found = target == null ? null : target.GetComponent<T>();
			if (found == null)
			{
				Console.WriteLine("No such " + typeof(T).Name + ": " + name);
			}
			return found;
		}

		// Runs the game's handler as the engine's event system does: what it throws goes to the
		// console and the run goes on.
		static void Call(Action handler)
		{
			try
			{
				handler();
			}
			catch (Exception e)
			{
				Host.Report(e);
			}
		}

		public static string Status()
		{
			GameMaster master = Singleton<GameMaster>.Instance;
			string status = string.Format(CultureInfo.InvariantCulture, "[{0:0.0}s] scene={1}", Time.time, SceneManager.GetActiveScene().name);
			if (master != null && master.CurrentPlayer != null)
			{
				Vector3 p = master.CurrentPlayer.transform.position;
				status += string.Format(CultureInfo.InvariantCulture, " player=({0:0.0}, {1:0.0}, {2:0.0})", p.x, p.y, p.z);
			}
			if (master != null && master.CurrentSessionAttributes != null)
			{
				status += " health=" + master.CurrentSessionAttributes.CurrentHealth + " vaccine=" + master.CurrentSessionAttributes.VaccineCollected;
			}
			return status;
		}
	}
}
