/*
 * Starts the crate-push power once per entry into a trigger zone. Entering with the "Mother" tag
 * sets the in-zone flag and a one-shot lock. The next Update calls UsePower(4) on m_Player's
 * s_Player and clears the lock, so staying inside does not repeat it, while leaving and
 * re-entering re-arms it. On exit the zone sets the s_Character state to Walk.
 */
using UnityEngine;

//script to use the crate power and reset the mother state back to walking on exit
public class s_PlayerPowerCrateScript : MonoBehaviour {
	
	bool m_InPowerZone;				//has the player entered the area
	bool m_lock;					//locking so can only push one crate
	public GameObject m_Player;		//the player reference
	
	// Use this for initialization
	void Start () {
	}
	
	//if a trigger has been entered
	void OnTriggerEnter(Collider other)
	{
		//check it is the mother
		if(other.tag == "Mother")
		{
			//set power zone state and the lock as true
			m_InPowerZone = true;
			m_lock = true;
		}
	}
	
	//if the trigger has been exited
	void OnTriggerExit(Collider other)
	{
		//check it is the mother
		if(other.tag == "Mother")
		{
			//reset everything
			m_InPowerZone = false;
			m_Player.GetComponent<s_Character>().m_currentState = s_Character.m_states.Walk;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
		//if the mother is inside the zone and the boolean is locked
		if(m_InPowerZone && m_lock)
		{
			//call the use power thats specified in the main character script
			m_Player.GetComponent<s_Player>().UsePower(4);
			//unlock the boolean
			m_lock = false;
		}
	}
}
