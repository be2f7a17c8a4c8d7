/*
 * Counts player events during a run and turns them, together with totals from GameMain, RemoveProp
 * and Panel_Chest, into a list of met goal indices. Awake subscribes AddGold, AddProp, Jumper and
 * Down to events on gameMain, propCenter and playerControl, so those references must be set before
 * Awake runs. Start then loads the saved gold count. CheckHaveTask tests numbered goal conditions
 * in order, appends the index of each one that holds to taskHaveIndext, and returns that same
 * list.
 */
using System.Collections.Generic;
using UnityEngine;

public class CheckTask : MonoBehaviour {
    public GUICamera guiCamera;
    public GameMain gameMain;
    public PropCenter propCenter;
    public PlayerControl playerControl;
    public int collectionGold;
    /// <summary>
    /// Starts at 0 for this instance, unlike collectionGold, which Start reads from PlayerPrefs;
    /// GetInt gives 0 when the key is absent.
    /// </summary>
    public int collectionGold_Ones;
    public int jumpNumber;
    public int downNumber;
    public RemoveProp removeProp;
    public List<int> taskHaveIndext = new List<int>();
    /// <summary>
    /// Holds one entry per AddProp event, so the same prop type appears once for each pickup.
    /// </summary>
    public List<PropType> haveProp = new List<PropType>();
    void Awake()
    {
        gameMain.AddGoldEvent += AddGold;
        propCenter.AddPropEvent += AddProp;
        playerControl.JumperEvent += Jumper;
        playerControl.DownEvent += Down;
    }
    void Start()
    {
        collectionGold = PlayerPrefs.GetInt("collectionGold");
    }
    void Update()
    {

    }
    /// <summary>
    /// Nothing here clears taskHaveIndext, so each call appends after whatever earlier calls added.
    /// Several indices share a threshold. For example, five Magnet pickups add 2, 13, 22, 25, 29,
    /// 33, 52 and 59.
    /// </summary>
    public List<int> CheckHaveTask()
    {
        if (collectionGold_Ones >= 500)
        {
            taskHaveIndext.Add(0);
        }
        if (gameMain.score >= 1000)
        {
            taskHaveIndext.Add(1);
        }
        if (GetHavePropCount(PropType.Magnet) >= 2)
        {
            taskHaveIndext.Add(2);
        }
        if (collectionGold_Ones >= 200)
        {
            taskHaveIndext.Add(3);
        }
        if (jumpNumber >= 20)
        {
            taskHaveIndext.Add(4);
        }
        if (GetHavePropCount(PropType.Accelerate) >= 2)
        {
            taskHaveIndext.Add(5);
        }
        if (downNumber >= 30)
        {
            taskHaveIndext.Add(6);
        }
        // This is an upper bound, so it also holds when no gold has been paid at all.
        if (gameMain.allPayGold <= 2000)
        {
            taskHaveIndext.Add(7);
        }
        if (removeProp.GetRemoveNumber(PropType.Down) + removeProp.GetRemoveNumber(PropType.Jump) > 20)
        {
            taskHaveIndext.Add(8);
        }
        if (gameMain.score >= 6000)
        {
            taskHaveIndext.Add(9);
        }
        if (gameMain.GetGold() >= 2500)
        {
            taskHaveIndext.Add(10);
        }
        if (jumpNumber >= 30)
        {
            taskHaveIndext.Add(11);
        }
        if (GetHavePropCount(PropType.Accelerate) >= 1)
        {
            taskHaveIndext.Add(12);
        }
        if (GetHavePropCount(PropType.Magnet) >= 5)
        {
            taskHaveIndext.Add(13);
        }
        if (GetHavePropCount(PropType.Accelerate) >= 2)
        {
            taskHaveIndext.Add(14);
        }
        if (gameMain.magnetAddGold >= 40)
        {
            taskHaveIndext.Add(15);
        }
        // These gameTime goals are met when the value is at or below the limit, not above it.
        if (gameMain.gameTime <= 10)
        {
            taskHaveIndext.Add(16);
        }
        if (gameMain.score >= 20000)
        {
            taskHaveIndext.Add(17);
        }
        // Needs a run that scored at least 4000 while addGold stayed exactly 0.
        if (gameMain.addGold == 0 && gameMain.score >= 4000)
        {
            taskHaveIndext.Add(18);
        }
        if (gameMain.GetGold() >= 5000)
        {
            taskHaveIndext.Add(19);
        }
        if (gameMain.GetGold() >= 50000)
        {
            taskHaveIndext.Add(20);
        }
        if (removeProp.GetRemoveNumber(PropType.Down) >= 40)
        {
            taskHaveIndext.Add(21);
        }
        if (GetHavePropCount(PropType.Magnet) >= 5)
        {
            taskHaveIndext.Add(22);
        }
        if (gameMain.allMagnetAddGold >= 160)
        {
            taskHaveIndext.Add(23);
        }
        if (gameMain.allMagnetAddGold >= 1600)
        {
            taskHaveIndext.Add(24);
        }
        if (GetHavePropCount(PropType.Magnet) >= 2)
        {
            taskHaveIndext.Add(25);
        }
        if (gameMain.addGold >= 400)
        {
            taskHaveIndext.Add(26);
        }
        if (gameMain.maxScore >= 100000)
        {
            taskHaveIndext.Add(27);
        }
        if (GetHavePropCount(PropType.Invincible) >= 5)
        {
            taskHaveIndext.Add(28);
        }
        if (GetHavePropCount(PropType.Magnet) >= 3)
        {
            taskHaveIndext.Add(29);
        }
        if (gameMain.score >= 50000)
        {
            taskHaveIndext.Add(30);
        }
        if (gameMain.allPayGold >= 4000)
        {
            taskHaveIndext.Add(31);
        }
        if (GetHavePropCount(PropType.Magnet) >= 15)
        {
            taskHaveIndext.Add(32);
        }
        if (GetHavePropCount(PropType.Magnet) >= 2)
        {
            taskHaveIndext.Add(33);
        }
        if (GetHavePropCount(PropType.Invincible) >= 5)
        {
            taskHaveIndext.Add(34);
        }
        if (Panel_Chest.rewardNumber >= 5)
        {
            taskHaveIndext.Add(35);
        }
        if (gameMain.score >= 250000)
        {
            taskHaveIndext.Add(36);
        }
        if (Panel_Chest.rewardNumber >= 3)
        {
            taskHaveIndext.Add(37);
        }
        if (gameMain.magnetAddGold >= 2400)
        {
            taskHaveIndext.Add(38);
        }
        if (removeProp.GetRemoveNumber(PropType.Down) + removeProp.GetRemoveNumber(PropType.Jump) >= 80)
        {
            taskHaveIndext.Add(39);
        }
        if (removeProp.GetRemoveNumber(PropType.Car) >= 20)
        {
            taskHaveIndext.Add(40);
        }
        if (gameMain.allPayGold >= 8000)
        {
            taskHaveIndext.Add(41);
        }
        if (GetHavePropCount(PropType.Invincible) >= 4)
        {
            taskHaveIndext.Add(42);
        }
        if (GetHavePropCount(PropType.Invincible) >= 15)
        {
            taskHaveIndext.Add(43);
        }
        if (Panel_Chest.rewardNumber >= 8)
        {
            taskHaveIndext.Add(44);
        }
        if (gameMain.addGold >= 8000)
        {
            taskHaveIndext.Add(45);
        }
        if (gameMain.score >= 120000)
        {
            taskHaveIndext.Add(46);
        }
        if (gameMain.score >= 500000)
        {
            taskHaveIndext.Add(47);
        }
        if (Panel_Chest.rewardNumber >= 6)
        {
            taskHaveIndext.Add(48);
        }
        if (gameMain.addGold >= 750)
        {
            taskHaveIndext.Add(49);
        }
        if (gameMain.magnetAddGold >= 1200)
        {
            taskHaveIndext.Add(50);
        }
        if (removeProp.GetRemoveNumber(PropType.Down) + removeProp.GetRemoveNumber(PropType.Jump) >= 30)
        {
            taskHaveIndext.Add(51);
        }
        if (GetHavePropCount(PropType.Magnet) >= 5)
        {
            taskHaveIndext.Add(52);
        }
        if (gameMain.gameTime <= 5)
        {
            taskHaveIndext.Add(53);
        }
        // These compare addGold for exact equality, so overshooting the value does not count.
        if (gameMain.addGold == 300)
        {
            taskHaveIndext.Add(54);
        }
        if (gameMain.addGold == 500)
        {
            taskHaveIndext.Add(55);
        }
        if (gameMain.addGold == 800)
        {
            taskHaveIndext.Add(56);
        }
        if (gameMain.addGold == -9999888)
        {
            taskHaveIndext.Add(57);
        }
        if (jumpNumber >= 70)
        {
            taskHaveIndext.Add(58);
        }
        if (GetHavePropCount(PropType.Magnet) >= 5)
        {
            taskHaveIndext.Add(59);
        }
        // endPayGold is the price index that GUICamera.ShowDiePanel stores, so this holds after a
        // death shown with a nonzero index.
        if (guiCamera.endPayGold != 0)
        {
            taskHaveIndext.Add(60);
        }
        if (gameMain.allPayGold >= 9000)
        {
            taskHaveIndext.Add(61);
        }
        if (gameMain.score >= 300000)
        {
            taskHaveIndext.Add(62);
        }
        if (gameMain.score >= 25000)
        {
            taskHaveIndext.Add(63);
        }
        if (gameMain.score >= 5000000)
        {
            taskHaveIndext.Add(64);
        }
        if (jumpNumber >= 300)
        {
            taskHaveIndext.Add(65);
        }
        if (gameMain.score >= 1200000)
        {
            taskHaveIndext.Add(66);
        }
		 if (Panel_Chest.rewardNumber >= 10)
        {
            taskHaveIndext.Add(67);
        }
        if (gameMain.GetGold() >= 20000)
        {
            taskHaveIndext.Add(68);
        }
        // Combines a score threshold with no jumps at all; a single jump rules it out.
        if (gameMain.score >= 25000 && jumpNumber==0)
        {
            taskHaveIndext.Add(69);
        }
        if (GetHavePropCount(PropType.Magnet) >= 20)
        {
            taskHaveIndext.Add(70);
        }
        if (gameMain.score >= 140000)
        {
            taskHaveIndext.Add(71);
        }
        if (jumpNumber >= 400)
        {
            taskHaveIndext.Add(72);
        }
        if (gameMain.score >= 70000 && jumpNumber == 0)
        {
            taskHaveIndext.Add(73);
        }
        if (Panel_Chest.rewardNumber >= 10)
        {
            taskHaveIndext.Add(74);
        }
        return taskHaveIndext;
    }
    /// <summary>
    /// Linear count of matching entries in haveProp; an empty list gives 0.
    /// </summary>
    int GetHavePropCount(PropType State)
    {
        int count = 0;
        for (int i = 0; i < haveProp.Count; i++)
        {
            if (haveProp[i] == State)
            {
                count++;
            }
        }
        return count;
    }
    /// <summary>
    /// Each gold event raises both the saved running total and this instance's count by one.
    /// </summary>
    void AddGold()
    {
        collectionGold++;
        collectionGold_Ones++;
    }
    void AddProp(PropType State)
    {
        haveProp.Add(State);
    }
    void GameEnd()
    {

    }
    /// <summary>
    /// Jumper and Down each add one per event they receive, with no upper limit.
    /// </summary>
    void Jumper()
    {
        jumpNumber++;
    }
    void Down()
    {
        downNumber++;
    }
}
