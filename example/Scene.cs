/*
 * Builds every object the game scripts look up before the first frame runs, and registers prefab
 * objects under resource paths: managers, the player and its parts, animals, markers, quest UI,
 * radar, sounds and menus. Add is the base step: it names, tags and places an object at ground
 * height, with an optional parent. Label, Item, QuestImage, Animal and Prefab each add their own
 * components on top of it. Script fields are set right after each AddComponent call.
 * RegisterPrefabs runs first, so every registered entry exists before any manager script is added.
 */
using Prime31;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the scene that the scripts look up by tag and name, with blank named art, and registers
/// the prefabs whose contents the scripts rely on. Components start in the order they are added.
/// </summary>
public static class Scene
{
    /// <summary>
    /// Add places every object at this height; only x and z differ between objects.
    /// </summary>
    public const float ground = -1.227309f;

    public static void Build()
    {
        // Runs before anything else, so the unlock, level-complete, tweet, carrion, boss,
        // buff-effect and joystick entries are registered before the first manager component is
        // added.
        RegisterPrefabs();

        // One object carries the HUD and all managers; scripts reach them through the Manager tag,
        // as CarrionController does for QuestManager.
        GameObject manager = Add("Manager", "Manager", null, 0, 0);
        EventHandler hud = manager.AddComponent<EventHandler>();
        manager.AddComponent<ExperienceManager>();
        manager.AddComponent<QuestManager>();
        SpawnManager spawnManager = manager.AddComponent<SpawnManager>();
        manager.AddComponent<HealthManager>();
        StealthManager stealthManager = manager.AddComponent<StealthManager>();
        manager.AddComponent<AnimalUnlockManger>();
        MateManager mateManager = manager.AddComponent<MateManager>();
        // HUD bars and labels are root objects, so show can hide them only through a canvas group
        // or animator on the object itself.
        hud.expBar = Add("ExpBar", "Untagged", null, 0, 0).AddComponent<Image>();
        hud.lbl_level = Label("lbl_Level", null);
        hud.attackBar = Add("AttackBar", "Untagged", null, 0, 0).AddComponent<Image>();
        hud.energyBar = Add("EnergyBar", "Untagged", null, 0, 0).AddComponent<Image>();
        stealthManager.lbl_stealthCount = Label("lbl_StealthCount", null);

        // Spawn templates carry the same prey ID, respawn ID and health as the animals placed
        // further down (Lion: 9, 0, 100). Health is 100 for Type1, 50 for Type2, and 50 or 25 for
        // Type3.
        spawnManager.lion = Animal<Type1NPCAnimalController>("Lion", 9, 0, 100, null, 0, 0);
        spawnManager.bear = Animal<Type1NPCAnimalController>("Bear", 5, 2, 100, null, 0, 0);
        spawnManager.elephant = Animal<Type1NPCAnimalController>("Elephant", 13, 12, 100, null, 0, 0);
        spawnManager.rhino = Animal<Type1NPCAnimalController>("Rhino", 7, 11, 100, null, 0, 0);
        spawnManager.zebra = Animal<Type2NPCAnimalController>("Zebra", 16, 3, 50, null, 0, 0);
        spawnManager.buffalo = Animal<Type2NPCAnimalController>("Buffalo", 11, 4, 50, null, 0, 0);
        spawnManager.fox = Animal<Type2NPCAnimalController>("Fox", 6, 5, 50, null, 0, 0);
        spawnManager.wolf = Animal<Type2NPCAnimalController>("Wolf", 8, 9, 50, null, 0, 0);
        spawnManager.deer = Animal<Type3NPCAnimalController>("Deer", 4, 7, 50, null, 0, 0);
        spawnManager.hare = Animal<Type3NPCAnimalController>("Hare", 15, 10, 25, null, 0, 0);
        spawnManager.stag = Animal<Type3NPCAnimalController>("Stag", 12, 13, 50, null, 0, 0);
        spawnManager.sheep = Animal<Type3NPCAnimalController>("Sheep", 14, 15, 25, null, 0, 0);
        spawnManager.goat = Animal<Type3NPCAnimalController>("Goat", 17, 14, 25, null, 0, 0);
        // Each template is registered under Animals/ plus its name, so the lion template becomes
        // Animals/Lion.
        foreach (GameObject prefab in new GameObject[] { spawnManager.lion, spawnManager.bear, spawnManager.elephant, spawnManager.rhino, spawnManager.zebra, spawnManager.buffalo, spawnManager.fox, spawnManager.wolf, spawnManager.deer, spawnManager.hare, spawnManager.stag, spawnManager.sheep, spawnManager.goat })
        {
            Resources.Register("Animals/" + prefab.name, prefab);
        }
        // Power-up templates are tagged trigger spheres made by Item, like the two pickups placed
        // later; SpawnManager keeps the value that Register returns.
        spawnManager.attackBuffItem = Resources.Register("PowerUps/AttackBuffItem", Item("AttackBuffItem", 0, 0));
        spawnManager.stealthItem = Resources.Register("PowerUps/StealthModeItem", Item("StealthModeItem", 0, 0));

        // The player is built inactive so that its scripts wake with their fields set.
        GameObject player = Add("Player", "Player", null, 0, 0);
        player.SetActive(false);
        player.AddComponent<Animator>();
        player.AddComponent<PlayerAnimationController>();
        player.AddComponent<Rigidbody>();
        player.AddComponent<SphereCollider>();
        player.AddComponent<PlayerController>();
        player.AddComponent<TimeEffectController>();
        ClawAttackController claws = player.AddComponent<ClawAttackController>();
        // The claw sits one unit ahead along z, with its own collider and trail, and
        // ClawAttackController reaches it through its claw field.
        claws.claw = Add("Claw", "Untagged", player.transform, 0, 1);
        claws.claw.AddComponent<SphereCollider>();
        claws.claw.AddComponent<TrailRenderer>();
        // The cage hitbox has a body of its own, so that its touches do not reach the claws.
        GameObject cageHitbox = Add("AttackHitbox", "Untagged", player.transform, 0, 1);
        cageHitbox.AddComponent<Rigidbody>();
        cageHitbox.AddComponent<BoxCollider>().isTrigger = true;
        cageHitbox.AddComponent<AttackController>();
        // Dust emitters sit half a unit in front of and behind the player, the charge effect at
        // the claw's spot, and EmptyBody two units back.
        Add("DustEffectFront", "Untagged", player.transform, 0, 0.5f).AddComponent<ParticleSystem>();
        Add("DustEffectBack", "Untagged", player.transform, 0, -0.5f).AddComponent<ParticleSystem>();
        Add("ChargeAttack", "Untagged", player.transform, 0, 1).AddComponent<ParticleSystem>();
        Add("EmptyBody", "Untagged", player.transform, 0, -2);
        // ArrowController on this child turns it toward the nearest living quest prey, and
        // deactivates it when none is found.
        Add("CompassArrow", "CompassArrow", player.transform, 0, 0).AddComponent<ArrowController>();
        player.SetActive(true);

        // The companions that the player has.
        if (UserPrefs.supportAnimal1)
        {
            // Each companion exists only if its UserPrefs flag is set. They stand one unit back,
            // on either side: the wolf at (-1, -1) and the fox at (1, -1).
            Add("SupportWolf", "SupportPlayer1", null, -1, -1).AddComponent<SupportController>();
        }
        if (UserPrefs.supportAnimal2)
        {
            Add("SupportFox", "SupportPlayer2", null, 1, -1).AddComponent<SupportController>();
        }

        // EasyMobileJoystick reads the first touch; the touch command sets that touch through
        // Input and then runs a frame.
        GameObject joystick = Add("Joystick", "Joystick", null, 0, 0);
        joystick.AddComponent<EasyMobileJoystick>();
        joystick.AddComponent<JoyStickInsantiate>();

        // The boss spawn point lies 40 units ahead along z.
        Add("BossSpawnPosition", "Untagged", null, 0, 40);
        GameObject carrionSpawnLocations = Add("CarrionSpawnLocations", "Untagged", null, 0, 0);
        for (int i = 0; i < 3; i++)
        {
            // Carrion spots sit at z = -10, with x = 2 + 2i: 2, 4 and 6.
            Add("CarrionSpawnLocation" + i, "Untagged", carrionSpawnLocations.transform, 2 + 2 * i, -10);
        }
        GameObject mate = Add("Mate", "Mate", null, -5, -5);
        // The lock icon is a child of the mate and gets the mate's own x and z; MateManager holds
        // it.
        mateManager.mateLockIcon = Add("MateLockIcon", "Untagged", mate.transform, -5, -5);

        BuildQuestPanel();

        ReferenceScript references = Add("Referrer", "Referrer", null, 0, 0).AddComponent<ReferenceScript>();
        string[] spriteNames = { "lion", "lioness", "bear", "buffalo", "zebra", "Rhino", "elephant", "fox", "cat", "deer", "snake", "wolf", "goat", "stag", "rabbit", "mouse", "sheep", "diplodocus", "parasaurolophus", "sabertooth", "stegosaurus", "velociraptor", "compsognathus", "dead-deer", "home", "drink" };
        // 26 blank but named sprites, in spriteNames order: index 0 is lion and index 25 is drink.
        references.sprites = new Sprite[spriteNames.Length];
        for (int i = 0; i < spriteNames.Length; i++)
        {
            references.sprites[i] = new Sprite { name = spriteNames[i] };
        }

        BuildRadar();

        // The tutorial's first prey are the mouse (prey ID 0), the cat (1) and the snake (2);
        // they have no respawn ID.
        GameObject animalSetup = Add("AnimalSetup", "AnimalSetup", null, 0, 0);
        // The tutorial prey stand close ahead of the player, at z from 2 to 6; the other placed
        // animals reuse their templates' IDs.
        Animal<Type3NPCAnimalController>("Rat", 0, -1, 25, animalSetup.transform, 0, 2);
        Animal<Type2NPCAnimalController>("Cat", 1, -1, 25, animalSetup.transform, 3, 6);
        Animal<Type2NPCAnimalController>("Snake", 2, -1, 25, animalSetup.transform, -3, 6);
        Animal<Type3NPCAnimalController>("Deer", 4, 7, 50, animalSetup.transform, 6, 10);
        Animal<Type2NPCAnimalController>("Wolf", 8, 9, 50, animalSetup.transform, -6, 12);
        Animal<Type3NPCAnimalController>("Sheep", 14, 15, 25, animalSetup.transform, 10, 0);
        Animal<Type3NPCAnimalController>("Hare", 15, 10, 25, animalSetup.transform, -10, 0);
        Animal<Type2NPCAnimalController>("Buffalo", 11, 4, 50, animalSetup.transform, 12, 12);
        Animal<Type3NPCAnimalController>("Goat", 17, 14, 25, animalSetup.transform, -12, -6);
        Animal<Type3NPCAnimalController>("Stag", 12, 13, 50, animalSetup.transform, 0, -12);
        Animal<Type2NPCAnimalController>("Fox", 6, 5, 50, animalSetup.transform, 25, 0);
        // The four Type1 animals stand at the corners, 20 units out on each axis.
        Animal<Type1NPCAnimalController>("Lion", 9, 0, 100, animalSetup.transform, 20, 20);
        Animal<Type1NPCAnimalController>("Elephant", 13, 12, 100, animalSetup.transform, -20, 20);
        Animal<Type1NPCAnimalController>("Bear", 5, 2, 100, animalSetup.transform, 20, -20);
        Animal<Type1NPCAnimalController>("Rhino", 7, 11, 100, animalSetup.transform, -20, -20);

        // Burrows, home and sleeping place carry only a tag for scripts to find them by.
        Add("Burrow1", "Burrow", null, -8, 2);
        Add("Burrow2", "Burrow", null, 8, -2);
        Add("Home", "Home", null, 0, -5);
        // The water is a 10 by 1 by 10 trigger box 30 units ahead.
        BoxCollider water = Add("WaterPlaneMesh", "WaterPlaneMesh", null, 0, 30).AddComponent<BoxCollider>();
        water.size = new Vector3(10, 1, 10);
        water.isTrigger = true;
        Add("SleepingPlace", "SleepingPlace", null, 5, -5);
        // The meat is found by the Eatable tag and has a solid sphere.
        Add("Meat", "Eatable", null, -2, -3).AddComponent<SphereCollider>();
        Item("AttackBuffItem", 3, 0);
        Item("StealthModeItem", -3, 0);
        // The cage's box collider is solid, not a trigger.
        Add("Cage", "Cage", null, 6, -8).AddComponent<BoxCollider>();
        Add("DayNightManager", "DayNightManager", null, 0, 0).AddComponent<DayNightController>();

        // When GameManager wakes, it reads its level time from timePerLevel[currentEpisode - 1,
        // currentLevel - 1]. So UserPrefs must hold an episode of 1–2 and a level of 1–3 by then.
        // Episode 1, level 2 gives 120 seconds.
        Add("GameManager", "Untagged", null, 0, 0).AddComponent<GameManager>();
        GameObject soundObject = Add("SoundManager", "Untagged", null, 0, 0);
        // Music plays through a source on the SoundManager object itself, added before the script;
        // effects use the separate child source.
        soundObject.AddComponent<AudioSource>().clip = new AudioClip { name = "music" };
        SoundManager sound = soundObject.AddComponent<SoundManager>();
        sound.soundSource = Add("SoundEffects", "Untagged", soundObject.transform, 0, 0).AddComponent<AudioSource>();
        sound.levelUpSound = new AudioClip { name = "levelUp" };
        sound.menuPlayerSound = new AudioClip { name = "menuPlayer" };
        sound.buttonClickSound = new AudioClip { name = "buttonClick" };
        sound.runningSound = new AudioClip { name = "running" };
        sound.waterSplashSound = new AudioClip { name = "waterSplash" };
        sound.hitSound = new AudioClip { name = "hit" };
        sound.questCompletionSound = new AudioClip { name = "questCompletion" };
        // 23 prey clips, named prey0 through prey22.
        sound.preySounds = new AudioClip[23];
        for (int i = 0; i < sound.preySounds.Length; i++)
        {
            sound.preySounds[i] = new AudioClip { name = "prey" + i };
        }
        Add("GAManager", "Untagged", null, 0, 0).AddComponent<GAManager>();
        Add("MenuManager", "Untagged", null, 0, 0).AddComponent<MenuManager>();
        Add("SocialManager", "SocialManager", null, 0, 0).AddComponent<SocialManager>();

        // Menus come last; PurchasePackage finds a StoreMenuListener from these store buttons to
        // unlock a package.
        BuildMenus();
    }

