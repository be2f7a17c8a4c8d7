/*
 * Runs the menu and end-of-run screens: it switches panels, shows the coin count, toggles sound
 * through ZSound and manages four mission slots. Awake loads each slot's mission index from
 * PlayerPrefs into taskIndext and the matching TaskItems. CheckGameEndTask matches the run's
 * finished missions against those slots. It then opens the task panel with a chest count, or goes
 * straight to the end screen, and saves the next mission indices for later loads.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class UIManager : MonoBehaviour {

    public GameMain gameMain;
    public GUICamera guiCamera;

    public GameObject MenuPanel;
    public GameObject CharacterPanel;
    public GameObject SkateboardPanel;
    public GameObject TaskPanel;
    public GameObject SoundPanel;

    public Text CoinsText;

    //显示任务数据
    public CheckTask checkTask;
    /// <summary>
    /// Mission index held by each of the four slots; Awake fills it, and CheckGameEndTask writes
    /// new values only to PlayerPrefs, so they show here after the next Awake.
    /// </summary>
    public int[] taskIndext;
    /// <summary>
    /// Highest mission index handed out so far; each new mission takes maxTask + 1.
    /// </summary>
    public int maxTask;
    public TaskItems[] taskItem;
    public Panel_Chest panelChest;

    public GameObject TaskCloseButton;  //直接关键的按钮

    public bool isTry;                  //是否是体验的
    public bool isFromGame;             //任务界面是否是游戏结束进入的

    public Image[] soundButtonList;
    public Sprite[] soundButtonImageList;

    public GameObject SkillPanel;
    public Text      SkillInformation;
    public string[] skillImageList;

    public Image revivalButton;
    public Sprite[] revivalButtonImage;

    void Awake() {

        taskIndext = new int[4];
        // On first launch, or when isTry is set, slots get missions 0 to 3 and MaxTask ends at 3,
        // so the next new mission is 4; the SetInt of 0 is overwritten.
        if (!PlayerPrefs.HasKey("MaxTask") || isTry) {
            PlayerPrefs.SetInt("MaxTask", 0);
            for (int i = 0; i < taskIndext.Length; i++) {
                PlayerPrefs.SetInt("TaskIndext" + i, i);
            }
            PlayerPrefs.SetInt("MaxTask", 3);
        }

        maxTask = PlayerPrefs.GetInt("MaxTask");
        for (int i = 0; i < taskIndext.Length; i++) {
            taskIndext[i] = PlayerPrefs.GetInt("TaskIndext" + i);
            // taskItem needs at least four entries, one per slot.
            taskItem[i].SetIndext(taskIndext[i]);
        }
    }

    void Start() {
        CoinsText.text = gameMain.GetGold() + string.Empty;

        MenuPanel.SetActive(true);
        CharacterPanel.SetActive(false);
        SkateboardPanel.SetActive(false);
        TaskPanel.SetActive(false);

        UpdateSoundState(ZSound.zSound.GetSourceState(SourceType.Bg));

    }

    void Update() {

    }

    public void MissionButtonClick() {
        for (int i = 0; i < taskItem.Length; i++) {
            taskItem[i].isGameEnd = false;
        }
        isFromGame = false;
        TaskCloseButton.SetActive(true);
        TaskPanel.SetActive(true);
    }

    /// <summary>
    /// 检查游戏结束时任务情况
    /// </summary>
    public void CheckGameEndTask() {
        isFromGame = true;
        // CheckHaveTask gives the mission indices completed this run.
        List<int> taskIndextList = checkTask.CheckHaveTask();
        List<int> taskItemList = new List<int>();
        // Example: taskIndext {0, 5, 2, 3} and finished missions [5, 3] give taskItemList [1, 3],
        // the slot numbers, and flag those two items.
        for (int i = 0; i < taskIndextList.Count; i++) {
            for (int j = 0; j < taskIndext.Length; j++) {
                if (taskIndextList[i] == taskIndext[j]) {
                    taskItemList.Add(j);
                    taskItem[j].isGameEnd = true;
                }
            }
        }
        // With no finished mission the end panel opens at once and isFromGame goes back to false.
        if (taskItemList.Count > 0) {
            TaskCloseButton.SetActive(false);
            TaskPanel.SetActive(true);
            panelChest.SetChestCount(taskItemList.Count);
        } else {
            isFromGame = false;

            guiCamera.panel_End.SetActive(true);
            guiCamera.EndShow();
            gameMain.GameEnd();
        }

        //更新下次起始任务
        for (int i = 0; i < taskItemList.Count; i++) {
            // Example: maxTask 3 with slots 1 and 3 finished saves mission 4 to slot 1 and 5 to
            // slot 3, and MaxTask becomes 5; from 84 on a random index 0 to 83 is saved while
            // maxTask keeps counting.
            maxTask = maxTask + 1;
            int indext = maxTask;
            if (indext >= 84) {  //设置最大循环
                indext = Random.Range(0, 84);
            }
            PlayerPrefs.SetInt("TaskIndext" + taskItemList[i], indext);
        }
        PlayerPrefs.SetInt("MaxTask", maxTask);
    }

    public void AgainButtonClick() {
        KeyWord.instance.isStart = true;
        guiCamera.ButtonEndMenu();
    }

    public void SoundButtonClick() {
        int StateInt = ZSound.zSound.GetSourceState(SourceType.Bg);
        // Only the music state is read, and effects are set to the same value, so both switches
        // always change together.
        if (StateInt == 0) {
            StateInt = 1;
        } else {
            StateInt = 0;
        }
        ZSound.zSound.SetSourceState(SourceType.Bg, StateInt);
        ZSound.zSound.SetSourceState(SourceType.Fx, StateInt);
        UpdateSoundState(StateInt);
    }

    //更新声音状态
    private void UpdateSoundState(int State) {
        // State picks the sprite, so soundButtonImageList needs entries 0 and 1.
        for (int i = 0; i < soundButtonList.Length; i++) {
            soundButtonList[i].sprite = soundButtonImageList[State];
        }
    }

    public void ButtonSound() {
        ZSound.zSound.PlaySound("Button", false, SourceType.Fx, "Sound/");
    }

    public void WarningCloseButton() {
        ZSound.zSound.PlaySound("Button", false, SourceType.Fx, "Sound/");
        Time.timeScale = 1;
    }

    /// <summary>
    /// 检测是否关闭按键
    /// </summary>
    public bool IsCanClose() {
        // True only while the menu is the one open panel.
        if (MenuPanel.activeSelf == true && TaskPanel.activeSelf == false    && 
            SkateboardPanel.activeSelf == false && CharacterPanel.activeSelf == false   && 
            SoundPanel.activeSelf == false) {
                return true;
        }
        return false;
    }

}
