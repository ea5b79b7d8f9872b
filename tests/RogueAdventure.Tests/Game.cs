/*
 * Starts the game as the example does, in a fresh engine with its own save folder, and gives
 * input through the "touchi" controller. The game's static events outlive its objects, so each
 * start forgets them, as a new program run would.
 */
using System;
using System.IO;
using System.Reflection;
using NORTEZA.Helpers;
using RogueAdventure.Example;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace RogueAdventure.Tests
{
	public static class Game
	{
		public static GameMaster Master
		{
			get { return Singleton<GameMaster>.Instance; }
		}

		public static string Scene
		{
			get { return SceneManager.GetActiveScene().name; }
		}

		// The engine's random numbers start the same in every run, so a test sees the same rolls.
		public static int Seed = 1;

		// A new program run: fresh engine and statics, the given (or a new) save folder, "init" loaded.
		public static void Boot(string saveFolder = null)
		{
			Application.persistentDataPath = saveFolder ?? Path.Combine(Path.GetTempPath(), "RogueAdventureTests", Guid.NewGuid().ToString());
			foreach (Type type in typeof(GameMaster).Assembly.GetTypes())
			{
				foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
				{
					if (typeof(Delegate).IsAssignableFrom(field.FieldType) && !type.ContainsGenericParameters)
					{
						field.SetValue(null, null);
					}
				}
			}
			UnityEngine.Random.InitState(Seed);
			World.Setup();
			SceneManager.LoadScene("init");
			Host.Frames(5);
		}

		public static void Move(float x, float y, int frames)
		{
			World.Touch.SetAxisValue(0, x);
			World.Touch.SetAxisValue(1, y);
			Host.Frames(frames);
			World.Touch.SetAxisValue(0, 0);
			World.Touch.SetAxisValue(1, 0);
			Host.Frame();
		}

		public static void Press(string action)
		{
			World.Touch.SetButtonValue(action, true);
			Host.Frame();
			World.Touch.SetButtonValue(action, false);
			Host.Frame();
		}
	}
}
