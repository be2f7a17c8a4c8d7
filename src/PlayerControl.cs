/*
 * Moves the runner with a CharacterController across three lanes marked by toObject, turning mouse
 * swipes into lane changes, jumps and drops. Swipes are read every frame, but acceleration,
 * gravity and movement only run while GameMain.GameState is 1. Forward speed rises from startSpeed
 * toward maxSpeed unless GameMain's accelerate sets propSpeed. A car hit ends invincibility with a
 * revive, or plays a frontal or a random death. Die sets GameState to 4 and shows the die panel
 * for the first two deaths.
 */
using System;
using System.Collections;
using UnityEngine;

public class PlayerControl : MonoBehaviour {

	// Here is a private CharacterController reference for cacheing purposes
	public CharacterController controller;
	//Position
	public Vector3 moveVelocity;
	public GameObject[] toObject;
	//X Move
	public int toIndext = 1; //0:left, 1:middle, 2:right
	//Control
	public bool haveTouch;
	public Vector3 startPoint;
	//Jump
	public float jumpVelocity; 
	public float gravityDown = 5;
	//Speed
	public float startSpeed = 0.3f;
	//Ani
	public Animation ani;

	public int touchState;

	//Max
	public float maxSpeed;

	public bool isDie;
	//Control
	public delegate void   ControlDelegate(Control_Direction Direction);
	public event  ControlDelegate ControlEvent;

	//GetProp Jump:Fly
	public delegate void   JumperDelegate();
	public event  JumperDelegate JumperEvent;
	public int endTimes;
	//Class
	public GUICamera guiCamera;

	public delegate void   DownDelegate();
	public event  DownDelegate DownEvent;

	public bool isDown;
	private float downTime;
	public GameMain gameMain;

	// Use this for initialization
	void Start () {
		// The cap is twice the starting speed, so 0.3 gives 0.6.
		maxSpeed = startSpeed*2;
	}
	
	// Update is called once per frame
	void Update () {

		//tempx
		CheckPlayerControl();

		if (GameMain.GameState != 1)
		{
			return;
		}
		if(startSpeed < maxSpeed)
		{
			// Adds about 0.1 per second, so 0.3 reaches the 0.6 cap in roughly three seconds.
			startSpeed += Time.deltaTime*1/10;
		}
		//UsGravity
		UsGravity();
        //Move
        CheckMove();
		//Controller
		ControllerMove();
		// When a one-shot clip ends, the loop falls back to Run during a boost and to Normal
		// otherwise.
		if(!ani.isPlaying){
			if(gameMain.isAccelerate)
			{
				PlayAni("Run");
			}else{
				PlayAni("Normal");
			}
		}
		// Clears the drop flag 1.5 seconds after Down.
		if(isDown && Time.time > downTime)
		{
			isDown = false;
		}
	}
	void FixedUpdate()
	{
	}

