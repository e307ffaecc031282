/*
 * Lets a character reach for and hold another character's hands through the animator's hand IK.
 * Callers invoke the reach or stop-reach methods once per frame. Reaching sets that hand's flag
 * and raises its blend by 0.05. Stopping lowers the blend by 0.075 and clears the flag once the
 * blend is at or below zero. Update clamps both blends into 0..1, and OnAnimatorIK applies the
 * current blend as the weight toward the target hand's transform. The distance getters let a
 * caller decide when the hands are close enough to start reaching.
 */
using UnityEngine;

public class s_HandHolding : MonoBehaviour {
	
	public Animator m_anim;						//the animator
	public bool m_IsChild;						//is a child
	public GameObject m_LeftHandSelf;			//the left hand of the animated object
	public GameObject m_RightHandSelf;			//the right hand of the animated object
	public GameObject m_LeftHandTarget;			//the left hand of the target the object will hold onto
	public GameObject m_RightHandTarget;		//the right hand of the target the object will hold onto
	
	/// <summary>
	/// Stays true while a hand blends out, so OnAnimatorIK keeps applying the shrinking weight
	/// until it reaches zero rather than dropping it at once.
	/// </summary>
	bool m_ReachRight;							//has the right hand reached the target
	bool m_ReachLeft;							//has the left hand reached the target
	/// <summary>
	/// Ramps in steps: from 0, full weight takes 20 reach calls at 0.05 each. Letting go from 1
	/// takes 14 calls at 0.075 each, because 13 steps leave 0.025.
	/// </summary>
	float m_LeftValue;							//the left hand ik blend
	float m_RightValue;							//the right hand ik blend
	
	/// <summary>
	/// The reach and release steps can overshoot by part of a step, for example 0.025 - 0.075 =
	/// -0.05. Update snaps such values back into 0..1.
	/// </summary>
	void Update () {
		
		//make sure the inverse kinematic blend does not go above 1 or below 0
		if(m_LeftValue < 0)
		{
			m_LeftValue = 0;
		}
		
		if(m_RightValue < 0)
		{
			m_RightValue = 0;
		}
		
		if(m_LeftValue > 1)
		{
			m_LeftValue = 1;
		}
		
		if(m_RightValue > 1)
		{
			m_RightValue = 1;
		}
	}
	
	//function to return the distance between self and target hands
	public float GetDistance_LeftS_LeftT()
	{
		if(m_LeftHandSelf != null && m_LeftHandTarget != null)
		{
			return Vector3.Distance(m_LeftHandSelf.transform.position, m_LeftHandTarget.transform.position);
		}
		// Returns 0 when either hand is unassigned. A caller comparing against a threshold, such
		// as the 0.4 check in s_Player, treats that as close enough.
		return 0;
	}
	
	//function to return the distance between self and target hands
	public float GetDistance_RightS_RightT()
	{
		if(m_RightHandSelf != null && m_RightHandTarget != null)
		{
			return Vector3.Distance(m_RightHandSelf.transform.position, m_RightHandTarget.transform.position);
		}
		return 0;
	}
	
	//using the animator, move the left hand so it is lerping towards the target hand using IK
	void OnAnimatorIK()
	{
		
		//if there is animator
		if(m_anim)
		{
			//if m_ReachLeft
			if(m_ReachLeft)
			{
				//set the position and rotation weight
				m_anim.SetIKPositionWeight(AvatarIKGoal.LeftHand,m_LeftValue);
				// Position and rotation share one blend, so the hand turns to the target's
				// rotation at the same rate it moves toward its position.
				m_anim.SetIKRotationWeight(AvatarIKGoal.LeftHand,m_LeftValue);  
				
				//if there is a target
				if(m_LeftHandTarget != null)
				{
					//transform to target
					m_anim.SetIKPosition(AvatarIKGoal.LeftHand,m_LeftHandTarget.transform.position);
					m_anim.SetIKRotation(AvatarIKGoal.LeftHand,m_LeftHandTarget.transform.rotation);
				}
			}
			
			// The right hand follows the same rules as the left: its weight fades with the blend
			// until RightHandReachNot clears the flag.
			if(m_ReachRight)
			{
				//set the position and rotation weight
				m_anim.SetIKPositionWeight(AvatarIKGoal.RightHand,m_RightValue);
				m_anim.SetIKRotationWeight(AvatarIKGoal.RightHand,m_RightValue);  
				
				//if there is a target
				if(m_RightHandTarget != null)
				{
					//transform to target
					m_anim.SetIKPosition(AvatarIKGoal.RightHand,m_RightHandTarget.transform.position);
					m_anim.SetIKRotation(AvatarIKGoal.RightHand,m_RightHandTarget.transform.rotation);
				}
			}
		}
		//if there is no anim
		else
		{
			//set all weights back to 0 on the animator running this pass
			Animator a_anim = GetComponent<Animator>();
			a_anim.SetIKPositionWeight(AvatarIKGoal.LeftHand,0);
			a_anim.SetIKRotationWeight(AvatarIKGoal.LeftHand,0);  
			a_anim.SetIKPositionWeight(AvatarIKGoal.RightHand,0);
			a_anim.SetIKRotationWeight(AvatarIKGoal.RightHand,0); 
		}
	}
	
	//function to let the character reach to the left hand target
	#region HAND TOGGLES
	public void LeftHandReach()
	{
		// Setting the flag before raising the blend lets OnAnimatorIK start applying the weight in
		// the same frame.
		m_ReachLeft = true;
		if(m_LeftValue < 1)
		{
			m_LeftValue += 0.05f;
		}
	}
	
	//function to let the character reach to the right hand target
	public void RightHandReach()
	{
		m_ReachRight = true;
		if(m_RightValue < 1)
		{
			m_RightValue += 0.05f;
		}
	}
	
	//function to let the character stop reaching to the left hand target
	public void LeftHandReachNot()
	{
		if(m_LeftValue > 0)
		{
			// Letting go uses a larger step than reaching (0.075 against 0.05), so hands release
			// faster than they grab.
			m_LeftValue -= 0.075f;	
		}
		
		// Checked after the decrement, so the flag clears on the same call that takes the blend to
		// zero or below.
		if(m_LeftValue <= 0)
		{
			m_ReachLeft = false;
		}
	}
	
	//function to let the character stop reaching to the right hand target
	public void RightHandReachNot()
	{
		if(m_RightValue > 0)
		{
			m_RightValue -= 0.075f;	
		}
		
		if(m_RightValue <= 0)
		{
			m_ReachRight = false;
		}
	}
	#endregion
}