    static void BuildQuestPanel()
    {
        // Show skips any label under a canvas group whose alpha is 0, so this group can hide the
        // whole panel.
        GameObject panel = Add("QuestPanel", "QuestPanel", null, 0, 0);
        panel.AddComponent<CanvasGroup>();
        QuestUIListener quest = panel.AddComponent<QuestUIListener>();
        // Each slot is an image with its own canvas group and a label inside it, so one slot can
        // be hidden alone. The out parameter sends the label straight into the listener's field.
        quest.image_1 = QuestImage("image_1", panel.transform, out quest.lbl_1);
        quest.image_2 = QuestImage("image_2", panel.transform, out quest.lbl_2);
        quest.image_3 = QuestImage("image_3", panel.transform, out quest.lbl_3);
        quest.lbl_reward = Label("lbl_reward", panel.transform);
        quest.panel_nextQuest = Add("panel_nextQuest", "Untagged", panel.transform, 0, 0);
        quest.lbl_nextQuest = Label("lbl_nextQuest", quest.panel_nextQuest.transform);
        quest.lbl_questNumber = Label("lbl_questNumber", panel.transform);
        // The special-quest panel is stored as its CanvasGroup, while the next-quest panel is
        // stored as a plain object.
        quest.panel_specialQuest = Add("panel_specialQuest", "Untagged", panel.transform, 0, 0).AddComponent<CanvasGroup>();
        quest.lbl_specialQuest = Label("lbl_specialQuest", quest.panel_specialQuest.transform);

        // The quest description is the panel's detail, shown and hidden by its animator.
        GameObject detail = Add("QuestDescription", "QuestDescription", null, 0, 0);
        // The detail is a root object, so the panel's group cannot hide it. Show treats its labels
        // as hidden while the animator's goHide is true.
        detail.AddComponent<Animator>();
        detail.AddComponent<InstantiatePendingMenu>();
        quest.questDetail = detail;
        // The detail repeats the panel's fields under a qd prefix: three slots, reward, next
        // quest, quest number and special quest.
        quest.qdimage_1 = QuestImage("qdimage_1", detail.transform, out quest.qdlbl_1);
        quest.qdimage_2 = QuestImage("qdimage_2", detail.transform, out quest.qdlbl_2);
        quest.qdimage_3 = QuestImage("qdimage_3", detail.transform, out quest.qdlbl_3);
        quest.qdlbl_reward = Label("qdlbl_reward", detail.transform);
        quest.qdpanel_nextQuest = Add("qdpanel_nextQuest", "Untagged", detail.transform, 0, 0);
        quest.qdlbl_nextQuest = Label("qdlbl_nextQuest", quest.qdpanel_nextQuest.transform);
        quest.qdlbl_questNumber = Label("qdlbl_questNumber", detail.transform);
        quest.qdpanel_specialQuest = Add("qdpanel_specialQuest", "Untagged", detail.transform, 0, 0).AddComponent<CanvasGroup>();
        quest.qdlbl_specialQuest = Label("qdlbl_specialQuest", quest.qdpanel_specialQuest.transform);
    }

