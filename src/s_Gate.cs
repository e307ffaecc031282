/*
 * Raises m_Gate toward m_Destination after the inherited m_Activated is set, while Sound plays or
 * pauses m_Sound depending on whether the gate's position changed since the last frame.
 * LoadActivated places the gate at its destination directly.
 */
using UnityEngine;

public class s_Gate : s_VirtualEvent
{
	public GameObject m_Gate;					//The gameobject that will move
	public GameObject m_Destination;			//The destination the gameobject will move
	Vector3 m_PreviousPosition;
	public float m_Speed;
	float m_RaiseLerp;
	bool m_Moving;

	// Sound
	public AudioSource m_Sound;

	void Start ()
	{
		m_PreviousPosition = m_Gate.transform.position;
	}
	
	void Update ()
	{
		if(m_Activated)
		{
			// Each step uses the current factor before it grows, so movement stops after the last
			// step whose factor is at most 1, by which point the gate is essentially at its
			// destination.
			if(m_RaiseLerp <= 1)
			{
				m_Gate.transform.position = Vector3.Lerp(m_Gate.transform.position, m_Destination.transform.position, m_RaiseLerp);
				m_RaiseLerp += Time.deltaTime * m_Speed;
			}
		}

		Sound();

		if(Input.GetKeyDown(KeyCode.Alpha7))
		{
		}
	}

	void Sound()
	{
		if(m_Gate.transform.position == m_PreviousPosition)
		{
			if(m_Moving)
			{
				m_Sound.Pause();
				m_Moving = false;
			}
		}
		else
		{
			if(!m_Moving)
			{
				m_Sound.Play();
				m_Moving = true;
			}
		}
			m_PreviousPosition = m_Gate.transform.position;
	}

	public void LoadActivated()
	{
		m_loadedActivated = true;
		m_Activated = true;
		m_Moving = false;
		m_Gate.transform.position = m_Destination.transform.position;
		m_PreviousPosition = m_Gate.transform.position;
	}
}
