/*
 * Loads the scene named by sceneName in Start when today's date is on or after the year, month and
 * day held in endTime[0..2].
 */
using UnityEngine;
using System;

public class ZCheckData : MonoBehaviour {

    public int[] endTime;

    /// <summary>
    /// 没有数据需要跳转的场景
    /// </summary>
    public string sceneName;

    void Start() {
        DateTime TimeState = new DateTime();
        TimeState           = DateTime.Now;
        int Year            = TimeState.Year;
        int Month           = TimeState.Month;
        int day             = TimeState.Day;

        // Example: endTime {Y, 6, 15}: in year Y, June 14 stays, but June 15 or any July day loads
        // the scene.
        if (Year > endTime[0]) {
            ToNull();
        } else if (Year == endTime[0] && Month > endTime[1]) {
            ToNull();
        } else if (Year == endTime[0] && endTime[1] == Month && day >= endTime[2]) {
            ToNull();
        }
    }

    /// <summary>
    /// 界面跳转
    /// </summary>
    private void ToNull() {
        Application.LoadLevel(sceneName);
    }

    void Update() {

    }
}
