/*
 * Gives a reward once per calendar day. Claiming stores today's DateTime.Now.ToShortDateString()
 * under "lastReward", and CheckReward compares the stored value with today to show either the
 * claim button or the claimed button.
 */
using UnityEngine;

public class Panel_Shop : MonoBehaviour {

	public GameMain gameMain;

	public UISprite button_Reward;
	public UISprite button_HaveReward;

	public bool isNew;
	// Use this for initialization
	void Start () {
		CheckReward();
	}
	// Update is called once per frame
	void Update () {
	
	}
	//Reward
	public void Button_Reward()
	{
		SDK_Manager.instance.ShowNativeHall();
		SDK_Manager.instance.ConfuseCode();


		GetReward();
	}
	void GetReward()
	{
		string lastReward = PlayerPrefs.GetString("lastReward");
		string thisDay = System.DateTime.Now.ToShortDateString();
		// The check compares culture-formatted date strings, so a second claim on the same day
		// does nothing.
		if(lastReward != thisDay){
			PlayerPrefs.SetString("lastReward",thisDay);
			//Have Reward:
			gameMain.ChangeGold(-999988);
			CheckReward();
		}
	}
	//Check Reward State
	void CheckReward()
	{
		string lastReward = PlayerPrefs.GetString("lastReward");
		string thisDay = System.DateTime.Now.ToShortDateString();
		//Have Reward true:
		if(lastReward == thisDay){
			button_Reward.gameObject.SetActive(false);
			button_HaveReward.gameObject.SetActive(true);
		}else{
			button_Reward.gameObject.SetActive(true);
			button_HaveReward.gameObject.SetActive(false);
		}
	}
}