    static void BuildRadar()
    {
        // CarrionController finds this by the radar tag to call setSearchFlag. It has zoom 1 and a
        // 50-unit range.
        RadarNew radar = Add("Radar", "radar", null, 0, 0).AddComponent<RadarNew>();
        radar.radarZoom = 1f;
        radar.radarMaxDistance = 50f;
        // Show prints each drawn blip by its texture name, for example "lion (12, 30)".
        radar.radarBG = Art("radar");
        radar.blipPlayer = Art("Player_radar");
        radar.blipFOV = Art("arrow_radar");
        radar.blipLion = Art("lion");
        radar.blipBear = Art("bear");
        radar.blipElephant = Art("elephant");
        radar.blipRhino = Art("rhino");
        radar.blipVelociraptor = Art("velociraptor");
        radar.blipFox = Art("fox");
        radar.blipWolf = Art("wolf");
        radar.blipBuffalo = Art("buffalo");
        radar.blipStag = Art("stag");
        radar.blipSheep = Art("sheep");
        radar.blipHare = Art("hare");
        radar.blipDeer = Art("deer");
        radar.blipGoat = Art("goat");
        radar.blipSleepingArea = Art("sleep");
        radar.blipMate = Art("mate");
        radar.blipWater = Art("water");
        radar.blipHome = Art("home");
        radar.blipCarrion = Art("carrion");
    }

