/*
 * Once the activator's event has fired, counts m_Time up and loads level 2 when it reaches
 * m_DelayTime.
 */
using UnityEngine;

public class s_EndCinematicCameraTimer : MonoBehaviour 
{

	public float m_DelayTime;
	public float m_Time;
	public GameObject m_Activator;

	void Start () 
	{
	
	}
	
	void Update () 
	{
		if (m_Activator.GetComponent<s_EventHandler> ().m_Activated) 
		{
			if (m_Time >= m_DelayTime) 
			{
				Application.LoadLevel(2);
			}
			else
			{
				m_Time += Time.deltaTime;
			}
		}
	
	}
}
