/*
 * Applies a one-time effect to the s_Player on the object tagged "Mother" when a collider tagged
 * "Mother Collider" enters. Fast raises the speed limit by 0.5, Slow lowers it by 0.5, and
 * ActivateBlast enables the blast input. m_Activated makes each trigger fire only once, whatever
 * its type. The player is looked up once in Start.
 */
using UnityEngine;

/*This script is for level designers. Put this script on an empty game object, with a box collider set to trigger. 
On the player speed trigger, there are 3 possible types, the trigger speed increase, decrease or activate the blast.
If decrease is selected, then ensure that there is an increase speed trigger some way in the level accessable by the player.*/

public class s_PlayerSpeedTrigger : MonoBehaviour {

	public enum TriggerType {Fast, Slow, ActivateBlast};	//the trigger types
	public TriggerType m_CurrentType;			//the current trigger type of this object
	
	bool m_Activated;							//was this speed trigger activated already
	GameObject m_Player; 						//player object reference
	
	// Use this for initialization
	void Start () {
		//set the player from the tag
		m_Player = GameObject.FindWithTag("Mother");
	}
	
	//if the character has entered the collider
	void OnTriggerEnter(Collider other)
	{
		//switch the trigger type
		if(other.tag == "Mother Collider" && m_Activated == false)
		{
			// Only Fast and Slow are handled in the switch; ActivateBlast is handled separately
			// below.
			switch (m_CurrentType)
			{
			//if the trigger type fast, increase the speed and if it is set to slow, decrease the speed on the player
			case TriggerType.Fast:
					m_Player.GetComponent<s_Player>().IncreaseSpeed();
					break;
			case TriggerType.Slow:
					m_Player.GetComponent<s_Player>().DecreaseSpeed();
					break;
			}
			
			//if the type is blast, activate the mother blast
			if(m_CurrentType == TriggerType.ActivateBlast)
			{
				// Stays set for the rest of the session, since s_Player never clears it.
				m_Player.GetComponent<s_Player>().ActivateBlast = true;
			}
			//was activated
			m_Activated = true;
		}
	}

}