	/// <summary>
	/// -1 means no override, and CheckMove keeps startSpeed.
	/// </summary>
	float propSpeed = -1;
	//UsGravity
	void UsGravity()
	{
		if(!controller.isGrounded){
			// Downward speed builds while airborne and is not reset here when the player lands.
			moveVelocity.y -= Time.deltaTime*gravityDown;
		}
	}
	void CheckMove()
	{
		moveVelocity.z = startSpeed; 
		if(propSpeed != -1)
		{
			moveVelocity.z = propSpeed;
		}
		Vector3 tempPos = transform.position - toObject[toIndext].transform.position;
		float tempX = 0;
		// Moves sideways at startSpeed toward the target lane until within 0.2 units of it.
		if(Mathf.Abs(tempPos.x) > 0.2f)
		{
			if(tempPos.x > 0)
			{
				tempX = -startSpeed;
			}else{
				tempX = startSpeed;
			}
		}
		moveVelocity.x = tempX;
	}
	void ControllerMove()
	{
		controller.Move(moveVelocity*Time.deltaTime);
		// After moving, if the player is less than 1 unit from the lane, x is snapped exactly onto
		// it.
		if(Mathf.Abs((transform.position - toObject[toIndext].transform.position).x ) < 1)
		{
			Vector3 tempPos = transform.position;
			tempPos.x = toObject[toIndext].transform.position.x;
			transform.position = tempPos;
		}
	}
	//Mouse:tempx
	void CheckPlayerControl()
	{
		//stat
		if(Input.GetMouseButtonDown(0))
		{
			// touchState is 0 when idle, 1 when pressed, and 2 once a swipe is used; it stays 2
			// until release, so a single drag gives a single action.
			touchState = 1;
		}
		if(Input.GetMouseButtonUp(0))
		{
			touchState = 0;
			haveTouch = false;
		}
		//Move
		if(Input.GetMouseButton(0) && touchState != 2)
		{
			if(!haveTouch)
			{
				startPoint = Input.mousePosition;
				haveTouch = true;
			}else{
				Vector3 tempPoint = Input.mousePosition;
				Vector3 moveVector = tempPoint - startPoint;
				// A swipe needs more than 20 pixels, and the larger axis decides its direction:
				// (30, -10) is Right.
				if(moveVector.magnitude > 20)
				{
					touchState = 2;
					haveTouch = false;
					if(Mathf.Abs(moveVector.x) > Mathf.Abs(moveVector.y))
					{
						if(moveVector.x < 0)
						{
							Left();
						}else{
							Right();
						}
					}else{
						if(moveVector.y > 0)
						{
							Up();
						}else{
							Down();
						}
					}
				}
			}
		}
	}
	void Left()
	{
		
		// ControlEvent fires before the GameState check, so listeners receive swipes outside play
		// too.
		if(ControlEvent != null)
		{
			ControlEvent(Control_Direction.Left);
		}
		//gameon
		if (GameMain.GameState != 1)
		{
			return;
		}
		// The lane index stays within 0 to 2; a swipe at the edge plays no clip.
		if(toIndext > 0){
			toIndext --;
			PlayAni("Left");
			gameMain.playerChange.lastState = "Left";
		}
	}
	void Right()
	{
		if(ControlEvent != null)
		{
			ControlEvent(Control_Direction.Right);
		}
		//gameon
		if (GameMain.GameState != 1)
		{
			return;
		}
		if(toIndext < 2){
			toIndext ++;
			PlayAni("Right");
			gameMain.playerChange.lastState = "Right";
		}
	}
	void Up()
	{
		//gameon
		if (GameMain.GameState != 1)
		{
			return;
		}
			// Jumps only from the ground, so a swipe up in mid-air does nothing.
			if(controller.isGrounded)
			{
				//Jump
				if(JumperEvent != null)
				{
					JumperEvent();
				}
				moveVelocity.y = jumpVelocity;
				int tempIndext = UnityEngine.Random.Range(0,1);
				PlayAni("Up_" + tempIndext);
			}

	}
	void Down()
	{
		//gameon
		if (GameMain.GameState != 1)
		{
			return;
		}
		// In the air, Down replaces the vertical speed with the negative jump speed, pulling the
		// player down at once.
		if(!controller.isGrounded)
		{
			//SpecHide
			moveVelocity.y = -jumpVelocity;
		}
		//InForm:Down
		if(DownEvent != null)
		{
			DownEvent();
		}
		// The integer range excludes 2, so this picks Down_0 or Down_1.
		int tempIndext = UnityEngine.Random.Range(0,2);//0-1
		PlayAni("Down_" + tempIndext);
		isDown = true;
		downTime = Time.time + 1.5f;
	}
	public void PropFly()
	{
		// Launches at twice the jump speed, whether or not the player is on the ground.
		moveVelocity.y = jumpVelocity*2;
		//Ani
		PlayAni("Up_2");
	}
	//Car
	void OnControllerColliderHit(ControllerColliderHit hit)
	{
		Prop tempProp = hit.collider.GetComponent<Prop>();
		if(tempProp != null)
		{
			switch (tempProp.propType)
			{
			case PropType.Car:
				//distance Player
				Vector3 tempPos = tempProp.transform.position - transform.position;
				print(gameMain.isInvincible);
				// During the one-second grace period after a revive, car hits are ignored
				// entirely.
				if(gameMain.isRelief)
				{
					return;
				}
				if(gameMain.isInvincible)
				{
					//Static Invincible, other nop:
					gameMain.SetInvincible(false,0);
					//Add Relife : 
					gameMain.Relief();
					//Other:Show Message
					guiCamera.panel_Particle.ShowInvincible(2);
				}
				else if(Mathf.Abs(tempPos.x) < 2 && tempPos.z > 0)
				{
					Die("Die_2");
				}else
				{
					RandomDie();
				}
				break;
			default:
				break;
			}
		}
	}
	public void RandomDie()
	{
		// Handles invincibility the same way as a car hit: the shield is used up and the player
		// revives.
		if(gameMain.isInvincible)
		{
			//Static Invincible, other nop:
			gameMain.SetInvincible(false,0);
			//Add Relife : 
			gameMain.Relief();
			//Other:Show Message
			guiCamera.panel_Particle.ShowInvincible(2);
			return;
		}
		string[] DieString = {"Die_0","Die_1","Die_3"};
		Die(DieString[UnityEngine.Random.Range(0,DieString.Length)]);
	}
	public void Die(string Name)
	{
		// Later calls are ignored until Relief clears isDie.
		if(!isDie){
			ZSound.zSound.StopSound("bg");
			ZSound.zSound.PlaySound("end", false, SourceType.Fx, "Sound/"); 
			// The death clip is played before isDie is set, because PlayAni ignores every call
			// once isDie is true.
			PlayAni(Name);
			isDie = true;
			//Score
			GameMain.GameState = 4;
			// The first and second deaths show the die panel after one second, passing the death
			// count; the third skips straight to ButtonReliveNo.
			if(endTimes < 2){
				StartCoroutine("DieTime",endTimes);
			}else{
				guiCamera.ButtonReliveNo();
			}
			endTimes ++;
		}
	

	}

	IEnumerator DieTime(int StateTimes)
	{
		yield return new WaitForSeconds(1);
		guiCamera.ShowDiePanel(StateTimes);
	}
	IEnumerator ChestTime()
	{
		yield return new WaitForSeconds(1);
		guiCamera.ShowPanelChest(true);
	}
	//According Product
	public void PlayAni(string Name)
	{
		//static die
		if(isDie)
		{
			return;
		}
		ani.Play(Name);
	}
	public void SetAni(Animation StateAni)
	{
		ani = StateAni;
	}

	public void SetPropSpeed(float StateSpeed)
	{
		propSpeed = StateSpeed;
	}
	public void SetStartSpeed(float State)
	{
		// Multiplies the current speed instead of setting it, and maxSpeed is left unchanged.
		startSpeed *= State;
	}
}
