/*
 * Expands a light-blast shell and its child light over six seconds, fading the shell and scrolling
 * its texture, and destroys any Darkness-tagged object within its growing radius.
 */
using UnityEngine;

public class s_EndBlast : MonoBehaviour 
{
	private float m_scale;
	private float m_opacity;
	private float m_lightIntensity;
	private float m_lightRange;
	private float m_timer;
	
	void Start () 
	{
		m_timer = 0.0f;
		m_opacity = 1.0f;
		m_lightIntensity = 2.0f;
		m_lightRange = 2.0f;
		m_scale = 0.1f;
		
		transform.localScale = new Vector3(m_scale,m_scale,m_scale);
		transform.GetChild(0).light.range = m_lightRange;
		transform.GetChild(0).light.intensity = m_lightIntensity;
	}

	void Update () 
	{
		m_lightRange += Time.deltaTime * 1000;
		// Each second the scale grows by 60, the light range by 1000 and the opacity falls by 0.1,
		// so at six seconds the scale is about 360 and the opacity 0.4 when the blast is
		// destroyed.
		m_scale += Time.deltaTime * 60;
		m_opacity -= Time.deltaTime * 0.1f;
		
		if(m_opacity < 0)
		{
			m_opacity = 0.0f;
		}
		
		transform.localScale = new Vector3(m_scale*2,m_scale,m_scale*2);
		m_timer += Time.deltaTime;
		if(renderer.materials.Length >= 1)
		{
			renderer.materials[0].mainTextureOffset = new Vector2(0,-m_timer);
			renderer.materials[0].SetColor("_TintColor", new Color(m_opacity, m_opacity, m_opacity * 1.5f, m_opacity));
		}
		transform.GetChild(0).light.range = m_lightRange;
		transform.GetChild(0).light.intensity = m_lightIntensity;
		if(m_timer > 6)
		{
			Destroy(gameObject);
		}
		
		//Kill nearby traps
		foreach(GameObject a_traps in GameObject.FindGameObjectsWithTag("Darkness"))
		{
			if((a_traps.transform.position - transform.position).magnitude < m_scale)
			{
				Destroy(a_traps);
			}
		}
	}
	
	
}
