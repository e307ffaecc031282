/*
 * Waits m_delay seconds, starts the attached AudioSource once, then raises its volume by 0.25 per
 * second up to m_targetVolume. For example, starting from volume 0, a target of 0.5 is reached two
 * seconds after playback begins.
 */
using UnityEngine;

public class s_MusicFade : MonoBehaviour {
	
	public float m_targetVolume;		//the volume to fade to
	public float m_delay;				//the delay before fading
	
	float m_timer;				//the timer to fade to the volume
	bool m_playing;				//whether to start playing
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		
		m_timer += Time.deltaTime;
		
		//if the delay has elapsed
		if (m_timer > m_delay)
		{
			//if the music is not playing
			if(!m_playing)
			{
			 	audio.Play();
				m_playing = true;
			}
			//increase the volume of the audio source
			audio.volume += 0.25f * Time.deltaTime;
			//if it is greater than the target volume, set it
			if(audio.volume > m_targetVolume)
			{
				audio.volume = m_targetVolume;
			}
		}
	}
}
