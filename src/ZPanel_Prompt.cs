using UnityEngine;
using System;

/// <summary>
/// 关联窗口
/// </summary>
public class ZPanel_Prompt : MonoBehaviour {

    public Pay_Result pay_Result;

	void Start () {
        
	}
	
	void Update () {
	}

    /// <summary>
    /// 按钮 返回处理
    /// </summary>
    public void Button_Back() {
        if (pay_Result != null) {
            // The callback stays set after firing, so a later press calls it again until
            // ShowPrompt replaces it.
            pay_Result(0);
        }
    }

    /// <summary>
    /// 按钮 确定处理
    /// </summary>
    public void Button_Pay() {
        if (pay_Result != null) {
            pay_Result(1);
        }
    }

    /// <summary>
    /// 完成结果
    /// </summary>
    /// <param name="State">Action State</param>
    public delegate void Pay_Result(int State);

    /// <param name="State">完成委托</param>
    public void ShowPrompt(Pay_Result State) {
        // Only the latest callback is kept; showing again replaces the previous one.
        pay_Result = State;
        SetShow(true);
    }

    public void SetShow(bool State) {
        gameObject.SetActive(State);
    }
}
