/*
 * Stays alive across scene loads, waits one frame plus half a second, then on Android calls
 * HideSplash on the current Unity activity. It destroys itself afterwards on every platform.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
public class HideSlaphForAndroid : MonoBehaviour{

	void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}

	void Start()
	{
		StartCoroutine (LoadScene ());
	}

	IEnumerator LoadScene()
	{
		yield return 0;  //加载完一帧

		Invoke ("OnFinish", 0.5f);
	}
	void OnFinish()
	{
		
		if (Application.platform.Equals (RuntimePlatform.Android)) {
			using (AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) {
				using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity")) {
					jo.Call ("HideSplash");
				}
			}
		}
        Destroy (gameObject);
	}

}
