/*
 * A lift that travels between its starting height and 3.9 units above it, reversing direction
 * after each trip. A trip starts on F or the controller X button while the activator's
 * s_VirtualEvent is activated, the previous trip is complete and every condition object is
 * activated. While the lift moves, the rider is held just above its surface and the AudioSource
 * plays.
 */
using UnityEngine;

public class s_LiftScript : MonoBehaviour
{
	public GameObject m_activator;						//Who activates the lift
	public GameObject m_rider;							//Who rides the lift
	public GameObject[] m_conditions;					//What conditions have to be met, or are there any?

	bool m_liftMoving;
	float m_liftOffset = 0.1f;
	float m_liftMin;
	float m_liftMax = 3.9f;

	int m_direction = 1;
	bool m_liftComplete = true;
	float m_speed;
	float m_maxSpeed = 3;
	float m_accelleration = 0.08f;
	public AudioSource m_Sound;
	bool m_SoundState;

	// Use this for initialization
	void Start ()
	{
		m_liftMin = transform.position.y;
		// Turns the offset into an absolute height; for example, a lift starting at y 2 tops out
		// at 5.9.
		m_liftMax = m_liftMin + m_liftMax;
		m_speed = 0;
	}
	
	// Update is called once per frame
	void Update ()
	{
		//X BUTTON
		if(m_activator)
		{
			if(m_activator.GetComponent<s_VirtualEvent>().m_Activated && m_liftComplete)
			{
				if(Input.GetKeyDown(KeyCode.F) || Input.GetButtonDown("Controller X Button"))
				{
					if(m_conditions != null)
					{
						bool l_conditionFailed = false;

						foreach(GameObject l_condition in m_conditions)
						{
							// The flag becomes true when any condition is inactive, and the lift
							// starts only if it stays false, so an empty array lets it start.
							if(!l_condition.GetComponent<s_VirtualEvent>().m_Activated)
								l_conditionFailed = true;
						}

						if(!l_conditionFailed)
						{
							m_liftMoving = true;
							m_liftComplete = false;
						}
					}
				}
			}
		}

		//BEGIN MOVE
		if(m_liftMoving)
		{
			//CONTOLS
			m_rider.transform.position = new Vector3(m_rider.transform.position.x,
			                                         transform.position.y+m_liftOffset,
			                                         m_rider.transform.position.z);
			
			// Speed changes by 0.08 per second in the travel direction but is applied to the
			// position once per frame, and the cap of 3 limits only positive speed.
			m_speed += m_accelleration * m_direction * Time.deltaTime;
			
			if(m_speed > m_maxSpeed)
				m_speed = m_maxSpeed;

			transform.position += new Vector3(0,m_speed,0);

			//LIMITERS
			if(transform.position.y > m_liftMax)
			{
				transform.position = new Vector3(transform.position.x,
				                                 m_liftMax,
				                                 transform.position.z);

				m_liftMoving = false;
				m_liftComplete = true;
				m_direction = -1;
				m_speed = 0;
			}
			else if(transform.position.y < m_liftMin)
			{
				transform.position = new Vector3(transform.position.x,
				                                 m_liftMin,
				                                 transform.position.z);

				m_liftMoving = false;
				m_liftComplete = true;
				m_direction = 1;
				m_speed = 0;
			}


			if(!m_SoundState)
			{
				gameObject.GetComponent<AudioSource>().Play();
				m_SoundState = true;
			}
		}
		else
		{
			if(m_SoundState)
			{
				gameObject.GetComponent<AudioSource>().Pause();
				m_SoundState = false;
			}
		}
	}
}
