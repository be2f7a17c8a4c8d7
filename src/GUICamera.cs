/*
 * Handles the game's screen buttons and the flow from death through revive, goals and chest to the
 * end screen. Pause, and the warning after a failed paid revive, freeze play by setting
 * Time.timeScale to 0; closing pause or the shop sets it back to 1. ShowDiePanel stores a price
 * index and starts a five-second countdown that Update runs down. Paying or the free revive clears
 * the countdown, and declining runs once it drops below zero. A chest opened after a run leads to
 * the end screen, while a chest bought in the shop returns to the menu scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GUICamera : MonoBehaviour
{
	public GameMain gameMain;
	public GameObject panelMenu;
	public GameObject panelGame;
	public GameObject panelStop;
	public GameObject panelOptation;
	public GameObject panelPlayer;
	public GameObject panelSkateboard;
    public GameObject panelShop;
	public GameObject panelRelive;
    public GameObject panel_Task;
    public GameObject panel_Chest;
    public GameObject panel_End;
    public Panel_Particle panel_Particle;
    public GameObject[] endShowGold;
	public UILabel menu_Gold;
	public UILabel game_Score;
	public UILabel game_Gold;
	public StatusSwitch[] soundSwitch;
    public int[] taskIndext;
    public int maxTask;
    public TaskItems[] taskItem;
    public TaskItems[] newTaskItem;
    /// <summary>
    /// 是否是试玩
    /// </summary>
    public bool isTry;
    public Text label_ReliefTime;//复活时的时间文本的
    public Text label_Score;
    /// <summary>
    /// Seconds left to revive: above 0 it counts down, 0 is idle, and below 0 triggers the decline.
    /// </summary>
    public float reliefTime;
    /// <summary>
    /// 选中的宝箱的索引
    /// </summary>
    public int chestIndext;
    public CheckTask checkTask;

    /// <summary>
    /// 任务状态的索引
    /// </summary>
    public int taskStateIndext;
    public Panel_Chest panelChest;
    public GameObject startAccelearteObject;
    private Vector3 startAccele_Position;
    public Text end_Score;
    public Text end_Gold;
    public Text end_Dis;
    public GameObject NewRecord;

    public GameObject warningPanel;
    /// <summary>
    /// Price index from ShowDiePanel, also read by CheckTask goal 60.
    /// </summary>
    public int endPayGold;
    public bool endShop;
    public UISprite accelearte;
    public UIManager uiManager;
    public GameObject m_target;
    public mmFunc m_mmF;
    public bool m_isNextCycle;
    public int m_count = 1;
    /// <summary>
    /// Saves the button's real position for StartShowAccelearteTime, then parks it far off-screen,
    /// which is how it stays hidden.
    /// </summary>
    private void Awake()
    {
        startAccele_Position = startAccelearteObject.transform.position;
        startAccelearteObject.transform.position = new Vector3(-50000, 0, 0);
    }
   
    void Start()
    {
        menu_Gold.text = gameMain.GetGold() + string.Empty;
        int State = ZSound.zSound.GetSourceState(SourceType.Bg);
        UpdateSoundState(State);
    }

    void Update()
    {
        // The label shows the time rounded up: 4.3 seconds shows 5, and 0.2 shows 1.
        if (reliefTime > 0)
        {
            reliefTime -= Time.deltaTime;
            int x = (int)reliefTime + 1;
            label_ReliefTime.text = string.Empty + x;
        }
        // Strictly below zero, so handlers that set reliefTime to 0 stop the countdown without
        // declining. ButtonReliveNo resets it to 0, so it fires once.
        if (reliefTime < 0)
        {
            ButtonReliveNo();
        }
    }
    public void ButtonStop()
    {

        // Pausing is refused once the player has died.
        if (gameMain.playerControl.isDie)
        {
            return;
        }
        ZSound.zSound.PlaySound("Button", false, SourceType.Fx, "Sound/");
        panelStop.SetActive(true);
        Time.timeScale = 0;
    }
    public void ButtonStopClose()
    {
        ZSound.zSound.PlaySound("Button", false, SourceType.Fx, "Sound/");
        panelStop.SetActive(false);
        Time.timeScale = 1;
    }
    public void ButtonContinue()
    {
        ZSound.zSound.PlaySound("Button", false, SourceType.Fx, "Sound/");
        panelStop.SetActive(false);
        Time.timeScale = 1;
    }
    public void ButtonMenu()
    {
        SDK_Manager.instance.CloseBanner();
        SDK_Manager.instance.ConfuseCode();
        ZSound.zSound.PlaySound("Button", false, SourceType.Fx, "Sound/");
        // Resets timeScale before the scene load, because a pause leaves it at 0.
        Time.timeScale = 1;
        GameMain.GameState = 0;
        SceneManager.LoadScene(0);
    }
    public void ButtonChangeSound()
    {
        ZSound.zSound.PlaySound("Button", false, SourceType.Fx, "Sound/");
    }
    void UpdateSoundState(int State)
    {
        for (int i = 0; i < soundSwitch.Length; i++)
        {
            soundSwitch[i].SetState(State);
        }
    }

    public void ButtonStartGame()
    {
        uiManager.MenuPanel.SetActive(false);
        panelGame.SetActive(true);
        gameMain.StartGame();
    }
    public void ButtonOptationOpen()
	{
        ZSound.zSound.PlaySound("Button", false, SourceType.Fx, "Sound/");
        panelOptation.SetActive(true);
	}
	public void ButtonOptationClose()
	{
        ZSound.zSound.PlaySound("Button", false, SourceType.Fx, "Sound/");
        panelOptation.SetActive(false);
	}
	public void ButtonSelectPlayerOpen()
	{
        ZSound.zSound.PlaySound("Button", false, SourceType.Fx, "Sound/");
        panelMenu.SetActive(false);
		panelPlayer.SetActive(true);
	}
	public void ButtonSelectPlayerClose()
	{
        ZSound.zSound.PlaySound("Button", false, SourceType.Fx, "Sound/");
        panelMenu.SetActive(true);
		panelPlayer.SetActive(false);
	}
	public void ButtonSelectSkateboardOpen()
	{
        ZSound.zSound.PlaySound("Button", false, SourceType.Fx, "Sound/");
        panelMenu.SetActive(false);
		panelSkateboard.SetActive(true);
	}
	public void ButtonSelectSkateboardClose()
	{
        ZSound.zSound.PlaySound("Button", false, SourceType.Fx, "Sound/");
        panelMenu.SetActive(true);
		panelSkateboard.SetActive(false);
	}
	public void ButtonShopOpen()
	{
        ZSound.zSound.PlaySound("Button", false, SourceType.Fx, "Sound/");
        panelShop.SetActive(true);
        panelMenu.SetActive(false);
    }
	public void ButtonShopClose()
	{
        ZSound.zSound.PlaySound("Button", false, SourceType.Fx, "Sound/");
        panelShop.SetActive(false);
        // When endShop is set, the menu panel stays hidden. The flag is cleared either way.
        if(!endShop)
        {
            panelMenu.SetActive(true);
        }
        endShop = false;
        Time.timeScale = 1;
    }

    /// <summary>
    /// Indext picks both the revive button sprite and the price in ButtonReliveYes (0 costs 50, 1
    /// and 2 cost 100), so it must be 0 to 2.
    /// </summary>
    public void ShowDiePanel(int Indext)
    {
        endPayGold = Indext;
        panelRelive.SetActive(true);
        uiManager.revivalButton.sprite = uiManager.revivalButtonImage[Indext];
        reliefTime = 5;
        label_Score.text = string.Empty + (int)gameMain.score;
    }
    public void ShowPanelChest(bool State)
    {
        panel_Chest.SetActive(State);
    }
    public void ButtonReliveYes()
    {
        ZSound.zSound.PlaySound("Button", false, SourceType.Fx, "Sound/");
        int[] payGolds = new int[]
            {
                50,100,100
            };
        // The price is passed as a negative amount. A false result means the gold was not taken.
        bool isOK = gameMain.PayGold(-payGolds[endPayGold]);
        if (isOK)
        {
            panelRelive.SetActive(false);
            int State = ZSound.zSound.GetSourceState(SourceType.Bg);
            // Background music restarts only when the background sound state is 1.
            if (State == 1)
            {
                ZSound.zSound.PlaySound("bg");
            }
            gameMain.Relief();
            reliefTime = 0f;
        }
        else
        {
            warningPanel.SetActive(true);
            // At timeScale 0, Time.deltaTime is 0, so the revive countdown in Update stands still
            // while the warning is up.
            Time.timeScale = 0;
            return;
        }
    }
    public void ButtonADRevival()
    {
        SDK_Manager.instance.ConfuseCode();
        SDK_Manager.instance.ShowNative();
        panelRelive.SetActive(false);
        int State = ZSound.zSound.GetSourceState(SourceType.Bg);
        if (State == 1)
        {
            ZSound.zSound.PlaySound("bg");
        }
        gameMain.Relief();
        reliefTime = 0f;
    }
    public void ButtonReliveNo()
    {
        ZSound.zSound.PlaySound("Button", false, SourceType.Fx, "Sound/");
        Debug.Log("ButtonReliveNo");
        panelRelive.SetActive(false);
        // Hands over to uiManager to go on to the end-of-run goals.
        uiManager.CheckGameEndTask();
        reliefTime = 0f;
    }
    public void ButtonStartAccelearte()
    {
        ZSound.zSound.PlaySound("Button", false, SourceType.Fx, "Sound/");
        // Starts a 10-unit acceleration and parks the button off-screen again.
        gameMain.SetAccelerate(true, 10);

        startAccelearteObject.transform.position = new Vector3(-50000, 0, 0);
    }
    public void StartShowAccelearte()
    {
        // Started by name, so StopCoroutine with the same string can end it. WaitForSeconds uses
        // scaled time, so a pause lengthens the three-second display.
        StartCoroutine("StartShowAccelearteTime");
    }
    IEnumerator StartShowAccelearteTime()
    {
        startAccelearteObject.transform.position = startAccele_Position;
        yield return new WaitForSeconds(3);
        startAccelearteObject.transform.position = new Vector3(-50000, 0, 0);
    }
    public void ButtonTaskClose()
    {
        ZSound.zSound.PlaySound("Button", false, SourceType.Fx, "Sound/");
        panel_Task.SetActive(false);
        // A goals screen opened by a finished run leads on to the chest with chestIndext 1.
        if (uiManager.isFromGame)
        {
            chestIndext = 1;
            panel_Chest.SetActive(true);
        }
    }
    public void ButtonTask()
    {
        ZSound.zSound.PlaySound("Button", false, SourceType.Fx, "Sound/");
        panel_Task.SetActive(true);
    }
    public void ShopOpenChest()
    {
        // Costs 1500 gold. On failure the warning shows but time is not frozen, and no chest
        // opens.
        bool isOK = gameMain.PayGold(-1500);
        if (isOK)
        {
            PlayerPrefs.SetInt("PayChest", 1);
        }
        else
        {
            warningPanel.SetActive(true);
            return;
        }
        panelChest.SetChestCount(1);
        panel_Chest.SetActive(true);
        // Index 0 sends OpenChestEnd back to the menu instead of the end screen.
        chestIndext = 0;
    }
    public void OpenChestEnd()
    {
        panel_Chest.SetActive(false);
        if (chestIndext == 1)
        {
            panel_End.SetActive(true);
            EndShow();
            gameMain.GameEnd();
        }
        else
        {
            KeyWord.instance.isStart = true;
            ButtonEndMenu();
        }
    }
    public void EndShow()
    {
        // Only a strictly higher score counts as a record; an equal score shows no record badge.
        // The score is truncated to int when saved.
        if (gameMain.score > gameMain.maxScore)
        {
            gameMain.SetMaxScore((int)gameMain.score);
            NewRecord.SetActive(true);
        }
        else
        {
            NewRecord.SetActive(false);
        }
        end_Score.text = string.Empty + (int)gameMain.score;
        end_Gold.text = string.Empty + gameMain.addGold;
        end_Dis.text = string.Empty + (int)gameMain.MoveDistance();
    }
    public void ButtonEndMenu()
    {
        SDK_Manager.instance.CloseBanner();
        SDK_Manager.instance.ConfuseCode();
        ZSound.zSound.PlaySound("Button", false, SourceType.Fx, "Sound/");
        
        GameMain.GameState = 0;
        SceneManager.LoadScene(0);
    }

    public void ButtonShowBar()
    {
        ZSound.zSound.PlaySound("Button", false, SourceType.Fx, "Sound/");
        // Acts only when showBarValue is exactly 1.
        if (gameMain.showBarValue == 1)
        {
            gameMain.UseShowBar();
        }
    }
    public void Button_ChangeSoundState()
    {
        print("Button_ChangeSoundState");
        // Toggles between 0 and 1 based on the background state, then applies that value to Fx
        // too, so both sources end up the same.
        int State = ZSound.zSound.GetSourceState(SourceType.Bg);
        if (State == 0)
        {
            State = 1;
        }
        else
        {
            State = 0;
        }
        ZSound.zSound.SetSourceState(SourceType.Bg, State);
        ZSound.zSound.SetSourceState(SourceType.Fx, State);
        UpdateSoundState(State);
    }
    public enum ItemId
    {
        item1 = 0,
        item2 = 1,
        item3 = 2,
        item4 = 3,
        item5 = 4,
    }
    public enum mmFunc
    {
        order_n = 0,
        order_time = 1,
        query = 2,
        unsubscribe = 3,
    }
}
