using System;
using System.Collections;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class ButtonTests {
	/// <summary>
	/// Takes both standard output and error, so Count finds Debug.Log and Debug.LogError lines
	/// alike.
	/// </summary>
	readonly StringWriter output = new StringWriter();
	readonly GameManager manager;
	readonly GameObject window;
	readonly SpriteRenderer windowBack;

	public ButtonTests (){
		// This also sets loadedLevel to -1, the value the tests read as nothing loaded.
		Application.LoadLevel(-1);   // leaves any earlier test's scene; -1 is no level of the game
		Console.SetOut(output);
		Console.SetError(output);
		// These statics outlive scenes, so each test starts them from zero.
		GameModeUtils.is_game_mode_window_selected = false;
		GameModeUtils.level_selection_group_loaded = 0;
		GameModeUtils.game_mode = 0;
		manager = new GameObject("GameManager").AddComponent<GameManager>();
		new GameObject("AdMobObject").AddComponent<admob_script>();
		window = Hidden("GameModeWindow");
		windowBack = new GameObject("GameModeWindowBack").AddComponent<SpriteRenderer>();
		}

	static GameObject Hidden (string name){
		var gameObject = new GameObject(name);
		gameObject.SetActive(false);
		return gameObject;
		}

	static T Add<T> (Action<T> set) where T : MonoBehaviour {
		var button = new GameObject(typeof(T).Name).AddComponent<T>();
		set(button);
		button.SendMessage("Start");
		return button;
		}

	/// <summary>
	/// Returns the bound OnMouseDown, whose Target lets Run find the button.
	/// </summary>
	static Func<IEnumerator> Menu (int sceneNumber, Action<Button_Handler_Mivolio> set = null){
		return Add<Button_Handler_Mivolio>(b => { b.functionName = ""; b.currentSceneNumber = sceneNumber; set?.Invoke(b); }).OnMouseDown;
		}

	Func<IEnumerator> Choose (int level, Sprite sprite = null){
		return Menu(level, b => { b.newSprite = sprite; b.parentWindowGameObject = window; b.parentWindowGameObject_Back = windowBack.gameObject; });
		}

	// Runs a routine, as a click does, until no routine is left; gives the smallest and largest scale its button had.
	static (float, float) Run (Func<IEnumerator> routine){
		// The delegate's Target is the button; only its x scale is sampled.
		var transform = ((Component)routine.Target).transform;
		// Starting at 1 means a routine that never scales gives (1, 1).
		float low = 1, high = 1;
		((MonoBehaviour)routine.Target).StartCoroutine(routine());
		// The first sample is taken after StartCoroutine has already run the routine up to its
		// first yield.
		do {
			low = Math.Min(low, transform.localScale.x);
			high = Math.Max(high, transform.localScale.x);
			} while (Time.Frame());
		// Every effect must end at scale 1.
		Assert.Equal(1f, transform.localScale.x);
		return (low, high);
		}

	int Count (string text){
		// The pieces are one more than the matches: "a X b X" split on "X" gives 3 pieces, so 2.
		return output.ToString().Split(text).Length - 1;
		}

	/// <summary>
	/// Group 5 with the right arrow expects loadedLevel to read -1, the constructor's value.
	/// </summary>
	[Theory]
	[InlineData(0, "Right Button", 1)]
	[InlineData(1, "Right Button", 2)]
	[InlineData(1, "Left Button", 36)]
	[InlineData(2, "Right Button", 3)]
	[InlineData(2, "Left Button", 1)]
	[InlineData(3, "Right Button", 41)]
	[InlineData(3, "Left Button", 2)]
	[InlineData(41, "Right Button", 4)]
	[InlineData(41, "Left Button", 3)]
	[InlineData(4, "Right Button", 5)]
	[InlineData(4, "Left Button", 3)]
	[InlineData(5, "Right Button", -1)]
	[InlineData(5, "Left Button", 4)]
	public void ArrowsPageBetweenTheLevelSelectionScreens (int group, string arrow, int level){
		Run(Add<Arrow_Button_Handler>(b => { b.groupNumber = group; b.functionName = arrow; }).OnMouseDown);
		Assert.Equal(level, Application.loadedLevel);
		}

	[Fact]
	public void NothingLoadsBeforeTheDelayHasPassed (){
		var arrow = Add<Arrow_Button_Handler>(b => { b.functionName = "Right Button"; b.functionDelay = 0.5f; });
		arrow.StartCoroutine(arrow.OnMouseDown());
		// At 0.02 s a frame, frames 1 to 24 add up to 0.48 s. The 25th reaches 0.5 s within the
		// 0.0001 margin that Frame allows, loads level 1 and leaves no routine.
		for (int frame = 1; frame < 25; frame++) Time.Frame();
		Assert.Equal(-1, Application.loadedLevel);
		Assert.False(Time.Frame());
		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal(0, Count("Played sound"));
		}

	[Fact]
	public void AClickPlaysItsSoundOnceAndEachEffectEndsAtItsStartingScale (){
		var sound = new GameObject("Sound").AddComponent<AudioSource>();
		var arrow = Add<Arrow_Button_Handler>(b => { b.functionName = ""; b.soundSource = sound.transform; b.soundClick = new AudioClip { name = "Click" }; });
		// The click is expected to dip to 0.9. AnimationEffect is expected to peak near 1.06, and
		// the range absorbs float drift.
		Assert.Equal((0.9f, 1f), Run(arrow.OnMouseDown));
		Assert.Equal(1, Count("Played sound Click"));
		Assert.InRange(Run(arrow.AnimationEffect).Item2, 1.059f, 1.061f);
		Assert.Equal((0.85f, 1f), Run(Add<Button_Handler_Jigsaw>(b => b.functionName = "").ClickEffect));
		Assert.Equal((1f, 1.2f), Run(Add<Button_Handler_Mivolio>(b => b.functionName = "").ClickEffect));
		Assert.Equal((0.9f, 1f), Run(Add<Button_Handler_Mivolio>(b => { b.functionName = ""; b.reverseClickEffect = true; }).ClickEffect));
		}

	[Fact]
	public void TheOptionsButtonShowsTheMenuAndPausesUnlessPaused (){
		var menu = Hidden("OptionMenu");
		var button = Add<Button_Handler_Mivolio>(b => { b.functionName = "ToggleOptions"; b.OptionMenuTransform = menu; });
		// One hint is expected once the button has started, before any click.
		Assert.Equal(1, manager.availableHintsCount);
		Run(button.OnMouseDown);
		Assert.True(menu.activeSelf);
		Assert.Equal(TriggeredAction.Game_Paused, manager.GetTriggeredAction());
		menu.SetActive(false);
		// The first click left the game paused, so this click leaves the menu hidden.
		Run(button.OnMouseDown);
		Assert.False(menu.activeSelf);
		Assert.Equal(1, Count("banner"));
		}

	[Fact]
	public void AHintIsSpentWhileOneIsLeftThenTheAdsMenuIsShownUnlessPaused (){
		var hint = Hidden("Hint").AddComponent<Hint>();
		var ads = Hidden("AdsMenu");
		var button = Add<Button_Handler_Mivolio>(b => { b.functionName = "ActivateHints"; b.activatingHint = hint; b.AdsMenuTransform = ads; });
		Run(button.OnMouseDown);
		Assert.True(hint.gameObject.activeSelf);
		// The first click spends the only hint.
		Assert.Equal((0, TriggeredAction.Hint_Activated), (manager.availableHintsCount, manager.GetTriggeredAction()));
		Assert.Equal(0, Count("Ad asked for"));
		Run(button.OnMouseDown);
		Assert.True(ads.activeSelf);
		Assert.Equal(TriggeredAction.Game_Paused, manager.GetTriggeredAction());
		ads.SetActive(false);
		Run(button.OnMouseDown);
		Assert.False(ads.activeSelf);
		// The two clicks made without a hint each load an interstitial, and only the one that
		// showed the ads menu asks for a banner.
		Assert.Equal((2, 1), (Count("interstitial loaded"), Count("banner")));
		}

	[Fact]
	public void JigsawButtonsShowTheMenuUnlessPausedAndAskForAnAdEverySecondClick (){
		var menu = Hidden("OptionMenu");
		var options = Add<Button_Handler_Jigsaw>(b => { b.functionName = "ToggleOptions"; b.OptionMenuTransform = menu; });
		var hints = Add<Button_Handler_Jigsaw>(b => b.functionName = "ActivateHints");
		// Interstitials shown after each of the five clicks are expected to be 0, 1, 1, 1, 2.
		manager.SetTriggeredAction(TriggeredAction.Hint_Activated);
		Run(options.OnMouseDown);
		Assert.True(menu.activeSelf);
		Assert.Equal(TriggeredAction.Game_PreStart, manager.GetTriggeredAction());
		Assert.Equal(0, Count("interstitial shown"));
		manager.SetTriggeredAction(TriggeredAction.Game_Paused);
		menu.SetActive(false);
		Run(options.OnMouseDown);
		Assert.False(menu.activeSelf);
		Assert.Equal(1, Count("interstitial shown"));
		Run(hints.OnMouseDown);
		Run(options.OnMouseDown);
		Assert.Equal(1, Count("interstitial shown"));
		Run(hints.OnMouseDown);
		Assert.Equal(2, Count("interstitial shown"));
		Assert.Equal(TriggeredAction.Game_Paused, manager.GetTriggeredAction());
		}

	[Fact]
	public void AJigsawButtonSaysSoWhenTheSceneHoldsNoGameManager (){
		// With the scene emptied there is no GameManager, so the Start that Add sends is expected
		// to report Error Code 2.
		Application.LoadLevel(-1);
		Add<Button_Handler_Jigsaw>(b => b.functionName = "");
		Assert.Equal(1, Count("Error Code 2"));
		}

	[Fact]
	public void MenuButtonsRateQuitAndLoadTheirScenes (){
		var rate = Hidden("RateFX");
		// Negative scene numbers pick actions: -2 shows rateFX when one is set, -1 quits and -3
		// loads MoreAppsSceneNumber.
		Run(Menu(-2));
		Run(Menu(-2, b => b.rateFX = rate));
		Run(Menu(-1));
		Assert.True(rate.activeSelf);
		Assert.Equal((1, -1), (Count("Quit"), Application.loadedLevel));
		Run(Menu(-3, b => b.MoreAppsSceneNumber = 42));
		Assert.Equal(42, Application.loadedLevel);
		GameModeUtils.is_game_mode_window_selected = true;
		// Scene 0 is expected to load level 36 and clear the window flag; scene 1 loads level 0.
		Run(Menu(0));
		Assert.Equal((36, false), (Application.loadedLevel, GameModeUtils.is_game_mode_window_selected));
		Run(Menu(1));
		Assert.Equal(0, Application.loadedLevel);
		}

	[Fact]
	public void AGameModeWindowOpensOnceUntilTheNextLevelLoads (){
		var sprite = new Sprite();
		Run(Choose(23, sprite));
		Assert.True(window.activeSelf && GameModeUtils.is_game_mode_window_selected);
		Assert.Same(sprite, windowBack.sprite);
		// The window is already selected, so the choice of 12 is expected not to replace 23: group
		// 36 and level 32 match the theory row for 23.
		Run(Choose(12));
		Run(Menu(101));
		Assert.Equal((36, 32), (GameModeUtils.level_selection_group_loaded, Application.loadedLevel));
		Assert.False(GameModeUtils.is_game_mode_window_selected);
		}

	/// <summary>
	/// Each row maps a chosen level to its selection group and the level loaded; for example,
	/// chosen 23 gives group 36 and level 32.
	/// </summary>
	[Theory]
	[InlineData(11, 1, 6)]
	[InlineData(14, 1, 9)]
	[InlineData(15, 2, 10)]
	[InlineData(18, 2, 13)]
	[InlineData(19, 3, 23)]
	[InlineData(22, 3, 26)]
	[InlineData(23, 36, 32)]
	[InlineData(26, 36, 35)]
	[InlineData(27, 41, 37)]
	[InlineData(29, 41, 39)]
	[InlineData(30, 0, 40)]
	public void AChosenLevelSetsItsSelectionGroupAndStartsInTheChosenMode (int chosen, int group, int level){
		Run(Choose(chosen));
		// Scene 101 is expected to start the chosen level and copy GameMode into game_mode.
		Run(Menu(101, b => b.GameMode = 2));
		Assert.Equal((group, 2, level), (GameModeUtils.level_selection_group_loaded, GameModeUtils.game_mode, Application.loadedLevel));
		}
	}
