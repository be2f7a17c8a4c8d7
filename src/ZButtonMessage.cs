/*
 * Redirects a UIButtonMessage on the same object to call ButtonSelect here. ButtonSelect then
 * sends function to target with indext, so one handler can tell which button fired.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ZButtonMessage : MonoBehaviour {

    public GameObject target;
    public string function;

    public int indext = 0;

    public UIButtonMessage uiBut;

	void Start () {
        
	}
	
	void Update () {
        CheckState();
	}

    /// <summary>
    /// After a UIButtonMessage is found, uiBut is set and the rewiring is not repeated.
    /// </summary>
    void CheckState() {
        if (uiBut == null) {
            uiBut = GetComponent<UIButtonMessage>();
            if (uiBut != null) {
                uiBut.target = this.gameObject;
                uiBut.functionName = "ButtonSelect";
            }
        }
    }

    /// <summary>
    /// 设置触发方法
    /// </summary>
    public void ButtonSelect() {
        if (target != null) {
            target.SendMessage(function, indext);
        }
    }
}
