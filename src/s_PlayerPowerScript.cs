/*
 * Lets the mother use a power while inside a trigger zone, then fires this event through Activate.
 * OnTriggerStay keeps the in-zone flag set while the collider tagged "Mother" is inside, and exit
 * clears it. Update ignores input while she is already in PowerUse. On F or controller X, a Power
 * zone calls UsePower(1) and switches itself to None, so it works once. A SpinGlyph zone calls
 * UsePower(3) and stays armed for later presses.
 */
using UnityEngine;

public class s_PlayerPowerScript : s_VirtualEvent {
	
	//the type of power the player is using
	public enum PowerType {Power, SpinGlyph, None};
	
	/// <summary>
	/// None leaves the zone inert, because Update has no case for it.
	/// </summary>
	public PowerType m_powerType = PowerType.None;		//the power type the player will use
	bool m_InPowerZone;									//if the player is allowed to use the power
	
	// Use this for initialization
	void Start () {
	}
	
	//while the trigger is being updated
	void OnTriggerStay(Collider other)
	{
		//check it is the mother
		if(other.tag == "Mother")
		{
			// Uses Stay rather than Enter, so the flag is set again on every physics step while
			// she remains inside.
			m_InPowerZone = true;
		}
	}
	
	//if the trigger state has been exited
	void OnTriggerExit(Collider other)
	{
		
		//check it is the mother
		if(other.tag == "Mother")
		{
			m_InPowerZone = false;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
		//if the character is in the zone, and the current state is not using a power
		if(m_InPowerZone && GameObject.FindWithTag("Mother").GetComponent<s_Player>().m_currentState != s_Character.m_states.PowerUse)
		{
			//switch between the possible power types
			switch(m_powerType)
			{
				//if the cahracter is using a regular power
				case PowerType.Power:
					//if the key f has been pressed or X on the controller has been pressed
					if(Input.GetKeyDown(KeyCode.F) || Input.GetButtonDown("Controller X Button"))
					{
						//use the power from the main character script
						GameObject.FindWithTag("Mother").GetComponent<s_Player>().UsePower(1);
						//set the power to none
						m_powerType = PowerType.None;
						//then activate the object
						Activate();
					}
					break;
				
				//same as above, but for the spinning glyph power
				case PowerType.SpinGlyph:
					if(Input.GetKeyDown(KeyCode.F) || Input.GetButtonDown("Controller X Button"))
					{
						// The SpinGlyph zone keeps its type, so it can fire again once the state
						// leaves PowerUse.
						GameObject.FindWithTag("Mother").GetComponent<s_Player>().UsePower(3);
						Activate();
					}
					break;
			}
		}
	}
}
