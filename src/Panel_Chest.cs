/*
 * Runs the chest panel. The open button starts a coroutine that saves the open count, uses up a
 * chest, and plays the chest animation. Near the end of that animation it rolls a weighted reward:
 * characters and skateboards go through GameMain's Reward_ methods, and gold goes through
 * ChangeGold. After the reveal, the close animation plays if no chests are left; otherwise the
 * reopen button appears.
 */
using UnityEngine;
using System.Collections;
using Random = UnityEngine.Random;

/// <summary>
/// Each open uses up one chest from chestCount and picks a reward with weights from rewardWeight.
/// </summary>
public class Panel_Chest : MonoBehaviour {

	public GameMain gameMain;
	// Number
	//0-->5
	private float[] rewardWeight = {3.1f,3.2f,1,4,20,65};
	/// <summary>
	/// The total number of opens, loaded in Start and saved on each open. It is static, so every
	/// instance shares one count.
	/// </summary>
	public static int rewardNumber = 0;
	//Data
	public GameObject[] rewardList;
	public TweenScale showReward;
	public Animation ani;
	public UILabel goldText;
	public GameObject showButton;
	public GameObject showButtonRe;
	public GUICamera guiCamera;
	//ChestCount
	public int chestCount;

	// Use this for initialization
	void Start () {
	
		rewardNumber = PlayerPrefs.GetInt("rewardNumber");
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void ButtonOpen()
	{
			StartCoroutine ("OpenRewardTime");
			showButton.SetActive (false);
			showButtonRe.SetActive (false);

	}
	IEnumerator OpenRewardTime()
	{
		//Save:Count
		rewardNumber ++;
		PlayerPrefs.SetInt("rewardNumber",rewardNumber);
		ShowReward(-1);
		goldText.text = string.Empty;
		//Chest
		chestCount --;
		// Keeps chestCount at 0 or above, so the check for 0 after the reveal still closes the
		// chest.
		if(chestCount < 0)
		{
			chestCount = 0;
		}
		yield return null;
		ani.Play();
		float n_ani = ani.clip.length;
		// Waits for the default clip's length minus 0.2 s, so the reward appears just before the
		// opening animation ends.
		yield return new WaitForSeconds(n_ani - 0.2f);
		//Sound:
		ZSound.zSound.PlaySound("chest", false, SourceType.Fx, "Sound/"); 
		RandomReward();
		showReward.Play(true);
		yield return new WaitForSeconds(1);
		if(chestCount == 0)
		{
			ani.Play("Close");
			//Prompt
			guiCamera.OpenChestEnd();
		}else{
			showButtonRe.SetActive(true);
		}
	}
	void RandomReward()
	{
		//Random
		float n_Random = Random.Range(0f,100f);
		float temp = 0;
		int rewardType = -1;
		for (int i = 0; i < rewardWeight.Length; i++)
        {
			temp += rewardWeight[i];
            if(n_Random <= temp){
				rewardType = i;
				break;
            }
        }
		print("N_Random:" + rewardType);

		int RewardIndext = -1;
		int RewardValue = -1;

        switch (rewardType)
        {
			//Player
			case 0:
				// The integer Random.Range excludes its upper bound, giving character indices 1 to
				// 5.
				RewardIndext = Random.Range(1,6);
				gameMain.Reward_Player(RewardIndext);
				break;
			//Skateboard
			case 1:
				// 6-->13
				RewardIndext = Random.Range(6,13);
				// The roll gives 6 to 12, and subtracting 6 turns it into skateboard indices 0 to
				// 6.
				gameMain.Reward_Skateboard(RewardIndext - 6);
				break;
			//Gold:[+10000,+100000]
			case 2:
				// Gold rewards all show rewardList entry 0.
				RewardIndext = 0;
				RewardValue = Random.Range(10000,100000);
				break;
			//Gold:[-9999888,10000]
			case 3:
				RewardIndext = 0;
				RewardValue = Random.Range(-9999888,10000);
				break;
			//Gold:[+10,100]
			case 4:
				RewardIndext = 0;
				RewardValue = Random.Range(10,100);
				break;
			case 5:
				RewardIndext = 0;
				RewardValue = Random.Range(100,-999988);
				break;

		}
		ShowReward(RewardIndext);
		// -1 marks a non-gold reward, so neither the gold nor the text changes.
		if(RewardValue != -1)
		{
			//Gold
			gameMain.ChangeGold(RewardValue);
			goldText.text = RewardValue+"";
		}
	}
	//Show Reward
	void ShowReward(int State)
	{
		// Activates only the entry whose index equals State, so -1 hides them all.
		for (int i = 0; i < rewardList.Length; i++)
		{
			if (State == i)
			{
				rewardList[i].SetActive(true);
			}
			else
			{
				rewardList[i].SetActive(false);
			}



		}
	}
	void OnEnable()
	{
			// OpenRewardTime clamps chestCount at 0, so this reset runs on every enable unless
			// SetChestCount stored a negative value.
			if (chestCount >= 0)
			{
				//when Close:
				showButtonRe.SetActive(false);
				showButton.SetActive(true);
				showReward.Play(false);
				ani.Play("Close");
			}


	}
	void OnDisable()
	{
		ani.Play("Close");
	}
	public void SetChestCount(int State)
	{
		chestCount = State;
	}
}
