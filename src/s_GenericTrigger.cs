/*
 * Turns the inherited event on when a collider tagged m_tag enters and, unless m_stayOn is set,
 * off when such a collider leaves, even if another one is still inside.
 */
using UnityEngine;

/// <summary>
/// Class to provide a basic event "Trigger". Will "Activate" when Mother triggers it.
/// </summary>
public class s_GenericTrigger : s_VirtualEvent {
	public bool m_stayOn;//Leave the "Switch" on when Mother leaves
	public string m_tag="Mother Collider";//Provide the WHOLE name of the Collider (including. "Collider") to check

	void OnTriggerEnter(Collider other)
	{
		if(other.tag == m_tag)//If it's mother...
			Activate();//Switch on
	}

	void OnTriggerExit(Collider other)
	{
		if(other.tag == m_tag && !m_stayOn)//If it's mother...
			Deactivate();//Switch off
	}
}
