/*
 * Drives each child's animator and state machine every frame, using the Mother's s_Player as the
 * shared source of speed, detach flags and trigger input. A child grips the mother's hand, and
 * recharges energy, only while it is close enough, not detached and the matching trigger is held.
 * The Locked, Wake and Trapped states use timer and trap fields from s_Character, and other
 * scripts steer the child through MoveToTarget and by writing m_currentState.
 */
using UnityEngine;

//This class controls the childern characters.
public class s_Child : s_Character {
	/// <summary>
	/// Last frame's position, compared in ChildMove to tell idling from walking.
	/// </summary>
	Vector3 m_OldPosition;
	public bool m_detached;
	bool m_triggerActive;

	// Use this for initialization
	void Start () {
		//Setup animation references.
		m_anim = GetComponent<Animator>();

		m_animState = Animator.StringToHash("State");
		m_animEnergy = Animator.StringToHash("EnergyLevel");
		m_animSpeed = Animator.StringToHash("Speed");

		m_anim.SetInteger(m_animState, (int)m_currentState);
		m_anim.SetFloat(m_animEnergy, m_EnergyLevel);
	}
	
	// Update is called once per frame
	void Update () {
        // Animator parameters are pushed every frame, so changes other scripts make to the state
        // or energy show up without extra calls.
        m_anim.SetInteger(m_animState, (int)m_currentState);
        m_anim.SetFloat(m_animEnergy, m_EnergyLevel);
		m_anim.SetFloat(m_animSpeed, GameObject.FindWithTag("Mother").GetComponent<s_Player>().m_speed);

		//handles hand attachemt
		if (tag == "Blue Child") {
			// While trapped, the child keeps forcing the mother's flag to detached; only when free
			// does it read the detach and trigger state back from her.
			if (m_TrappedActive == true)
			{
				GameObject.FindWithTag("Mother").GetComponent<s_Player>().m_boyDetached = true;
			}
			else if (m_TrappedActive == false)
			{
				m_detached = GameObject.FindWithTag("Mother").GetComponent<s_Player>().m_boyDetached;
				m_triggerActive = GameObject.FindWithTag("Mother").GetComponent<s_Player>().m_leftTriggerActive;
			}
			// The blue child reaches with its right hand and must be within 0.45 units; the orange
			// child below uses its left hand and a 0.25 threshold.
			if (gameObject.GetComponent<s_HandHolding>().GetDistance_RightS_RightT() < 0.45f && m_detached == false && m_triggerActive == true) {
				gameObject.GetComponent<s_HandHolding>().RightHandReach();
				RechargeEnergy();
			} else {
				gameObject.GetComponent<s_HandHolding>().RightHandReachNot();
			}
		} if (tag == "Orange Child") {
			if (m_TrappedActive == true)
			{
				GameObject.FindWithTag("Mother").GetComponent<s_Player>().m_girlDetached = true;
			}
			else if (m_TrappedActive == false)
			{
				m_detached = GameObject.FindWithTag("Mother").GetComponent<s_Player>().m_girlDetached;
				m_triggerActive = GameObject.FindWithTag("Mother").GetComponent<s_Player>().m_rightTriggerActive;
			}
			if (gameObject.GetComponent<s_HandHolding>().GetDistance_LeftS_LeftT() < 0.25f && m_detached == false && m_triggerActive == true) {
				gameObject.GetComponent<s_HandHolding>().LeftHandReach();
				RechargeEnergy();
			} else {
				gameObject.GetComponent<s_HandHolding>().LeftHandReachNot();
			}
		}

		switch (m_currentState)
		{
			case m_states.Idle:
			case m_states.Walk:
				ChildMove();
				break;
			// The Power state lasts one frame before moving on to PowerUse, which waits for the
			// child to be reattached.
			case m_states.Power:
				m_anim.SetInteger(m_animState, (int)m_currentState);
				m_currentState = m_states.PowerUse;
				break;
			case m_states.Wake:
				// Remaining lock time is m_LockTimer minus the time elapsed since the lock
				// started; with a 2 s lock started at 10 s, it goes negative after 12 s.
				if (m_LockTimer - (Time.time - m_LockTimerStart) < 0.0f)
				{
					ChildMove();
				}
				break;
			case m_states.Locked:
				// Holds the animator at state 0 while locked, then frees the child to Idle once
				// the timer runs out.
				m_anim.SetInteger(m_animState, 0);
				if (m_LockTimer - (Time.time - m_LockTimerStart) < 0.0f)
				{
					m_currentState = m_states.Idle;
				}
				break;
			case m_states.PowerUse:
				if (m_detached == false)
				{
					m_currentState = m_states.Walk;
				}
				break;
			case m_states.Trapped:
				// Setting m_TrappedActive makes this detach step run once per capture; the lasso
				// clears it again when it lets go.
				if (m_TrappedActive==false)
				{
					if (tag == "Orange Child") {
						GameObject.FindWithTag("Mother").GetComponent<s_Player>().DetachGirl();
					}
					if (tag == "Blue Child") {
						GameObject.FindWithTag("Mother").GetComponent<s_Player>().DetachBoy();
					}
					m_TrappedActive = true;
					m_currentState = m_states.TrappedUse;
				}
				break;
		}
	}

	void ChildMove()
	{
		Vector3 a_OldPos = new Vector3(m_OldPosition.x, 0.0f, m_OldPosition.z);
		Vector3 a_CurrentPos;
		a_CurrentPos = new Vector3(transform.position.x, 0.0f, transform.position.z);

		// The threshold is per frame, so at 60 frames per second anything under about 1.5 units
		// per second counts as idle, and height changes are ignored.
		if (Vector3.Distance(a_OldPos, a_CurrentPos) < 0.025f)
		{
            m_currentState = m_states.Idle;
		}
		else
		{
            m_currentState = m_states.Walk;
		}

		m_OldPosition = transform.position;
	}

	public void MoveToTarget(Vector3 a_Target)
	{
		Vector3 originPos = new Vector3(transform.position.x, 0.0f, transform.position.z);
		Vector3 targetPos = new Vector3(a_Target.x, 0.0f, a_Target.z);
		// Each frame covers a deltaTime*10 share of the remaining horizontal gap, e.g. 20% at 0.02
		// s; Lerp clamps the factor, so frames longer than 0.1 s snap straight to the target.
		// Height is kept.
		Vector3 newPos = Vector3.Lerp(originPos, targetPos, Time.deltaTime * 10.0f);
		Vector3 finalPos = new Vector3(newPos.x, transform.position.y, newPos.z);

		transform.position = finalPos;
	}

}
