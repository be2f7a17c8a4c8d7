/*
 * Drives each player-facing feature end to end. Every test first calls Play.Start, which resets
 * the engine, saved prefs, static game state, the seeded random generator and the captured console
 * log, then loads scene 0. The test then feeds text commands (send, wait, swipe) through Play.Run
 * and checks panels, saved prefs, playing sounds and the log. Play.Start's track argument picks
 * the one piece the whole track repeats. Its beforeLoad callback writes PlayerPrefs before the
 * scene wakes, which is how tests set gold, goals or selections. Play.Place drops an extra piece
 * carrying a chosen prop at a given z to stage a pickup or a crash, and after a scene reload the
 * new components are fetched again with Play.Get.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>One test for each job of the game, run on scene 0 as the program builds it.</summary>
public class JobTests
{
    [Fact]
    public void StartButtonBeginsTheRunAndAgainStartsAnother()
    {
        GameMain main = Play.Start();
        Play.Run("send GUICamera ButtonStartGame");
        Assert.False(main.guiCamera.panelMenu.activeSelf);
        Assert.True(main.guiCamera.panelGame.activeSelf);
        // SDK calls are checked only as text in Play.Log, the console output that Play.Start
        // redirects.
        Assert.Contains("SDK_Manager.ShowBanner", Play.Log.ToString());
        Assert.True(main.playerControl.ani.IsPlaying("Start"));
        Assert.True(main.startCamera.gameCamera.activeSelf && !main.startCamera.menuCamera.activeSelf);
        // The state is still 0 at 0.4 s after the press and turns 1 by 0.6 s, which is why
        // Play.StartRun waits 0.6 s.
        Play.Run("wait 0.4");
        Assert.Equal(0, GameMain.GameState);
        Play.Run("wait 0.2");
        Assert.Equal(1, GameMain.GameState);
        Assert.True(Play.Playing("start"));

        // AgainButtonClick reloads the scene, so a new GameMain is fetched; it opens straight on
        // the game panel instead of the menu, with KeyWord's start flag cleared.
        Play.Run("send UIManager AgainButtonClick; wait 0.1");
        GameMain again = Play.Get<GameMain>();
        Assert.NotSame(main, again);
        Assert.True(again.guiCamera.panelGame.activeSelf && !again.guiCamera.panelMenu.activeSelf);
        Assert.False(KeyWord.instance.isStart);
    }

    [Fact]
    public void RunningScoresDistanceFillsTheBarAndKeepsTrackAhead()
    {
        // The track is built only from the piece carrying PropType.Gold.
        GameMain main = Play.Start(PropType.Gold);
        Transform player = main.transform;
        Play.Run(Play.StartRun + "; wait 6");
        Assert.True(main.playerControl.startSpeed > 10);
        Assert.Equal((int)main.score + "", main.guiCamera.game_Score.text);
        // Score is expected to be five points per unit of forward distance, at most 4 below: at z
        // = 100 it must lie between 496 and 500.
        Assert.InRange(main.score, player.position.z * 5 - 4, player.position.z * 5);
        // The bar fills over 60 s of game time, so a gameTime of 6 gives 0.1; the comparison is to
        // three decimals.
        Assert.Equal(main.gameTime / 60, main.showBar.bar.fillAmount, 3);
        // The boost button stays half transparent until the bar is full; the boost test checks
        // alpha 1 at a full bar.
        Assert.Equal(0.5f, main.guiCamera.accelearte.color.a);
        List<Floor> track = Play.Get<CheckFloor>().haveUse;
        // Three pieces stay in use and none lies more than 45 behind the player, so pieces that
        // were passed have been moved ahead.
        Assert.Equal(3, track.Count);
        Assert.All(track, floor => Assert.True(floor.transform.position.z > player.position.z - 45));
        // FlowMove follows exactly 6 units behind the player on z, and the Shadow object shares
        // the player's z.
        Assert.Equal(player.position.z, Play.Get<FlowMove>().transform.position.z + 6, 3);
        Assert.Equal(player.position.z, GameObject.Find("Shadow").transform.position.z);
    }

    [Fact]
    public void SwipesChangeLaneJumpAndDuck()
    {
        GameMain main = Play.Start();
        PlayerControl control = main.playerControl;
        List<Control_Direction> seen = new List<Control_Direction>();
        control.ControlEvent += seen.Add;
        // A swipe is reported through ControlEvent even before the run starts.
        Play.Run("swipe left");
        Assert.Equal(new[] { Control_Direction.Left }, seen);
        Assert.Equal(1, control.toIndext);
        // Two right swipes leave toIndext at 2 with the player at x = 2.4. The Bip01 bone under
        // the animated model is checked at the same x, so the model moves with the player.
        Play.Run(Play.StartRun + "; swipe right; swipe right; wait 1");
        Assert.Equal(2, control.toIndext);
        Assert.Equal(2.4f, main.transform.position.x);
        Assert.Equal(2.4f, control.ani.transform.Find("Bip01").position.x);
        // A jump has lifted the player off the ground after 0.1 s. By 1.1 s it has landed at y =
        // 0, and the down swipe then starts a duck.
        Play.Run("swipe up; wait 0.1");
        Assert.True(main.transform.position.y > 0);
        Play.Run("wait 1; swipe down");
        Assert.Equal(0, main.transform.position.y);
        Assert.True(control.isDown);
        // CheckTask counts each jump and duck, and the goals read these counts.
        Assert.Equal(1, Play.Get<CheckTask>().jumpNumber);
        Assert.Equal(1, Play.Get<CheckTask>().downNumber);
        // The duck ends within 1.5 s.
        Play.Run("wait 1.5");
        Assert.False(control.isDown);
    }

    [Fact]
    public void CoinAndPowerUpArePickedUp()
    {
        GameMain main = Play.Start();
        // The coin sits at z = 10 and the magnet at 20. StartRun's 0.6 s plus 1.1 s reaches the
        // coin, but the magnet only after the next second.
        Play.Place(PropType.Gold, 10);
        Prop magnet = Play.Place(PropType.Magnet, 20);
        Play.Run(Play.StartRun + "; wait 1.1");
        Assert.Equal(1, main.addGold);
        Assert.Equal("1", main.guiCamera.game_Gold.text);
        Assert.True(main.addGoldShow.isPlaying);
        Assert.True(Play.Playing("prop"));
        Play.Run("wait 1");
        Assert.True(main.isMagnet && main.magnet_Object.activeSelf);
        Assert.False(magnet.gameObject.activeSelf);
        // CheckTask keeps pickups in the order they were met; the goal checks read this list.
        Assert.Equal(new[] { PropType.Gold, PropType.Magnet }, Play.Get<CheckTask>().haveProp);
    }

    [Fact]
    public void HeadOnCarEndsTheRun()
    {
        GameMain main = Play.Start();
        // A car in the middle lane at z = 20 meets the player head on within 2 s of the press.
        Play.Place(PropType.Car, 20);
        Play.Run(Play.StartRun + "; wait 2");
        Assert.Equal(4, GameMain.GameState);
        Assert.True(main.playerControl.isDie);
        Assert.True(main.playerControl.ani.IsPlaying("Die_2"));
        // The background music stops and the end sound plays.
        Assert.False(Play.Playing("bg"));
        Assert.True(Play.Playing("end"));
    }

    [Fact]
    public void ReviveOfferCountsDownAndRevivesForGold()
    {
        // Gold 50 is saved before load. The balance is 0 after the paid revive, so the revive is
        // expected to cost exactly 50.
        GameMain main = Play.Start(null, () => PlayerPrefs.SetInt("Gold", 50));
        Play.Place(PropType.Car, 20);
        Play.Run(Play.StartRun + "; wait 4");
        Assert.True(main.guiCamera.panelRelive.activeSelf);
        Assert.Equal("4", main.guiCamera.label_ReliefTime.text);
        Play.Run("send GUICamera ButtonReliveYes; wait 0.5");
        Assert.Equal(0, main.GetGold());
        Assert.False(main.guiCamera.panelRelive.activeSelf);
        Assert.Equal(1, GameMain.GameState);
        Assert.True(Play.Playing("bg"));
        // The car that was hit is counted once as removed in RemoveProp.
        Assert.Equal(1, Play.Get<RemoveProp>().GetRemoveNumber(PropType.Car));
    }

    [Fact]
    public void RunEndShowsMetGoalsThenTheChest()
    {
        GameMain main = Play.Start(null, () =>
        {
            // MaxTask 3 and goal 7 in slot 0 are saved before the panel is built; goal 7 is the
            // spend-at-most-2000 goal, which a short run meets.
            PlayerPrefs.SetInt("MaxTask", 3);
            PlayerPrefs.SetInt("TaskIndext0", 7);
        });
        UIManager ui = Play.Get<UIManager>();
        Assert.Equal("Spend at most 2000 gold in all", ui.taskItem[0].taskText.text);
        Play.Place(PropType.Car, 20);
        // Dying and then declining the revive ends the run, and the goal panel opens without its
        // close button.
        Play.Run(Play.StartRun + "; wait 2; send GUICamera ButtonReliveNo; wait 0.1");
        Assert.True(ui.TaskPanel.activeSelf && !ui.TaskCloseButton.activeSelf);
        Assert.True(ui.taskItem[0].doneObject.activeSelf);
        Assert.False(ui.taskItem[1].doneObject.activeSelf);
        // Meeting one goal grants one chest.
        Assert.Equal(1, ui.panelChest.chestCount);
        // The met slot is refilled with the next goal number: MaxTask goes from 3 to 4, and slot 0
        // takes 4 in place of 7.
        Assert.Equal(4, PlayerPrefs.GetInt("TaskIndext0"));
        Assert.Equal(4, PlayerPrefs.GetInt("MaxTask"));
        Play.Run("send Button_TaskContinue OnClick");
        Assert.True(main.guiCamera.panel_Chest.activeSelf && !ui.TaskPanel.activeSelf);
        // Run gold is set by hand so the end panel shows a known total of 7.
        main.addGold = 7;
        Play.Run("send Panel_Chest ButtonOpen; wait 2");
        Assert.True(main.guiCamera.panel_End.activeSelf);
        Assert.Equal((int)main.score + "", main.guiCamera.end_Score.text);
        Assert.Equal("7", main.guiCamera.end_Gold.text);
        Assert.Equal((int)main.MoveDistance() + "", main.guiCamera.end_Dis.text);
        // Play.Start cleared the saved prefs, so this first score is expected to show as a new
        // record.
        Assert.True(main.guiCamera.NewRecord.activeSelf);
    }

    [Fact]
    public void ShopChestOpensOnceThenRestartsFromTheMenu()
    {
        // 1500 gold is enough for a shop chest, while the next test shows 1499 is not, which puts
        // the chest price at 1500.
        GameMain main = Play.Start(null, () => PlayerPrefs.SetInt("Gold", 1500));
        Play.Run("send GUICamera ButtonShopOpen; send GUICamera ShopOpenChest; wait 0.1");
        Assert.Equal(1, PlayerPrefs.GetInt("PayChest"));
        Assert.True(main.guiCamera.panel_Chest.activeSelf);
        Play.Run("send Panel_Chest ButtonOpen; wait 0.9");
        Assert.True(Play.Playing("chest"));
        Assert.Equal(1, PlayerPrefs.GetInt("rewardNumber"));
        Assert.Contains(main.guiCamera.panelChest.rewardList, reward => reward.activeSelf);
        // After the chest is shown, the scene reloads into a new run with the game panel up.
        Play.Run("wait 1.2");
        Assert.True(Play.Get<GameMain>().guiCamera.panelGame.activeSelf);
        Assert.NotSame(main, Play.Get<GameMain>());
    }

    [Fact]
    public void ShopWarnsWhenShortAndGivesTheDailyRewardOnce()
    {
        // 1499 is one short of the chest price, so the shop warns and takes no gold.
        GameMain main = Play.Start(null, () => PlayerPrefs.SetInt("Gold", 1499));
        Panel_Shop shop = main.guiCamera.panelShop.GetComponent<Panel_Shop>();
        Play.Run("send GUICamera ButtonShopOpen; wait 0.1");
        Assert.False(main.guiCamera.panelMenu.activeSelf);
        Assert.True(shop.button_Reward.gameObject.activeSelf && !shop.button_HaveReward.gameObject.activeSelf);
        Play.Run("send GUICamera ShopOpenChest");
        Assert.True(main.guiCamera.warningPanel.activeSelf);
        Assert.False(main.guiCamera.panel_Chest.activeSelf);
        Assert.Equal(1499, main.GetGold());
        Play.Run("send Panel_Shop Button_Reward");
        Assert.Contains("SDK_Manager.ShowNativeHall", Play.Log.ToString());
        // The daily reward stores today's short date string under lastReward and swaps the reward
        // button for the claimed one.
        Assert.Equal(System.DateTime.Now.ToShortDateString(), PlayerPrefs.GetString("lastReward"));
        Assert.True(!shop.button_Reward.gameObject.activeSelf && shop.button_HaveReward.gameObject.activeSelf);
        main.ChangeGold(100);
        // A second press on the same day is expected to leave the gold as ChangeGold(100) left it.
        Play.Run("send Panel_Shop Button_Reward; send GUICamera ButtonShopClose");
        Assert.Equal(100, main.GetGold());
        Assert.True(main.guiCamera.panelMenu.activeSelf && !main.guiCamera.panelShop.activeSelf);
    }

    [Fact]
    public void CharacterItemBuysSelectsAndShowsTheModel()
    {
        GameMain main = Play.Start();
        CharacetPanelManager panel = main.characetPanel;
        Play.Run("send GUICamera ButtonSelectPlayerOpen; wait 0.1");
        // Item 0 (selected) shows state 2, and item 2 (not owned) shows state 0 with its lock.
        Assert.True(panel.items[0].object_State[2].activeSelf);
        Assert.True(panel.items[2].object_State[0].activeSelf && panel.items[2].object_Lock.activeSelf);
        Play.Run("send Item_Player_2 OnClick");
        // Ownership is kept as one '0' or '1' character per item, so buying item 2 sets the third
        // character.
        Assert.Equal("101000000000000000000", PlayerPrefs.GetString("shop_Player"));
        Assert.Equal(2, PlayerPrefs.GetInt("select_Player"));
        Assert.True(main.playerChange.showPlayer[2].activeSelf && !main.playerChange.showPlayer[0].activeSelf);
        // The skateboard is re-parented under the board bone of the shown character 2.
        Assert.Same(main.playerChange.showSkateboardBone[2].transform, main.playerChange.skateboard.transform.parent);
        Assert.True(panel.items[2].object_State[2].activeSelf && !panel.items[2].object_Lock.activeSelf);
        // The previously selected item 0 drops to state 1 while item 2 takes state 2.
        Assert.True(panel.items[0].object_State[1].activeSelf);
    }

    [Fact]
    public void BoardItemBuysSelectsAndIsShownOnTheNextWake()
    {
        GameMain main = Play.Start();
        Play.Run("send GUICamera ButtonSelectSkateboardOpen; wait 0.1; send Item_Board_5 OnClick");
        // Buying board 5 sets the sixth character of the board flags.
        Assert.Equal("100001000000000000000", PlayerPrefs.GetString("shop_Skateboard"));
        Assert.True(main.showSkateboard.showObject[5].activeSelf && !main.showSkateboard.showObject[0].activeSelf);
        Assert.True(main.skateboardPanel.items[5].object_State[2].activeSelf);
        // ButtonMenu reloads the scene, and the new GameMain reads board 5 back as its selection
        // and shows it on wake.
        Play.Run("send GUICamera ButtonMenu; wait 0.1");
        GameMain next = Play.Get<GameMain>();
        Assert.Equal(5, next.select_Skateboard);
        Assert.True(next.showSkateboard.showObject[5].activeSelf && !next.showSkateboard.showObject[0].activeSelf);
    }

    [Fact]
    public void PauseFreezesTimeAndMenuReloadsTheScene()
    {
        GameMain main = Play.Start();
        Play.Run(Play.StartRun + "; send GUICamera ButtonStop");
        Assert.Equal(0, Time.timeScale);
        Assert.True(main.guiCamera.panelStop.activeSelf);
        float z = main.transform.position.z;
        // With timeScale 0 the player does not move over a whole second.
        Play.Run("wait 1");
        Assert.Equal(z, main.transform.position.z);
        Play.Run("send GUICamera ButtonContinue; wait 0.1");
        Assert.Equal(1, Time.timeScale);
        Assert.True(main.transform.position.z > z);
        // Time.timeScale is global, so it must be back at 1 after leaving the paused game for the
        // menu, with the state reset to 0.
        Play.Run("send GUICamera ButtonStop; send GUICamera ButtonMenu; wait 0.1");
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(0, GameMain.GameState);
        Assert.NotSame(main, Play.Get<GameMain>());
        Assert.True(Play.Get<GameMain>().guiCamera.panelMenu.activeSelf);
    }

    [Fact]
    public void SoundSwitchMutesAndUnmutesMusicAndEffects()
    {
        GameMain main = Play.Start();
        UIManager ui = Play.Get<UIManager>();
        Assert.True(Play.Playing("bg"));
        // The switch turns off music and effects together and saves 0 for each.
        Play.Run("send GUICamera Button_ChangeSoundState");
        Assert.False(Play.Playing("bg"));
        Assert.Equal(0, PlayerPrefs.GetInt("bgState"));
        Assert.Equal(0, PlayerPrefs.GetInt("fxState"));
        Assert.True(main.guiCamera.soundSwitch[0].showObject[0].activeSelf);
        // With effects off, a button press plays no click.
        Play.Run("send UIManager ButtonSound");
        Assert.False(Play.Playing("Button"));
        // SoundButtonClick turns both back on and shows the Sound_On sprite.
        Play.Run("send UIManager SoundButtonClick");
        Assert.True(Play.Playing("bg"));
        Assert.Equal(1, PlayerPrefs.GetInt("fxState"));
        Assert.Equal("Sound_On", ui.soundButtonList[0].sprite.name);
    }

    [Fact]
    public void FullAccelerateBarGivesATenSecondBoost()
    {
        GameMain main = Play.Start();
        // After 30 s the bar is not full, so pressing it starts no boost. Another 30.1 s completes
        // the 60 s and fills it.
        Play.Run(Play.StartRun + "; wait 30; send GUICamera ButtonShowBar");
        Assert.False(main.isAccelerate);
        Play.Run("wait 30.1");
        Assert.Equal(1, main.showBarValue);
        Assert.Equal(1, main.guiCamera.accelearte.color.a);
        float speed = main.playerControl.moveVelocity.z;
        Play.Run("send GUICamera ButtonShowBar");
        Assert.True(main.isAccelerate && main.remPropAccelerate.enabled);
        Assert.Equal(0, main.showBarValue);
        Play.Run("wait 0.1");
        // The boost triples forward speed and ends after 10 s.
        Assert.Equal(speed * 3, main.playerControl.moveVelocity.z);
        Play.Run("wait 10");
        Assert.False(main.isAccelerate || main.remPropAccelerate.enabled);
    }

    [Fact]
    public void MenuPanelsOpenAndClose()
    {
        GameMain main = Play.Start();
        GUICamera gui = main.guiCamera;
        UIManager ui = Play.Get<UIManager>();
        // IsCanClose is true on the bare menu and false while a panel such as the options is open.
        Assert.True(ui.IsCanClose());
        Play.Run("send GUICamera ButtonOptationOpen");
        Assert.True(gui.panelOptation.activeSelf);
        Assert.False(ui.IsCanClose());
        Play.Run("send GUICamera ButtonOptationClose; send GUICamera ButtonSelectPlayerOpen");
        Assert.True(gui.panelPlayer.activeSelf && !gui.panelMenu.activeSelf && !gui.panelOptation.activeSelf);
        Play.Run("send GUICamera ButtonSelectPlayerClose; send GUICamera ButtonSelectSkateboardOpen");
        Assert.True(gui.panelSkateboard.activeSelf && !gui.panelPlayer.activeSelf);
        Play.Run("send GUICamera ButtonSelectSkateboardClose; send UIManager MissionButtonClick");
        // Opened from the menu, the goal panel shows its close button and isFromGame stays false,
        // unlike at the end of a run.
        Assert.True(ui.TaskPanel.activeSelf && ui.TaskCloseButton.activeSelf && !ui.isFromGame);
        Play.Run("send Button_TaskClose OnClick");
        Assert.False(ui.TaskPanel.activeSelf || gui.panel_Chest.activeSelf);
        Assert.True(ui.IsCanClose());
        gui.panelRelive.SetActive(true);
        gui.warningPanel.SetActive(true);
        // While the revive offer is up, the warning panel is expected to hide its start button.
        Assert.False(gui.warningPanel.GetComponent<WarningPanelManager>().startButton.activeSelf);
    }

    [Fact]
    public void AdButtonFlagIsSetAgainOnANewDay()
    {
        Play.Start(null, () =>
        {
            // A saved date from an earlier day makes the game set ISSHOWADBUTTON back to 1, report
            // it to the SDK and save today's date.
            PlayerPrefs.SetInt("DATETIMEDATA", 20200101);
            PlayerPrefs.SetInt("ISSHOWADBUTTON", 0);
        });
        Assert.Contains("SDK_Manager.IsShowADButton 1", Play.Log.ToString());
        Assert.Equal(1, PlayerPrefs.GetInt("ISSHOWADBUTTON"));
        // Today's date in the same form the game saves: year × 10000 + month × 100 + day.
        int today = System.DateTime.Now.Year * 10000 + System.DateTime.Now.Month * 100 + System.DateTime.Now.Day;
        Assert.Equal(today, PlayerPrefs.GetInt("DATETIMEDATA"));
        // SetIsShowADButton both saves the flag and logs the SDK call as the last line.
        Play.Run("send TimeManager SetIsShowADButton 0");
        Assert.EndsWith("SDK_Manager.IsShowADButton 0\n", Play.Log.ToString().Replace("\r", ""));
        Assert.Equal(0, PlayerPrefs.GetInt("ISSHOWADBUTTON"));
    }

    [Fact]
    public void ProgramAsStartedIsRedirectedWhenExpired()
    {
        Play.Start();
        // Console input feeds one "show" command to Program.Main.
        System.Console.SetIn(new System.IO.StringReader("show"));
        // Program.Main is expected to run the expiry check and try to load the scene named
        // Expired. That scene has no builder, so no GameMain is left, and the show command still
        // prints GameState 0.
        Program.Main();
        Assert.Null(Play.Get<GameMain>());
        Assert.Contains("Scene 'Expired' has no builder", Play.Log.ToString());
        Assert.Contains("GameState 0\n", Play.Log.ToString().Replace("\r", ""));
    }

    [Fact]
    public void SplashStaysAcrossALoadThenRemovesItself()
    {
        Play.Start();
        HideSlaphForAndroid splash = Play.Get<HideSlaphForAndroid>();
        // The splash survives the ButtonMenu reload and is gone 0.6 s later. A destroyed Unity
        // object compares equal to null only through ==, which is why Assert.Null is not used
        // here.
        Play.Run("send GUICamera ButtonMenu; wait 0.2");
        Assert.True(splash != null);
        Play.Run("wait 0.4");
        Assert.True(splash == null);
    }

    [Fact]
    public void SceneHelpersSpinBuildTheQuadAndPassMessages()
    {
        Play.Start(PropType.Gold);
        ZRotation coin = Play.Get<ZRotation>();
        Quaternion start = coin.transform.rotation;
        // The coin spins on its own.
        Play.Run("wait 0.5");
        Assert.NotEqual(start, coin.transform.rotation);
        // StartShow(0.2f, 90) is expected to stop the spin within 0.3 s, back at the starting
        // rotation.
        coin.StartShow(0.2f, 90);
        Play.Run("wait 0.3");
        Assert.Equal(0, coin.speed);
        Assert.Equal(start, coin.transform.rotation);

        Mesh quad = Play.Get<MeshFilter>().mesh;
        // The quad's first vertex sits at (-0.6, 0.6) with uv (0, 1), and the quad is drawn as
        // triangles 0-1-2 and 2-3-0.
        Assert.Equal(new Vector3(-0.6f, 0.6f, 0), quad.vertices[0]);
        Assert.Equal(new Vector2(0, 1), quad.uv[0]);
        Assert.Equal(new[] { 0, 1, 2, 2, 3, 0 }, quad.triangles);
        ZMesh zMesh = Play.Get<ZMesh>();
        // With isReverse set in editor mode, ZMesh rebuilds on the same Mesh object and mirrors u,
        // so vertex 0 moves from u = 0 to u = 1.
        zMesh.isReverse = zMesh.isEditorMode = true;
        Play.Run("wait 0.1");
        Assert.Same(quad, zMesh.meshFilter.mesh);
        Assert.Equal(new Vector2(1, 1), quad.uv[0]);

        CreateItem create = Play.Get<UIManager>().TaskPanel.GetComponent<CreateItem>();
        create.max = 5;
        // Raising max to 5 and rebuilding creates items Task_Item_0 to Task_Item_4 and fills in
        // their goal text.
        create.StartCreate();
        create.UpdateShow();
        Assert.Equal("Task_Item_4", create.haveObjectList[4].name);
        Assert.Equal("Jump 20 times in one run", create.haveObjectList[4].GetComponent<TaskItems>().taskText.text);

        ZPanel_Prompt prompt = new GameObject("Prompt").AddComponent<ZPanel_Prompt>();
        List<int> results = new List<int>();
        // ShowPrompt takes a callback that receives 0 from Back and 1 from Pay, in the order
        // pressed.
        prompt.ShowPrompt(results.Add);
        prompt.Button_Back();
        prompt.Button_Pay();
        Assert.Equal(new[] { 0, 1 }, results);
    }
}
