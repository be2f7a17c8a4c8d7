/*
 * Resets a saved show flag for the AD button once per calendar day and reports it to SDK_Manager.
 * OnEnable runs TimeOperation, which loads the saved day stamp and flag. When the stamp is 0 or
 * differs from today, it sets the flag to 1 and saves both. It then passes the flag to
 * SDK_Manager.IsShowADButton, unless KeyWord.instance.isShowOrNot is "2", in which case that
 * string is passed instead. SetIsShowADButton changes and saves the flag for the rest of that day.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class TimeManager : MonoBehaviour {
    public static TimeManager instance;
    private int dateTimeData;  private int isShowADButton;
    string dateTimeDataPlayerPrefsKey = "DATETIMEDATA";
    string isShowADButtonPlayerPrefsKey = "ISSHOWADBUTTON";
    void Awake()
    {
        instance = this;
    }
    // Start is called before the first frame update
    void Start()
    {
    }
    private void OnEnable()
    {
        TimeOperation();
        if (KeyWord.instance.isShowOrNot != "2")
        {
            SDK_Manager.instance.IsShowADButton(isShowADButton.ToString());
        }
        else
        {
            SDK_Manager.instance.IsShowADButton(KeyWord.instance.isShowOrNot);
        }
    }
    // Update is called once per frame
    void Update()
    {
    }
    void SaveDateTimeData()
    {
        PlayerPrefs.SetInt(dateTimeDataPlayerPrefsKey, dateTimeData);
    }
    void LoadDateTimeData()
    {
        if (PlayerPrefs.HasKey(dateTimeDataPlayerPrefsKey))
        {
            dateTimeData = PlayerPrefs.GetInt(dateTimeDataPlayerPrefsKey);
        }
        else
        {
            // A first run stores 0, which TimeOperation treats as out of date.
            dateTimeData = 0;
            SaveDateTimeData();
        }
    }
    void LoadADButtonIsShow()
    {
        if (PlayerPrefs.HasKey(isShowADButtonPlayerPrefsKey))
        {
            isShowADButton = PlayerPrefs.GetInt(isShowADButtonPlayerPrefsKey);
        }
        else
        {
            // Without a saved value the flag defaults to 1, but it is not saved here.
            isShowADButton = 1;
        }
    }
    void SaveADButtonIsShow()
    {
        PlayerPrefs.SetInt(isShowADButtonPlayerPrefsKey, isShowADButton);
    }
    /// <summary>
    /// 设置AD按钮的显示与否
    /// </summary>
    /// <param name="value"></param>
    public void SetIsShowADButton(int value)
    {
        isShowADButton = value;
        SaveADButtonIsShow();
        SDK_Manager.instance.IsShowADButton(value.ToString());
    }
    void TimeOperation()
    {
        // Packs the day as year*10000 + month*100 + day. For example, month 3 and day 7 contribute
        // 307, so distinct days give distinct integers.
        int timeValue = DateTime.Now.Year * 10000 + DateTime.Now.Month * 100 + DateTime.Now.Day;
        LoadDateTimeData();
        LoadADButtonIsShow();
        if (dateTimeData != timeValue || dateTimeData == 0)
        {
            isShowADButton = 1;
            SaveADButtonIsShow();
            dateTimeData = timeValue;
            SaveDateTimeData();
        }
    }
}
