/*
 * Builds every scene's objects in code and sets their fields, as the inspector would, so the
 * engine can load a scene by name. Register must run before the first load: it reads the upgrade
 * list from data/upgrades.json once and maps each scene name to its builder. The engine runs a
 * builder while it is loading, so adding a script calls no Awake. Once the builder returns, Awake
 * runs on active objects in the order their scripts were added, then Start. Objects are wired only
 * to each other within one build, and prefabs are taken out of the scene with Engine.Asset before
 * anything wakes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Text.Json.Serialization;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using TMPro;

//The scene files' part: creates each scene's objects and sets their fields as the inspector would.

public static class Scenes
{
    /// <summary>
    /// Filled once in Register and handed as the same list to every MainScene build, so later loads
    /// in the run see any change made to these UpgradeObjects.
    /// </summary>
    private static List<UpgradeObject> upgrades; //The upgrade assets, shared by every load of MainScene.

    /// <summary>
    /// File.ReadAllText throws if the file is missing and the serializer throws on malformed JSON,
    /// so such a file stops Begin before any scene is loaded.
    /// </summary>
    public static void Register()
    {
        // IncludeFields lets the serializer fill public fields as well as properties, and the enum
        // converter accepts enum values written as their names.
        JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true, Converters = { new JsonStringEnumConverter() } };
        string json = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "data", "upgrades.json"));
        upgrades = JsonSerializer.Deserialize<List<UpgradeObject>>(json, options);

        // The keys are the names given to Engine.Start and to scene loads; registering again
        // replaces the builders.
        Engine.scenes["MainScene"] = MainScene;
        Engine.scenes["Ending"] = Ending;
        Engine.scenes["Credits"] = Credits;
    }

    /// <summary>
    /// Objects are made in the order that later decides Awake and Start order, and each reference
    /// is set before the method returns, so no script wakes with a null field that is set here.
    /// </summary>
    private static void MainScene()
    {
        //GameManager comes first: its Awake loads the save and its Start runs before ListHandler's.
        GameManager gameManager = Make("GameManager").AddComponent<GameManager>();
        // Each scene makes its own camera; one carried over from a former scene would be a second
        // one.
        Make("Main Camera", null, typeof(Camera), typeof(CameraViewport));
        GameObject square = Make("Square");
        GameObject rotationEffect = Make("Rotation Effect", null, typeof(ParticleSystem));
        // The effect's spawn point is the square's transform, not an object of its own.
        rotationEffect.AddComponent<RotationEffect>().spawn = square.transform;

        GameObject audioObject = Make("Audio");
        // Tagged so the object can be found by tag as well as through the fields below.
        audioObject.tag = "AudioController";
        AudioController audio = audioObject.AddComponent<AudioController>();
        audio.gameManager = gameManager;
        // Every source is a child of Audio, so keeping Audio on the way to the ending keeps all
        // five sources with it.
        audio.musicAS = Make("Music Source", audioObject.transform).AddComponent<AudioSource>();
        // Only the music source gets a clip here; the others are left without one, and the sounds
        // are held in the controller's fields below.
        audio.musicAS.clip = Clip("Music");
        audio.moneyAS = Make("Money Source", audioObject.transform).AddComponent<AudioSource>();
        audio.rotationAS = Make("Rotation Source", audioObject.transform).AddComponent<AudioSource>();
        audio.buttonAS = Make("Button Source", audioObject.transform).AddComponent<AudioSource>();
        audio.endingAS = Make("Ending Source", audioObject.transform).AddComponent<AudioSource>();
        audio.moneyEarnSound = Clip("Money Earn");
        audio.moneySpendSound = Clip("Money Spend");
        audio.rotationSound = Clip("Rotation");
        audio.hoverSound = Clip("Hover");
        audio.clickSound = Clip("Click");
        audio.blockedSound = Clip("Blocked");
        audio.crackSound = Clip("Crack");
        audio.warpSound = Clip("Warp");

        //The UI.
        Transform canvas = Make("Canvas", null, typeof(RectTransform), typeof(Canvas)).transform;
        gameManager.moneyText = Text("Money", canvas, "");
        gameManager.rotationsText = Text("Rotations", canvas, "");
        gameManager.workButton = UIButton("Work", canvas, "Work", audio);
        WorkButton workButton = gameManager.workButton.gameObject.AddComponent<WorkButton>();
        workButton.gameManager = gameManager;
        gameManager.pushButton = UIButton("Push", canvas, "Push", audio);
        gameManager.pushButton.gameObject.AddComponent<PushButton>().gameManager = gameManager;

        ListHandler listHandler = Make("Shop", canvas).AddComponent<ListHandler>();
        // The cast holds because asking Make for a RectTransform makes that the object's
        // transform, as Engine.CloneTree also relies on.
        listHandler.content = (RectTransform)Make("Content", listHandler.transform, typeof(RectTransform)).transform;
        listHandler.gameManager = gameManager;
        listHandler.upgradeObjectList = upgrades;
        // A fresh prefab is built on each load rather than reused across loads.
        listHandler.buttonPrefab = UpgradeButtonPrefab();

        StatsHandler stats = Make("Stats", canvas).AddComponent<StatsHandler>();
        stats.gameManager = gameManager;
        stats.showStatsButton = UIButton("Stats Button", stats.transform, "Stats", audio);
        stats.statsGroup = Make("Stats Panel", stats.transform, typeof(CanvasGroup)).GetComponent<CanvasGroup>();
        // Only alpha is lowered, unlike HiddenPanel: Player's show skips the panel while alpha is
        // 0, yet it still blocks rays, so its texts can still be pointed at.
        stats.statsGroup.alpha = 0;
        Transform panel = stats.statsGroup.transform;
        stats.moneyPerWorkText = Text("Money per work", panel, "");
        stats.idleWorkersText = Text("Idle workers", panel, "");
        stats.moneyPerIdleWorkerText = Text("Money per idle worker", panel, "");
        stats.moneyPerSecondText = Text("Money per second", panel, "");
        stats.pushStrengthText = Text("Push strength", panel, "");
        stats.idlePushersText = Text("Idle pushers", panel, "");
        stats.idlePushStrengthText = Text("Idle push strength", panel, "");
        stats.squareResistanceText = Text("Square resistance", panel, "");
        stats.rotationsPerMinuteText = Text("Rotations per minute", panel, "");
        stats.spectatorsText = Text("Spectators", panel, "");
        stats.moneyPerSpectatorText = Text("Money per spectator", panel, "");
        stats.moneyPerRotationText = Text("Money per rotation", panel, "");

        OptionsHandler options = Make("Options", canvas).AddComponent<OptionsHandler>();
        options.audioController = audio;
        options.showOptionsButton = UIButton("Options Button", options.transform, "Options", audio);
        // HiddenPanel turns off alpha, raycasts and interaction, so Player's Hit finds nothing
        // under it until the panel's values are raised.
        options.optionsCanvasGroup = HiddenPanel("Options Panel", options.transform);
        panel = options.optionsCanvasGroup.transform;
        options.moneySoundButton = UIButton("Money Sound", panel, "Enabled", audio);
        // Label takes the button's first child, which is the Label text that UIButton makes before
        // anything else is parented there.
        options.moneySoundButtonText = Label(options.moneySoundButton);
        options.rotationSoundButton = UIButton("Rotation Sound", panel, "Enabled", audio);
        options.rotationSoundButtonText = Label(options.rotationSoundButton);
        options.buttonSoundButton = UIButton("Button Sound", panel, "Enabled", audio);
        options.buttonSoundButtonText = Label(options.buttonSoundButton);
        options.soundVolumeInputField = Make("Sound Volume", panel).AddComponent<TMP_InputField>();
        // The start and stop methods are bound to this OptionsHandler, so pressing starts a change
        // and releasing stops it.
        options.decreaseSoundVolumeButton = HoldButton("Sound Volume -", panel, "-", audio, options.StartDecreaseSoundVolume, options.StopDecreaseSoundVolume);
        options.increaseSoundVolumeButton = HoldButton("Sound Volume +", panel, "+", audio, options.StartIncreaseSoundVolume, options.StopIncreaseSoundVolume);
        options.musicVolumeInputField = Make("Music Volume", panel).AddComponent<TMP_InputField>();
        options.decreaseMusicVolumeButton = HoldButton("Music Volume -", panel, "-", audio, options.StartDecreaseMusicVolume, options.StopDecreaseMusicVolume);
        options.increaseMusicVolumeButton = HoldButton("Music Volume +", panel, "+", audio, options.StartIncreaseMusicVolume, options.StopIncreaseMusicVolume);
        options.saveButton = UIButton("Save", panel, "Save", audio);
        options.deleteSaveButton = UIButton("Delete", panel, "Delete save", audio);
        // Confirm Delete sits inside the Options panel, so both panels must be opened before
        // Confirm or Cancel can be hit.
        options.confirmDeleteCanvasGroup = HiddenPanel("Confirm Delete", panel);
        options.confirmDeleteButton = UIButton("Confirm", options.confirmDeleteCanvasGroup.transform, "Confirm", audio);
        options.cancelDeleteButton = UIButton("Cancel", options.confirmDeleteCanvasGroup.transform, "Cancel", audio);
        gameManager.workerMoneySpawn = Make("Worker Money Spawn", canvas).transform;

        //Managers.
        SaveManager saveManager = Make("SaveManager").AddComponent<SaveManager>();
        SceneChanger sceneChanger = Make("SceneChanger").AddComponent<SceneChanger>();
        EndingStats endingStats = Make("EndingStats").AddComponent<EndingStats>();
        saveManager.gameManager = gameManager;
        saveManager.optionsHandler = options;
        saveManager.listHandler = listHandler;
        saveManager.sceneChanger = sceneChanger;
        // SaveManager and OptionsHandler point at each other, so both must be made before either
        // field is set.
        options.saveManager = saveManager;

        //The workers, pushers and spectators that upgrades show.
        gameManager.workerList = Crew("Workers", "Worker", 2, false, false, typeof(Animator));
        gameManager.subWorkerList = Crew("Sub Workers", "Sub Worker", 2, false, true, typeof(Animator));
        gameManager.subSubWorkerList = Crew("Sub Sub Workers", "Sub Sub Worker", 2, false, true, typeof(Animator));
        gameManager.pusherList = Crew("Pushers", "Pusher", 2, true, false).transform;
        // For example, six Spectator objects named Spectator 1 to Spectator 6 are made, all
        // inactive, under an active Spectators object.
        gameManager.spectatorList = Crew("Spectators", "Spectator", 6, true, false).transform;

        //Props.
        gameManager.plantsObject = Prop("Plants");
        gameManager.rugObject = Prop("Rug");
        gameManager.pizzaObject = Prop("Pizza");
        gameManager.boomboxObject = Prop("Boombox");
        gameManager.partyLights = Make("Party Lights");
        gameManager.partyLights.AddComponent<PartyLights>().colorPanel = gameManager.partyLights.AddComponent<Image>();
        // Deactivated while loading, so the engine sends no change; PartyLights gets no Awake
        // until the object is made active.
        gameManager.partyLights.SetActive(false);

        //Prefabs, held outside the scene.
        GameObject moneyEffect = Make("Money Effect", null, typeof(RectTransform), typeof(TextMeshProUGUI), typeof(CanvasGroup), typeof(MoneyEffect));
        // Taken out of the scene, the prefab is no longer among the listed objects, so its
        // MoneyEffect gets no Awake, Start or Update and Player's show does not list it.
        Engine.Asset(moneyEffect);

        gameManager.square = square;
        gameManager.audioController = audio;
        gameManager.listHandler = listHandler;
        gameManager.statsHandler = stats;
        gameManager.saveManager = saveManager;
        gameManager.sceneChanger = sceneChanger;
        gameManager.endingStats = endingStats;
        gameManager.moneySpentEffect = moneyEffect;
        gameManager.rotationEffect = rotationEffect.GetComponent<ParticleSystem>();

        //What goes on into the ending, and the game panels that the ending hides.
        sceneChanger.dontDestroyList = new List<GameObject> { canvas.gameObject, audioObject, sceneChanger.gameObject, endingStats.gameObject,
            gameManager.plantsObject, gameManager.rugObject, gameManager.pizzaObject, gameManager.boomboxObject, gameManager.partyLights };
        // All of these are children of the kept canvas: they go on into the ending but can be
        // hidden there.
        sceneChanger.disableList = new List<GameObject> { gameManager.moneyText.gameObject, gameManager.rotationsText.gameObject,
            workButton.gameObject, gameManager.pushButton.gameObject, listHandler.gameObject, stats.gameObject };
    }

    /// <summary>
    /// Makes no canvas or audio: the ending uses those that MainScene keeps, and tags the square,
    /// cutscene and fade objects so they can be found by tag.
    /// </summary>
    private static void Ending()
    {
        GameObject camera = Make("Main Camera", null, typeof(Camera), typeof(CameraViewport));
        Make("Square").tag = "Square";
        GameObject cutsceneObject = Make("Cutscene");
        cutsceneObject.tag = "CutsceneController";
        CutsceneController cutscene = cutsceneObject.AddComponent<CutsceneController>();
        cutscene.cameraShake = camera.AddComponent<CameraShake>();
        cutscene.crackList = new List<GameObject>();
        // Makes Crack 1 to Crack 4, all inactive, so crackList[0] is Crack 1 and crackList[3] is
        // Crack 4.
        for (int i = 1; i <= 4; i++)
        {
            GameObject crack = Make("Crack " + i);
            crack.SetActive(false);
            cutscene.crackList.Add(crack);
        }
        GameObject fade = Make("Fade", null, typeof(RectTransform), typeof(Canvas));
        fade.tag = "FadeParent";
        cutscene.fadeParent = fade.GetComponent<Canvas>();
        cutscene.fadePanel = Make("Fade Panel", fade.transform).AddComponent<Image>();
        // White at alpha 0, so the fade panel starts unseen and only its alpha has to rise.
        cutscene.fadePanel.color = new Color(1, 1, 1, 0);
    }

    private static void Credits()
    {
        Make("Main Camera", null, typeof(Camera), typeof(CameraViewport));
        CreditsController credits = Make("Credits").AddComponent<CreditsController>();
        credits.creditsPanel = Make("Credits Panel", credits.transform, typeof(RectTransform)).transform;
        Text("Title", credits.creditsPanel, "Thank you for playing!");
        Text("Game", credits.creditsPanel, "Design, code and art: the developers");
        Text("Sound", credits.creditsPanel, "Sounds and music: the developers");
        credits.timeText = Text("Time", credits.transform, "");
        // The cube is given a rotation speed of 90.
        Make("Cube").AddComponent<EndingCube>().rotationSpeed = 90;
    }

    /// <summary>
    /// Built in full, then taken out of the scene; Engine.Clone remaps public fields that point
    /// into the prefab, so each clone's UpgradeDetails fields point at that clone's own Name,
    /// Description, Cost and Value texts.
    /// </summary>
    private static GameObject UpgradeButtonPrefab()
    {
        GameObject button = Make("Upgrade Button", null, typeof(RectTransform), typeof(CanvasGroup));
        // The Image starts on the sprite named New, and the script holds the one named Regular.
        button.AddComponent<Image>().sprite = new Sprite { name = "New" };
        button.AddComponent<UpgradeButton>().regularSprite = new Sprite { name = "Regular" };
        UpgradeDetails details = button.AddComponent<UpgradeDetails>();
        details.upgradeName = Text("Name", button.transform, "");
        details.upgradeDescription = Text("Description", button.transform, "");
        details.upgradeCost = Text("Cost", button.transform, "");
        details.upgradeValue = Text("Value", button.transform, "");
        button.AddComponent<ButtonSounds>().isUpgradeButton = true;
        Engine.Asset(button);
        return button;
    }

    private static GameObject Make(string name, Transform parent = null, params Type[] components)
    {
        // A null parent leaves the object as a root, which is what the kept list and Engine.Roots
        // go by.
        GameObject go = new GameObject(name, components);
        go.transform.SetParent(parent);
        return go;
    }

    /// <summary>
    /// Each clip is a blank object that carries only its name.
    /// </summary>
    private static AudioClip Clip(string name) => new AudioClip { name = name };

    private static TextMeshProUGUI Text(string name, Transform parent, string text)
    {
        // The RectTransform comes before the text, so every label is a UI object.
        TextMeshProUGUI label = Make(name, parent, typeof(RectTransform)).AddComponent<TextMeshProUGUI>();
        label.text = text;
        return label;
    }

    private static TextMeshProUGUI Label(Button button) => button.transform.GetChild(0).GetComponent<TextMeshProUGUI>();

    /// <summary>
    /// ButtonSounds is added before Button, and the Label child is made before any other, which is
    /// the order that Label depends on.
    /// </summary>
    private static Button UIButton(string name, Transform parent, string label, AudioController audio)
    {
        GameObject go = Make(name, parent, typeof(RectTransform));
        go.AddComponent<ButtonSounds>().audioController = audio;
        Text("Label", go.transform, label);
        return go.AddComponent<Button>();
    }

    /// <summary>
    /// A button that calls down while held and up when let go, through an EventTrigger.
    /// </summary>
    private static Button HoldButton(string name, Transform parent, string label, AudioController audio, UnityAction down, UnityAction up)
    {
        Button button = UIButton(name, parent, label, audio);
        EventTrigger trigger = button.gameObject.AddComponent<EventTrigger>();
        EventTrigger.Entry press = new EventTrigger.Entry { eventID = EventTriggerType.PointerDown };
        // The event data is ignored: down and up are called with no arguments.
        press.callback.AddListener(data => down());
        EventTrigger.Entry release = new EventTrigger.Entry { eventID = EventTriggerType.PointerUp };
        release.callback.AddListener(data => up());
        trigger.triggers.Add(press);
        trigger.triggers.Add(release);
        return button;
    }

    private static CanvasGroup HiddenPanel(string name, Transform parent)
    {
        CanvasGroup group = Make(name, parent, typeof(RectTransform)).AddComponent<CanvasGroup>();
        group.alpha = 0;
        group.blocksRaycasts = false;
        group.interactable = false;
        return group;
    }

    private static GameObject Crew(string name, string member, int count, bool listActive, bool membersActive, params Type[] components)
    {
        GameObject list = Make(name);
        for (int i = 1; i <= count; i++)
        {
            // During loading, SetActive sends no change, so a member's scripts wake only once both
            // it and its list are active.
            Make(member + " " + i, list.transform, components).SetActive(membersActive);
        }
        list.SetActive(listActive);
        return list;
    }

    private static GameObject Prop(string name)
    {
        GameObject prop = Make(name);
        // Each prop is tagged Prop and starts inactive, so none shows until it is made active.
        prop.tag = "Prop";
        prop.SetActive(false);
        return prop;
    }
}