    static void BuildMenus()
    {
        GameObject store = Add("StoreMenu", "StoreMenu", null, 0, 0);
        // The store's coin label carries a tag equal to its name.
        Label("lbl_CoinsStoreMenu", store.transform).tag = "lbl_CoinsStoreMenu";
        foreach (string button in new string[] { "btn_Package1", "btn_Package2", "btn_Package3", "btn_Package4", "btn_Package5", "removAds", "btn_Back" })
        {
            // Each store button, Back included, gets its own StoreMenuListener; only removAds has
            // a distinct tag.
            Add(button, button == "removAds" ? "sprite_PurchaseAddRemove" : "Untagged", store.transform, 0, 0).AddComponent<StoreMenuListener>();
        }

        LoadingMenuAdLabel adLabel = Add("AdLabel", "Untagged", null, 0, 0).AddComponent<LoadingMenuAdLabel>();
        adLabel.labelBG = Add("AdLabelBG", "Untagged", adLabel.transform, 0, 0);
        // The ad text sits two levels under AdLabel, inside AdLabelBG.
        adLabel.AdText = Label("lbl_Ad", adLabel.labelBG.transform);

        GameObject challenge = Add("ChallengePrompt", "Tutorial", null, 0, 0);
        Text challengeText = Label("lbl_Challenge", challenge.transform);
        foreach (string button in new string[] { "CloseBtn", "AcceptBtn", "RejectBtn" })
        {
            // All three challenge buttons share the one challenge label, each through its own
            // TotorialListener.
            Add(button, "Untagged", challenge.transform, 0, 0).AddComponent<TotorialListener>().challengeText = challengeText;
        }

        Add("btn_Twitter", "Untagged", null, 0, 0).AddComponent<SocialManagerListener>();
        // The sound and music buttons share one script type and differ only by name.
        Add("btn_Sound", "Untagged", null, 0, 0).AddComponent<OnClickHandlerScript>();
        Add("btn_Music", "Untagged", null, 0, 0).AddComponent<OnClickHandlerScript>();

        TutorialScript tutorial = Add("TutorialSteps", "Untagged", null, 0, 0).AddComponent<TutorialScript>();
        string[] steps = { "Drag the joystick forward to move.", "Hunt the mouse: attack it with your claws." };
        tutorial.steps = new GameObject[steps.Length];
        for (int i = 0; i < steps.Length; i++)
        {
            Text step = Label("lbl_TutorialStep" + i, tutorial.transform);
            step.text = steps[i];
            // Each step is the label's own object, not a wrapper around it.
            tutorial.steps[i] = step.gameObject;
        }

        // Models of the menu screen, whose animations share the player's events.
        Add("MainWolf", "Untagged", null, 0, 0).AddComponent<MainWolf>();
        Add("MainCheetah", "Untagged", null, 0, 0).AddComponent<MainWolf>();
    }

