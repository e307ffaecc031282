/*
 * A lever that swings to its activated rotation when operated. ActivateInteractable starts the
 * swing, and m_Activated is set once the rotation matches the activated target. Time spent moving
 * accumulates in m_OneWayTimer, and at 3 seconds m_Activated, m_Moving, the timer and m_Lerp are
 * reset, so the lever swings back and can be operated again.
 * GetState, Activate, lock polling and ChangeActivateState behave as in s_Lever.
 */
using UnityEngine;

public class s_LeverOneWay : MonoBehaviour 
{
	public bool m_Lockable;
	public bool m_LockedState;
	public GameObject m_LockCheckTarget;
	
	public bool m_Activated;							//Boolean to determine activated or not
	bool m_Moving;
	public float m_OneWayTimer;

	public GameObject m_ActivatedRotation;				//Dest rotation for the lever when turned on
	public GameObject m_DeactivatedRotation;			//Dest rotation when turned off
	
	public float m_Lerp;								//Lerp variable
	public float m_Speed;

	//Sound
	public AudioSource m_Sound;
	
	void Start () 
	{
	
	}

	void Update () 
	{
		if(m_Moving)
		{
			if(m_Lerp <= 1)
			{
				gameObject.transform.rotation = Quaternion.Lerp(gameObject.transform.rotation,
				                                                m_ActivatedRotation.transform.rotation,
				                                                m_Lerp);
				m_Lerp += Time.deltaTime * m_Speed;
			}

			m_OneWayTimer += Time.deltaTime;

			// Unity's Quaternion equality tolerates tiny differences, so the match can succeed
			// once the lerp has nearly converged.
			if(gameObject.transform.rotation == m_ActivatedRotation.transform.rotation)
			{
				m_Activated = true;
			}
		}
		else
		{
			if(m_Lerp <= 1)
			{
				gameObject.transform.rotation = Quaternion.Lerp(gameObject.transform.rotation,
				                                                m_DeactivatedRotation.transform.rotation,
				                                                m_Lerp);
				m_Lerp += Time.deltaTime * m_Speed;
			}

			if(!m_Activated && m_Lerp > 1)
			{
				// Catches the lever resting at the activated rotation while no swing is in
				// progress; right after the reset its lerp has not yet moved it away.
				if(gameObject.transform.rotation == m_ActivatedRotation.transform.rotation)
				{
					m_Activated = true;
				}
			}
		}

		// Only the moving branch advances the timer; at 60 fps, for example, it passes 3 after
		// about 180 moving frames, and the lever then swings back.
		if(m_OneWayTimer >= 3)
		{
			m_Activated = false;
			m_Moving = false;
			m_OneWayTimer = 0;
			m_Lerp = 0;
		}

		if(m_LockedState)
			LockCheck();
	}

	void Activate()
	{
		m_LockedState = true;
	}

	void ActivateInteractable()
	{
		// When lockable, a swing starts whenever m_LockedState holds, even mid-swing; otherwise it
		// starts only while no swing is in progress.
		if(m_Lockable)
		{
			if(m_LockedState)
			{
				m_Moving = true;
				m_Lerp = 0;
				audio.Play();
			}
		}
		else if(m_Moving == false)
		{
			m_Moving = true;
			m_Lerp = 0;
			audio.Play();
		}
	}

	//Method that uses a linear logic and returns a value to the event handler
	bool LogicCheck()
	{
		return m_Activated;
	}

	//Method that sends a return message to its parent to change its activate state
	void GetState(GameObject a_ReturnSender)
	{
		a_ReturnSender.SendMessage("ChangeActivateState", LogicCheck(), SendMessageOptions.DontRequireReceiver);
	}

	void LockCheck()
	{
		m_LockCheckTarget.SendMessage("GetState", gameObject, SendMessageOptions.DontRequireReceiver);
	}
	
	void ChangeActivateState(bool a_LockState)
	{
		if(!a_LockState)
		{
			m_LockedState = false;
			
			m_Activated = false;
		}
	}
}
