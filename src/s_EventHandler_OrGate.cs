/*
 * Supplies OR logic to the s_EventHandler on the same object. It announces itself on Exists and,
 * on LogicCheck, reports true through ActivateCheck if any target's s_Event is activated.
 */
using UnityEngine;

public class s_EventHandler_OrGate : MonoBehaviour 
{
	public GameObject[] m_CheckTargets;

	void Start () 
	{
	
	}

	void Update () 
	{
	
	}

	//Method that let's its parent know that the connected script exists
	void Exists()
	{
		SendMessage("CustomScriptExists");
	}

	//Method that checks for an or gate state
	void LogicCheck()
	{
		bool l_Activate = false;

		foreach(GameObject i_Target in m_CheckTargets)
			if(i_Target.GetComponent<s_Event>().m_Activated == true)
				l_Activate = true;

		SendMessage("ActivateCheck", l_Activate);
	}
}
