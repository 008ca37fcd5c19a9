using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

// One class, so the tests run one at a time on the engine's static state.
public class JobTests
{
	class Keeper : Persistent<Keeper> { }

	public JobTests()
	{
		Engine.Reset("Boot", "Loading", "EntryPointScene");
		foreach (var f in typeof(ActionContainer).Assembly.GetTypes().SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.NonPublic)))
			if (typeof(Delegate).IsAssignableFrom(f.FieldType)) f.SetValue(null, null);
	}

	// Fills a serialized field, as Unity does from the scene before the object is activated.
	static void Set(object o, string field, object value) =>
		o.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(o, value);

	static Func<int> Count(ref Action action)
	{
		int n = 0;
		action += () => n++;
		return () => n;
	}

	// The boot scene's kept hubs.
	static void Hubs()
	{
		var go = new GameObject();
		go.AddComponent<ActionContainer>();
		go.AddComponent<GUIActions>();
		go.AddComponent<DelegateContainer>();
	}

	static Collider Collider(string tag) => new GameObject { tag = tag }.AddComponent<Collider>();

	[Fact]
	public void ActionContainerKeepsEveryActionRaisableWhileEnabled() => HubWhileEnabled<ActionContainer>(11);

	[Fact]
	public void GUIActionsKeepsEveryActionRaisableWhileEnabled() => HubWhileEnabled<GUIActions>(10);

	static void HubWhileEnabled<T>(int count) where T : MonoBehaviour
	{
		var hub = new GameObject().AddComponent<T>();
		var actions = typeof(T).GetFields(BindingFlags.Static | BindingFlags.NonPublic);
		Assert.Equal(count, actions.Length);
		foreach (var f in actions) ((Action)f.GetValue(null))();
		hub.enabled = false;
		Assert.All(actions, f => Assert.Null(f.GetValue(null)));
	}

	[Fact]
	public void LogDelegatesAreCallableWhileTheObjectExists()
	{
		var log = new GameObject().AddComponent<LogDelegates>();
		LogDelegates.mdelLevelFailedLog(1, 30, true);
		LogDelegates.mdelLevelCompletedLog(1, 30, false);
		LogDelegates.mdelLevelLeftLog(1, 30);
		Object.Destroy(log.gameObject);
		Assert.Null(LogDelegates.mdelLevelFailedLog);
		Assert.Null(LogDelegates.mdelLevelCompletedLog);
		Assert.Null(LogDelegates.mdelLevelLeftLog);
	}

	static LoadingScreen LoadingScene(out Image bg, out Text progress)
	{
		var go = new GameObject();
		go.SetActive(false);
		var screen = go.AddComponent<LoadingScreen>();
		bg = new GameObject().AddComponent<Image>();
		progress = new GameObject().AddComponent<Text>();
		Set(screen, "mobjBgTexture", bg.gameObject);
		Set(screen, "mobjProgressImg", progress.gameObject);
		go.SetActive(true);
		return screen;
	}

	[Fact]
	public void LoadingScreenFadesInThenLoadsTheEntryScene()
	{
		LoadingScene(out var bg, out var progress);
		Engine.Frame(.5f);
		Assert.Equal(.25f, bg.color.a, 3);
		Assert.True(bg.enabled);
		Engine.Frame(.5f);
		Engine.Frame(.5f);
		Assert.False(bg.enabled);
		Assert.Equal(0, bg.color.a);
		Engine.Frame(.5f);
		Engine.Frame(.5f);
		Assert.Null(progress.text);
		Engine.Frame(.5f);
		Assert.Equal("Loading: 25%", progress.text);
		Engine.Frame(.5f);
		Engine.Frame(.5f);
		Engine.Frame(.5f);
		Assert.Equal("EntryPointScene", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void EndSceneFadesToBlackAndLoadsTheEntrySceneAtNinetyFivePercent()
	{
		var screen = LoadingScene(out var bg, out _);
		int loads = 0;
		Action<Scene, LoadSceneMode> countLoad = (_, _) => loads++;
		SceneManager.sceneLoaded += countLoad;
		Engine.Frame(.5f);
		screen.EndScene();
		Assert.Equal(.8125f, bg.color.a, 3);
		for (int i = 0; i < 5; i++) Engine.Frame(0);
		Assert.Equal("Boot", SceneManager.GetActiveScene().name);
		Engine.Frame(.5f);
		screen.EndScene();
		screen.EndScene();
		Assert.True(bg.enabled && bg.color.a >= .95f);
		for (int i = 0; i < 10; i++) { Engine.Frame(0); if (screen) screen.EndScene(); }
		Assert.Equal("EntryPointScene", SceneManager.GetActiveScene().name);
		SceneManager.sceneLoaded -= countLoad;
		Assert.Equal(1, loads);
	}

	[Fact]
	public void UndiableObjectSurvivesLoadsAndHidesItsCanvasUnlessTaggedGUI()
	{
		var hidden = new GameObject();
		var canvas = hidden.AddComponent<Canvas>();
		hidden.AddComponent<MakeObjUndiable>();
		var gui = new GameObject { tag = "GUI" };
		var guiCanvas = gui.AddComponent<Canvas>();
		gui.AddComponent<MakeObjUndiable>();
		var other = new GameObject();
		SceneManager.LoadScene(1);
		Engine.Frame(.1f);
		Assert.False(canvas.enabled);
		Assert.True(guiCanvas.enabled);
		Assert.True(hidden && gui);
		Assert.True(other == null);
	}

	[Fact]
	public void BootKeepsItsObjectAndLoadsTheLoadingScene()
	{
		var boot = new GameObject();
		boot.SetActive(false);
		boot.AddComponent<MakePoolsAndDataset>().mobjCars = new List<GameObject>();
		boot.AddComponent<LoadFirstScene>().enabled = false;
		boot.SetActive(true);
		Engine.Frame(.1f);
		Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
		Assert.True(boot);
	}

	static (bl_MiniMap, GameObject, GameObject) Minimap(MapUtils.MinimapUtilMode mode)
	{
		var go = new GameObject();
		go.SetActive(false);
		var map = go.AddComponent<bl_MiniMap>();
		var utils = go.AddComponent<MapUtils>();
		utils.mobjMinimapUtilMode = mode;
		utils.mobjMapLeft = new GameObject("MapLeft");
		utils.mobjMapRight = new GameObject("MapRight");
		go.SetActive(true);
		return (map, utils.mobjMapLeft, utils.mobjMapRight);
	}

	[Fact]
	public void SideMinimapFollowsTheCarAndShowsTheMapAwayFromTheSteering()
	{
		Hubs();
		var car = new GameObject();
		car.AddComponent<RCCCarControllerV2>();
		var (map, left, right) = Minimap(MapUtils.MinimapUtilMode.CamSideUtil);
		for (int i = 0; i < 2; i++)
		{
			var button = new GameObject("Item[Button](Clone)");
			button.AddComponent<CanvasGroup>().alpha = 0;
			button.transform.SetParent(right.transform);
		}
		Engine.Frame(.5f);
		Assert.Same(car, map.m_Target);
		Assert.True(right.activeSelf);
		Engine.Frame(1);
		Assert.True(left.activeSelf);
		Assert.False(right.activeSelf);
		Assert.Equal(2, left.transform.childCount);
		Assert.Equal(1, left.transform.GetChild(1).GetComponent<CanvasGroup>().alpha);

		foreach (var hide in new[] { ActionContainer.mobjActionObstacleHit, GUIActions.mobjActionLoadingShow, GUIActions.mobjActionsHideMobileIp })
		{
			GUIActions.mobjActionsShowMobileIp();
			hide();
			Assert.False(left.activeSelf || right.activeSelf);
		}
		PlayerPrefs.SetInt("SteerControlSideIsLhs", 1);
		GUIActions.mobjActionSteerSideChanged();
		Assert.False(left.activeSelf || right.activeSelf);
		GUIActions.mobjActionsShowMobileIp();
		Assert.True(right.activeSelf);
		Assert.False(left.activeSelf);
		Assert.Equal(2, right.transform.childCount);
		PlayerPrefs.SetInt("SteerControlSideIsLhs", 0);
		GUIActions.mobjActionSteerSideChanged();
		Assert.True(left.activeSelf);
	}

	[Fact]
	public void FollowMinimapOnlySetsTheTarget()
	{
		Hubs();
		var car = new GameObject();
		car.AddComponent<RCCCarControllerV2>();
		var (map, left, right) = Minimap(MapUtils.MinimapUtilMode.CamFollowUtil);
		Engine.Frame(2);
		ActionContainer.mobjActionObstacleHit();
		Assert.Same(car, map.m_Target);
		Assert.True(left.activeSelf && right.activeSelf);
	}

	static AudioSource MenuMusic()
	{
		var go = new GameObject();
		go.SetActive(false);
		var audio = go.AddComponent<AudioSource>();
		Set(go.AddComponent<MenuSound>(), "mobjAudioSourceMenu", audio);
		go.SetActive(true);
		return audio;
	}

	[Fact]
	public void MenuMusicPlaysOnMenuEventsAndStopsOnMissionStart()
	{
		Hubs();
		var audio = MenuMusic();
		Engine.Frame(.1f);
		Assert.True(audio.isPlaying && audio.loop);
		foreach (var play in new[] { GUIActions.mobjPlayMenuAudio, GUIActions.mobjActionLoadingHide, ActionContainer.mobjHomeClicked })
		{
			GUIActions.mobjStopMenuAudio();
			Assert.False(audio.isPlaying);
			play();
			Assert.True(audio.isPlaying);
		}
		AudioListener.volume = 0;
		GUIActions.mobjPlayMenuAudio();
		Assert.Equal(0, AudioListener.volume);
		ActionContainer.mobjMissionStart();
		Assert.False(audio.isPlaying);
	}

	[Fact]
	public void MenuMusicStaysOffWhenSoundIsOffOrUnknown()
	{
		new GameObject().AddComponent<GUIActions>();
		var audio = MenuMusic();
		Engine.Frame(.1f);
		GUIActions.mobjPlayMenuAudio();
		Assert.False(audio.isPlaying);
		PlayerPrefs.SetInt("SoundStatus", 0);
		new GameObject().AddComponent<DelegateContainer>();
		GUIActions.mobjPlayMenuAudio();
		Assert.False(audio.isPlaying);
	}

	[Fact]
	public void MobileInputPanelShowsAndHidesWithTheSteering()
	{
		Hubs();
		var steeringOn = Count(ref GUIActions.mobjSteeringToggleOn);
		var steeringOff = Count(ref GUIActions.mobjSteeringToggleOff);
		var panel = new GameObject();
		var group = panel.AddComponent<CanvasGroup>();
		panel.AddComponent<MobileIpActionsListener>();
		Engine.Frame(.1f);
		GUIActions.mobjActionsHideMobileIp();
		Assert.True(panel.activeSelf);
		Assert.Equal(0, group.alpha);
		Assert.Equal(1, steeringOff());
		panel.SetActive(false);
		GUIActions.mobjActionsShowMobileIp();
		Assert.True(panel.activeSelf);
		Assert.Equal(1, group.alpha);
		Assert.Equal(1, steeringOn());
	}

	[Fact]
	public void ParkingObstacleOffersSaveMeToThePlayerOnly()
	{
		Hubs();
		var saveme = Count(ref ActionContainer.mobjActionSaveme);
		var obstacle = new GameObject();
		obstacle.AddComponent<ObstacleParking>();
		foreach (var tag in new[] { "Player", "PlayerBody", "Road" })
			obstacle.SendMessage("OnTriggerEnter", Collider(tag));
		Assert.Equal(2, saveme());
	}

	[Fact]
	public void LeavingTheRoadAfterACheckpointOffersSaveMeUnlessBackWithinTwoSeconds()
	{
		Hubs();
		var saveme = Count(ref ActionContainer.mobjActionSaveme);
		var car = Collider("Player");
		car.gameObject.AddComponent<OffRoadDetector>();
		var road = Collider("Road");
		new GameObject().AddComponent<CheckPointDetector>().gameObject.SendMessage("OnTriggerExit", car);
		car.gameObject.SendMessage("OnTriggerExit", road);
		Engine.Frame(1.5f);
		car.gameObject.SendMessage("OnTriggerEnter", road);
		Engine.Frame(1);
		Assert.Equal(0, saveme());
		car.gameObject.SendMessage("OnTriggerExit", road);
		Engine.Frame(1.5f);
		Assert.Equal(0, saveme());
		Engine.Frame(.5f);
		Assert.Equal(1, saveme());
	}

	[Fact]
	public void OffRoadSaveMeIsOffBeforeACheckpointAndAfterParkingOrMissionDone()
	{
		Hubs();
		var saveme = Count(ref ActionContainer.mobjActionSaveme);
		var car = Collider("Player");
		car.gameObject.AddComponent<OffRoadDetector>();
		var road = Collider("Road");
		var checkpoint = new GameObject();
		checkpoint.AddComponent<CheckPointDetector>();
		var parking = new GameObject();
		parking.AddComponent<CancelGameOver>();
		checkpoint.SendMessage("OnTriggerExit", road);
		car.gameObject.SendMessage("OnTriggerExit", road);
		Engine.Frame(2);
		foreach (var stop in new Action[] { () => parking.SendMessage("OnTriggerEnter", car), ActionContainer.mobjMissionDone })
		{
			checkpoint.SendMessage("OnTriggerExit", car);
			stop();
			car.gameObject.SendMessage("OnTriggerExit", road);
			Engine.Frame(2);
		}
		Assert.Equal(0, saveme());
	}

	[Fact]
	public void OffRoad4x4RaisesObstacleHitForAnyContactNotAllowed()
	{
		Hubs();
		var hits = Count(ref ActionContainer.mobjActionObstacleHit);
		var car = new GameObject();
		car.AddComponent<OffRoadListener_4X4>();
		foreach (var tag in new[] { "Player", "Road", "Box", "Mission", "Tree" })
		{
			var other = Collider(tag);
			car.SendMessage("OnTriggerEnter", other);
			car.SendMessage("OnTriggerExit", other);
			foreach (var message in new[] { "OnCollisionEnter", "OnCollisionStay", "OnCollisionExit" })
				car.SendMessage(message, new Collision { collider = other });
		}
		Assert.Equal(5, hits());
	}

	[Fact]
	public void ParkingCompletesTheMissionOnceWhenAllFiveWallsAreHit()
	{
		Hubs();
		var done = Count(ref ActionContainer.mobjMissionDone);
		var park = new GameObject().AddComponent<ParkController>();
		for (int i = 0; i < 4; i++) park.WallHit(i);
		Assert.Equal(0, done());
		park.WallHit(4);
		park.WallHit(0);
		Assert.Equal(1, done());
	}

	[Fact]
	public void EscapePausesAndResumesOnlyWhileResumeIsAllowed()
	{
		var font = new Font();
		var go = new GameObject();
		go.SetActive(false);
		var pause = go.AddComponent<PauseMenu_Parking>();
		Set(pause, "mFontPauseMenuFont", font);
		go.SetActive(true);
		Time.timeScale = AudioListener.volume = 0;
		Engine.Frame(.1f);
		Assert.Equal(1, Time.timeScale);
		Assert.Same(font, GUI.skin.box.font);
		Assert.Same(font, GUI.skin.button.font);
		Engine.Press("escape");
		Engine.Frame(.1f);
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(0, AudioListener.volume);
		Engine.Press("escape");
		Engine.Frame(.1f);
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(1, AudioListener.volume);
		pause.mbAllowResume = false;
		Engine.Press("escape");
		Engine.Frame(.1f);
		Engine.Press("escape");
		Engine.Frame(.1f);
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void PersistentFindsOrCreatesItsInstanceAndASecondDestroysItself()
	{
		var canvas = new GameObject().AddComponent<Canvas>();
		Assert.Same(canvas, Persistent<Canvas>.Instance);
		var keeper = Persistent<Keeper>.Instance;
		Assert.True(keeper);
		var second = new GameObject().AddComponent<Keeper>();
		Assert.True(second.gameObject == null);
		Assert.Same(keeper, Persistent<Keeper>.Instance);
	}

	[Fact]
	public void ReliveCarsHidesAllGUIAtStart()
	{
		Hubs();
		var hideAll = Count(ref GUIActions.mobjActionAllHide);
		new GameObject().AddComponent<RCCCarControllerV2>();
		new GameObject().AddComponent<ReliveCars>();
		Engine.Frame(.1f);
		Assert.Equal(1, hideAll());
	}
}