    static void RegisterPrefabs()
    {
        GameObject unlock = Prefab("uGUIMenus/LevelAnimalUnlock", "LevelAnimalUnlock");
        // The description is reachable by its tag and through the OK button's lbl_Desc, which
        // holds the object rather than the Text.
        Text description = Label("lbl_Desc", unlock.transform);
        description.tag = "lbl_LevelAnimalUnlock";
        Add("btn_UnlockOk", "Untagged", unlock.transform, 0, 0).AddComponent<LevelAnimalUnlockScript>().lbl_Desc = description.gameObject;

        GameObject levelComplete = Prefab("uGUIMenus/LevelComplete", "LevelComplete");
        levelComplete.AddComponent<CanvasGroup>();
        // The canvas group is added before LevelCompleteFade on the same root.
        levelComplete.AddComponent<LevelCompleteFade>();
        Label("lbl_LevelComplete", levelComplete.transform).text = "Level Complete";

        GameObject tweetPopup = Prefab("uGUIMenus/TweetPopup", "TweetPopup");
        GameObject tweetField = Add("TweetField", "TweetField", tweetPopup.transform, 0, 0);
        tweetField.AddComponent<SocialManagerLocalize>();
        // The tweet field starts with Constants.tweetText.
        tweetField.AddComponent<Text>().text = Constants.tweetText;
        Add("btnPostTweet", "Untagged", tweetPopup.transform, 0, 0).AddComponent<SocialManagerListener>();
        Add("btnCancelTweet", "Untagged", tweetPopup.transform, 0, 0).AddComponent<SocialManagerListener>();

        // The carrion template is tagged DeadAnimal. Its CarrionController reports quest prey 18
        // when eaten.
        GameObject carrion = Prefab("Carrion", "DeadAnimal");
        carrion.AddComponent<SphereCollider>();
        carrion.AddComponent<CarrionController>();

        // Bosses have prey IDs 20 and 21, no respawn ID (-1) and 200 health, twice that of a Type1
        // animal.
        Resources.Register("Boss/MightyBear", Animal<Type1NPCAnimalController>("MightyBear", 20, -1, 200, null, 0, 0));
        Resources.Register("Boss/MightyVelociraptor", Animal<Type1NPCAnimalController>("MightyVelociraptor", 21, -1, 200, null, 0, 0));
        Prefab("Effects/AttackBuffEffect", "AttackBuff").AddComponent<AttackBuffEffectController>();
        // With no slash in the path, the whole path becomes the name.
        Prefab("Single Joystick", "Single Joystick");
    }

