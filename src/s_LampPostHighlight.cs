/*
 * Pulses a lamp's emissive range with brightness sin(2t)/3, clipped at 0, and plays the highlight
 * sound once as each pulse begins. The start is delayed by the distance to the object named
 * "Player" divided by 66. Lamps farther from the player therefore pulse later.
 */
using UnityEngine;

public class s_LampPostHighlight : MonoBehaviour {
	
	float m_brightness;				// the brightness of the UV
	float m_timer;					// the timer for time based animation
	s_SoundManager m_soundManager;	// the sound manager attached
	bool playedSound;				// did the sound play?
	
	void Start () {
		m_brightness = 0;
		m_timer = 0;
		
		//find the player based on the name
		GameObject player = GameObject.Find("Player");
		if(player != null)
		{
			m_timer = -(Vector3.Distance(player.transform.position, transform.position) / 66);
		}
		
		//add a sound
		m_soundManager = s_SoundManager.Attach("Audio/Highlight Audio", transform, "Highlight Audio");
	}
	
	void Update () {
		m_timer += Time.deltaTime;
		m_brightness = Mathf.Sin(m_timer * 2) / 3;
		
		//if the brightness is less than 0
		if(m_brightness < 0)
		{
			m_brightness = 0;
			// Clearing the flag while dark re-arms the sound for the next positive half-cycle.
			playedSound = false;
		}
		//if the brightness is larger than 0 and the sound has not been played, play it
		else if(!playedSound)
		{
			m_soundManager.PlaySound("Highlight");
			playedSound = true;
		}
		
		//if there is a material, set the float to the brightness
		if(renderer.materials.Length >= 1)
		{
			renderer.materials[0].SetFloat("_EmissionRange",m_brightness);
		}
	}
}
