/*
 * End-to-end checks of the game: each test starts a scene with Engine.Start, drives it through
 * Program.Click, which takes an object path, a method name and an optional argument, and moves
 * simulated time forward with Engine.Run. It then checks which objects are shown, the texts they
 * display, console output and the save file read back through DataSerialization. The constructor
 * gives every test a new temporary persistentDataPath and redirects the console into a buffer, and
 * Dispose undoes both. The assembly turns off parallel runs because these tests share static
 * state, such as Console.Out, Application.persistentDataPath and the engine's object list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using DogSimulator;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the scenes that the example builds and clicks through them as a player would.
/// </summary>
public class GameTests : IDisposable
{
    /// <summary>
    /// Kept so that Dispose can put the real console back after the constructor has redirected
    /// output into m_Output.
    /// </summary>
    private readonly TextWriter m_Console = Console.Out;
    /// <summary>
    /// Collects everything written to the console during a test; ad, sound, scene-load and mixer
    /// messages are checked against it.
    /// </summary>
    private readonly StringWriter m_Output = new StringWriter();

    public GameTests()
    {
        // A new temporary folder for each test means that the game and Saved() see only the saves
        // this test writes; Dispose deletes the folder with everything in it.
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
        Console.SetOut(m_Output);
        Scenes.Register();
    }

    public void Dispose()
    {
        Console.SetOut(m_Console);
        Directory.Delete(Application.persistentDataPath, true);
    }

    /// <summary>
    /// Advances the engine by one Step after the call, so assertions see the frame after the click;
    /// waits such as screen transitions still need their own Engine.Run.
    /// </summary>
    private static void Click(string path, string method, string argument = null)
    {
        Program.Click(path, method, argument);
        Engine.Run(Engine.Step);
    }

    /// <summary>
    /// Uses activeInHierarchy rather than activeSelf, so an object under a hidden parent counts as
    /// not shown.
    /// </summary>
    private static bool Shown(string path)
    {
        return Program.Find(path).activeInHierarchy;
    }

    private static string TextOf(string path)
    {
        return Program.Find(path).GetComponent<Text>().text;
    }

    /// <summary>
    /// Reads the save from disk on every call, so assertions check what was written rather than the
    /// in-memory PlayerData.
    /// </summary>
    private static PlayerData Saved()
    {
        return DataSerialization.Load<PlayerData>(default(PlayerData).FileName);
    }

    /// <summary>
    /// Clears the buffer after reading, so the next call returns only what was written since; tests
    /// call it to drop start-up output before checking that a message is absent.
    /// </summary>
    private string TakeOutput()
    {
        string output = m_Output.ToString();
        m_Output.GetStringBuilder().Clear();
        return output;
    }

    /// <summary>
    /// The 1.5 s wait covers the delayed screen switch, which the navigation test places between
    /// 1.4 s and 1.6 s after the click.
    /// </summary>
    private static void OpenScreen(string homeButton)
    {
        Click("HomeScreen", homeButton);
        Engine.Run(1.5f);
    }

    /// <summary>
    /// Works only for a level that is already unlocked: clicking a locked level's button buys it
    /// instead, as the level-select test shows. After one second the level scene has loaded.
    /// </summary>
    private static void OpenLevel(int level)
    {
        OpenScreen("OnSinglePlayerClick");
        Click("SinglePlayerScreen", "OnPlayButtonClick", level.ToString());
        Engine.Run(1);
    }

    /// <summary>
    /// Completes every objective of level 1: one trampoline jump and two mice, matching its 1 / 1
    /// and 0 / 2 counters. The level-clear screen appears only after a delay, hence the 1.5 s wait.
    /// </summary>
    private static void FinishPark()
    {
        Click("PlayerManager", "CheckObjective", "JumpOnTrampoline");
        Click("PlayerManager", "CheckObjective", "CatchMice");
        Click("PlayerManager", "CheckObjective", "CatchMice");
        Engine.Run(1.5f);
    }

    [Fact]
    public void StartUpOpensHomeWritesAFirstSaveAndStartsTheAds()
    {
        Engine.Start(Scenes.Menu);

        Assert.True(Shown("HomeScreen"));
        Assert.False(Shown("SinglePlayerScreen"));
        // With no save on disk the balance starts at 500, and the save written at start-up already
        // holds it.
        Assert.Equal("500", TextOf("HomeScreen/CoinValue"));
        Assert.Equal(500, Saved().coins);
        Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
        Assert.True(Shown("MenuCat/Hat0"));
        Assert.False(Shown("MenuCat/Hat1"));
        Assert.False(Shown("FriendCat"));
        Assert.Equal("CatTexture0", Scenes.materials[0].mainTexture.name);
        string output = TakeOutput();
        Assert.Contains("ad SDK started with app key YOUR_IRONSOURCE_APP_KEY", output);
        Assert.Contains("ad: rewarded video shown", output);
        Assert.True(IronSource.Agent.isInterstitialReady());
    }

    [Fact]
    public void NavigationShowsAndHidesScreensAfterTheirWait()
    {
        Engine.Start(Scenes.Menu);

        Click("HomeScreen", "OnSinglePlayerClick");
        // The flag is read straight after the click; leaving the home screen sets Forward to
        // false, while opening the customise screen below sets it to true.
        Assert.False(Program.Find("HomeScreen").GetComponent<Animator>().GetBool("Forward"));
        // 1.4 s after the click the old screen is still up; 0.2 s later the new one has taken its
        // place.
        Engine.Run(1.4f);
        Assert.True(Shown("HomeScreen"));
        Assert.False(Shown("SinglePlayerScreen"));
        Engine.Run(0.2f);
        Assert.False(Shown("HomeScreen"));
        Assert.True(Shown("SinglePlayerScreen"));

        Click("SinglePlayerScreen", "OnBackButtonClick");
        Engine.Run(1.5f);
        Assert.True(Shown("HomeScreen"));
        Assert.False(Shown("SinglePlayerScreen"));

        OpenScreen("OnCatCustomizeClick");
        Assert.True(Program.Find("CustomizeScreen/CatChange").GetComponent<Animator>().GetBool("Forward"));
        Click("CustomizeScreen", "OnBackButtonClick");
        // Going back from the customise screen takes between 0.9 s and 1 s, less than the 1.5 s
        // used for the home screen.
        Engine.Run(0.9f);
        Assert.True(Shown("CustomizeScreen"));
        Engine.Run(0.1f);
        Assert.False(Shown("CustomizeScreen"));
        Assert.True(Shown("HomeScreen"));

        OpenScreen("OnMultiplePlayerClick");
        Assert.True(Shown("MultiplayerScreen"));
        Assert.False(Shown("HomeScreen"));
    }

    [Fact]
    public void LevelSelectUnlocksAnAffordableLevelAndLoadsAnUnlockedOne()
    {
        Engine.Start(Scenes.Menu);
        OpenScreen("OnSinglePlayerClick");
        Assert.True(Shown("PlayButtons/PlayButton2/Locked"));
        Assert.Equal("300", TextOf("PlayButtons/PlayButton2/Price"));

        // Level 2 costs 300, so buying it takes the balance from 500 to 200; level 3 then cannot
        // be bought from 200, and its flag stays false in the save.
        Click("SinglePlayerScreen", "OnPlayButtonClick", "2");
        Assert.False(Shown("PlayButtons/PlayButton2/Locked"));
        Assert.True(Shown("PlayButtons/PlayButton2/Stars"));
        Assert.Equal("200", TextOf("SinglePlayerScreen/CoinValue"));
        Assert.True(Saved().level[1].isLevelUnlocked);
        Assert.Equal(200, Saved().coins);

        Click("SinglePlayerScreen", "OnPlayButtonClick", "3");
        Assert.True(Shown("SinglePlayerScreen/NotEnoughCoins"));
        Assert.False(Saved().level[2].isLevelUnlocked);

        // A second click on the now unlocked level loads it instead of buying it: one step later
        // the loading screen is up, and one second after that the scene has loaded.
        Click("SinglePlayerScreen", "OnPlayButtonClick", "2");
        Engine.Run(Engine.Step);
        Assert.True(Shown("LoadingScreen"));
        Assert.Equal(2, PlayerManager.Instance.currentLevelNo);
        Engine.Run(1);
        Assert.Contains("scene loaded: Mall", TakeOutput());
        Assert.Equal("0 / 2", TextOf("UIManager/Objective2/Count"));
    }

    [Fact]
    public void CustomiseBuysAppliesAndResetsThePreview()
    {
        Engine.Start(Scenes.Menu);
        OpenScreen("OnCatCustomizeClick");
        Material catMaterial = Scenes.materials[0];

        // On the cat tab the skin already owned shows neither Buy nor Apply.
        Click("CustomizeScreen", "OnCatClick");
        Assert.False(Shown("CustomizeScreen/Buy"));
        Assert.False(Shown("CustomizeScreen/Apply"));
        // Skin 1 costs 200, so buying it leaves 500 - 200 = 300 and swaps Buy for Apply.
        Click("CustomizeScreen", "OnNextSelectionClick");
        Assert.Equal("CatTexture1", catMaterial.mainTexture.name);
        Assert.True(Shown("CustomizeScreen/Buy"));
        Assert.Equal("200", TextOf("CustomizeScreen/Buy/Price"));

        Click("CustomizeScreen", "OnBuyClick");
        Assert.Equal("300", TextOf("CustomizeScreen/CoinValue"));
        Assert.False(Shown("CustomizeScreen/Buy"));
        Assert.True(Shown("CustomizeScreen/Apply"));
        Assert.True(Saved().customizableItem.cat[1].isPurchased);

        // OK applies the bought skin and saves it as currentCat 1.
        Click("CustomizeScreen", "OnOkButtonClick");
        Assert.False(Shown("CustomizeScreen/Apply"));
        Assert.Equal(1, Saved().currentCat);

        // The next skin cannot be bought from 300: the warning shows and neither the purchase nor
        // the balance changes in the save.
        Click("CustomizeScreen", "OnNextSelectionClick");
        Click("CustomizeScreen", "OnBuyClick");
        Assert.True(Shown("CustomizeScreen/NotEnoughCoins"));
        Assert.False(Saved().customizableItem.cat[2].isPurchased);
        Assert.Equal(300, Saved().coins);

        // The preview had moved on to skin 2; going back restores the applied skin 1, not skin 0.
        Click("CustomizeScreen", "OnBackButtonClick");
        Assert.Equal("CatTexture1", catMaterial.mainTexture.name);
    }

    [Fact]
    public void SettingsSlidersSetTheMixersAndTheSavedValuesComeBack()
    {
        Engine.Start(Scenes.Menu);
        // The settings screen is opened by calling SetActive with "true", and the sliders are
        // moved through their set_value property setter.
        Click("SettingsScreen", "SetActive", "true");
        Click("MusicSlider", "set_value", "-20");
        Click("SoundSlider", "set_value", "-5");
        string output = TakeOutput();
        Assert.Contains("MusicMixer Volume = -20", output);
        Assert.Contains("SoundMixer Volume = -5", output);
        Assert.Equal(-20, Saved().musicVolume);

        // Starting the menu again reads the save back, so the sliders come back at -20 and -5, and
        // the music mixer is set again when the screen opens.
        Engine.Start(Scenes.Menu);
        TakeOutput();
        Click("SettingsScreen", "SetActive", "true");
        Assert.Equal(-20, Program.Find("MusicSlider").GetComponent<Slider>().value);
        Assert.Equal(-5, Program.Find("SoundSlider").GetComponent<Slider>().value);
        Assert.Contains("MusicMixer Volume = -20", TakeOutput());
    }

    [Fact]
    public void RateUsOpensTheStorePageAndExitSavesAndQuits()
    {
        Engine.Start(Scenes.Menu);
        Click("HomeScreen", "OnRateUsClick");
        Assert.Contains("open URL: market://details?id=com.quarivo.unleasheddog", TakeOutput());

        // The coins change only in memory, so the 123 that Saved() reads afterwards shows that the
        // exit click saved before quitting.
        PlayerManager.Instance.playerData.coins = 123;
        Click("HomeScreen", "OnExitClick");
        Assert.True(Engine.hasQuit);
        Assert.Contains("application quit", TakeOutput());
        Assert.Equal(123, Saved().coins);
    }

    [Fact]
    public void ProgressFromAnEarlierSaveComesBackOnStart()
    {
        // The save is written before any scene starts, so Engine.Start loads it instead of writing
        // a new one.
        PlayerData data = Scenes.NewPlayerData();
        data.coins = 42;
        data.level[1].isLevelUnlocked = true;
        // level[0] is the first button, so 2 stars show Star2 but not Star3; level[1] unlocked
        // hides the lock on PlayButton2.
        data.level[0].starsEarned = 2;
        data.customizableItem.hats[2].isPurchased = true;
        data.currentHat = 2;
        data.musicVolume = -10;
        DataSerialization.Save(data.FileName, data);

        Engine.Start(Scenes.Menu);
        Assert.Equal("42", TextOf("HomeScreen/CoinValue"));
        Assert.True(Shown("MenuCat/Hat2"));
        Assert.False(Shown("MenuCat/Hat0"));
        Assert.True(PlayerManager.Instance.playerData.customizableItem.hats[2].isPurchased);
        OpenScreen("OnSinglePlayerClick");
        Assert.False(Shown("PlayButtons/PlayButton2/Locked"));
        Assert.True(Shown("PlayButtons/PlayButton1/Stars/Star2"));
        Assert.False(Shown("PlayButtons/PlayButton1/Stars/Star3"));
        Click("SettingsScreen", "SetActive", "true");
        Assert.Contains("MusicMixer Volume = -10", TakeOutput());

        // DeleteFile removes the save. Writing a List<int> under the same name then makes loading
        // it as PlayerData throw SerializationException.
        Click("PlayerManager", "DeleteFile");
        Assert.False(DataSerialization.IsFileExists(data.FileName));
        DataSerialization.Save(data.FileName, new List<int>());
        Assert.Throws<SerializationException>(() => Saved());
    }

    [Fact]
    public void TheMenuCatsIdleEventPicksOneOfTwelveIdles()
    {
        Engine.Start(Scenes.Menu);
        Animator animator = Program.Find("MenuCat").GetComponent<Animator>();
        // Makes 100 calls through Program.Click with no step between them; every value must be a
        // whole number from 0 to 11, and they must not all be the same.
        List<float> idles = Enumerable.Range(0, 100).Select(i =>
        {
            Program.Click("MenuManager", "PlayRandomIdleCatAnimation");
            return animator.GetFloat("RandomIdle");
        }).ToList();

        Assert.All(idles, idle => Assert.Contains(idle, Enumerable.Range(0, 12).Select(n => (float)n)));
        Assert.True(idles.Distinct().Count() > 1);
    }

    [Fact]
    public void ALevelSpawnsTheCatAtASpawnPointWithTheFriendAndTheCameraFollows()
    {
        Engine.Start(Scenes.Menu);
        OpenLevel(1);

        Transform cat = Object.FindObjectOfType<CatController>().transform;
        // Passes if the cat lies within SpawnRadius of at least one spawn point in the scene.
        Assert.Contains(Engine.objects.Select(o => o.GetComponent<bl_SpawnPoint>()).Where(p => p != null),
            point => Vector3.Distance(point.transform.position, cat.position) <= point.SpawnRadius);
        Assert.NotNull(Object.FindObjectOfType<CatFriend>());
        SmoothFollow camera = Object.FindObjectOfType<SmoothFollow>();
        Assert.Same(cat, camera.target);
        Assert.InRange(Vector3.Distance(camera.transform.position, cat.position), 11, 11.4f);
        Assert.Equal("500", TextOf("UIManager/CoinValue"));
        Assert.Equal(PlayerManager.Instance.GetObjectiveName(ObjectiveType.CatchMice), TextOf("UIManager/Objective2/Name"));
        Assert.Equal("0 / 2", TextOf("UIManager/Objective2/Count"));
        Assert.False(Shown("UIManager/Objective3"));
    }

    [Fact]
    public void TheOtherModeSpawnsNoCatShowsTheLevelsCoinsAndOffersAnInterstitialEvery180Seconds()
    {
        Engine.Start(Scenes.FreeRoam);
        Assert.Equal(GameMode.FreeMode, GameManager.Instance.GameMode);
        Assert.Null(Object.FindObjectOfType<CatController>());
        // This mode shows 0 coins, where the menu start shows the player's 500.
        Assert.Equal("0", TextOf("UIManager/CoinValue"));
        TakeOutput();

        // The first interstitial comes between 179.9 s and 180.1 s after start.
        Engine.Run(179.9f);
        Assert.DoesNotContain("interstitial shown", TakeOutput());
        Engine.Run(0.2f);
        Assert.Contains("ad: interstitial shown", TakeOutput());
    }

    [Fact]
    public void ObjectivesPayCountAndShowThePopUpAndTheLastOneClearsTheLevelWithStars()
    {
        Engine.Start(Scenes.Menu);
        OpenLevel(1);

        // The trampoline objective pays 50, so 500 becomes 550; the pop-up shows x 50, and the
        // objective is saved as finished at once.
        Click("PlayerManager", "CheckObjective", "JumpOnTrampoline");
        Assert.Equal("550", TextOf("UIManager/CoinValue"));
        Assert.Equal("1 / 1", TextOf("UIManager/Objective1/Count"));
        Assert.Equal("我 能 飞 翔 ……", TextOf("UIManager/ObjectivePopUp"));
        Assert.Equal("x 50", TextOf("UIManager/ObjectivePopUp/CoinsEarned"));
        Assert.True(Saved().level[0].objective[0].isObjectiveFinished);
        Click("ObjectivePopUp", "Disable");
        Assert.False(Shown("UIManager/ObjectivePopUp"));

        Click("PlayerManager", "CheckObjective", "CatchMice");
        Click("PlayerManager", "CheckObjective", "CatchMice");
        // The clear screen is still hidden right after the last objective and is shown 1.5 s
        // later.
        Assert.False(Shown("UIManager/LevelClearScreen"));
        Engine.Run(1.5f);
        Assert.True(Shown("UIManager/LevelClearScreen"));
        Assert.Equal(3, Saved().level[0].starsEarned);

        Click("UIManager", "LoadLevel", "Menu");
        OpenScreen("OnSinglePlayerClick");
        Assert.True(Shown("PlayButtons/PlayButton1/Stars/Star3"));
    }

    [Fact]
    public void AReplayedLevelStartsAfreshWhileAFinishedObjectivePaysNothingMore()
    {
        Engine.Start(Scenes.Menu);
        OpenLevel(1);
        Click("PlayerManager", "CheckObjective", "JumpOnTrampoline");
        Click("PlayerManager", "CheckObjective", "JumpOnTrampoline");
        Assert.Equal(550, PlayerManager.Instance.playerData.coins);
        Assert.Equal("1 / 1", TextOf("UIManager/Objective1/Count"));
        FinishPark();

        Click("UIManager", "LoadLevel", "Menu");
        OpenLevel(1);
        Assert.Equal("0 / 1", TextOf("UIManager/Objective1/Count"));
        FinishPark();
        // 700 = 500 + 100 from the first run + 100 from the replay. The second trampoline click in
        // the first run paid nothing, while the replay paid every objective again.
        Assert.Equal(700, PlayerManager.Instance.playerData.coins);
        Assert.True(Shown("UIManager/LevelClearScreen"));
    }

    /// <summary>
    /// Level 1 pays 100 coins in all: 50 for the trampoline, with the two mice making up the other
    /// 50. A threshold earns a star when it is at most 100, so 100 gives the third star and 101
    /// does not.
    /// </summary>
    [Theory]
    [InlineData(new[] { 40, 70, 100 }, 3)]
    [InlineData(new[] { 40, 70, 101 }, 2)]
    [InlineData(new[] { 40, 101, 102 }, 1)]
    [InlineData(new[] { 101, 102, 103 }, 0)]
    public void StarsFollowTheLevelsCoinThresholds(int[] starCoins, int stars)
    {
        Engine.Start(Scenes.Menu);
        OpenLevel(1);
        // The thresholds are replaced on the in-memory data after the level has opened, before any
        // objective is done.
        PlayerManager.Instance.playerData.level[0].starCoins = starCoins;
        FinishPark();
        Assert.Equal(stars, Saved().level[0].starsEarned);
    }

    [Fact]
    public void LeavingALevelLoadsTheMenuOrTheLevelAgainKeepingOnePlayerManager()
    {
        Engine.Start(Scenes.Menu);
        PlayerManager playerManager = PlayerManager.Instance;
        OpenLevel(1);
        GameManager level = GameManager.Instance;

        // Loading the level again builds a new GameManager and a new cat.
        Click("UIManager", "LoadLevel", "Park");
        Assert.NotSame(level, GameManager.Instance);
        Assert.NotNull(Object.FindObjectOfType<CatController>());

        Click("UIManager", "LoadLevel", "Menu");
        Assert.True(Shown("HomeScreen"));
        // The same PlayerManager outlives both scene loads, and the menu scene does not add a
        // second one.
        Assert.Same(playerManager, PlayerManager.Instance);
        Assert.Single(Engine.objects, o => o.GetComponent<PlayerManager>() != null);
    }

    [Fact]
    public void TheMouseRunsOffFromTheCatPatrolsItsWaypointsInALoopAndIsCaught()
    {
        Engine.Start("Park");
        Transform mouse = Object.FindObjectOfType<Mouse>().transform;
        Transform cat = Object.FindObjectOfType<CatController>().transform;
        // Places the cat 3 units ahead of the mouse; after one second the mouse is expected at
        // negative z.
        cat.position = mouse.position + mouse.forward * 3;
        Engine.Run(1);
        Assert.True(mouse.position.z < 0);

        // Moves the cat far away so that the mouse goes back to its patrol.
        cat.position = new Vector3(100, 0, 100);
        Transform[] waypoints = Program.Find("Waypoints").transform.Cast<Transform>().ToArray();
        List<int> visited = new List<int>();
        // Over 2500 steps, visited records each waypoint index the mouse comes within 0.1 of,
        // skipping repeats of the last entry, so "01230" means waypoints 0 to 3 in order and then
        // back to 0.
        for (int frame = 0; frame < 2500; frame++)
        {
            Engine.Run(Engine.Step);
            int at = Array.FindIndex(waypoints, point => Vector3.Distance(point.position, mouse.position) <= 0.1f);
            if (at >= 0 && (visited.Count == 0 || visited[visited.Count - 1] != at))
            {
                visited.Add(at);
            }
        }
        Assert.Contains("01230", string.Concat(visited));

        Click("Mouse", "DestroyMouse");
        Assert.Contains("sound: MouseSqueak", TakeOutput());
        // Uses == rather than Assert.Null because Object's == also treats a destroyed object as
        // null.
        Assert.True(Object.FindObjectOfType<Mouse>() == null);
    }

    [Fact]
    public void TheCatAnimatorSetsItsParametersAndTheAnimationsEndLetsTheCatMove()
    {
        Engine.Start("Park");
        CatAnimator catAnimator = Object.FindObjectOfType<CatAnimator>();
        Animator animator = catAnimator.GetComponent<Animator>();

        catAnimator.Jump = true;
        catAnimator.MoveForward = 0.5f;
        catAnimator.MoveSpeedMultiplier = 2;
        catAnimator.ScratchCarpet = true;
        catAnimator.Bark();
        catAnimator.HighFive();
        catAnimator.WithdrawCash();
        Assert.True(animator.GetBool("Jump") && animator.GetBool("ScratchCarpet"));
        Assert.Equal(0.5f, animator.GetFloat("Forward"));
        Assert.Equal(2, animator.GetFloat("MoveSpeedMultiplier"));
        Assert.True(animator.GetBool("Bark") && animator.GetBool("HighFive") && animator.GetBool("WithdrawCash"));

        // The test expects the animation-complete event on the model to set canMove on the
        // CatController.
        Click("CatModel", "OnAnimationComplete");
        Assert.True(Object.FindObjectOfType<CatController>().canMove);
    }

    [Fact]
    public void AdsShowARewardedVideoOnEveryNthRequestAndInterstitialsWhenReadyOrOnATimer()
    {
        Engine.Start(Scenes.Menu);
        TakeOutput();

        // With 3 as the argument, the first two calls show nothing and the third shows the video.
        AdManager.Instance.ShowRewardedVideoAd(3);
        AdManager.Instance.ShowRewardedVideoAd(3);
        Assert.DoesNotContain("rewarded video", TakeOutput());
        AdManager.Instance.ShowRewardedVideoAd(3);
        Assert.Contains("ad: rewarded video shown", TakeOutput());

        AdManager.Instance.ShowInterstitialAd();
        Assert.Contains("ad: interstitial shown", TakeOutput());
        // After an interstitial has been shown, another is reported ready straight away.
        Assert.True(IronSource.Agent.isInterstitialReady());

        // With 5 as the argument, the interstitial comes between 4.9 s and 5.1 s later, not at
        // once.
        AdManager.Instance.InvokeInterstitialAd(5);
        Engine.Run(4.9f);
        Assert.DoesNotContain("interstitial", TakeOutput());
        Engine.Run(0.2f);
        Assert.Contains("ad: interstitial shown", TakeOutput());
    }

    [Fact]
    public void PricesEqualToTheBalanceAreAffordable()
    {
        Engine.Start(Scenes.Menu);
        // A balance of 200 equals skin 1's price and is enough, leaving 0; later, 300 equals level
        // 2's price and is also enough.
        PlayerManager.Instance.playerData.coins = 200;
        OpenScreen("OnCatCustomizeClick");
        Click("CustomizeScreen", "OnCatClick");
        Click("CustomizeScreen", "OnNextSelectionClick");
        Click("CustomizeScreen", "OnBuyClick");
        Assert.True(Saved().customizableItem.cat[1].isPurchased);
        Assert.Equal(0, Saved().coins);

        PlayerManager.Instance.playerData.coins = 300;
        Click("CustomizeScreen", "OnBackButtonClick");
        // The extra second lets the customise screen close, which takes between 0.9 s and 1 s,
        // before the home button is clicked.
        Engine.Run(1);
        OpenScreen("OnSinglePlayerClick");
        Click("SinglePlayerScreen", "OnPlayButtonClick", "2");
        Assert.True(Saved().level[1].isLevelUnlocked);
        Assert.Equal(0, Saved().coins);
    }

    [Fact]
    public void NextAndPreviousWrapAroundAndShowOneAccessoryAtATime()
    {
        Engine.Start(Scenes.Menu);
        OpenScreen("OnCatCustomizeClick");
        Click("CustomizeScreen", "OnCatClick");
        // Previous from skin 0 wraps to the last one, skin 2, and Next wraps back to 0. Hats wrap
        // the same way, and only the chosen hat is shown.
        Click("CustomizeScreen", "OnPreviousSelectionClick");
        Assert.Equal("CatTexture2", Scenes.materials[0].mainTexture.name);
        Click("CustomizeScreen", "OnNextSelectionClick");
        Assert.Equal("CatTexture0", Scenes.materials[0].mainTexture.name);

        Click("CustomizeScreen", "OnHatsClick");
        Click("CustomizeScreen", "OnPreviousSelectionClick");
        Assert.Equal(new[] { false, false, true }, Enumerable.Range(0, 3).Select(i => Shown("MenuCat/Hat" + i)));
        Click("CustomizeScreen", "OnNextSelectionClick");
        Assert.Equal(new[] { true, false, false }, Enumerable.Range(0, 3).Select(i => Shown("MenuCat/Hat" + i)));
    }
}
