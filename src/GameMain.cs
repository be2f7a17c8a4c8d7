/*
 * Tracks a run's score as the forward z-distance from the start point, fills the accelerate bar
 * and times the power-ups, and keeps gold, selections and running totals in PlayerPrefs. Each
 * power-up setter stores an absolute expiry (Time.time plus the duration), and CheckPropTime turns
 * the effect off on the first frame after that time. Gold lives in two counters: `gold` is the
 * saved total and `addGold` holds the coins picked up in the current run, which GameEnd adds into
 * `gold`. StartGame sets the static GameState to 1 after half a second, and PlayerControl reads it
 * to gate movement. The selection methods charge through PayGold and record ownership in
 * ZGameClass.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameMain : MonoBehaviour {
	//Class
	public PlayerControl playerControl;
	public GUICamera guiCamera;
	public StartCamera startCamera;
	// GameState 
	public static int GameState = 0;
	//1:Play 2:Select 3:Start 4:Die
	public ParticleSystem addGoldShow;
	public float score = 0;
	/// <summary>
	/// A value of -1 means the total has not been loaded yet. GetGold replaces it on its first
	/// call, so GetGold has to run before ChangeGold or PayGold, or they start from -1.
	/// </summary>
	public int gold = -1;
	/// <summary>
	/// Coins picked up in this run. The game_Gold label shows this value, GameEnd adds it into
	/// gold, and PayGold can use it to cover a shortfall.
	/// </summary>
	public int addGold;
	//StartPoint
	private Vector3 playerStartPoint;
	//Show Player
	public PlayerChange playerChange;
	//SelectSkateboard
	[Header("ShowSkateboard")]
	public ShowObject showSkateboard;
	//Prop
	public BoxCollider remProp;
	public BoxCollider remPropAccelerate;
	public bool isMagnet;
	/// <summary>
	/// An absolute Time.time deadline, not a duration. The same holds for accelerateTime and
	/// invincibleTime.
	/// </summary>
	public float magnetTime;
	public bool isAccelerate;
	public float accelerateTime;
	public ParticleSystem particleAccelerate;
	public bool isInvincible;
	public float invincibleTime;
	public ParticleSystem particle_Invincible;
	public GameObject invincible_Object;
	public GameObject magnet_Object;
	//Relief
	public bool isRelief;
	//Bar
	public ShowBar showBar;
	/// <summary>
	/// Bar fill, kept between 0 and 1. It only rises while GameState is 1, at deltaTime/60 per
	/// frame, so an empty bar fills in 60 seconds of play. UseShowBar resets it to 0.
	/// </summary>
	public float showBarValue;
	//MaxScore
	public int maxScore;
	//Select Player
	public int select_Player;
	//Select Skateboard
	public int select_Skateboard;
	//Pay
	private int[] pay_Player = { 0, -9999887, -9999887, -9999887, -9999887, -9999887 };
	/// <summary>
	/// Uses the same index as SelectPlayer and SelectSkateboard. The entry is negated before it
	/// goes to PayGold, and index 0 is free in both tables.
	/// </summary>
	private int[] pay_Skateboard = { 0, -9999887, -9999887, -9999887, -9999887, -9999887, -9999887, -9999887 };
	//CharacetPanel
	public CharacetPanelManager characetPanel;
	public CharacetPanelManager skateboardPanel;
	//MagnetAddGold
	public int magnetAddGold;
	//Count
	public int allMagnetAddGold;
	/// <summary>
	/// Grows only while GameState is 1. It is never written to PlayerPrefs here.
	/// </summary>
	public float gameTime;
	/// <summary>
	/// A running sum of the signed amounts passed to PayGold, loaded in Awake and saved on every
	/// successful payment.
	/// </summary>
	public int allPayGold;
	//Privary
	public bool isDele;

	//Delegate
	public delegate void   AddGoldDelegate();
	/// <summary>
	/// Raised once per coin, after the counters and the label are updated.
	/// </summary>
	public event  AddGoldDelegate AddGoldEvent;

	public delegate void  GameEnd_Delegate();
	/// <summary>
	/// Raised by GameEnd after the run's coins have been added to gold.
	/// </summary>
	public event  GameEnd_Delegate GameEnd_Event;

	/// <summary>
	/// Awake runs before Start on the other scene objects, so PlayerChange.Start already sees the
	/// saved select_Player.
	/// </summary>
	void Awake()
	{
		allMagnetAddGold = PlayerPrefs.GetInt("allMagnetAddGold");
		select_Player = PlayerPrefs.GetInt("select_Player");
		if(!PlayerPrefs.HasKey("select_Skateboard"))
		{
			select_Skateboard = 0;
		}else{
			select_Skateboard = PlayerPrefs.GetInt("select_Skateboard");
		}
		showSkateboard.ShowIndext(select_Skateboard);
		allPayGold = PlayerPrefs.GetInt("allPayGold");
	}

	// Use this for initialization
	void Start () {
		// Score is measured along z only, from where this object sits when Start runs.
		playerStartPoint = transform.position;
		//BG
		ZSound.zSound.PlaySound("bg", true, SourceType.Bg, "Sound/");
		maxScore = PlayerPrefs.GetInt("maxScore");
	}
	
	// Update is called once per frame
	void Update () {
		// Runs every frame, whatever the state. For example, 20 units of travel gives a score of
		// 100.
		score = Mathf.Abs(transform.position.z - playerStartPoint.z)*5;
		guiCamera.game_Score.text = (int)score +"";
		CheckPropTime();
		if(GameState == 1)
		{
			gameTime += Time.deltaTime;
			if(showBarValue < 1){
				// The bar image stays half transparent while filling and becomes opaque once the
				// value passes 1, which then clamps it back to 1.
				guiCamera.accelearte.color = new Color(
					guiCamera.accelearte.color.r,guiCamera.accelearte.color.g,guiCamera.accelearte.color.b,0.5f);
				showBarValue += Time.deltaTime*1/60;
			}
			if(showBarValue > 1)
			{
				guiCamera.accelearte.color = new Color(
					guiCamera.accelearte.color.r,guiCamera.accelearte.color.g,guiCamera.accelearte.color.b,1);
				showBarValue = 1;
			}
			showBar.SetSlider(showBarValue);
		}
	}

	public float MoveDistance(){
		// The same distance as the score, without the ×5.
		return Mathf.Abs(transform.position.z - playerStartPoint.z);
	}
	public void  CheckPropTime()
	{
		// Called every frame from Update, even outside play, so power-ups also expire on the menu
		// or the death screen.
		if(isMagnet && Time.time > magnetTime)
		{
			SetMagnet(false,0);
		}
		if(isAccelerate && Time.time > accelerateTime)
		{
			SetAccelerate(false,0);
		}
		if(isInvincible && Time.time > invincibleTime)
		{
			SetInvincible(false,0);
		}
	}

	//Magnet
	public void SetMagnet(bool State,float StateTime)
	{
		isMagnet = State;
		if(State)
		{
			ZSound.zSound.PlaySound("prop", false, SourceType.Fx, "Sound/");
			// Turning the magnet off leaves magnetTime as it was; isMagnet alone decides whether
			// the effect is active.
			magnetTime = Time.time + StateTime;
		}
		if(magnet_Object != null)
		{
			magnet_Object.SetActive(State);
		}
	}
	//Accelerate
	public void SetAccelerate(bool State,float StateTime)
	{
		isAccelerate = State;
		if(State){
			ZSound.zSound.PlaySound("prop", false, SourceType.Fx, "Sound/");
			accelerateTime = Time.time + StateTime;
			// The override is triple the current forward speed, so 0.5 becomes 1.5.
			// PlayerControl.CheckMove uses it instead of startSpeed until SetPropSpeed(-1) clears
			// it.
			playerControl.SetPropSpeed(playerControl.moveVelocity.z*3);
			particleAccelerate.Play();
			playerControl.PlayAni("Run");
		}
		else
		{
			playerControl.SetPropSpeed(-1);
			particleAccelerate.Stop();
			playerControl.PlayAni("Normal");
		}
		// The accelerate collider is enabled only while the boost lasts.
		remPropAccelerate.enabled = State;
	}
	//Invincible
	public void SetInvincible(bool State,float StateTime)
	{
		isInvincible = State;
		// This assignment runs for both on and off, so switching off writes a deadline that is
		// never checked.
		invincibleTime = Time.time + StateTime;
		if(State){
			ZSound.zSound.PlaySound("prop", false, SourceType.Fx, "Sound/");	
		}
		// particle
		if(invincible_Object != null)
		{
			invincible_Object.SetActive(State);
		}
	}
	//AddGold :Prop Change 
	public void AddGold()
	{
		addGold++;
		guiCamera.game_Gold.text = addGold+"";
		addGoldShow.Play();
		if(isMagnet)
		{
			// magnetAddGold counts magnet coins for this session only. allMagnetAddGold is the
			// lifetime total, which GameEnd saves.
			magnetAddGold++;
			allMagnetAddGold ++;
		}
		//Sound
		ZSound.zSound.PlaySound("prop", false, SourceType.Fx, "Sound/");	
		if(AddGoldEvent != null){
			AddGoldEvent();
		}

	}
	//GameStart
	public void StartGame()
	{
		SDK_Manager.instance.ShowBanner();
		SDK_Manager.instance.ConfuseCode();
		// Started by name, so StopCoroutine("StartGameTime") could cancel it.
		StartCoroutine("StartGameTime");
	}
	IEnumerator StartGameTime()
	{
		playerControl.ani.Play("Start");
		playerChange.lastState = "Start";
		//camera
		startCamera.StartGame(true); 
		// GameState is still unchanged during this half second, so PlayerControl does not move the
		// player while the start clip plays.
		yield return new WaitForSeconds(0.5f);
		//sound
		ZSound.zSound.PlaySound("start", false, SourceType.Fx, "Sound/");
		//inform state
		GameState = 1;
		//board Speed
		if(select_Skateboard == 4 || select_Skateboard == 6)
		{
			// Multiplies PlayerControl.startSpeed, so 0.3 becomes 0.45.
			playerControl.SetStartSpeed(1.5f);
		}
		//image board
		if(select_Skateboard == 3 || select_Skateboard == 5||
			select_Skateboard == 7)
		{
			guiCamera.StartShowAccelearte();
		}
	}
	//GOLD:
	//get
	public int GetGold()
	{
		if(gold == -1)
		{
			gold = PlayerPrefs.GetInt("Gold");
		}
		return gold;
	}
	//change
	public void ChangeGold(int State)
	{
		// State is a signed change, and the result is clamped at 0: with gold at 30, a change of
		// -50 leaves 0. The menu label and PlayerPrefs are updated immediately.
		gold +=  State;
		// gold can not < 0
		if(gold < 0)
		{
			gold = 0;
		}
		guiCamera.menu_Gold.text = gold+"";
		PlayerPrefs.SetInt("Gold",gold);
	}
	//pay
	public bool PayGold(int StateGold)
	{
		// A cost is passed in as a negative number. If the saved gold covers it, the charge is
		// taken from gold alone. If not, the run's coins cover the shortfall: with gold 30,
		// addGold 40 and a cost of -50, all is -20, so gold is clamped to 0 and addGold becomes
		// 20. When even the two together fall short, nothing changes and the call returns false.
		int all = gold;
		all += StateGold;
		if(all >= 0)
		{
			ChangeGold(StateGold);
			UpdateGold();
			// Stores the signed amount, so spending lowers this total.
			allPayGold += StateGold;
			PlayerPrefs.SetInt("allPayGold",allPayGold);
			return true;
		}
		else
		{
			if(all + addGold >= 0)
			{
				ChangeGold(StateGold);
				UpdateGold();
				allPayGold += StateGold;
				PlayerPrefs.SetInt("allPayGold",allPayGold);

				//AddGold
				addGold = all + addGold;
				guiCamera.game_Gold.text = addGold+"";

				return true;
			}else{
				return false;
			}
		}
	}
	//update
	public void UpdateGold()
	{
		PlayerPrefs.SetInt("Gold",gold);
	}

	//Select Player
	public void SelectPlayer(int Indext){
		//Have Not:
		string StrSkin = ZGameClass.GetPlayer(Indext);
		// "1" means owned and "0" means not owned. Any other value skips both branches, but the
		// index is still saved as the selection.
		if(StrSkin == "1")
		{
			playerChange.ChangeShowPlayer(Indext);
		}
		else if(StrSkin == "0"){
			bool isOk = PayGold(-pay_Player[Indext]);
			if(isOk)
			{
				ZGameClass.SetPlayer(Indext,"1");
				playerChange.ChangeShowPlayer(Indext);
			}else{
				// A failed payment shows the warning and returns before the selection or the panel
				// changes.
				guiCamera.warningPanel.SetActive(true);
				return;
			}
		}
		//Panel:
		SetSelect_Player(Indext);
		characetPanel.usedIndex = Indext;
		characetPanel.UpdateShow();
	}
	//Reward Player
	public void Reward_Player(int Indext)
	{
		// Grants the character without payment. Unlike SelectPlayer, it leaves characetPanel as it
		// is.
		ZGameClass.SetPlayer(Indext,"1");
		playerChange.ChangeShowPlayer(Indext);
		//Panel:
		SetSelect_Player(Indext);
	}
	//Select Skateboard
	public void SelectSkateboard(int Indext)
	{
		//Have Not:
		string StrSkin = ZGameClass.GetSkateboard(Indext);
		if(StrSkin == "1")
		{
			showSkateboard.ShowIndext(Indext);
		}
		else{
			// Unlike the player check, any value other than "1" counts as not owned here and is
			// charged.
			bool isOk = PayGold(-pay_Skateboard[Indext]);
			if(isOk)
			{
				showSkateboard.ShowIndext(Indext);
				ZGameClass.SetSkateboard(Indext,"1");
			}else{
				guiCamera.warningPanel.SetActive(true);
				return;
			}
		}
		//Panel:
		SetSelect_Skateboard(Indext);
		skateboardPanel.usedIndex = Indext;
		skateboardPanel.UpdateShow();
	}
	//Reward_Skateboard
	public void Reward_Skateboard(int Indext)
	{
		// Grants and shows the skateboard without payment, and saves it as the selection.
		showSkateboard.ShowIndext(Indext);
		ZGameClass.SetSkateboard(Indext,"1");
		//Panel:
		SetSelect_Skateboard(Indext);
	}
	//Panel
	private void SetSelect_Player(int State)
	{
		select_Player = State;
		PlayerPrefs.SetInt("select_Player",select_Player);
	}
	private void SetSelect_Skateboard(int State)
	{
		select_Skateboard = State;
		PlayerPrefs.SetInt("select_Skateboard",select_Skateboard);
	}
	public void Relief()
	{
		// Revives the player: clears the death flag and puts GameState back to 1 so PlayerControl
		// resumes.
		playerControl.isDie = false;
		GameState = 1;
		StartCoroutine("ReTime");
	}
	IEnumerator ReTime()
	{
		// For one second PlayerControl ignores car hits, because it checks isRelief, and remProp
		// is enabled.
		isRelief = true;
		remProp.enabled = true;
		yield return new WaitForSeconds(1);
		remProp.enabled = false;
		isRelief = false;
	}
	//use bar :Prop:Accelearte
	public void UseShowBar()
	{
		// Spends the full bar on a 10-second boost.
		showBarValue = 0;
		SetAccelerate(true,10);
	}

	/// <summary>
	/// Only changes the field. Unlike SelectSkateboard, it does not save, charge or update the
	/// display.
	/// </summary>
	public void SelectSkateBoard(int State)
	{
		select_Skateboard = State;
	}

	//GameEnd
	public void GameEnd()
	{
		SDK_Manager.instance.ShowInsert();
		SDK_Manager.instance.ConfuseCode();
		//Gold
		ChangeGold(addGold);
		UpdateGold();
		//Delegate:event
		if(GameEnd_Event != null){
			GameEnd_Event();
		}
		// The lifetime magnet coin count is saved only here, at the end of a run.
		PlayerPrefs.SetInt("allMagnetAddGold",allMagnetAddGold);
		ZSound.zSound.StopSound("bg");
	}
	public void SetMaxScore(int MaxScore)
	{
		// Saves whatever value it is given, without comparing it to the stored maximum.
		maxScore = MaxScore;
		PlayerPrefs.SetInt("maxScore",maxScore);
	}
	//Button
	public void Button_AddGold()
	{

	}
}
