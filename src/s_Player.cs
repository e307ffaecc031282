using UnityEngine;

/// <summary>
/// Controls the mother character: movement, holding each child's hand, detaching the children, and
/// the energy blast. State lives in the s_Character base and drives a per-frame state machine.
/// Update first sends state, speed and energy to the animator, then checks the lock timer. When the
/// lock expires, a Wake state becomes Idle with both children attached, and the hand controls run.
/// Before that, any state other than Wake is forced to Locked. Idle and Walk move through
/// PlayerMove, which eases speed toward a limit that speed triggers and detaching change. The power
/// states hand off to PowerUse, which counts m_PowerTimer down to Idle.
/// </summary>
public class s_Player : s_Character {
	
	CharacterController m_controller;				// the controller
	/// <summary>
	/// Sampled at the start of PlayerMove. The horizontal distance moved since then decides Idle
	/// versus Walk.
	/// </summary>
	Vector3 m_OldPosition;							//the old position, used to get whether the character is moving or not
	
	Vector3 m_moveDirection = Vector3.zero;			//the direction to move
	public float m_speed = 1.5f;					//the current speed
	/// <summary>
	/// m_speed eases toward this target, and PlayerMove clamps the target into
	/// m_minSpeed..m_maxSpeed on each call.
	/// </summary>
	float m_speedLimit = 1.5f;						//the speed limit
	float m_maxSpeed = 2.75f;						//the max speed
	float m_minSpeed = 1.5f;						//the min speed
	public float m_gravity = 100f;					//the gravity
	public float m_friction = 0.65f;				//the friction on the player, to approach the target velocity slowly
	public Vector3 m_velocity = Vector3.zero;		//the velocity

	/// <summary>
	/// Detaching a child adds this amount and reattaching subtracts it (the boy from m_maxSpeed,
	/// the girl from m_speedLimit).
	/// </summary>
	float m_ReduceSpeed = 0.25f;					//the speed reduction when the player released the hands

	/// <summary>
	/// Both flags start true, so neither child holds on until the wake sequence ends and Update
	/// sets both to false.
	/// </summary>
	public bool m_boyDetached = true;				//the boy has been detached
	public bool m_girlDetached = true;				//the girl has been detached
	public GameObject m_CameraRef;					//the camera reference game object
	public GameObject m_blastPrefab;				//the blast using the energy
	public float m_blastCooldown;					//the cooldown of the blast
	/// <summary>
	/// Positive while the blast animation plays. The blast spawns on the frame this drops below
	/// zero.
	/// </summary>
	float blastTimer;								//the blast timer, to make sure the animation plays before instantiating the blast
	/// <summary>
	/// Blast input is ignored until a speed trigger of type ActivateBlast sets this. s_Player
	/// itself never clears it.
	/// </summary>
	public bool ActivateBlast;						//has the boyfriend been rescued
	public bool m_rightTriggerActive;				//the right trigger currently pressed
	public bool m_leftTriggerActive;				//the left trigger currently pressed
	
	s_SoundManager m_soundManager;					//the sound manager
	
	//start function that sets up the player
	void Start () {
		//hide the cursor
		Screen.showCursor = false;
		
		//get character controller on the player
		m_controller = GetComponent<CharacterController>();
		
		m_blastCooldown = 0;
		
		//setup the animator and link the string to the animator controller
		m_anim = GetComponent<Animator>();
		// Hashes are cached once so Update can set animator parameters without rehashing the names
		// each frame.
		m_animState = Animator.StringToHash("State");
		m_animSpeed = Animator.StringToHash("Speed");
		m_animEnergy = Animator.StringToHash("EnergyLevel");
		
		// The lock countdown starts here. The time remaining is m_LockTimer minus the seconds
		// elapsed since this stamp; a 3 s lock stamped at t = 10 expires at t = 13.
		m_LockTimerStart = Time.time;
		m_soundManager = transform.FindChild("Audio").GetComponent<s_SoundManager>();
		
		if(m_soundManager == null)
		{
			Debug.Log("Mother needs sound manager script on her Audio object");	
		}
	}
	
