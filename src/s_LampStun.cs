/*
 * Fires a power blast from a lamp once its linked event activates, then restores the lamp's glow.
 * Start records the light's intensity and the crystal's emission and sets both to zero. Update
 * waits until the event's s_VirtualEvent reports activation, then waits 1.5 more seconds and
 * spawns the "Mother Power Blast" resource once. From then on it raises intensity and emission by
 * 1 per second until each reaches its recorded value. LoadActivated jumps straight to the used
 * state.
 */
using UnityEngine;

public class s_LampStun : MonoBehaviour {
	
	public GameObject m_eventObject;
	public GameObject m_light;						//the light of the lamp light
	public GameObject m_crystal;					//the light emitting crystal on the top
	/// <summary>
	/// Once true, the blast cannot spawn again and the fade-in runs every frame. The field is
	/// public, so setting it beforehand skips the blast entirely.
	/// </summary>
	public bool m_used;								//was the power used
	
	
	bool m_complete;								//has the power been used
	GameObject m_powerPrefab;						//the power prefab
	s_SoundManager m_soundManager;					//the sound manager
	float m_timer;									//timer
	float m_lightIntensity;							//the intensity of the light
	float m_crystalEmissive;						//the emissive float
	
	// Use this for initialization
	void Start () {
		
		// The sound manager is added to the event's "Audio" child at runtime; without that child
		// m_soundManager stays null.
		if(m_eventObject.transform.FindChild("Audio") != null)
		{
			m_eventObject.transform.FindChild("Audio").gameObject.AddComponent("s_SoundManager");
			m_soundManager = m_eventObject.transform.FindChild("Audio").GetComponent<s_SoundManager>();
		}
		
		m_timer = 0;
		
		//if there is a light, record the intensity of the light and then turn it off
		if(m_light != null)
		{
			m_lightIntensity = m_light.light.intensity;
			m_light.light.intensity = 0;
		}
		
		//if there is a crystal, turn off its emissive
		if(m_crystal.renderer.materials[0] != null)
		{
			// Recorded before zeroing, so the fade-in in Update has a ceiling to stop at.
			m_crystalEmissive = m_crystal.renderer.materials[0].GetFloat("_EmissionRange");
			m_crystal.renderer.materials[0].SetFloat("_EmissionRange", 0);
		}
		
		//default to not used
		m_complete = false;
	}
	
	// Update is called once per frame
	void Update () {
	
		//if the event has been activated
		if(m_eventObject.GetComponent<s_VirtualEvent>().m_Activated && !m_used)
		{
			//count up the timer
			m_timer += Time.deltaTime;
			//wait 1 and a half seconds
			if(m_timer > 1.5f)
			{
				//instantiate the mother power
				m_powerPrefab = (GameObject)Resources.Load("Mother Power Blast");
				// The timer only counts while the event is active and the blast is unused. With
				// activation at t = 0, the blast spawns on the first frame after t = 1.5.
				GameObject blast = (GameObject)Instantiate(m_powerPrefab, transform.position, Quaternion.identity);
				blast.transform.position = transform.position;
				blast.transform.rotation = transform.rotation;
				blast.transform.localScale = Vector3.one * 3;
				blast.name = "Mother Power Blast";
				m_used = true;
				
				//play the sound of the electic charge
				if(m_soundManager != null)
					m_soundManager.PlaySound("Power");
			}
		}
		
		//if it was used
		if(m_used)
		{
			//slowly turn the light back on, if there is one
			if(m_light != null)
			{
				m_light.light.intensity += 1 * Time.deltaTime;
				
				// At 1 unit per second, a recorded intensity of 2 takes about 2 seconds to come back.
				if(m_light.light.intensity > m_lightIntensity)
				{
					m_light.light.intensity = m_lightIntensity;
				}
			}
			
			//slowly turn the light crystal back on
			float emissive = m_crystal.renderer.materials[0].GetFloat("_EmissionRange");
			emissive += 1 * Time.deltaTime;
			m_crystal.renderer.materials[0].SetFloat("_EmissionRange", emissive);
			// Reads the emission back after raising it and clamps it, so the glow settles exactly
			// at the recorded level.
			if(m_crystal.renderer.materials[0].GetFloat("_EmissionRange") > m_crystalEmissive)
			{
				m_crystal.renderer.materials[0].SetFloat("_EmissionRange", m_crystalEmissive);
			}
		}
	}
	
	/// <summary>
	/// Puts the lamp straight into its finished state without spawning a blast. The light, if any,
	/// gets its recorded intensity, but the crystal's emission is set to 1, not to the recorded
	/// value.
	/// </summary>
	public void LoadActivated()
	{
		m_timer = 20;
		m_used = true;
		if(m_light != null)
			m_light.light.intensity = m_lightIntensity;
		m_crystal.renderer.materials[0].SetFloat("_EmissionRange", 1);
	}
}
