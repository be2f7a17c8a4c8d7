/*
 * Shows the selected character model, parents the shared skateboard to that model's bone, and
 * passes the model's Animation to PlayerControl. Every frame it reads which clip is playing and
 * compares it with lastState, which GameMain and PlayerControl set. After a Start, Left or Right
 * clip it starts ToNormal to return to Normal. Once Normal is playing, it moves the Bip01 bone's
 * world x a single time and sets lastState to Normal.
 */
using UnityEngine;
using System.Collections;

public class PlayerChange : MonoBehaviour {

	public GameMain gameMain;
	//Show Player
	public GameObject[] showPlayer;
	public GameObject[] showSkateboard;
	public GameObject[] showSkateboardBone;
	public string startNormal = "StartNormal";
	//Show
	public GameObject skateboard;
	public PlayerControl playerControl;
	private Quaternion startRotation;
	//Use
	public Animation UseAni;
	public string lastState;

	// Use this for initialization
	void Awake () {
		// Saved in Awake, before any reparenting, so ChangeShowPlayer gives every model the same
		// board orientation.
		startRotation = skateboard.transform.localRotation;
	}
	void Start()
	{
		ChangeShowPlayer(gameMain.select_Player);
		// The flag is cleared before the game is started, so the automatic start happens at most
		// once per set.
		if(KeyWord.instance.isStart){
			KeyWord.instance.isStart = false;
			gameMain.guiCamera.ButtonStartGame();
		}

	}
	// Update is called once per frame
	void Update () {
		//StartNormal Bip ==Center
		if(GetAniState() == "StartNormal")
        {
			if(UseAni.transform.Find("Bip01").position.x == 0)
            {
				Vector3 temp = UseAni.transform.Find("Bip01").position;
				UseAni.transform.Find("Bip01").position = new Vector3(-4.1f, temp.y, temp.z);
				
			}
        }
		//Enter Start: Set Until Normal: 
		if(GetAniState() == "Start" && lastState == "Start")
		{
			// lastState stays "Start" while the clip plays, so this check passes and a new
			// ToNormal starts on every such frame.
			StartCoroutine(ToNormal("Start"));
		}
		if(GetAniState() == "Left" && lastState == "Left")
		{
			StartCoroutine(ToNormal("Left"));
		}
		if(GetAniState() == "Right" && lastState == "Right")
		{
			StartCoroutine(ToNormal("Right"));
		}
		//After Start,Blend Normal: fixed when StartGame: fish pos!
		if(GetAniState() == "Normal" && lastState == "Start")
		{
			// Which x is set depends on the previous clip: 0 after Start, -2.4 after Left and 2.4
			// after Right. Setting lastState to Normal keeps this to a single move.
			if(UseAni.transform.Find("Bip01").position.x != 0)
			{
				lastState = "Normal";
				Vector3 temp = UseAni.transform.Find("Bip01").position;
				UseAni.transform.Find("Bip01").position = new Vector3(0, temp.y, temp.z);

			}
		}
		if(GetAniState() == "Normal" && lastState == "Left")
		{
			if(UseAni.transform.Find("Bip01").position.x != 0)
			{
				lastState = "Normal";
				Vector3 temp = UseAni.transform.Find("Bip01").position;
				UseAni.transform.Find("Bip01").position = new Vector3(-2.4f, temp.y, temp.z);
				
			}
		}
		if(GetAniState() == "Normal" && lastState == "Right")
		{
			if(UseAni.transform.Find("Bip01").position.x != 0)
			{
				lastState = "Normal";
				Vector3 temp = UseAni.transform.Find("Bip01").position;
				UseAni.transform.Find("Bip01").position = new Vector3(2.4f, temp.y, temp.z);
				
			}
		}

	}
	public void ChangeShowPlayer(int StateIndext)
	{
		for (int i = 0; i < showPlayer.Length; i++)
		{
			if (i == StateIndext)
			{
				showPlayer[i].SetActive(true);
			}
			else
			{
				showPlayer[i].SetActive(false);
			}
		}
		// Expects every model to carry an Animation, and showSkateboardBone to use the same
		// indices as showPlayer.
		Animation tempAni = showPlayer[StateIndext].GetComponent<Animation>();
		tempAni.Play(startNormal);
		playerControl.SetAni(tempAni);
		UseAni = tempAni;
		skateboard.transform.parent = showSkateboardBone[StateIndext].transform;
		skateboard.transform.localPosition = new Vector3(0,0,0);
		skateboard.transform.localRotation = startRotation;
	}
	string GetAniState()
	{
		foreach (AnimationState temp in UseAni)
		{
			if (UseAni.IsPlaying(temp.name))
			{
				return temp.name;
			}
		}
		return string.Empty;
	}
	IEnumerator ToNormal(string state)
	{
		UseAni.Play(state);
		yield return new WaitForSeconds(UseAni[state].length);
		// Switches to Normal only if the same clip is still the first one playing, so a clip
		// started in the meantime is not cut off.
		if(GetAniState() == state)
		{//If State Still  UseAni Play
			UseAni.Play("Normal");
		}
	}

}
