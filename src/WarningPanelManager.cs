/*
 * Each time this panel is enabled, it hides the start button while the revival panel is showing
 * and shows it otherwise.
 */
using UnityEngine;

public class WarningPanelManager : MonoBehaviour {

    public GameObject RevivalPanel;                     //复活面板
    public GameObject startButton;                      //开始按钮

    void Start() {
    
    }

    void OnEnable() {
        if (RevivalPanel.activeSelf == true) {
            startButton.SetActive(false);

        } else {
            startButton.SetActive(true);
        }
    }

    void Update() {

    }
}
