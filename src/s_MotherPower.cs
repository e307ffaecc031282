/*
 * Animates a one-shot expanding light blast that stuns shadow enemies as it appears. Start resets
 * scale, opacity and the first child's light. It then calls Stun with the blast position on every
 * object tagged "Darkness" that carries an s_DarknessSnatcher. Each frame the mesh grows by 20
 * units per second and fades out over one second. The light widens by 10 and dims by 10 per
 * second, and the texture scrolls. The object destroys itself after 1.6 seconds.
 */
using UnityEngine;

public class s_MotherPower : MonoBehaviour {
	
	float m_scale;			//the scale of the power prefab
	float m_opacity;		//the opacity of the power
	float m_lightIntensity;	//the intensity of the light
	float m_lightRange;		//the range of the light
	float m_timer;			//the timer for UV animation and deletion
	
	// Use this for initialization
	void Start () {
		//set all variables
		m_timer = 0;
		m_opacity = 1;
		m_lightIntensity = 8;
		m_lightRange = 2;
		m_scale = 0.1f;
		
		//default the local scale
		transform.localScale = new Vector3(m_scale, m_scale, m_scale);
		
		//set the light settings
		transform.GetChild(0).light.range = m_lightRange;
		// The first child must carry a Light, because Update drives its range and intensity every
		// frame from these fields.
		transform.GetChild(0).light.intensity = m_lightIntensity;
		
		//get all the darkness enemies
		GameObject[] darkEnemies = GameObject.FindGameObjectsWithTag("Darkness");
		
		// for each darkness, get the s_DarknessSnatcher attached
		foreach(GameObject darkEnemy in darkEnemies)
		{
			// Objects tagged "Darkness" without the component are skipped. The stun happens only
			// once, when the blast starts, not while it grows.
			if(darkEnemy.GetComponent<s_DarknessSnatcher>() != null)
			{
				//call the the function of the darkness snatcher
				darkEnemy.GetComponent<s_DarknessSnatcher>().Stun(transform.position);
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		//increment and decrement the everything
		m_lightRange += Time.deltaTime * 10;
		// Traced over the 1.6 s lifetime: scale grows from 0.1 to about 32.1 and range from 2 to
		// 18. Intensity falls from 8 and reaches zero at 0.8 s.
		m_scale += Time.deltaTime * 20;
		m_opacity -= Time.deltaTime;
		if(m_opacity < 0)
		{
			m_opacity = 0;
		}
		m_lightIntensity -= Time.deltaTime * 10;
		
		//set the local scale
		transform.localScale = new Vector3(m_scale, m_scale, m_scale);
		
		//incrememnt the timer
		m_timer += Time.deltaTime;
		//if there is a material
		if(renderer.materials.Length >= 1)
		{
			//set the UV and opacity
			renderer.materials[0].mainTextureOffset = new Vector2(0, -m_timer);
			// All four channels use the opacity, so the tint darkens toward black as it goes
			// transparent.
			renderer.materials[0].SetColor("_TintColor", new Color(m_opacity, m_opacity, m_opacity, m_opacity));
		}
		
		//set the light range and intensity
		transform.GetChild(0).light.range = m_lightRange;
		transform.GetChild(0).light.intensity = m_lightIntensity;
		
		//if the timer is greater than 1.6 secs
		if (m_timer > 1.6)
		{
			//delete the power
			Destroy(this.gameObject);
		}
	}
}
