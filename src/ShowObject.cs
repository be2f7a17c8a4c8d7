using UnityEngine;

/// <summary>
/// Shows the object at one index of showObject and hides the others.
/// </summary>
public class ShowObject : MonoBehaviour {
	public GameObject[] showObject;

	public void ShowIndext(int Indext)
	{
		for (int i = 0; i < showObject.Length; i++)
		{
			showObject[i].SetActive(i == Indext);
		}
	}
}