	//every frame
	void Update () {
		
		//animate the character
		m_anim.SetInteger(m_animState, (int)m_currentState);
		m_anim.SetFloat(m_animSpeed, m_speed);
		m_anim.SetFloat(m_animEnergy, m_EnergyLevel);
		
		//if the lock timer has run out
		if (m_LockTimer - (Time.time - m_LockTimerStart)  <= 0)
		{
			//if this has just happened and the character has just woken
			if(m_currentState == m_states.Wake)
			{
				//change states
				m_currentState = m_states.Idle;
				// Wake ends only when the lock runs out, and that is also when both children first
				// attach.
				m_boyDetached = false;
				m_girlDetached = false;
			}
			
			//control the two controllers
			BoyControllerFunction ();
			GirlControllerFunction ();
		}
		//if the lock timer has not run out, and the player is not waking, lock the charcacter into the current state
		else if(m_currentState != m_states.Wake)
		{
			// Idle is overwritten at once by Locked; the Locked case below then holds the
			// character until the timer goes negative.
			m_currentState = m_states.Idle;
			m_animState = Animator.StringToHash("State");
			m_currentState = m_states.Locked;
		}
		else if(m_currentState == m_states.Wake)
		{
			// Both children stay released for the whole wake sequence.
			m_boyDetached = true;
			m_girlDetached = true;
		}
		
		//if the activate blast has been called
		if(ActivateBlast)
		{
			//control the blast
			Blast();
		}
		
		
		//state switcher
		switch(m_currentState)
		{
			// Idle and Walk share movement. PlayerMove itself chooses between them from how far
			// the character moved this frame.
			case m_states.Idle:
			case m_states.Walk:
				PlayerMove();
				break;
			case m_states.Power:
				//set animation to be in that state
				m_anim.SetInteger(m_animState, (int)m_currentState);
				// Power, SpinGlyph and Blast each send their own animation state once and then
				// hand off to PowerUse in the same frame. That is why the value sent at the top of
				// Update is repeated here.
				m_currentState = m_states.PowerUse;
				break;
			case m_states.Wake:
				break;
			// Sends 0 as the animator state while locked. Zeroing m_LockTimer on exit keeps later
			// lock checks reading as expired.
			case m_states.Locked:
				//dont animate
				m_anim.SetInteger(m_animState, 0);
				//if the lock timer has elapsed
				if(m_LockTimer - (Time.time - m_LockTimerStart) < 0)
				{
					//relock the lock timer and set back to idle
					m_LockTimer = 0;
					m_currentState = m_states.Idle;
				}
				break;
			
			//glyph and blast states are all similar, just changing animations
			case m_states.SpinGlyph:
				//set animation to be in that state
				m_anim.SetInteger(m_animState, (int)m_currentState);
				m_currentState = m_states.PowerUse;
				break;
			case m_states.Blast:
				m_anim.SetInteger(m_animState, (int)m_currentState);
				m_currentState = m_states.PowerUse;
				break;
			case m_states.PowerUse:
				//count down the power timer
				m_PowerTimer -= Time.deltaTime;
				//if the power timer has just elapsed, set power timer to 0 and the state back to idle
				if(m_PowerTimer <= 0f)
				{
					// Movement input is ignored until this countdown finishes and the state
					// returns to Idle.
					m_PowerTimer = 0;
					m_currentState = m_states.Idle;
				}
			break;
			
			//if the character is pushing the crate
			case m_states.PushCrate:
				// PlayerMove sets Idle or Walk. Walk is turned back into PushCrate so the push
				// animation holds while moving, but standing still leaves the state Idle and ends
				// the push.
				PlayerMove();
				//if the player is currently walking
				if(m_currentState == m_states.Walk)
				{
					//set the animation walk to pushing crate
					m_currentState = m_states.PushCrate;
				}
				break;
		}
		
	}
	
	//function to control the player moving
	void PlayerMove()
	{
		//set the move direction to vector 3 zero
		m_moveDirection = Vector3.zero;
		
		//set the old position to the current position
		m_OldPosition = transform.position;

		//if the speed is less than the limit, increment speed
		if (m_speed < m_speedLimit)
		{
				// Speed eases by 0.1 per second. After a 0.5 rise in the limit from 1.5, m_speed
				// needs about 5 seconds to reach 2.0.
				m_speed += Time.deltaTime/10;

		}
		//if the speed is greater than the limit, decrement speed
		else if (m_speed > m_speedLimit)
		{
				m_speed -= Time.deltaTime/10;

		}
		
		//set the maximun and the minimuim speed for the characater
		if (m_speedLimit > m_maxSpeed)
		{
			// Clamped after easing. For example, three Fast triggers take the limit from 1.5 to
			// 3.0, which is pulled back to 2.75 here.
			m_speedLimit = m_maxSpeed;
		}
		else if (m_speedLimit < m_minSpeed)
		{
			m_speedLimit = m_minSpeed;
		}
		
		//get the movement direction based on the controller or key settings
		m_moveDirection = new Vector3(0.0f, 0.0f, Input.GetAxis("Vertical")) + new Vector3(0.0f, 0.0f, Input.GetAxis("Controller LeftJoystick Vertical"));
		// Keyboard and left-stick axes are summed, so using both can push a component up to 2
		// before normalizing.
		m_moveDirection = m_moveDirection + new Vector3(Input.GetAxis("Horizontal"), 0.0f, 0.0f) + new Vector3(Input.GetAxis("Controller LeftJoystick Horizontal"), 0.0f, 0.0f);
		
		//get the direction of the movement relative to the camera
		// Input is turned into world space by m_CameraRef's rotation, so forward is wherever that
		// object faces.
		Vector3 moveDirection = m_CameraRef.transform.TransformDirection(m_moveDirection);
		
		//normalize the movement direction and set the y value to 0
		moveDirection = moveDirection.normalized;
		// y is zeroed after normalizing, so a tilted reference gives a horizontal direction
		// shorter than 1. Facing only turns when the squared length exceeds 0.01, then by a
		// fraction of 5 × deltaTime per frame.
		moveDirection.y = 0.0f;

		//if the move direciton magnitude is smoothed
		if (moveDirection.sqrMagnitude > 0.01)
		{
			//rotate towards based on the movement direction
			transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(moveDirection), Time.deltaTime * 5);
		}
		
