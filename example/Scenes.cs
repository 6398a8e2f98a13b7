// Builds the game's scenes from the project's own components, wired as a Unity scene wires them:
// the buttons' onClick to the controllers' handlers, the prefabs on the creators' lists. Art is a
// blank placeholder: no meshes or textures; materials and clips are empty named objects.
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Common;
using Assets.Scripts.World;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityGameApp;

/// <summary>
/// Builds each scene in code, naming the objects the commands look up.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        // Hands Build to Engine as its scene builder; Program calls this before loading Start.
        Engine.SceneBuilder = Build;
    }

    /// <summary>
    /// Builds the Loader with its GameManager and SoundManager prefabs, then the named scene's
    /// objects. An unknown name throws ArgumentException.
    /// </summary>
    private static void Build(string name)
    {
        // Every scene holds a Loader, so any scene can be opened first.
        Loader loader = Obj("Loader").AddComponent<Loader>();
        loader.gameManager = Prefab("GameManager");
        loader.gameManager.AddComponent<GameManager>();
        loader.soundManager = Prefab("SoundManager");
        loader.soundManager.AddComponent<AudioSource>();
        // One clip for each Sounds name, in enum order, so Clips[(int)sound] in PlaySound finds
        // the clip named after the sound: Coins is index 1, and its clip is "Coins".
        loader.soundManager.AddComponent<SoundManagerController>().Clips = Enum.GetNames(typeof(Sounds)).Select(n => new AudioClip { name = n }).ToList();

        switch (name)
        {
            case "Start":
                StartScene();
                break;
            case "Settings":
                SettingsScene();
                break;
            case "SelectLevel":
                SelectLevelScene();
                break;
            case "Game":
                GameScene();
                break;
            case "Desert":
                DesertScene();
                break;
            default:
                throw new ArgumentException("no scene " + name);
        }
    }

    private static void StartScene()
    {
        Transform canvas = Obj("Canvas").transform;
        // The controller sits on the canvas, and each button's onClick goes straight to one of its
        // handlers.
        StartSceneController controller = canvas.gameObject.AddComponent<StartSceneController>();
        Button(canvas, "PlayButton", controller.PlayButtonClick);
        Button(canvas, "SettingsButton", controller.SettingsButtonClick);
    }

    private static void SettingsScene()
    {
        Transform canvas = Obj("Canvas").transform;
        SettingsSceneController controller = canvas.gameObject.AddComponent<SettingsSceneController>();
        canvas.gameObject.AddComponent<SimpleDirectionGestureController>();
        controller.NameField = Obj("NameField", parent: canvas).AddComponent<InputField>();
        controller.LevelText = Text(canvas, "LevelText");
        controller.HighScoreValueText = Text(canvas, "HighScoreValueText");
        controller.PlayerType1 = Button(canvas, "PlayerType1", controller.PlayerType1ButtunClick);
        controller.PlayerType2 = Button(canvas, "PlayerType2", controller.PlayerType2ButtunClick);
        controller.PlayerType3 = Button(canvas, "PlayerType3", controller.PlayerType3ButtunClick);
        // Each player-type button also gets a PlayerTypeButtonScript, whose IsLock sets this
        // Button's interactable and whose IsSelected Show prints.
        new[] { controller.PlayerType1, controller.PlayerType2, controller.PlayerType3 }.ToList().ForEach(b => b.gameObject.AddComponent<PlayerTypeButtonScript>());
        controller.SoundButtonOn = Button(canvas, "SoundButtonOn", controller.SoundOnButtonClick);
        controller.SoundButtonOff = Button(canvas, "SoundButtonOff", controller.SoundOffButtonClick);
        // The options are the enum names in order, so an option's index equals its enum value:
        // Tilt is 2 in both.
        controller.ControlsDropdown = Dropdown(canvas, "ControlsDropdown", typeof(ControlTypes), controller.ControlsDropdownChanged);
        controller.DifficultyDropdown = Dropdown(canvas, "DifficultyDropdown", typeof(Difficulties), controller.DifficultyDropdownChanged);
        Button(canvas, "PlayButton", controller.PlayButtonClick);
        Button(canvas, "ExitButton", controller.ExitButtonClick);
        Button(canvas, "SelectLevelButton", controller.SelectLevelButtonClick);
    }

    private static void SelectLevelScene()
    {
        Transform canvas = Obj("Canvas").transform;
        SelectLevelSceneController controller = canvas.gameObject.AddComponent<SelectLevelSceneController>();
        // The level panel prefab holds five buttons with no listener yet; GroupButtonsController
        // numbers them Number * 5 + i in its Start, so panel 1's third button is level 7.
        controller.LevelPanelPrefab = Prefab("LevelPanel");
        GroupButtonsController group = controller.LevelPanelPrefab.AddComponent<GroupButtonsController>();
        group.Buttons = Enumerable.Range(0, 5).Select(i => Button(controller.LevelPanelPrefab.transform, "LevelButton" + i, null)).ToList();
        // Each level button gets a child Text, which GroupButtonsController fills with its level
        // through GetComponentInChildren.
        group.Buttons.ForEach(b => Text(b.transform, "Text"));
        Button(canvas, "UpButton", controller.UpLevelsClickButton);
        Button(canvas, "DownButton", controller.DownLevelClickButton);
    }

    private static void GameScene()
    {
        GameObject gui = Obj("GUI", ItemTags.GUI);
        GameGUIController controller = gui.AddComponent<GameGUIController>();
        gui.AddComponent<SimpleDirectionGestureController>();
        // The dead text starts with its message; GameGUIController hides it and the skip button in
        // its Start.
        controller.DeadText = Text(gui.transform, "DeadText", "You are dead. Tap to go on.");
        controller.SkipButton = Button(gui.transform, "SkipButton", controller.SkipButtonClick);
        Button(gui.transform, "MoveLeftButton", controller.MoveLeftButtonClick);
        Button(gui.transform, "MoveRightButton", controller.MoveRightButtonClick);

        BaseWayWorldCreator creator = Obj("WorldCreator").AddComponent<BaseWayWorldCreator>();
        creator.ForwardPrefab = Piece("Forward");
        // Only the Forward piece gets a RoadQuard child with a Renderer.
        Obj("RoadQuard", parent: creator.ForwardPrefab.transform).AddComponent<Renderer>();
        creator.UpPrefab = Piece("Up");
        creator.TurnPrefab = Piece("Turn");
        creator.FinishPrefab = Piece("FinishPiece");
        Touchable(Obj("FinishItem", ItemTags.FinishItem, creator.FinishPrefab.transform));
        // Each touchable prefab gets a Collider, which the trigger command passes to the player.
        creator.GoldCoinPrefab = Touchable(Prefab("GoldCoin", ItemTags.GoldPointItem));
        creator.SilverCoinPrefab = Touchable(Prefab("SilverCoin", ItemTags.SilverPointItem));
        // Four barrier prefabs, Box0 to Box3, each tagged ItemTags.EnemytItem.
        creator.BarriersPrefab = Enumerable.Range(0, 4).Select(i => Touchable(Prefab("Box" + i, ItemTags.EnemytItem))).ToList();
        creator.Materials = Enumerable.Range(0, 3).Select(i => new Material { name = "Road" + i }).ToList();
        // Three player prefabs, Player1 to Player3, one for each PlayerTypes value in order. The
        // CharacterController is 1.8 tall and centred at 0.9, so its bottom rests at the object's
        // origin.
        creator.PlayerPrefabs = Enumerable.Range(1, 3).Select(i =>
        {
            GameObject player = Prefab("Player" + i, ItemTags.Player);
            CharacterController body = player.AddComponent<CharacterController>();
            body.height = 1.8f;
            body.center = new Vector3(0, 0.9f, 0);
            player.AddComponent<Animator>();
            player.AddComponent<HeroController2>();
            return player;
        }).ToList();

        Camera();
    }

    private static void DesertScene()
    {
        Obj("Finish", ItemTags.Finish);
        DesertLevelCreator creator = Obj("WorldCreator").AddComponent<DesertLevelCreator>();
        creator.RoadPrefab = Prefab("Road");
        // These desert coins share the plain tag "PointItem", and the barriers below use
        // "EnemyItem".
        creator.GoldCoinPrefab = Touchable(Prefab("GoldCoin", "PointItem"));
        creator.SilverCoinPrefab = Touchable(Prefab("SilverCoin", "PointItem"));
        creator.LiveItemPrefab = Touchable(Prefab("LiveItem", ItemTags.LiveItem));
        creator.BarriersPrefabs = new[] { "HeightBarrier", "SmallFullBarrier", "ArcBarrier" }.Select(n => Touchable(Prefab(n, "EnemyItem"))).ToList();
        creator.LandPrefabs = new[] { "Cactus1", "Cactus2" }.Select(n => Prefab(n)).ToList();
        // Desert players use a Rigidbody and a CapsuleCollider of the same 1.8 height and 0.9
        // centre in place of a CharacterController. Their SwipeHandler2 sends its messages to the
        // player itself.
        creator.PlayerPrefabs = Enumerable.Range(1, 3).Select(i =>
        {
            GameObject player = Prefab("Player" + i, ItemTags.Player);
            player.AddComponent<Rigidbody>();
            player.AddComponent<Animator>();
            CapsuleCollider capsule = player.AddComponent<CapsuleCollider>();
            capsule.height = 1.8f;
            capsule.center = new Vector3(0, 0.9f, 0);
            player.AddComponent<HeroController>();
            player.AddComponent<SwipeHandler2>().MessageTarget = new List<GameObject> { player };
            return player;
        }).ToList();

        Camera();
        // VirtualInput carries MoveScript3, and Glow carries the MaterialController whose material
        // Show prints.
        Obj("VirtualInput").AddComponent<MoveScript3>();
        Obj("Glow").AddComponent<MaterialController>().Material = new Material { name = "Glow" };
    }

    private static void Camera()
    {
        // Named "Camera" for Show's lookup, and placed 3 up and 5 behind the origin.
        GameObject camera = Obj("Camera");
        camera.transform.position = new Vector3(0, 3, -5);
        camera.AddComponent<FollowCameraController>();
    }

    /// <summary>
    /// A parent is set with worldPositionStays false, so the child keeps its local position, the
    /// origin, under the parent.
    /// </summary>
    private static GameObject Obj(string name, string tag = "Untagged", Transform parent = null)
    {
        GameObject go = new GameObject(name) { tag = tag };
        if (parent != null)
        {
            go.transform.SetParent(parent, false);
        }

        return go;
    }

    /// <summary>
    /// Builds the object and returns what Engine.MakePrefab gives back for it.
    /// </summary>
    private static GameObject Prefab(string name, string tag = "Untagged") => Engine.MakePrefab(Obj(name, tag));

    private static GameObject Touchable(GameObject go)
    {
        go.AddComponent<Collider>();
        // Returns the same object, so calls can be chained inside initialisers.
        return go;
    }

    /// <summary>
    /// A piece of the way: its BlockController, and a Ground trigger whose parent is the piece.
    /// </summary>
    private static GameObject Piece(string name)
    {
        GameObject piece = Prefab(name);
        piece.AddComponent<BlockController>();
        // The Ground child is tagged Ground and touchable, so the trigger command can reach it.
        Touchable(Obj("Ground", ItemTags.Ground, piece.transform));
        return piece;
    }

    private static Text Text(Transform parent, string name, string text = "")
    {
        Text component = Obj(name, parent: parent).AddComponent<Text>();
        component.text = text;
        return component;
    }

    private static Button Button(Transform parent, string name, UnityAction onClick)
    {
        Button button = Obj(name, parent: parent).AddComponent<Button>();
        // A null onClick leaves the button without a listener; the level buttons need this until
        // GroupButtonsController adds theirs.
        if (onClick != null)
        {
            button.onClick.AddListener(onClick);
        }

        return button;
    }

    /// <summary>
    /// A dropdown whose options are the enum's values, in its order.
    /// </summary>
    private static Dropdown Dropdown(Transform parent, string name, Type options, UnityAction onChanged)
    {
        Dropdown dropdown = Obj(name, parent: parent).AddComponent<Dropdown>();
        dropdown.options = Enum.GetNames(options).Select(o => new Dropdown.OptionData(o)).ToList();
        // The new index is dropped, so the handler runs with no arguments and must read any value
        // it needs from the dropdown.
        dropdown.onValueChanged.AddListener(_ => onChanged());
        return dropdown;
    }
}
