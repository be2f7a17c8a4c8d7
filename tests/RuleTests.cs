/*
 * Checks the rules behind the features one at a time: gold payment arithmetic, the
 * one-character-per-item ownership strings, goal thresholds, chest draws under a fixed seed, the
 * expiry date, track reuse, revive timing, the sound cache and switches, boards, power-ups,
 * barriers and chest counts. Each case loads a fresh scene through Play.Start, some tests several
 * times. The local helpers OpenChest and Redirects start a new scene for every case they try.
 * Where a boundary matters, values such as addGold, score, gameTime or reliefTime are set directly
 * on the components to land on it exactly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules, branches and error paths that the jobs rest on.</summary>
public class RuleTests
{
    [Fact]
    public void PayGoldTakesAShortfallFromRunGoldOrRefuses()
    {
        GameMain main = Play.Start(null, () => PlayerPrefs.SetInt("Gold", 50));
        main.addGold = 30;
        // Saved gold 50 plus run gold 30 covers a cost of 70. Saved gold drops to 0 and the 20
        // short comes out of run gold, 30 → 10, while allPayGold records the -70.
        Assert.True(main.PayGold(-70));
        Assert.Equal(0, main.GetGold());
        Assert.Equal(10, main.addGold);
        Assert.Equal("10", main.guiCamera.game_Gold.text);
        Assert.Equal(-70, PlayerPrefs.GetInt("allPayGold"));
        // A cost of 11 exceeds the 10 left and is refused with nothing taken; exactly 10 is
        // accepted and empties run gold.
        Assert.False(main.PayGold(-11));
        Assert.Equal(10, main.addGold);
        Assert.True(main.PayGold(-10));
        Assert.Equal(0, main.addGold);
    }

    [Fact]
    public void FlagStringsKeepOneCharacterPerItem()
    {
        Play.Start();
        // Character 0 is owned from the start and the others are not.
        Assert.Equal("1", ZGameClass.GetPlayer(0));
        Assert.Equal("0", ZGameClass.GetPlayer(1));
        // SetPlayer returns the whole 21-character string with the fourth character set.
        Assert.Equal("100100000000000000000", ZGameClass.SetPlayer(3, "1"));
        Assert.Equal("0", ZGameClass.GetSkateboard(3));
        // With the cached string cleared, GetPlayer(3) still reads "1", so the value was saved as
        // well as cached.
        ZGameClass.shop_Player = string.Empty;
        Assert.Equal("1", ZGameClass.GetPlayer(3));
        // SetString replaces the character at index 1 of "100", giving "110".
        Assert.Equal("110", ZGameClass.SetString("x", "100", 1, "1"));
    }

    [Fact]
    public void GoalsAreMetOnlyFromTheirThresholds()
    {
        GameMain main = Play.Start();
        CheckTask task = Play.Get<CheckTask>();
        Func<List<int>> met = () =>
        {
            // Each check starts from an empty taskHaveIndext, so only the goals met by the current
            // values come back.
            task.taskHaveIndext = new List<int>();
            return task.CheckHaveTask();
        };
        // Spent 2001, time 10.1 and one coin collected meet no goal.
        main.allPayGold = 2001;
        main.gameTime = 10.1f;
        main.addGold = 1;
        Assert.Empty(met());
        task.collectionGold_Ones = 199;
        main.score = 999.9f;
        task.haveProp.Add(PropType.Magnet);
        task.removeProp.removeNumber[(int)PropType.Down] = 20;
        // Values just short of other limits, such as 199 coins, score 999.9 and one magnet, still
        // meet nothing.
        Assert.Empty(met());
        // At the limits themselves (200 coins, score 1000, a second magnet, one jump barrier,
        // spent 2000, time 10, one gold paid at the end) nine goals are met, listed in goal order.
        task.collectionGold_Ones = 200;
        main.score = 1000;
        task.haveProp.Add(PropType.Magnet);
        task.removeProp.removeNumber[(int)PropType.Jump] = 1;
        main.allPayGold = 2000;
        main.gameTime = 10;
        main.guiCamera.endPayGold = 1;
        Assert.Equal(new[] { 1, 2, 3, 7, 8, 16, 25, 33, 60 }, met());
        main.addGold = 0;
        main.score = 4000;
        // No coins with score 4000 also meets goal 18.
        Assert.Contains(18, met());
    }

    [Fact]
    public void ChestRewardFollowsTheCumulativeWeights()
    {
        // Each seed fixes the draw and so picks one branch of the cumulative weights: a character,
        // a board, a five-digit or two-digit gold sum, or nothing. Any new random call before the
        // chest's draw would change which seed lands where.
        Assert.StartsWith("Reward_Player_", OpenChest(35));
        Assert.StartsWith("Reward_Board_", OpenChest(14));
        Assert.Equal("Reward_Gold", OpenChest(60));
        Assert.InRange(int.Parse(Play.Get<Panel_Chest>().goldText.text), 10000, 99999);
        Assert.Equal("Reward_Gold", OpenChest(1));
        Assert.InRange(int.Parse(Play.Get<Panel_Chest>().goldText.text), 10, 99);
        Assert.Equal("none", OpenChest(12));
        // An empty draw clears the gold text.
        Assert.Equal(string.Empty, Play.Get<Panel_Chest>().goldText.text);
    }

    // Opens one chest with the random generator seeded, and names the reward shown.
    static string OpenChest(int seed)
    {
        GameMain main = Play.Start();
        // One chest is set, the goal panel is opened and closed, and the chest panel is activated
        // by hand, so ButtonOpen has a chest to open.
        main.guiCamera.panelChest.SetChestCount(1);
        Play.Run("send GUICamera ButtonTask; send GUICamera ButtonTaskClose; wait 0.1");
        main.guiCamera.panel_Chest.SetActive(true);
        // The seed is set right before the open, so the frames waited earlier do not shift the
        // draw.
        UnityEngine.Random.InitState(seed);
        Play.Run("send Panel_Chest ButtonOpen; wait 1");
        GameObject shown = Array.Find(main.guiCamera.panelChest.rewardList, reward => reward.activeSelf);
        return shown == null ? "none" : shown.name;
    }

    [Fact]
    public void ExpiryRedirectsFromTheEndDateOn()
    {
        DateTime today = DateTime.Now;
        // End dates before today and today itself redirect, while later ones do not, so the end
        // day already counts as expired.
        Assert.True(Redirects(today.Year - 1, 12, 31));
        Assert.True(Redirects(today.Year, today.Month - 1, 31));
        Assert.True(Redirects(today.Year, today.Month, today.Day));
        Assert.False(Redirects(today.Year, today.Month, today.Day + 1));
        Assert.False(Redirects(today.Year, today.Month + 1, 1));
        Assert.False(Redirects(today.Year + 1, 1, 1));
    }

    static bool Redirects(int year, int month, int day)
    {
        Play.Start();
        // A ZCheckData added after load with the given end date and target scene is expected to
        // act within the 0.1 s wait. A redirect leaves no GameMain, since Expired has no builder.
        ZCheckData check = new GameObject("ZCheckData").AddComponent<ZCheckData>();
        check.endTime = new[] { year, month, day };
        check.sceneName = "Expired";
        Play.Run("wait 0.1");
        return Play.Get<GameMain>() == null;
    }

    [Fact]
    public void TrackPiecesJoinEndToEndAndAreReused()
    {
        GameMain main = Play.Start();
        List<Floor> track = Play.Get<CheckFloor>().haveUse;
        Play.Run("wait 0.1");
        // Pieces 30 long sit end to end at 30, 60 and 90.
        Assert.Equal(new[] { 30f, 60f, 90f }, track.ConvertAll(floor => floor.transform.position.z));
        Floor first = track[0];
        Play.Run(Play.StartRun + "; wait 6.5");
        Assert.True(main.transform.position.z > 60);
        // Once the player is past z = 60, the first piece moves to 120 at the end of the list, so
        // the same objects are reused.
        Assert.Equal(new[] { 60f, 90f, 120f }, track.ConvertAll(floor => floor.transform.position.z));
        Assert.Same(first, track[2]);
    }

    [Fact]
    public void ReviveCountdownRoundsUpAndDeclinesAtZero()
    {
        GameMain main = Play.Start();
        GUICamera gui = main.guiCamera;
        gui.ShowDiePanel(1);
        // Argument 1 is expected to show the Revive_100 price sprite.
        Assert.Equal("Revive_100", Play.Get<UIManager>().revivalButton.sprite.name);
        gui.reliefTime = 4.25f;
        Play.Run("wait 0.03");
        // The label rounds up: 4.25 less one 0.03 s frame is still above 4, so it shows 5.
        Assert.Equal("5", gui.label_ReliefTime.text);
        gui.reliefTime = 0.02f;
        Play.Run("wait 0.03");
        // At 0.02 the label reads 1 and the time runs out within the wait, which declines the
        // offer and opens the end panel.
        Assert.Equal("1", gui.label_ReliefTime.text);
        Assert.False(gui.panelRelive.activeSelf);
        Assert.True(gui.panel_End.activeSelf);
    }

    [Fact]
    public void SoundsAreCachedAndMutedByTheirSwitch()
    {
        Play.Start();
        ZSound sound = ZSound.zSound;
        int clips = sound.haveClip.Count;
        // The prop clip is 0.3 long. A second call plays on a second source at once, while the
        // clip is loaded only once, so haveClip grows by exactly one.
        Assert.Equal(0.3f, sound.PlaySound("prop", false, SourceType.Fx, "Sound/"), 3);
        Assert.Equal(0.3f, sound.PlaySound("prop", false, SourceType.Fx, "Sound/"), 3);
        Assert.Equal(2, sound.haveSource.Count(source => source.isPlaying && source.clip.name == "prop"));
        Assert.Equal(clips + 1, sound.haveClip.Count);
        // A missing clip returns 0 and adds nothing to the cache.
        Assert.Equal(0, sound.PlaySound("missing", false, SourceType.Fx, "Sound/"));
        Assert.Equal(clips + 1, sound.haveClip.Count);
        Assert.True(sound.haveSource[0].loop && sound.haveSource[0].clip.name == "bg");
        // With effects off, PlaySound returns 0 and plays nothing while the music keeps going;
        // switching music off stops it.
        sound.SetSourceState(SourceType.Fx, 0);
        Assert.Equal(0, sound.PlaySound("end", false, SourceType.Fx, "Sound/"));
        Assert.True(Play.Playing("bg") && !Play.Playing("end"));
        sound.SetSourceState(SourceType.Bg, 0);
        sound.SetSourceState(SourceType.Fx, 1);
        Assert.False(Play.Playing("bg"));
        // The switch states carry over the reload into the new ZSound.
        Play.Run("send GUICamera ButtonMenu; wait 0.1");
        Assert.NotSame(sound, ZSound.zSound);
        Assert.Equal(1, ZSound.zSound.GetSourceState(SourceType.Fx));
        Assert.Equal(0, ZSound.zSound.GetSourceState(SourceType.Bg));
    }

    [Fact]
    public void BoardsChangeSpeedOrOfferTheBoostAtTheStart()
    {
        GameMain main = Play.Start(null, () => PlayerPrefs.SetInt("select_Skateboard", 4));
        Play.Run(Play.StartRun);
        // Board 4 starts the run at about speed 15, against about 10 for board 3.
        Assert.InRange(main.playerControl.startSpeed, 15, 15.1f);
        main = Play.Start(null, () => PlayerPrefs.SetInt("select_Skateboard", 3));
        Transform prompt = main.guiCamera.startAccelearteObject.transform;
        // Board 3's boost prompt waits off-screen at x = -50000, shows at (0, -200, 0) during the
        // start and is hidden again within 3 s.
        Assert.Equal(-50000, prompt.position.x);
        Play.Run(Play.StartRun);
        Assert.Equal(new Vector3(0, -200, 0), prompt.position);
        Assert.InRange(main.playerControl.startSpeed, 10, 10.1f);
        Play.Run("wait 3");
        Assert.Equal(-50000, prompt.position.x);
        main = Play.Start(null, () => PlayerPrefs.SetInt("select_Skateboard", 7));
        Play.Run(Play.StartRun + "; send GUICamera ButtonStartAccelearte");
        Assert.Equal(-50000, main.guiCamera.startAccelearteObject.transform.position.x);
        Assert.True(main.isAccelerate);
        // On board 7, accepting the prompt starts a boost that ends 10 s from now.
        Assert.Equal(Time.time + 10, main.accelerateTime, 3);
    }

    [Fact]
    public void PowerUpsChangeTheRunUntilTheyExpire()
    {
        GameMain main = Play.Start();
        Play.Place(PropType.Magnet, 10);
        Play.Place(PropType.Gold, 14);
        Play.Place(PropType.Accelerate, 20);
        // The magnet at 10 draws in the coin at 14, counted in both magnet totals, and the pickup
        // at 20 runs the boost at about 3 times startSpeed.
        Play.Run(Play.StartRun + "; wait 2.5");
        Assert.Equal(1, main.magnetAddGold);
        Assert.Equal(1, main.allMagnetAddGold);
        Assert.True(main.isAccelerate && main.particleAccelerate.isPlaying);
        Assert.True(main.playerControl.ani.IsPlaying("Run"));
        Assert.InRange(main.playerControl.moveVelocity.z / main.playerControl.startSpeed, 2.9f, 3);
        Play.Place(PropType.Car, main.transform.position.z + 15);
        // A car hit during the boost is removed and the run goes on.
        Play.Run("wait 0.5");
        Assert.Equal(1, GameMain.GameState);
        Assert.Equal(1, Play.Get<RemoveProp>().GetRemoveNumber(PropType.Car));
        // Nine seconds later the magnet and the boost have expired, and speed is back to
        // startSpeed.
        Play.Run("wait 9");
        Assert.False(main.isMagnet || main.magnet_Object.activeSelf || main.isAccelerate);
        Assert.Equal(main.playerControl.startSpeed, main.playerControl.moveVelocity.z);
        Play.Place(PropType.Fly, main.transform.position.z + 5);
        // The fly pickup lifts the player above y = 2 with the Up_2 animation.
        Play.Run("wait 0.6");
        Assert.True(main.transform.position.y > 2);
        Assert.True(main.playerControl.ani.IsPlaying("Up_2"));
    }

    [Fact]
    public void BarriersKillUnlessDuckedOrJumped()
    {
        GameMain main = Play.Start();
        Play.Place(PropType.Down, 20);
        Play.Place(PropType.Jump, 40);
        // A duck at 2.0 s passes the low barrier at 20, and a jump at 3.8 s clears the one at 40.
        Play.Run(Play.StartRun + "; wait 1.4; swipe down; wait 1.8; swipe up; wait 1");
        Assert.True(main.transform.position.z > 42);
        Assert.Equal(1, GameMain.GameState);
        Play.Place(PropType.Down, main.transform.position.z + 5);
        Play.Run("wait 1");
        Assert.Equal(4, GameMain.GameState);
        // A low barrier met without ducking ends the run; the check passes if any of the three
        // death animations plays.
        Assert.Contains(new[] { "Die_0", "Die_1", "Die_3" }, main.playerControl.ani.IsPlaying);
    }

    [Fact]
    public void InvincibilityAbsorbsOneHit()
    {
        GameMain main = Play.Start();
        Play.Place(PropType.Invincible, 10);
        Prop car = Play.Place(PropType.Car, 25);
        Play.Run(Play.StartRun + "; wait 1.2");
        // The invincibility pickup at 10 is active before the car at 25 is reached.
        Assert.True(main.isInvincible && main.invincible_Object.activeSelf);
        Play.Run("wait 1.1");
        Assert.Equal(1, GameMain.GameState);
        Assert.False(main.isInvincible || main.invincible_Object.activeSelf);
        // The shield takes the car's hit and is used up. The car is hidden, and a grace period
        // starts with the shield sprite's alpha between 1.5 and 2.
        Assert.True(main.isRelief);
        Assert.False(car.gameObject.activeSelf);
        Assert.InRange(main.guiCamera.panel_Particle.sprite_Invincible.color.a, 1.5f, 2);
        Play.Run("wait 2");
        // Two seconds later the grace period is over and the alpha is 0, so the next car kills.
        Assert.False(main.isRelief || main.remProp.enabled);
        Assert.Equal(0, main.guiCamera.panel_Particle.sprite_Invincible.color.a);
        Play.Place(PropType.Car, main.transform.position.z + 5);
        Play.Run("wait 1");
        Assert.Equal(4, GameMain.GameState);
    }

    [Fact]
    public void ReviveOffersEndAfterTwoAndPauseWhenShort()
    {
        GameMain main = Play.Start();
        GUICamera gui = main.guiCamera;
        Play.Place(PropType.Car, 20);
        Play.Run(Play.StartRun + "; wait 3; send GUICamera ButtonStop");
        // ButtonStop is ignored while the revive offer is up.
        Assert.False(gui.panelStop.activeSelf);
        Play.Run("send GUICamera ButtonReliveYes");
        // With no gold, the paid revive shows the warning and freezes time, so the countdown holds
        // through the 1 s wait.
        Assert.True(gui.warningPanel.activeSelf);
        Assert.Equal(0, Time.timeScale);
        float left = gui.reliefTime;
        Play.Run("wait 1");
        Assert.Equal(left, gui.reliefTime);
        Play.Run("send UIManager WarningCloseButton; send GUICamera ButtonADRevival");
        // Closing the warning and taking the ad revive restores time and the run.
        Assert.Equal(1, Time.timeScale);
        Assert.Contains("SDK_Manager.ShowNative", Play.Log.ToString());
        Assert.Equal(1, GameMain.GameState);
        Play.Place(PropType.Car, main.transform.position.z + 20);
        Play.Run("wait 3");
        Assert.True(gui.panelRelive.activeSelf);
        // A second death offers a revive again at the Revive_100 price.
        Assert.Equal("Revive_100", Play.Get<UIManager>().revivalButton.sprite.name);
        Play.Run("send GUICamera ButtonADRevival");
        Play.Place(PropType.Car, main.transform.position.z + 20);
        Play.Run("wait 2");
        // After the second ad revive, a third death goes straight to the end panel with no offer.
        Assert.Equal(4, GameMain.GameState);
        Assert.False(gui.panelRelive.activeSelf);
        Assert.True(gui.panel_End.activeSelf);
    }

    [Fact]
    public void RunEndWithoutGoalsSavesGoldAndGoalSlotsWrap()
    {
        GameMain main = Play.Start(null, () => PlayerPrefs.SetInt("Gold", 20));
        main.addGold = 5;
        main.allMagnetAddGold = 3;
        // Declining the revive ends the run even from the menu: saved gold becomes 20 + 5 = 25 and
        // the magnet total is saved as 3. With no goal met, the goal panel is skipped and an
        // insert ad is called.
        Play.Run("send GUICamera ButtonReliveNo");
        Assert.True(main.guiCamera.panel_End.activeSelf);
        Assert.False(main.guiCamera.panel_Task.activeSelf);
        Assert.Equal(25, PlayerPrefs.GetInt("Gold"));
        Assert.Equal(3, PlayerPrefs.GetInt("allMagnetAddGold"));
        Assert.False(Play.Playing("bg"));
        Assert.Contains("SDK_Manager.ShowInsert", Play.Log.ToString());
        Play.Start(null, () =>
        {
            PlayerPrefs.SetInt("MaxTask", 83);
            PlayerPrefs.SetInt("TaskIndext2", 7);
        });
        Play.Run("send GUICamera ButtonReliveNo");
        // MaxTask still goes from 83 to 84, but slot 2 gets a goal number from 0 to 83 instead of
        // 84.
        Assert.Equal(84, PlayerPrefs.GetInt("MaxTask"));
        Assert.InRange(PlayerPrefs.GetInt("TaskIndext2"), 0, 83);
    }

    [Fact]
    public void ChestsReopenWhileSomeRemain()
    {
        GameMain main = Play.Start();
        Panel_Chest chest = main.guiCamera.panelChest;
        // Two chests are set: the first open leaves one and shows the reopen button. The second
        // brings the saved rewardNumber to 2 and then reloads the scene.
        chest.SetChestCount(2);
        main.guiCamera.panel_Chest.SetActive(true);
        Play.Run("send Panel_Chest ButtonOpen; wait 2");
        Assert.True(chest.showButtonRe.activeSelf && !chest.showButton.activeSelf);
        Assert.Equal(1, chest.chestCount);
        Play.Run("send Panel_Chest ButtonOpen; wait 2");
        Assert.Equal(2, PlayerPrefs.GetInt("rewardNumber"));
        Assert.NotSame(main, Play.Get<GameMain>());
    }
}
