using UnityEngine;

/// <summary>
/// Carries isStart across the reload of scene 0, so the reloaded menu starts a run at once. The copy
/// that a reloaded scene brings removes itself.
/// </summary>
public class KeyWord : MonoBehaviour {
	public static KeyWord instance;
	public bool isStart;
	public string isShowOrNot;

	void Awake()
	{
		if(instance != null && instance != this)
		{
			Destroy(gameObject);
			return;
		}
		instance = this;
		DontDestroyOnLoad(gameObject);
	}
}
