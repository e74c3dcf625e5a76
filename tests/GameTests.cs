/*
 * Exercises the game's scripts inside scenes assembled through World: each test builds objects,
 * wires their fields, calls World.Load so Awake and Start run, then drives them through public
 * methods, engine steps, PlayerPrefs, SceneManager, streaming-asset files or the console, and
 * asserts on what they show. Static state such as the active scene, PlayerPrefs, SoundManager
 * volumes and Console.Out outlives a test, so several tests set or reset it first, and each
 * console capture restores the old writer before asserting.
 */
using System;
using System.IO;
using System.Reflection;
using PlatformSdk;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class GameTests
{
	/// <summary>
	/// Creates a scene object carrying a Text component and returns that component for wiring into
	/// UI fields.
	/// </summary>
	static Text AddText(string name) { return World.Add(name, typeof(Text)).GetComponent<Text>(); }

	[Fact]
	public void TaskCountsItsTypeAndRewardsAtItsGoal()
	{
		World.New();
		var ui = World.Add<UIController>("UI");
		ui.taskNameText = AddText("TaskName");
		ui.taskProgressText = AddText("TaskProgress");
		var rewards = World.Add<GameRewardsController>("Rewards");
		// Completing a task pays the reward named "completeTask", which is why money reaches
		// exactly 100 further down.
		rewards.rewards = new[] { new GameRewardsController.Reward { name = "completeTask", amount = 100 } };
		World.Load();
		// Although 5 is passed, the asserted goal lies between 1 and 4, so the test reads
		// neededProgress back instead of hard-coding it.
		var task = new Task(TaskType.KillPredator, 5);
		int goal = task.neededProgress, completed = 0;
		task.onComplete = new UnityEvent();
		task.onComplete.AddListener(() => completed++);
		Assert.InRange(goal, 1, 4);

		task.Activate();
		// Activation writes the task name with its goal count, and a zeroed progress string, into
		// the UI texts.
		Assert.Equal(("Kill " + goal + " predators", "0/" + goal), (ui.taskNameText.text, ui.taskProgressText.text));
		// Progress of a different type is rejected with false and leaves the progress text
		// untouched.
		Assert.False(task.SetProgress(TaskType.Eat, 1));
		Assert.Equal("0/" + goal, ui.taskProgressText.text);
		// Reaching the goal returns true, fills the progress text, pays 100 and fires onComplete
		// exactly once.
		Assert.True(task.SetProgress(TaskType.KillPredator, goal));
		Assert.Equal((goal + "/" + goal, 100, 1), (ui.taskProgressText.text, rewards.money, completed));

		// An unknown reward name pays nothing and does not throw.
		rewards.GetReward("unknown");
		Assert.Equal(100, rewards.money);
		// The boss task's name carries no count.
		Assert.Equal("Kill Boss", new Task(TaskType.KillBoss, 9).name);
		// Activate returns the task itself, so it can be chained, and a goal of 1 stays 1.
		Assert.Equal(1, new Task(TaskType.Eat, 1).Activate().neededProgress);
	}

	[Fact]
	public void UpgradePricesStopAtTheFirstUnsetLevel()
	{
		// level3 is unset, so the list stops after level2 and level4's 40 is never included.
		Assert.Equal(new[] { 10, 20 }, new UpgradableCloudData { level1 = 10, level2 = 20, level4 = 40 }.Prices());
		// With all ten levels set, the tenth price is level10's value of 10.
		Assert.Equal(10, new UpgradableCloudData { level1 = 1, level2 = 2, level3 = 3, level4 = 4, level5 = 5, level6 = 6, level7 = 7, level8 = 8, level9 = 9, level10 = 10 }.Prices()[9]);
	}

	[Fact]
	public void EventListenersRunOnlyOnTheirOwnTrigger()
	{
		int bought = 0, other = 0;
		UnityAction onBuy = () => bought++;
		EventManager.AddEventListener(GameEventNames.BUY, onBuy);
		EventManager.AddEventListener(GameEventNames.NO_MONEY, () => other++);

		EventManager.TriggerEvent(GameEventNames.BUY);
		// After removal the second BUY trigger reaches no listener, and triggering an unknown name
		// must not throw; the final counts are therefore (1, 0).
		EventManager.RemoveEventListener(GameEventNames.BUY, onBuy);
		EventManager.TriggerEvent(GameEventNames.BUY);
		EventManager.TriggerEvent("unknown");
		Assert.Equal((1, 0), (bought, other));
	}

	/// <summary>
	/// Builds a fresh settings scene; calling it again mimics reopening the game, so Awake reloads
	/// whatever was saved.
	/// </summary>
	static SettingsManager SettingsScene()
	{
		World.New();
		var settings = World.Add<SettingsManager>("Settings");
		settings.soundSlider = World.Add<Slider>("SoundSlider");
		settings.musicSlider = World.Add<Slider>("MusicSlider");
		settings.soundIcon = World.Add<Image>("SoundIcon");
		settings.musicIcon = World.Add<Image>("MusicIcon");
		settings.iconSoundOn = new Sprite();
		settings.iconSoundOff = new Sprite();
		settings.iconMusicOn = new Sprite();
		settings.iconMusicOff = new Sprite();
		World.Load();
		return settings;
	}

	[Fact]
	public void SoundSettingsSetVolumesAndIconsAndAreLoadedBack()
	{
		// Clears saved settings so both volumes start at their default of 1.
		PlayerPrefs.DeleteAll();
		var settings = SettingsScene();
		Assert.Equal((1f, 1f), (SoundManager.globalSoundsVolume, SoundManager.globalMusicVolume));

		settings.soundSlider.value = 0.4f;
		Assert.Equal(0.4f, SoundManager.globalSoundsVolume);
		// Toggling music on a full volume mutes it and moves the slider to 0.
		settings.ToggleMusic();
		Assert.Equal((0f, 0f), (SoundManager.globalMusicVolume, settings.musicSlider.value));

		// The rebuilt scene must restore 0.4 and 0 from PlayerPrefs and show the muted music icon.
		settings = SettingsScene();
		Assert.Equal((0.4f, 0f), (SoundManager.globalSoundsVolume, SoundManager.globalMusicVolume));
		Assert.Same(settings.iconMusicOff, settings.musicIcon.sprite);
		// Toggling from muted brings music back to full volume 1.
		settings.ToggleMusic();
		Assert.Equal((1f, 1f), (SoundManager.globalMusicVolume, settings.musicSlider.value));
	}

	/// <summary>
	/// Builds a new scene each call while SceneManager keeps the active index, so consecutive calls
	/// advance from the previous result.
	/// </summary>
	static int NextScene()
	{
		World.New();
		var swaper = World.Add<SceneSwaper>("Swaper");
		World.Load();
		swaper.NextScene();
		return SceneManager.GetActiveScene().buildIndex;
	}

	[Fact]
	public void NextSceneLoadsTheNextIndexAndWrapsToTheFirst()
	{
		// With three scenes, index 1 moves to 2, and 2 wraps back to 0.
		SceneManager.sceneCountInBuildSettings = 3;
		SceneManager.LoadScene(1);
		Assert.Equal(2, NextScene());
		Assert.Equal(0, NextScene());
	}

	static (BookLoader, GameObject, Text) AddBookLoader(string bookId)
	{
		var loader = World.Add<BookLoader>("BookLoader");
		var text = AddText("CharText");
		var panel = World.Add("LoadingPanel");
		// These fields may be private, so they are set by reflection the way the inspector would.
		World.Set(loader, "loadingPanel", panel);
		World.Set(loader, "charText", text);
		World.Set(loader, "bookId", bookId);
		return (loader, panel, text);
	}

	[Fact]
	public void DataLoaderListsTheBookOnceCrossPromoDataHasArrived()
	{
		// Starting at scene 2 makes the later return to index 0 observable.
		SceneManager.LoadScene(2);
		World.New();
		// Header row plus two animals; the expected text lists each row as index, name, age in
		// brackets and health in red.
		World.UseStreamingAssets(("book/characters.csv", "name,age,health\nWolf,3,50\nBear,7,120\n"), ("links.json", "{}"));
		var (loader, panel, text) = AddBookLoader("book");
		var (_, _, missingText) = AddBookLoader("missing");
		World.Load();
		// The loading panel stays visible until one 0.1 s frame lets loading finish.
		Assert.True(panel.activeSelf);

		World.Run(0.1f);
		Assert.False(panel.activeSelf);
		Assert.EndsWith("<b>облака</b>\n0 - Wolf (3) <color=red>50</color>\n1 - Bear (7) <color=red>120</color>\n", text.text);
		// A book id with no file yields the no-data line instead of rows.
		Assert.EndsWith("Данных в файле нет\n", missingText.text);

		loader.Restart();
		Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
	}

	[Fact]
	public void SdkInitFailsOnceOnThisPlatform()
	{
		World.New();
		IPlatformSdk sdk = World.Add<SdkInitializer>("Sdk");
		World.Load();
		Assert.Equal(SDKStatus.NONE, sdk.Info.status);

		// The second Init is ignored, so the name stays "first" while the status becomes FAILED
		// with its message.
		sdk.Init("first");
		sdk.Init("second");
		Assert.Equal(("first", SDKStatus.FAILED, "Platform is not supported"), (sdk.Info.name, sdk.Info.status, sdk.Info.message));
	}

	static GameObject YouTubeButton(bool shown)
	{
		World.New();
		// The flag in links.json decides whether the button stays active; Run lets one frame pass
		// so the file is read.
		World.UseStreamingAssets(("links.json", "{\"youtube\": \"https://example.org/channel\", \"showYoutube\": " + (shown ? "true" : "false") + "}"));
		var button = World.Add("YouTube", typeof(YouTubeLinkButton));
		World.Load();
		World.Run(0.1f);
		return button;
	}

	[Fact]
	public void YouTubeButtonFollowsLoadedVisibilityAndOpensLoadedLink()
	{
		Assert.False(YouTubeButton(false).activeSelf);
		var button = YouTubeButton(true);
		Assert.True(button.activeSelf);

		// The opened link shows up on standard output here, so it is captured and checked after
		// the original writer is restored.
		var console = new StringWriter();
		var output = Console.Out;
		Console.SetOut(console);
		button.GetComponent<YouTubeLinkButton>().OpenUrlYouTube();
		Console.SetOut(output);
		Assert.Contains("https://example.org/channel", console.ToString());
	}

	[Fact]
	public void EveryAssignedAdsBlockIsSwitchedOnAtStart()
	{
		World.New();
		// The null entry must be skipped without error while both inactive blocks get switched on.
		var blocks = new[] { World.Add("Banner"), null, World.Add("Video") };
		blocks[0].SetActive(false);
		blocks[2].SetActive(false);
		World.Add<AdsActivator>("Ads").ads = blocks;
		World.Load();
		Assert.True(blocks[0].activeSelf && blocks[2].activeSelf);
	}

	static string RunExample()
	{
		// Clears pending engine work, then runs the Example assembly's entry point with no
		// arguments and returns everything it printed.
		EngineLoop.Clear();
		var console = new StringWriter();
		var output = Console.Out;
		Console.SetOut(console);
		Assembly.Load("Example").EntryPoint.Invoke(null, new object[] { new string[0] });
		Console.SetOut(output);
		return console.ToString();
	}

	[Fact]
	public void ExamplePrintsWhatTheScriptsComputedFromItsScene()
	{
		Assert.Contains("after: health 60, satiety 50, venom 20", RunExample());
	}
}
