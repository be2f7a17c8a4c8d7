using UnityEngine;

/// <summary>
/// The accelerate bar, filled from 0 to 1.
/// </summary>
public class ShowBar : MonoBehaviour {
	public UISprite bar;

	public void SetSlider(float Value)
	{
		bar.fillAmount = Value;
	}
}
