/*
 * Assembles all of scene 0 from code. It creates each GameObject through Make, attaches the game's
 * components and fills in the references between them. Build makes the global objects first, then
 * the player with six models and eight boards, the cameras and shadow, and one track template per
 * prop type. It then hands the shared GameMain, PlayerControl, RemoveProp and PropCenter to
 * BuildInterface, which builds the UI panels. Objects made inactive hold back their components'
 * Awake and OnEnable until first shown, so fields set after AddComponent are in place by then.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds scene 0, the menu and the run in one scene, in code: the objects, the game's components
/// and the values an inspector would hold. The expiry check is added by Program, not here.
/// </summary>
public static class MainScene
{
    /// <summary>
    /// The same fourteen clip names are added to each of the six player models.
    /// </summary>
    static readonly string[] playerClips = { "StartNormal", "Start", "Normal", "Run", "Left", "Right", "Up_0", "Up_2",
        "Down_0", "Down_1", "Die_0", "Die_1", "Die_2", "Die_3" };

    public static void Build()
    {
        // These root objects are active, so each component's Awake runs as it is added. KeyWord
        // keeps the first instance and, when scene 0 is reloaded, the new copy destroys itself.
        // SDK_Manager sets its static instance here.
        Make("KeyWord", null).AddComponent<KeyWord>();
        Make("SDK_Manager", null).AddComponent<SDK_Manager>();
        Make("ZSound", null).AddComponent<ZSound>();
        Make("TimeManager", null).AddComponent<TimeManager>();
        Make("HideSlaphForAndroid", null).AddComponent<HideSlaphForAndroid>();
        // UIManager.Start shows the menu, so it comes before PlayerChange, whose Start may begin a run.
        UIManager uiManager = Make("UIManager", null).AddComponent<UIManager>();
        // Three lane markers at x = -2.4, 0 and 2.4, handed to PlayerControl as toObject in that
        // left-to-right order.
        GameObject[] lanes = { Make("Lane_0", null, -2.4f), Make("Lane_1", null), Make("Lane_2", null, 2.4f) };

        // The player: movement, run state, models, props and power-up effects.
        GameObject player = Make("Player", null);
        // GameMain, PlayerControl, PlayerChange and PropCenter share one object, so trigger and
        // controller-hit messages sent to the player reach all of them.
        GameMain gameMain = player.AddComponent<GameMain>();
        PlayerControl playerControl = player.AddComponent<PlayerControl>();
        PlayerChange playerChange = player.AddComponent<PlayerChange>();
        PropCenter propCenter = player.AddComponent<PropCenter>();
        CharacterController controller = player.AddComponent<CharacterController>();
        // With center y 1 and height 2, the box's bottom sits at the transform's y. Move therefore
        // counts the player as grounded whenever the transform is at or below y = 0, and lifts it
        // back to 0.
        controller.center = new Vector3(0, 1, 0);
        controller.size = new Vector3(1, 2, 1);
        playerControl.controller = controller;
        playerControl.toObject = lanes;
        playerControl.startSpeed = 10;
        playerControl.jumpVelocity = 8;
        playerControl.gravityDown = 20;
        playerControl.gameMain = gameMain;
        propCenter.gameMain = gameMain;
        propCenter.playerControl = playerControl;
        playerChange.gameMain = gameMain;
        playerChange.playerControl = playerControl;
        playerChange.skateboard = Make("Skateboard", player);
        playerChange.showPlayer = new GameObject[6];
        playerChange.showSkateboardBone = new GameObject[6];
        // Six character models, the same count as the player panel's items. Each gets its own
        // Animation with every clip, a Bip01 child and a Bone_Board point 0.1 above its origin.
        for (int i = 0; i < 6; i++)
        {
            GameObject model = Make("Player_" + i, player);
            Animation animation = model.AddComponent<Animation>();
            foreach (string clip in playerClips)
            {
                // Die_2 gets length 1 and no loop, Run gets 0.5 and loops, and Up_0 gets 0.5
                // without looping. A non-looping clip stops counting as running once its length
                // has passed.
                animation.AddClip(new AnimationClip { length = clip.StartsWith("Die") || clip == "Start" ? 1 : 0.5f,
                    loop = clip == "StartNormal" || clip == "Normal" || clip == "Run" }, clip);
            }
            Make("Bip01", model);
            playerChange.showPlayer[i] = model;
            playerChange.showSkateboardBone[i] = Make("Bone_Board", model, 0, 0.1f);
        }
        // Eight boards hang under one Skateboard object, matching the board panel's eight items.
        // ShowObject.ShowIndext leaves only the chosen index active.
        ShowObject boards = playerChange.skateboard.AddComponent<ShowObject>();
        boards.showObject = new GameObject[8];
        for (int i = 0; i < 8; i++) boards.showObject[i] = Make("Board_" + i, playerChange.skateboard);
        GameObject removeObject = Make("RemoveProp", player);
        RemoveProp removeProp = removeObject.AddComponent<RemoveProp>();
        // Both trigger boxes sit on the RemoveProp object, so its OnTriggerEnter hides and counts
        // each prop they touch. remProp spans x -4 to 4 and z -2 to 2, wide enough for all three
        // lanes at ±2.4. remPropAccelerate reaches from z 1 to 11 ahead of the player.
        gameMain.remProp = Box(removeObject, true, new Vector3(0, 1, 0), new Vector3(8, 3, 4));
        gameMain.remPropAccelerate = Box(removeObject, true, new Vector3(0, 1, 6), new Vector3(8, 3, 10));
        gameMain.remProp.enabled = gameMain.remPropAccelerate.enabled = false;
        gameMain.playerControl = playerControl;
        gameMain.playerChange = playerChange;
        gameMain.showSkateboard = boards;
        gameMain.addGoldShow = Make("Particle_Gold", player).AddComponent<ParticleSystem>();
        gameMain.particleAccelerate = Make("Particle_Accelerate", player).AddComponent<ParticleSystem>();
        gameMain.particle_Invincible = Make("Particle_Invincible", player).AddComponent<ParticleSystem>();
        // The magnet and invincible effect objects start hidden. The three particle systems above
        // are active but not playing, since isPlaying starts false.
        gameMain.magnet_Object = Make("Magnet", player, 0, 0, 0, false);
        gameMain.invincible_Object = Make("Invincible", player, 0, 0, 0, false);

        // Cameras and the shadow follow the player.
        StartCamera startCamera = Make("StartCamera", null).AddComponent<StartCamera>();
        // The menu camera at (3, 2, -5) starts active and the run camera at (0, 4, -6) does not,
        // which is the state StartGame(false) sets; StartGame(true) swaps them.
        startCamera.menuCamera = Make("Camera_Menu", startCamera.gameObject, 3, 2, -5);
        startCamera.gameCamera = Make("Camera_Run", startCamera.gameObject, 0, 4, -6, false);
        startCamera.gameCamera.AddComponent<FlowMove>().targetObject = player;
        gameMain.startCamera = startCamera;
        // The shadow sits 0.01 above the ground plane and follows the player through FloowShadow,
        // as the run camera does through FlowMove.
        GameObject shadow = Make("Shadow", null, 0, 0.01f);
        shadow.AddComponent<FloowShadow>().target = player;
        shadow.AddComponent<ZMesh>().size = new Vector2(0.6f, 0.6f);

        // The track: one prefab per prop type, kept under an inactive holder, and the start piece.
        GameObject prefabs = Make("Prefabs", null, 0, 0, 0, false);
        CheckFloor checkFloor = Make("CheckFloor", null).AddComponent<CheckFloor>();
        checkFloor.floorPrefab = new Floor[8];
        checkFloor.saveFloor = new CheckFloor.SaveFloor[8];
        // Index i is both the PropType value and the slot in floorPrefab and saveFloor, so a
        // type's template is floorPrefab[(int)type]. The range 0 to 7 is the same one
        // RemoveProp.removeNumber counts.
        for (int i = 0; i < 8; i++)
        {
            PropType type = (PropType)i;
            Floor floor = Piece("Floor_" + type, prefabs);
            Prop prop = Make("Prop_" + type, floor.gameObject).AddComponent<Prop>();
            prop.propType = type;
            // Down gets a 2 × 1 × 1 trigger spanning y 1 to 2, which a standing player (feet 0,
            // top 2) overlaps. Jump gets a 2 × 0.6 × 1 trigger spanning y 0 to 0.6, cleared once
            // the player's feet rise past 0.6. Car is the only solid box, 2 × 2 × 4 from y 0 to 2,
            // so CharacterController.Move reports it through OnControllerColliderHit. Every other
            // type is a 1 × 1 × 1 trigger from y 0 to 1.
            bool high = type == PropType.Down, car = type == PropType.Car, low = type == PropType.Jump;
            Box(prop.gameObject, !car, new Vector3(0, high ? 1.5f : car ? 1 : low ? 0.3f : 0.5f, 0),
                new Vector3(car || high || low ? 2 : 1, car ? 2 : low ? 0.6f : 1, car ? 4 : 1));
            // Only Gold props get a ZRotation.
            if (type == PropType.Gold)
            {
                ZRotation rotation = prop.gameObject.AddComponent<ZRotation>();
                rotation.y = true;
                rotation.speed = 180;
            }
            floor.toProp = prop;
            checkFloor.floorPrefab[i] = floor;
            checkFloor.saveFloor[i] = new CheckFloor.SaveFloor();
        }
        // The start piece is made at the root rather than under Prefabs, and has no toProp.
        checkFloor.startFloor = Piece("Floor_Start", null);
        checkFloor.playerControl = playerControl;

        // The UI comes last, once every component it is wired to exists.
        BuildInterface(uiManager, gameMain, playerControl, removeProp, propCenter);
    }

    /// <summary>
    /// Builds the GUICamera hub and its panels under one root. Among the panels made directly under
    /// it, only Panel_Menu starts active, so the menu is the one screen shown when the scene
    /// starts.
    /// </summary>
    static void BuildInterface(UIManager uiManager, GameMain gameMain, PlayerControl playerControl, RemoveProp removeProp, PropCenter propCenter)
    {
        GameObject gui = Make("GUICamera", null);
        GUICamera guiCamera = gui.AddComponent<GUICamera>();
        CheckTask checkTask = Make("CheckTask", null).AddComponent<CheckTask>();
        // GUICamera, UIManager, CheckTask and GameMain hold references to one another; the chained
        // assignments give each the same single instance.
        gameMain.guiCamera = playerControl.guiCamera = uiManager.guiCamera = checkTask.guiCamera = guiCamera;
        guiCamera.gameMain = uiManager.gameMain = checkTask.gameMain = gameMain;
        guiCamera.uiManager = uiManager;
        guiCamera.checkTask = uiManager.checkTask = checkTask;
        checkTask.propCenter = propCenter;
        checkTask.playerControl = playerControl;
        checkTask.removeProp = removeProp;

        GameObject menu = guiCamera.panelMenu = uiManager.MenuPanel = Make("Panel_Menu", gui);
        guiCamera.menu_Gold = Label("Label_MenuGold", menu);
        uiManager.CoinsText = Make("Text_Coins", menu).AddComponent<Text>();
        GameObject startButton = Make("Button_Start", menu);
        // The sound button's sprites are ordered off then on, the same order as the Switch_Sound
        // objects below.
        uiManager.soundButtonList = new[] { Make("Button_Sound", menu).AddComponent<Image>() };
        uiManager.soundButtonImageList = new[] { new Sprite { name = "Sound_Off" }, new Sprite { name = "Sound_On" } };

        GameObject game = guiCamera.panelGame = Make("Panel_Game", gui, 0, 0, 0, false);
        guiCamera.game_Score = Label("Label_Score", game);
        guiCamera.game_Gold = Label("Label_Gold", game);
        guiCamera.accelearte = Make("Sprite_Accelearte", game).AddComponent<UISprite>();
        GameObject bar = Make("Bar", game);
        ShowBar showBar = gameMain.showBar = bar.AddComponent<ShowBar>();
        showBar.bar = bar.AddComponent<UISprite>();
        guiCamera.startAccelearteObject = Make("Button_StartAccelearte", game, 0, -200);
        Panel_Particle particle = guiCamera.panel_Particle = Make("Panel_Particle", game).AddComponent<Panel_Particle>();
        particle.sprite_Invincible = Make("Sprite_Invincible", particle.gameObject).AddComponent<UISprite>();
        particle.sprite_Invincible.color = new Color(1, 1, 1, 0);

        guiCamera.panelStop = Make("Panel_Stop", gui, 0, 0, 0, false);
        GameObject options = guiCamera.panelOptation = uiManager.SoundPanel = Make("Panel_Optation", gui, 0, 0, 0, false);
        StatusSwitch soundSwitch = Make("Switch_Sound", options).AddComponent<StatusSwitch>();
        soundSwitch.showObject = new[] { Make("Sound_Off", soundSwitch.gameObject), Make("Sound_On", soundSwitch.gameObject) };
        guiCamera.soundSwitch = new[] { soundSwitch };
        // Six player items and eight board items, the same counts as the models and board objects
        // built in Build.
        guiCamera.panelPlayer = uiManager.CharacterPanel = ItemPanel("Panel_Player", gui, gameMain, "SelectPlayer", 6, false);
        guiCamera.panelSkateboard = uiManager.SkateboardPanel = ItemPanel("Panel_Skateboard", gui, gameMain, "SelectSkateboard", 8, true);
        // GameMain reaches both panel managers through GetComponent on the panel objects that
        // ItemPanel returns.
        gameMain.characetPanel = guiCamera.panelPlayer.GetComponent<CharacetPanelManager>();
        gameMain.skateboardPanel = guiCamera.panelSkateboard.GetComponent<CharacetPanelManager>();

        GameObject shopObject = guiCamera.panelShop = Make("Panel_Shop", gui, 0, 0, 0, false);
        Panel_Shop shop = shopObject.AddComponent<Panel_Shop>();
        shop.gameMain = gameMain;
        shop.button_Reward = Make("Button_Reward", shopObject).AddComponent<UISprite>();
        shop.button_HaveReward = Make("Button_HaveReward", shopObject).AddComponent<UISprite>();

        GameObject relive = guiCamera.panelRelive = Make("Panel_Relive", gui, 0, 0, 0, false);
        guiCamera.label_ReliefTime = Make("Text_ReliefTime", relive).AddComponent<Text>();
        guiCamera.label_Score = Make("Text_ReliveScore", relive).AddComponent<Text>();
        uiManager.revivalButton = Make("Button_Revive", relive).AddComponent<Image>();
        uiManager.revivalButtonImage = new[] { new Sprite { name = "Revive_50" }, new Sprite { name = "Revive_100" },
            new Sprite { name = "Revive_100" } };

        // The goals screen, with its four slots, from the menu or at the end of a run.
        GameObject task = guiCamera.panel_Task = uiManager.TaskPanel = Make("Panel_Task", gui, 0, 0, 0, false);
        CreateItem createItem = task.AddComponent<CreateItem>();
        // max 4 matches the four slots below. Each slot is added to haveObjectList in index order,
        // so taskItem[i] and haveObjectList[i] are the same slot.
        createItem.max = 4;
        uiManager.taskItem = new TaskItems[4];
        for (int i = 0; i < 4; i++)
        {
            TaskItems slot = uiManager.taskItem[i] = Make("Task_Item_" + i, task).AddComponent<TaskItems>();
            slot.taskText = Label("Label_Task_" + i, slot.gameObject);
            // Done starts hidden; TaskItems.Update then sets it from isGameEnd on each frame its
            // slot is active.
            slot.doneObject = Make("Done", slot.gameObject, 0, 0, 0, false);
            createItem.haveObjectList.Add(slot.gameObject);
        }
        // Close and Continue both send ButtonTaskClose to the GUICamera object, each passing its
        // own GameObject as the argument.
        uiManager.TaskCloseButton = Button("Button_TaskClose", task, gui, "ButtonTaskClose");
        Button("Button_TaskContinue", task, gui, "ButtonTaskClose");

        GameObject chestObject = guiCamera.panel_Chest = Make("Panel_Chest", gui, 0, 0, 0, false);
        Panel_Chest chest = guiCamera.panelChest = uiManager.panelChest = chestObject.AddComponent<Panel_Chest>();
        chest.gameMain = gameMain;
        chest.guiCamera = guiCamera;
        chest.ani = chestObject.AddComponent<Animation>();
        // AddClip names the default clip Open, so the parameterless Play() plays the 1-second Open
        // clip; Close lasts 0.5 s.
        chest.ani.clip = new AnimationClip { length = 1 };
        chest.ani.AddClip(chest.ani.clip, "Open");
        chest.ani.AddClip(new AnimationClip { length = 0.5f }, "Close");
        chest.showReward = Make("Reward", chestObject).AddComponent<TweenScale>();
        chest.rewardList = new GameObject[13];
        for (int i = 0; i < 13; i++)
        {
            // Slot 0 is gold, slots 1 to 5 are Reward_Player_1 to 5, and slots 6 to 12 are
            // Reward_Board_0 to 6. For example, i = 7 gives Reward_Board_1. All start hidden under
            // the object TweenScale scales.
            string reward = i == 0 ? "Reward_Gold" : i < 6 ? "Reward_Player_" + i : "Reward_Board_" + (i - 6);
            chest.rewardList[i] = Make(reward, chest.showReward.gameObject, 0, 0, 0, false);
        }
        chest.goldText = Label("Label_ChestGold", chestObject);
        chest.showButton = Make("Button_Open", chestObject);
        // Only the first open button is visible at first; the open-again button starts hidden.
        chest.showButtonRe = Make("Button_OpenAgain", chestObject, 0, 0, 0, false);

        GameObject end = guiCamera.panel_End = Make("Panel_End", gui, 0, 0, 0, false);
        guiCamera.end_Score = Make("Text_EndScore", end).AddComponent<Text>();
        guiCamera.end_Gold = Make("Text_EndGold", end).AddComponent<Text>();
        guiCamera.end_Dis = Make("Text_EndDistance", end).AddComponent<Text>();
        guiCamera.NewRecord = Make("NewRecord", end, 0, 0, 0, false);

        GameObject warning = guiCamera.warningPanel = Make("Panel_Warning", gui, 0, 0, 0, false);
        WarningPanelManager warningManager = warning.AddComponent<WarningPanelManager>();
        warningManager.RevivalPanel = relive;
        warningManager.startButton = startButton;
    }

    // A character or board panel: one item per index, each a button aimed at GameMain.
    static GameObject ItemPanel(string name, GameObject gui, GameMain gameMain, string function, int count, bool isSkateboard)
    {
        // The panel is inactive before CharacetPanelManager is added. Its Awake, which picks the
        // saved key from isSkateboard, and its OnEnable, which walks items, wait until the panel
        // is first shown. By then isSkateboard and every item are set.
        GameObject panel = Make(name, gui, 0, 0, 0, false);
        CharacetPanelManager manager = panel.AddComponent<CharacetPanelManager>();
        manager.isSkateboard = isSkateboard;
        manager.items = new ZItem[count];
        for (int i = 0; i < count; i++)
        {
            GameObject item = Make((isSkateboard ? "Item_Board_" : "Item_Player_") + i, panel);
            ZItem zItem = manager.items[i] = item.AddComponent<ZItem>();
            // ZItem and ZButtonMessage both hold i as indext, tying each button to the item it
            // shows.
            zItem.indext = i;
            zItem.object_State = new[] { Make("Locked", item), Make("Owned", item), Make("Selected", item) };
            zItem.object_Lock = Make("Lock", item);
            // This UIButtonMessage keeps a null target, so its own OnClick sends nothing. The call
            // to GameMain is configured on ZButtonMessage, with the item's index.
            item.AddComponent<UIButtonMessage>();
            ZButtonMessage message = item.AddComponent<ZButtonMessage>();
            message.target = gameMain.gameObject;
            message.function = function;
            message.indext = i;
        }
        return panel;
    }

    static Floor Piece(string name, GameObject parent)
    {
        Floor floor = Make(name, parent).AddComponent<Floor>();
        // Two showPoint entries, 15 units ahead of and behind the piece's origin along z.
        floor.showPoint = new[] { new Vector3(0, 0, 15), new Vector3(0, 0, -15) };
        return floor;
    }

    /// <summary>
    /// Every collider is an axis-aligned box. Two boxes touch when their offset centers are closer
    /// than half their summed sizes on all three axes.
    /// </summary>
    static BoxCollider Box(GameObject owner, bool isTrigger, Vector3 center, Vector3 size)
    {
        BoxCollider box = owner.AddComponent<BoxCollider>();
        box.isTrigger = isTrigger;
        box.center = center;
        box.size = size;
        return box;
    }

    /// <summary>
    /// On a click, the UIButtonMessage sends function to target with the button's own GameObject as
    /// the argument.
    /// </summary>
    static GameObject Button(string name, GameObject parent, GameObject target, string function)
    {
        UIButtonMessage button = Make(name, parent).AddComponent<UIButtonMessage>();
        button.target = target;
        button.functionName = function;
        return button.gameObject;
    }

    static UILabel Label(string name, GameObject parent)
    {
        return Make(name, parent).AddComponent<UILabel>();
    }

    /// <summary>
    /// Parenting comes before localPosition, so x, y and z are offsets from the parent, or world
    /// coordinates for a root object. SetActive runs last, so a caller adding components to an
    /// inactive result defers their Awake and OnEnable until it is shown.
    /// </summary>
    static GameObject Make(string name, GameObject parent, float x = 0, float y = 0, float z = 0, bool active = true)
    {
        GameObject item = new GameObject(name);
        if (parent != null) item.transform.parent = parent.transform;
        item.transform.localPosition = new Vector3(x, y, z);
        item.SetActive(active);
        return item;
    }
}
