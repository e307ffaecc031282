/*
 * A two-position lever: ActivateInteractable flips m_Activated, plays the sound and restarts
 * m_Lerp, and Update rotates the lever toward the matching rotation target. An s_Event polls it
 * with GetState and receives m_Activated back. When lockable, toggling works only after Activate
 * has set m_LockedState; while that flag holds, the lever polls m_LockCheckTarget every frame, and
 * a false reply clears both the lock and m_Activated.
 */
using UnityEngine;

public class s_Lever : MonoBehaviour 
{
	public bool m_Lockable;
	public bool m_LockedState;
	public GameObject m_LockCheckTarget;

	public bool m_Activated;							//Boolean to determine activated or not

	public GameObject m_ActivatedRotation;				//Dest rotation for the lever when turned on
	public GameObject m_DeactivatedRotation;			//Dest rotation when turned off
	
	public float m_Lerp;								//Lerp variable
	public float m_Speed;


	void Start () 
	{
	
	}

	void Update () 
	{
		//Lever Rotation when activated/deactivated
		if(m_Activated)
		{
			// m_Lerp restarts at 0 on each toggle and grows by m_Speed per second; rotation stops
			// once it passes 1.
			if(m_Lerp <= 1)
			{
				if(m_ActivatedRotation != null)
				{
					gameObject.transform.rotation = Quaternion.Lerp(gameObject.transform.rotation,
					                                                m_ActivatedRotation.transform.rotation,
					                                                m_Lerp);
				}

				m_Lerp += Time.deltaTime * m_Speed;
			}
		}
		else
		{
			if(m_Lerp <= 1)
			{
				if(m_DeactivatedRotation != null)
				{
					gameObject.transform.rotation = Quaternion.Lerp(gameObject.transform.rotation,
					                                                m_DeactivatedRotation.transform.rotation,
					                                                m_Lerp);
				}

				m_Lerp += Time.deltaTime * m_Speed;
			}
		}

		if(m_LockedState)
			LockCheck();
	}

	//Method that determines what to do when an activate signal is received.
	//In this case, the lever gets locked when the message is received
	void Activate()
	{
		m_LockedState = true;
	}

	void ActivateInteractable()
	{
		if(m_Lockable)
		{
			if(m_LockedState)
			{
				m_Activated = !m_Activated;
				m_Lerp = 0;
				gameObject.GetComponent<AudioSource>().Play();
			}
		}
		else
		{
			m_Activated = !m_Activated;
			m_Lerp = 0;
			gameObject.GetComponent<AudioSource>().Play();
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
		// A true reply leaves the lever unchanged; only false unlocks and resets it.
		if(!a_LockState)
		{
			m_LockedState = false;

			m_Activated = false;
		}
	}
}
