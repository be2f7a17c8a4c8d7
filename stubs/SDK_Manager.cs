// Stand-in for the ad SDK: no ad is shown; each call prints one line naming itself. Written for
// this project.
using UnityEngine;

public class SDK_Manager : MonoBehaviour
{
    public static SDK_Manager instance;

    void Awake() { instance = this; }

    public void ShowBanner() { print("SDK_Manager.ShowBanner"); }

    public void CloseBanner() { print("SDK_Manager.CloseBanner"); }

    public void ShowInsert() { print("SDK_Manager.ShowInsert"); }

    public void ShowNative() { print("SDK_Manager.ShowNative"); }

    public void ShowNativeHall() { print("SDK_Manager.ShowNativeHall"); }

    public void IsShowADButton(string value) { print("SDK_Manager.IsShowADButton " + value); }

    public void ConfuseCode() { }
}
