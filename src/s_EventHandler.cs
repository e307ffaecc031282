/*
 * Relays Activate to m_ActivateTarget. Without a logic component on the same object, it toggles
 * m_Activated and forwards only on the off-to-on step; with one, it hands the decision to
 * LogicCheck, which answers through ActivateCheck. GetState reports m_Activated back to a polling
 * s_Event.
 */
using UnityEngine;

public class s_EventHandler : MonoBehaviour 
{
	public GameObject m_ActivateTarget;					//Target objects that receives the activate call

	public bool m_CustomScriptExists;					//Boolean to determine connection to custom script
	public bool m_Activated;

	void Start () 
	{
		if(m_ActivateTarget == null)
			Debug.Log (name + " has no target");

		// Cleared before Exists is sent, so a reply from the same object through
		// CustomScriptExists is not overwritten.
		m_CustomScriptExists = false;
		m_Activated = false;
		SendMessage("Exists", SendMessageOptions.DontRequireReceiver);
	}

	void Update () 
	{
	
	}

	//Method that sends message to its target if custom script exists
	void Activate()
	{
		if(m_CustomScriptExists)
			SendMessage("LogicCheck");
		else
		{
			// Calls alternate: the first sets true and forwards, and the second only clears the
			// flag.
			if(m_Activated)
				m_Activated = false;
			else
			{
				m_Activated = true;
				OnActivate();
			}
		}
	}

	void ActivateCheck(bool a_Activate)
	{
		if(a_Activate)
		{
			m_Activated = true;
			OnActivate();
		}
		else
			m_Activated = false;
	}

	void OnActivate()
	{
		if(m_ActivateTarget != null)
			m_ActivateTarget.SendMessage("Activate");
	}

	//Method that lets this script know that the connected script exists
	void CustomScriptExists()
	{
		m_CustomScriptExists = true;
	}

	void GetState(GameObject a_ReturnSender)
	{
		a_ReturnSender.SendMessage("ChangeActivateState", m_Activated, SendMessageOptions.DontRequireReceiver);
	}
}
