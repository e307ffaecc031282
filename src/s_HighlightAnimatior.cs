/*
 * Pulses an emissive highlight while scrolling its illumination texture upward, and plays a sound
 * as each pulse begins. Brightness is sin(2t)/3 clipped at 0, so the glow is lit for about 1.57 s
 * of every 3.14 s cycle, peaking at 0.33. The timer starts negative by the distance to the object
 * named "Player" divided by 66. For example, an object 33 units away starts half a second late, so
 * pulses ripple outward from the player.
 */
using UnityEngine;

public class s_HighlightAnimatior : MonoBehaviour {
	float m_offset;                 // the textOffset of the UV
	float m_brightness;				// the brightness of the UV
	float m_timer;					// the timer for time based animation
	s_SoundManager m_soundManager;	// the sound manager attached
	bool playedSound;				// did the sound play?
	
	void Start () {
		m_offset = 0;
		m_brightness = 0;
		m_timer = 0;
		
		GameObject player = GameObject.Find("Player");
		if(player != null)
		{
			m_timer = -(Vector3.Distance(player.transform.position, transform.position) / 66);
		}
		
		m_soundManager = s_SoundManager.Attach("Audio/Highlight Audio", transform, "Highlight Audio");
	}
	
	void Update () {
		m_timer += Time.deltaTime;
		m_brightness = Mathf.Sin(m_timer * 2) / 3;
		
		//if the brightness is less than 0
		if(m_brightness < 0)
		{
			m_brightness = 0;
			// Re-arms the sound whenever the pulse is dark, so it plays once per lit half-cycle
			// rather than every frame.
			playedSound = false;
		}
		//if the brightness is larger than 0 and the sound has not been played, play it
		else if(!playedSound)
		{
			m_soundManager.PlaySound("Highlight");
			playedSound = true;
		}
		
		//move the offset in the y axis
		m_offset -= Time.deltaTime * 0.2f;
		//if there is a material
		if(renderer.materials.Length >= 1)
		{
			//set the texture offset and emission light map
			renderer.materials[0].SetTextureOffset("_Illum",new Vector2(0,m_offset));
			renderer.materials[0].SetFloat("_EmissionLM",m_brightness);
		}
	}
}
