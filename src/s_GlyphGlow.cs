/*
 * Fades a glyph's colour and an optional light in and out, following the m_Activated flag of
 * m_activator's s_VirtualEvent. m_activateTimer works as a brightness factor kept between 0.1 and
 * 1 and moves one unit per second, so a full fade takes about 0.9 seconds; at 0.5, for example,
 * both the colour and the light range are half their original values.
 */
using UnityEngine;

public class s_GlyphGlow : MonoBehaviour
{
	public GameObject m_activator;

	Color m_originalColour;
	Material m_ownMaterial;

	float m_activateTimer;
	public Light m_lightObject;
	float m_targetLightRange;

	void Start ()
	{
		m_activateTimer = 0.1f;

		m_originalColour = renderer.material.color;
		// A private material copy lets this glyph dim without changing other objects that use the
		// same material.
		m_ownMaterial = new Material(renderer.material);
		renderer.material = m_ownMaterial;
		renderer.material.color *= m_activateTimer;

		if(m_activator == null)
			Debug.Log("PLease assign an activator object to s_GlyphGlow script");

		if(m_lightObject == null)
			m_targetLightRange = 0;
		else
		{
			m_targetLightRange = m_lightObject.range;
			m_lightObject.range *= m_activateTimer;
		}

	}
	
	void Update ()
	{
		//ACTIVATION
		if(m_activator.GetComponent<s_VirtualEvent>().m_Activated)
		{
			if(m_activateTimer < 1) //FADE IN
				m_activateTimer += 1 * Time.deltaTime;
		}
		else //FADE OUT
		{
			if(m_activateTimer > 0) 
				m_activateTimer -= 1 * Time.deltaTime;
		}

		//LIMIT CHECK
		if(m_activateTimer < 0.1f)
			m_activateTimer = 0.1f;

		if(m_activateTimer > 1)
			m_activateTimer = 1;

		//COLOUR & LIGHT
		renderer.material.color = m_originalColour * m_activateTimer;

		if(m_lightObject != null)
			m_lightObject.range = m_activateTimer * m_targetLightRange;
	}
}
