/*
 * Once Activate arrives, moves every lift component toward m_Destination each frame and pushes
 * m_Player up by the distance the first component moved. SoundAndAnimation starts the sound and
 * the Moving animation when motion begins, and pauses them once the first component is within 0.3
 * of the destination height. m_PreviousPosition is shared by both steps and is refreshed at the
 * end of SoundAndAnimation.
 */
using UnityEngine;

public class s_FinalLift : MonoBehaviour
{
	public bool m_Activated;
	public GameObject m_Destination;
	public GameObject[] m_LiftComponents;
	Vector3 m_PreviousPosition;

	public float m_Lerp;
	public float m_Speed;

	bool m_Moving;

	public GameObject m_Sound;
	public GameObject m_Animation;

	public GameObject m_Player;

	public bool m_WithinLeeway;

	void Start ()
	{
		// The first component is the reference for all motion checks, so the array must not be
		// empty.
		m_PreviousPosition = m_LiftComponents[0].transform.position;
		
		if(m_Player == null)
			m_Player = GameObject.FindWithTag("Mother");
	}
	
	void Update ()
	{
		if(m_Activated)
		{
			foreach(GameObject i_LiftComponent in m_LiftComponents)
				i_LiftComponent.transform.position = Vector3.Lerp(i_LiftComponent.transform.position, m_Destination.transform.position, m_Lerp);
			
			// Vector3.Lerp clamps its factor to 1, so the growing m_Lerp makes each step cover a
			// larger share of the remaining gap until the components land on the destination.
			m_Lerp += Time.deltaTime * m_Speed;

			if(m_LiftComponents[0].transform.position != m_PreviousPosition)
			{
				float l_distanceApart = Vector3.Distance(m_LiftComponents[0].transform.position, m_PreviousPosition);

				Vector3 l_moveDirection = new Vector3(0,l_distanceApart,0);
				m_Player.GetComponent<s_Player>().MoveUp(l_moveDirection);
			}
		}

		SoundAndAnimation();
	}

	void Activate()
	{
		m_Activated = true;
	}

	void SoundAndAnimation()
	{
		if(m_WithinLeeway)
		{
			if(m_Moving)
			{
				m_Moving = false;

				m_Sound.GetComponent<AudioSource>().Pause();
				m_Animation.GetComponent<Animator>().SetBool("Moving", false);
			}
		}
		else
		{
			if(m_Moving == false && m_LiftComponents[0].transform.position != m_PreviousPosition)
			{
				m_Moving = true;

				m_Sound.GetComponent<AudioSource>().Play();
				m_Animation.GetComponent<Animator>().SetBool("Moving", true);
			}
		}

		float l_DestCoord, l_CurrentCoord, l_diff;

		l_DestCoord = m_Destination.transform.position.y;
		l_CurrentCoord = m_LiftComponents[0].transform.position.y;
		l_diff = l_CurrentCoord - l_DestCoord;

		if(l_diff <= 0.3f && l_diff >= -0.3f)
			m_WithinLeeway = true;

		m_PreviousPosition = m_LiftComponents[0].transform.position;
	}
}
