using UnityEngine;

/// <summary>
/// Switches between the menu view and the run view.
/// </summary>
public class StartCamera : MonoBehaviour {
	public GameObject menuCamera;
	public GameObject gameCamera;

	public void StartGame(bool State)
	{
		menuCamera.SetActive(!State);
		gameCamera.SetActive(State);
	}
}
