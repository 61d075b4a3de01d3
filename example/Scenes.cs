/*
 * Builds each scene in code. Register maps the menu, one scene per level named in fresh player
 * data, and free roam to build methods, which the engine calls while loading. Each build starts
 * with AddManagers, then creates objects with New and components with Add or Set, which write
 * inspector fields by reflection from pairs of names and values. The engine holds back Awake and
 * OnEnable until a build returns, so fields set at any point of a build are in place before the
 * components first run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using DogSimulator;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

/// <summary>
/// The scenes, built from the game's components with the values that their inspectors would hold. Art is a
/// blank placeholder: a texture or a clip with just a name.
/// </summary>
public static class Scenes
{
    public const string Menu = "Menu";
    public const string FreeRoam = "FreeRoam";

    /// <summary>The materials that the loaded scene made.</summary>
    public static readonly List<Material> materials = new List<Material>();

    public static void Register()
    {
        // Register must run before Engine.Start, which looks up the first scene's name among the
        // registered builders and only logs an error for an unknown one.
        Engine.RegisterScene(Menu, BuildMenu);
        // The level scenes take the names Park, Mall and House from this data, and all three use
        // BuildLevel, so they are built alike.
        foreach (Level level in NewPlayerData().level)
        {
            Engine.RegisterScene(level.levelName, BuildLevel);
        }
        Engine.RegisterScene(FreeRoam, BuildFreeRoam);
    }

    /// <summary>
    /// Each call makes a new object, so the copy that Register reads and the copy each scene's
    /// AddManagers makes share nothing. The player starts with 500 coins, and only Park, with
    /// coinsRequired 0, starts unlocked.
    /// </summary>
    public static PlayerData NewPlayerData()
    {
        return new PlayerData
        {
            name = "Player",
            coins = 500,
            customizableItem = new CustomizableItem
            {
                cat = Items(200, 400),
                friends = Items(300),
                clothes = Items(150, 300),
                hats = Items(100, 250),
                goggles = Items(100, 200),
                collars = Items(80, 160),
                pendants = Items(120, 240)
            },
            level = new[]
            {
                NewLevel("Park", 0, new[] { 40, 70, 100 },
                    NewObjective(ObjectiveType.JumpOnTrampoline, 1, 50), NewObjective(ObjectiveType.CatchMice, 2, 25)),
                NewLevel("Mall", 300, new[] { 150, 200, 250 },
                    NewObjective(ObjectiveType.WithdrawCash, 1, 100), NewObjective(ObjectiveType.DisturbCashier, 2, 50)),
                NewLevel("House", 1000, new[] { 100, 200, 300 }, NewObjective(ObjectiveType.ScratchCarpet, 1, 50),
                    NewObjective(ObjectiveType.DestroyVases, 3, 20), NewObjective(ObjectiveType.FindCatFood, 1, 40))
            }
        };
    }

    /// <summary>
    /// Entry 0 of each category is free and already purchased, and one priced entry follows for
    /// each price: Items(200, 400) gives three items priced 0, 200 and 400. That makes three
    /// entries per category and two for friends, the same counts as the texture and accessory
    /// arrays BuildMenu makes.
    /// </summary>
    private static Item[] Items(params int[] prices)
    {
        return new[] { new Item { isPurchased = true } }.Concat(prices.Select(price => new Item { price = price })).ToArray();
    }

    /// <summary>
    /// starsEarned stays 0, and each objective's progress fields keep their defaults.
    /// </summary>
    private static Level NewLevel(string name, int coinsRequired, int[] starCoins, params Objective[] objectives)
    {
        return new Level
        {
            levelName = name, isLevelUnlocked = coinsRequired == 0, coinsRequired = coinsRequired, starCoins = starCoins,
            objective = objectives
        };
    }

    private static Objective NewObjective(ObjectiveType type, int count, int coins)
    {
        return new Objective { type = type, count = count, coins = coins };
    }

    /// <summary>
    /// The player data that AddManagers returns sets how many play buttons are made, one per level.
    /// </summary>
    private static void BuildMenu()
    {
        PlayerData data = AddManagers();
        New("SetIronSource").AddComponent<SetIronSource>();

        // Both materials go into the materials list, which Program prints with their _MainTex and
        // _BlendTex1 after each command.
        Material catMaterial = NewMaterial("CatMaterial");
        Material friendMaterial = NewMaterial("FriendMaterial");
        GameObject menuCat = New("MenuCat");
        Animator menuCatAnimator = menuCat.AddComponent<Animator>();
        // Four arrays of three active children of MenuCat, Hat0 to Pendant2, in the order hats,
        // goggles, collars, pendants that m_Hats to m_Pendants take below.
        GameObject[][] accessories = new[] { "Hat", "Goggle", "Collar", "Pendant" }
            .Select(kind => Enumerable.Range(0, 3).Select(i => New(kind + i, menuCat)).ToArray()).ToArray();
        GameObject friendCat = New("FriendCat");

        GameObject home = New("HomeScreen");
        // The other screens start inactive, so their components get Awake and OnEnable only when
        // something activates them later.
        GameObject singlePlayer = New("SinglePlayerScreen", null, false);
        GameObject multiplayer = New("MultiplayerScreen", null, false);
        GameObject customize = New("CustomizeScreen", null, false);
        GameObject settings = New("SettingsScreen", null, false);
        GameObject loading = New("LoadingScreen", null, false);

        // Buy starts hidden under the customize screen and holds the Price text.
        GameObject buy = New("Buy", customize, false);
        // Every field name here must be declared by CustomizeScreen or one of its base classes, as
        // Set requires.
        CustomizeScreen customizeScreen = Add<CustomizeScreen>(customize,
            "m_CatChangeAnimator", New("CatChange", customize).AddComponent<Animator>(),
            "m_CatAccessoriesAnimator", New("CatAccessories", customize).AddComponent<Animator>(),
            "m_CatMaterial", catMaterial, "m_FriendMaterial", friendMaterial, "m_FriendCat", friendCat,
            "m_CatTextures", Textures("CatTexture", 3), "m_FriendTextures", Textures("FriendTexture", 2),
            "m_ClothTextures", Textures("ClothTexture", 3),
            "m_Hats", accessories[0], "m_Goggles", accessories[1], "m_Collars", accessories[2], "m_Pendants", accessories[3],
            "m_ApplyButton", New("Apply", customize, false), "m_BuyButton", buy, "m_Price", NewText("Price", buy),
            "m_Coin", NewText("CoinValue", customize), "m_NotEnoughCoins", New("NotEnoughCoins", customize, false));

        // The home screen's own Animator is separate from the RoundButtons one passed in
        // m_RoundButtonAnimator.
        home.AddComponent<Animator>();
        Add<HomeScreen>(home, "m_RoundButtonAnimator", New("RoundButtons", home).AddComponent<Animator>(),
            "m_CustomizeScreen", customizeScreen, "m_CoinValue", NewText("CoinValue", home));

        GameObject playButtons = New("PlayButtons", singlePlayer);
        PlayButton[] buttons = new PlayButton[data.level.Length];
        for (int i = 0; i < buttons.Length; i++)
        {
            // Buttons are numbered from 1 and level holds i + 1, so PlayButton1 is level 1, which
            // is data.level[0].
            GameObject button = New("PlayButton" + (i + 1), playButtons);
            buttons[i] = button.AddComponent<PlayButton>();
            buttons[i].level = i + 1;
            buttons[i].coinNeeded = NewText("Price", button);
            buttons[i].lockedGameObj = New("Locked", button);
            buttons[i].starGameObj = New("Stars", button);
            // ToArray runs the lambda at once, while i still holds this button's index; each
            // button gets three inactive stars.
            buttons[i].stars = Enumerable.Range(1, 3).Select(j => New("Star" + j, buttons[i].starGameObj, false)).ToArray();
        }
        Add<SinglePlayerScreen>(singlePlayer, "m_PlayButtonAnimator", playButtons.AddComponent<Animator>(),
            "m_PlayButton", buttons, "m_NotEnoughCoins", New("NotEnoughCoins", singlePlayer, false),
            "m_CoinValue", NewText("CoinValue", singlePlayer));

        Slider musicSlider = New("MusicSlider", settings).AddComponent<Slider>();
        Slider soundSlider = New("SoundSlider", settings).AddComponent<Slider>();
        SettingsScreen settingsScreen = Add<SettingsScreen>(settings,
            "m_MusicMixer", new AudioMixer { name = "MusicMixer" }, "m_SoundMixer", new AudioMixer { name = "SoundMixer" },
            "m_MusicSlider", musicSlider, "m_SoundSlider", soundSlider);
        // These listeners act as persistent slider calls: setting a slider's value to a different
        // number calls the handler, and the float passed in is dropped.
        musicSlider.onValueChanged.AddListener(value => settingsScreen.OnChangeMusicVolume());
        soundSlider.onValueChanged.AddListener(value => settingsScreen.OnChangeSoundVolume());

        Add<MenuManager>(New("MenuManager"), "m_HomeScreen", home, "m_SinglePlayerScreen", singlePlayer,
            "m_MultiPlayerScreen", multiplayer, "m_CustomizeScreen", customize, "m_LoadingScreen", loading,
            "m_CatAnimator", menuCatAnimator);
        AddSoundManager();
    }

    private static void BuildLevel()
    {
        AddManagers();

        GameObject cat = New("Cat");
        cat.tag = "Player";
        cat.AddComponent<CatController>();
        // Radius 1, where the collider's default is 0.5.
        cat.AddComponent<SphereCollider>().radius = 1;
        GameObject catModel = New("CatModel", cat);
        catModel.AddComponent<Animator>();
        catModel.AddComponent<CatAnimator>();
        // The cat with its CatModel child, and the friend below, leave the scene list and get no
        // messages; SpawnManager is given their components.
        Engine.MakePrefab(cat);
        GameObject friend = New("CatFriend");
        friend.AddComponent<CatFriend>();
        Engine.MakePrefab(friend);

        SpawnManager spawnManager = Add<SpawnManager>(New("SpawnManager"),
            "m_Cats", cat.GetComponent<CatController>(), "m_CatFriend", friend.GetComponent<CatFriend>());
        Add<GameManager>(New("GameManager"), "m_SpawnManager", spawnManager, "m_GameMode", GameMode.AdventureMode);
        // These points are made after SpawnManager, so in the enabling pass after the build,
        // SpawnManager's Awake and OnEnable run before each point's OnEnable registers it.
        New("SpawnPoint1", null, true, new Vector3(0, 0, 10)).AddComponent<bl_SpawnPoint>().SpawnRadius = 0.5f;
        New("SpawnPoint2", null, true, new Vector3(8, 0, 10)).AddComponent<bl_SpawnPoint>().SpawnRadius = 0.5f;

        // The UIManager fields that need child objects are set with Set once those children exist,
        // still before the component wakes.
        GameObject hud = AddUIManager();
        GameObject popUp = New("ObjectivePopUp", hud, false);
        popUp.AddComponent<DisableGameObj>();
        // Three objective rows, enough for House, which has the most objectives; each row's Name
        // and Count texts fill m_ObjectiveText and m_ObjectiveCoinText in the same order.
        GameObject[] objectives = Enumerable.Range(1, 3).Select(i => New("Objective" + i, hud, false)).ToArray();
        Set(hud.GetComponent<UIManager>(), "inputScreen", New("InputScreen", hud).AddComponent<InputScreen>(),
            "m_LevelClearScreen", New("LevelClearScreen", hud, false).AddComponent<LevelClearScreen>(),
            "m_ObjectiveCompleteText", popUp.AddComponent<Text>(), "m_ObjectiveCoinEarnedText", NewText("CoinsEarned", popUp),
            "m_ObjectivesGameObj", objectives, "m_ObjectiveText", objectives.Select(o => NewText("Name", o)).ToArray(),
            "m_ObjectiveCoinText", objectives.Select(o => NewText("Count", o)).ToArray());
        AddSoundManager();

        GameObject waypoints = New("Waypoints");
        // A rectangle 8 by 20 on the ground, ending at the origin.
        Vector3[] points = { new Vector3(0, 0, 20), new Vector3(8, 0, 20), new Vector3(8, 0, 0), Vector3.zero };
        for (int i = 0; i < points.Length; i++)
        {
            New("Waypoint" + (i + 1), waypoints, true, points[i]);
        }
        // Values are stored as given, so these must be float literals: SetValue does not convert
        // an int 3 to a float field and throws.
        Add<Mouse>(New("Mouse"), "m_WayPointContainer", waypoints.transform, "m_MoveSpeed", 3f, "m_RotationSpeed", 5f,
            "m_CatDetecionDistance", 5f, "m_MiceSound", new AudioClip { name = "MouseSqueak" });
        // Placed at (0, 5, -10); no target is set here.
        New("Camera", null, true, new Vector3(0, 5, -10)).AddComponent<SmoothFollow>();
    }

    private static void BuildFreeRoam()
    {
        AddManagers();
        // Free roam gets no SpawnManager, so m_SpawnManager stays null.
        Add<GameManager>(New("GameManager"), "m_GameMode", GameMode.FreeMode);
        AddUIManager();
        AddSoundManager();
    }

    /// <summary>
    /// Each scene holds the managers that keep themselves across scenes, so that any scene can be the first;
    /// a later scene's copies destroy themselves.
    /// </summary>
    private static PlayerData AddManagers()
    {
        // Cleared on each build so the printout lists only the loaded scene's materials: two after
        // the menu, none in a level.
        materials.Clear();
        PlayerData data = NewPlayerData();
        PlayerManager playerManager = New("PlayerManager").AddComponent<PlayerManager>();
        // Every scene's fresh data starts at level 1.
        playerManager.currentLevelNo = 1;
        playerManager.playerData = data;
        New("AdManager").AddComponent<AdManager>();
        return data;
    }

    private static GameObject AddUIManager()
    {
        GameObject hud = New("UIManager");
        Add<UIManager>(hud, "m_CoinValue", NewText("CoinValue", hud));
        return hud;
    }

    private static void AddSoundManager()
    {
        GameObject sound = New("SoundManager");
        // The AudioSource sits on the same object as the SoundManager that holds it.
        sound.AddComponent<SoundManager>().propsAudioSource = sound.AddComponent<AudioSource>();
    }

    private static GameObject New(string name, GameObject parent = null, bool active = true, Vector3 position = default)
    {
        GameObject go = new GameObject(name);
        // The object is parented before its position is set, and its active state is stored last;
        // during a build, making it inactive sends no OnDisable.
        go.transform.SetParent(parent?.transform);
        go.transform.position = position;
        go.SetActive(active);
        return go;
    }

    private static Text NewText(string name, GameObject parent)
    {
        return New(name, parent).AddComponent<Text>();
    }

    private static Material NewMaterial(string name)
    {
        Material material = new Material { name = name };
        materials.Add(material);
        return material;
    }

    private static Texture[] Textures(string name, int count)
    {
        // Names count from 0: Textures("CatTexture", 3) gives CatTexture0 to CatTexture2.
        return Enumerable.Range(0, count).Select(i => new Texture { name = name + i }).ToArray();
    }

    private static T Add<T>(GameObject go, params object[] fields) where T : Component
    {
        return Set(go.AddComponent<T>(), fields);
    }

    /// <summary>Sets inspector fields by name, as the scene file does.</summary>
    private static T Set<T>(T component, params object[] fields) where T : Component
    {
        // fields alternates names and values, so the loop steps by two; each name must be a string
        // or the cast throws.
        for (int i = 0; i < fields.Length; i += 2)
        {
            FieldInfo field = null;
            // GetField on the runtime type finds public and protected inherited fields but not a
            // base class's private ones, so the loop climbs the hierarchy. A name that no class in
            // the chain declares walks the type to null, and the next GetField call then throws a
            // NullReferenceException.
            for (Type type = component.GetType(); field == null; type = type.BaseType)
            {
                field = type.GetField((string)fields[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            }
            // SetValue throws an ArgumentException when the value's type can't be assigned to the
            // field.
            field.SetValue(component, fields[i + 1]);
        }
        return component;
    }
}
