/*
 * Hides the target's material by zeroing its alpha at start. Once a collider enters the trigger or
 * Activate runs, the alpha rises by m_Speed per second. When it reaches m_TargetAlphaValue, the
 * optional menu controller is told the intro finished and this component removes itself.
 */
using UnityEngine;

public class s_IntroTrigger : MonoBehaviour {
	
	public GameObject m_TriggerTarget;
	public float m_TargetAlphaValue;
	public float m_Speed;
	public bool m_Activated;

	// Who to send message to once its finished.
	public GameObject m_FinishActivateTarget;

	// Use this for initialization
	void Start ()
	{
		Color l_Holding = m_TriggerTarget.GetComponent<Renderer>().material.color;			// get colour of material

		// Only alpha is zeroed; the material keeps its RGB.
		l_Holding.a = 0.0f;
		m_TriggerTarget.GetComponent<Renderer>().material.color = l_Holding;
	}
	
	// Once activated, fade the target in until the wanted alpha is reached.
	void Update ()
	{
		if (m_Activated == true)
		{
			Color l_Holding = m_TriggerTarget.GetComponent<Renderer>().material.color;			// get colour of material
			
			l_Holding.a += Time.deltaTime * m_Speed;
			m_TriggerTarget.GetComponent<Renderer>().material.color = l_Holding;
			
			// With m_Speed 0.5 and a target of 1, the fade takes about two seconds.
			if (l_Holding.a >= m_TargetAlphaValue)
			{
				if(m_FinishActivateTarget != null)
				{
					m_FinishActivateTarget.GetComponent<s_MenuController>().IntroFinished();			// fuel ui off move on non gaming thingy
				}

				// This removes only the component, so IntroFinished is sent at most once.
				Destroy(this);
			}
		}
	}
	
	void OnTriggerEnter(Collider a_Collider)
	{
		// Any collider starts the fade.
		m_Activated = true;
	}
	
	void Activate()
	{
		m_Activated = true;
	}
}
