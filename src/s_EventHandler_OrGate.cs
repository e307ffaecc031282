/*
 * Holds an inspector-assigned array of check target GameObjects.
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
}
