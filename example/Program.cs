// The start: does Unity's part as host on the engine stand-in. It builds the objects each scene
// would hold, fills their serialized fields before activating them, runs frames and prints what
// the game does. It holds no game logic of its own.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

static class Program
{
	static void Set(object o, string field, object value) =>
		o.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(o, value);

	static void Main()
	{
		Engine.Reset("Boot", "Loading", "EntryPointScene", "Parking");
		foreach (var hub in new[] { typeof(ActionContainer), typeof(GUIActions) })
			foreach (var f in hub.GetFields(BindingFlags.Static | BindingFlags.NonPublic))
				f.SetValue(null, Delegate.Combine((Delegate)f.GetValue(null), (Action)(() => Console.WriteLine("action: " + f.Name))));

		Text progress = null;
		AudioSource music = null;
		GameObject car = null, checkpoint = null, obstacle = null, mapLeft = null, mapRight = null;
		Collider road = null;
		ParkController park = null;
		bl_MiniMap map = null;
		SceneManager.sceneLoaded += (scene, mode) =>
		{
			Console.WriteLine("scene loaded: " + scene.name);
			if (scene.buildIndex == 1)
			{
				var screen = new GameObject("LoadingScreen");
				screen.SetActive(false);
				var bg = new GameObject("Background");
				bg.AddComponent<Image>();
				progress = new GameObject("Progress").AddComponent<Text>();
				var loading = screen.AddComponent<LoadingScreen>();
				Set(loading, "mobjBgTexture", bg);
				Set(loading, "mobjProgressImg", progress.gameObject);
				music = screen.AddComponent<AudioSource>();
				Set(screen.AddComponent<MenuSound>(), "mobjAudioSourceMenu", music);
				screen.SetActive(true);
			}
			else if (scene.buildIndex == 3)
			{
				car = new GameObject("Car") { tag = "Player" };
				car.AddComponent<Collider>();
				car.AddComponent<RCCCarControllerV2>();
				car.AddComponent<OffRoadDetector>().Vehicle = car;
				checkpoint = new GameObject("CheckPoint");
				checkpoint.AddComponent<CheckPointDetector>();
				road = new GameObject("Road") { tag = "Road" }.AddComponent<Collider>();
				new GameObject("ParkingArea").AddComponent<CancelGameOver>();
				obstacle = new GameObject("Obstacle");
				obstacle.AddComponent<ObstacleParking>();
				park = new GameObject("ParkController").AddComponent<ParkController>();
				var minimap = new GameObject("Minimap");
				minimap.SetActive(false);
				map = minimap.AddComponent<bl_MiniMap>();
				var utils = minimap.AddComponent<MapUtils>();
				utils.mobjMapLeft = mapLeft = new GameObject("MapLeft");
				utils.mobjMapRight = mapRight = new GameObject("MapRight");
				minimap.SetActive(true);
				var panel = new GameObject("MobileInput");
				panel.AddComponent<CanvasGroup>();
				panel.AddComponent<MobileIpActionsListener>();
				new GameObject("ReliveCars").AddComponent<ReliveCars>();
				var menu = new GameObject("PauseMenu");
				menu.SetActive(false);
				Set(menu.AddComponent<PauseMenu_Parking>(), "mFontPauseMenuFont", new Font());
				menu.SetActive(true);
			}
		};

		var hubs = new GameObject("Hubs");
		hubs.AddComponent<MakeObjUndiable>();
		hubs.AddComponent<ActionContainer>();
		hubs.AddComponent<GUIActions>();
		hubs.AddComponent<LogDelegates>();
		hubs.AddComponent<DelegateContainer>();
		var boot = new GameObject("MakePoolsAndDataset");
		boot.SetActive(false);
		boot.AddComponent<MakePoolsAndDataset>().mobjCars = new List<GameObject>();
		boot.AddComponent<LoadFirstScene>().enabled = false;
		boot.SetActive(true);
		while (SceneManager.GetActiveScene().buildIndex != 1) Engine.Frame(.1f);

		Engine.Frame(.1f);
		Console.WriteLine("menu music playing: " + music.isPlaying);
		string shown = null;
		while (SceneManager.GetActiveScene().name != "EntryPointScene")
		{
			Engine.Frame(.1f);
			if (progress && progress.text != shown) Console.WriteLine(shown = progress.text);
		}

		SceneManager.LoadScene("Parking");
		Engine.Frame(.1f);
		Engine.Frame(1.1f);
		Console.WriteLine($"minimap target: {map.m_Target.name}, shown: {(mapLeft.activeSelf ? mapLeft : mapRight).name}");
		Console.WriteLine("drive out of the checkpoint, off the road for 2.5 s");
		checkpoint.SendMessage("OnTriggerExit", car.GetComponent<Collider>());
		car.SendMessage("OnTriggerExit", road);
		Engine.Frame(2.5f);
		Console.WriteLine("drive into the obstacle");
		obstacle.SendMessage("OnTriggerEnter", car.GetComponent<Collider>());
		for (int i = 0; i < 5; i++)
		{
			Console.WriteLine("hit wall " + i);
			park.WallHit(i);
		}
		for (int i = 0; i < 2; i++)
		{
			Engine.Press("escape");
			Engine.Frame(.1f);
			Console.WriteLine("escape: time scale " + Time.timeScale);
		}
	}
}
