/*
 * Shows the look of one selectable item. It keeps one object per state in object_State, a lock
 * icon for state 0, and a saved state to return to when the selection moves away.
 */
using UnityEngine;

public class ZItem : MonoBehaviour {

    public int indext = 0;

    /// <summary>
    /// 0:锁定 1:选中 2:已选中
    /// </summary>
    public GameObject[] object_State;

    /// <summary>
    /// 打印下标
    /// </summary>
    public bool isPrint = false;
    /// <summary>
    /// 保存状态
    /// </summary>
    public int saveState = 0;

    //锁定图标
    public GameObject object_Lock;

    void Start () {
	
	}
	
	void Update () {
	
	}

    /// <summary>
    /// 显示对应下表的按钮
    /// </summary>
    public void ShowIndext(string State) {
        ShowObject(int.Parse(State));
    }

    /// <summary>
    /// 显示对应下表的按钮
    /// </summary>
    private void ShowObject(int State) {

        if (State == 0 && object_Lock != null) {
            object_Lock.SetActive(true);
        } else if (object_Lock != null) {
            object_Lock.SetActive(false);
        }

        // State 2 is the selected look and is not saved, so SetSelect can restore the earlier
        // locked or unlocked look.
        if (State != 2) {
            saveState = State;
        }

        for (int i = 0; i < object_State.Length; i++) {
            if (State == i) {
                object_State[i].SetActive(true);
            } else {
                object_State[i].SetActive(false);
            }
        }
    }

    public void SetSelect(int State) {
        // Every item gets the chosen index; only the one whose indext matches shows state 2.
        if (State == indext) {
            ShowObject(2);
        } else {
            ShowObject(saveState);
        }
    }

}