		//increment the velocity by the current move direction
		m_velocity += moveDirection * m_speed;
		//decrement the y of the velocity by the gravity and delta time
		m_velocity.y -= m_gravity * Time.deltaTime;
		//friction against the velocity
		m_velocity.x *= m_friction;
		// Friction is applied once per frame. Under steady input, horizontal speed settles where v
		// = 0.65(v + s), so v ≈ 1.86s; at s = 1.5 that is about 2.79.
		m_velocity.z *= m_friction;
		// isGrounded reflects the previous Move call, so gravity only builds up on frames after
		// the controller left the ground.
		if (GetComponent<CharacterController>().isGrounded)
		{
			m_velocity.y = 0;
		}
		//move the character controller by the velocity
		m_controller.Move(m_velocity * Time.deltaTime);
		
		//set the old position as vector 3 and the new position as a vector 3
		Vector3 oldPosition = new Vector3(m_OldPosition.x, 0.0f, m_OldPosition.z);
		Vector3 NewPosition = new Vector3(transform.position.x, 0.0f, transform.position.z);
		
		//get the distance between the two positions and if the distance is less than 0.01, the player is idle
		if(Vector3.Distance(oldPosition,NewPosition) < 0.01f)
		{
			// Less than 0.01 units of horizontal movement in one frame counts as standing still.
			// Vertical movement is ignored because both points were flattened.
			m_currentState = m_states.Idle;
		}
		//otherwise the player is walking
		else
		{
		 	m_currentState = m_states.Walk;
		}
	}
	
	#region CONTROLS
	//boy controller
	void BoyControllerFunction()
	{
		//if the left bumper or q has been pressed
		if (Input.GetButtonDown("Controller LeftBumper Button") || Input.GetKeyDown("q"))
			{
			//detach the boy
			DetachBoy();
			}
		
		//if the left trigger has been pressed OR the h key has been pressed and the boy has been attached
		if(((Input.GetAxis("Controller Left Trigger") == 1) || Input.GetKey(KeyCode.H)) && !m_boyDetached)
		{
			//the trigger is pressed
			m_leftTriggerActive = true;
			//get distance from the left hand of the character and the target
			if(GetComponent<s_HandHolding>().GetDistance_LeftS_LeftT() < 0.4f)
			{
				//start reaching for the left hand and recharging energy
				GetComponent<s_HandHolding>().LeftHandReach();
				// Energy only recharges while the hold input is active and the hands are within
				// 0.4 units. Farther apart, the blend keeps shrinking.
				RechargeEnergy();
			}
			else
			{
				//stop reaching for the left hand
				GetComponent<s_HandHolding>().LeftHandReachNot();
			}
		}
		else
		{
			//stop reaching for the left hand
			GetComponent<s_HandHolding>().LeftHandReachNot();
			//left trigger not pressed
			m_leftTriggerActive = false;
		}	
	}
	
	//girl controller
	void GirlControllerFunction()
	{
		//if the right bumper or e has been pressed
		if (Input.GetButtonDown("Controller RightBumper Button") || Input.GetKeyDown("e"))
			{
				//detach the girl
				DetachGirl();
			}

		//if the right trigger has been pressed OR the k key has been pressed and the girl has been attached
		if(((Input.GetAxis("Controller Right Trigger") == 1) || Input.GetKey(KeyCode.K)) && !m_girlDetached)
		{
			//the trigger is pressed
			m_rightTriggerActive = true;
			//get distance from the right hand of the character and the target
			if(GetComponent<s_HandHolding>().GetDistance_RightS_RightT() < 0.4f)
			{
				//start reaching for the right hand and recharging energy
				GetComponent<s_HandHolding>().RightHandReach();
				// Mirrors the boy's logic with the right hand, K key and right trigger.
				RechargeEnergy();
			}
			else
			{
				//stop reaching for the right hand
				GetComponent<s_HandHolding>().RightHandReachNot();
			}
		}
		else
		{
			//stop reaching for the right hand
			GetComponent<s_HandHolding>().RightHandReachNot();
			//right trigger not pressed
			m_rightTriggerActive = false;
		}	
	}
	
	/// <summary>
	/// Runs every frame once ActivateBlast is set. It counts down the cooldown, starts a blast on G
	/// or controller A, and spawns the prefab after a 1.5 s delay.
	/// </summary>
	void Blast()
	{
		//count down blast cooldown
		m_blastCooldown -= Time.deltaTime;
		
		//make sure blast cooldown does not go below 0
		if(m_blastCooldown < 0)
		{
			m_blastCooldown = 0;
		}
		
		//if g has been pressed
		if(Input.GetKeyDown(KeyCode.G) || Input.GetButtonDown("Controller A Button"))
		{	//if the power cooldown is 0, the character is not waking and the energy level is greater than 0
			// Requires the cooldown to be exactly 0, which the clamp above provides once 5 seconds
			// have passed since the last blast, and no blast still waiting to spawn.
			if(m_blastCooldown == 0 && blastTimer == 0f && m_currentState != m_states.Wake && m_EnergyLevel > 0)
			{
				//use power, but delay it so the animation can play
				UsePower(2);
				// The spawn is delayed 1.5 s after UsePower(2), and the countdown below releases
				// it.
				blastTimer = 1.5f;
			}
		}
		
		//if the blast timer is greater than 0
		if(blastTimer > 0f)
		{
			//countdown
			blastTimer -= Time.deltaTime;
		}
		//if the blast timer JUST passed 0
		else if(blastTimer < 0f)
		{
			//instantiate the mother character blast
			Instantiate(m_blastPrefab, new Vector3(transform.position.x, transform.position.y + 1.1f, transform.position.z), Quaternion.identity);
			//blast cooldown set back to 5
			m_blastCooldown = 5f;
			//play blast sound
			m_soundManager.PlaySound("Power");
			// Resetting to exactly 0 makes neither branch run until the next press, so one press
			// spawns one blast.
			blastTimer = 0f;
		}
	}
	#endregion
	
	//function to move mother character up
	public void MoveUp(Vector3 a_moveAmount)
	{
		// Goes through the CharacterController, so collisions apply. The amount is a displacement
		// for this call and is not scaled by frame time.
		m_controller.Move(a_moveAmount);
	}
	
	//functions to increase and decrease the player character speed limit permenantly
	public void IncreaseSpeed()
	{
		// Raises the limit by 0.5 per call; PlayerMove clamps it to m_maxSpeed on its next run.
		m_speedLimit += 0.5f;
	}
	
	public void DecreaseSpeed()
	{
		// Lowers the limit by 0.5; PlayerMove raises anything below m_minSpeed back to it.
		m_speedLimit -= 0.5f;	
	}
	
	//functions to detatch the girl and the boy
	public void DetachBoy()
	{
		//if the boy is detached, reattack him and stop letting go of the characters hand
		if(m_boyDetached == true)
		{
			// Toggles the boy. Reattaching lowers m_maxSpeed, the cap on the speed limit, by 0.25,
			// and releasing raises it again.
			m_boyDetached = false;
			m_maxSpeed -= m_ReduceSpeed;
		}
		//if the boy is attatched, let him go and increase the speed
		else if(m_boyDetached == false)
		{
			m_boyDetached = true;
			m_maxSpeed += m_ReduceSpeed;
			m_leftTriggerActive = false;
		}
	}
	/// <summary>
	/// Toggles the girl and shifts m_speedLimit, the speed PlayerMove eases toward, by 0.25. At a
	/// limit of 1.5, reattaching gives 1.25, which the clamp restores to 1.5; releasing then gives
	/// 1.75.
	/// </summary>
	public void DetachGirl()
	{
		//if the girl is detached, reattach her and stop letting go of the characters hand
		if(m_girlDetached == true)
		{
			m_girlDetached = false;
			m_speedLimit -= m_ReduceSpeed;
		}
		//if the girl is attatched, let her go and increase the speed
		else if(m_girlDetached == false)
		{
			m_girlDetached = true;
			m_speedLimit += m_ReduceSpeed;
			m_rightTriggerActive = false;
		}
	}
}