    /// <summary>
    /// A prefab's root is registered before its parts are added, so that none of them wakes.
    /// </summary>
    static GameObject Prefab(string path, string tag)
    {
        // The name is the text after the last slash: "uGUIMenus/LevelComplete" gives
        // "LevelComplete". With no slash, LastIndexOf returns -1, so the start is 0 and the full
        // string is kept.
        GameObject prefab = Resources.Register(path, new GameObject(path.Substring(path.LastIndexOf('/') + 1)));
        prefab.tag = tag;
        return prefab;
    }

    public static GameObject Add(string name, string tag, Transform parent, float x, float z)
    {
        GameObject go = new GameObject(name);
        go.tag = tag;
        // The object is created active, at (x, ground, z); any parent is attached after the
        // position is set.
        go.transform.position = new Vector3(x, ground, z);
        if (parent != null)
        {
            go.transform.parent = parent;
        }
        return go;
    }

    static Text Label(string name, Transform parent)
    {
        // Returns the Text, not its object; callers reach the object through gameObject or
        // transform.
        return Add(name, "Untagged", parent, 0, 0).AddComponent<Text>();
    }

    static Image QuestImage(string name, Transform parent, out Text label)
    {
        GameObject image = Add(name, "Untagged", parent, 0, 0);
        image.AddComponent<CanvasGroup>();
        // The label's name swaps image for lbl: image_1 gives lbl_1 and qdimage_2 gives qdlbl_2.
        // It sits inside the image, so the image's group can hide it.
        label = Label(name.Replace("image", "lbl"), image.transform);
        return image.AddComponent<Image>();
    }

    static Texture Art(string name)
    {
        return new Texture { name = name };
    }

    /// <summary>
    /// An animal tagged by its controller's type, with its quest prey ID and respawn ID.
    /// </summary>
    public static GameObject Animal<T>(string name, int preyID, int spawnID, int health, Transform parent, float x, float z) where T : NPCAnimalController, new()
    {
        // The tag is the first five letters of the controller type plus Animal, so
        // Type1NPCAnimalController gives Type1Animal, one of the tags ArrowController searches.
        GameObject animal = Add(name, typeof(T).Name.Substring(0, 5) + "Animal", parent, x, z);
        animal.AddComponent<SphereCollider>();
        T controller = animal.AddComponent<T>();
        controller.preyID = preyID;
        controller.spawnID = spawnID;
        controller.health = health;
        return animal;
    }

    static GameObject Item(string tag, float x, float z)
    {
        GameObject item = Add(tag, tag, null, x, z);
        // Item uses the tag as the name too, and gives the object a trigger sphere.
        item.AddComponent<SphereCollider>().isTrigger = true;
        return item;
    }
}
