using UnityEngine;

public class Panel_Particle : MonoBehaviour {

	//Invincible:
	public UISprite sprite_Invincible;
	public float show_A;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		CheckShow();
	}

	void CheckShow()
	{
		if(show_A > 0)
		{
			// Alpha drops by 1 per second down to 0.
			show_A -= Time.deltaTime;
		}
		if(show_A < 0)
		{
			show_A = 0;
		}
		Color tempColor = sprite_Invincible.color;
		if(tempColor.a != show_A)
		{
			tempColor.a = show_A;
			sprite_Invincible.color = tempColor;
		}
	}
	public void ShowInvincible(int State)
	{
		// Sets the starting alpha. A value of 2 takes two seconds to fade out.
		show_A = State;
	}
}
