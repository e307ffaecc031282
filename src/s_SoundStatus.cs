/*
 * Fades its object's AudioSource at a rate set by FadeIn or FadeOut, which Update applies each
 * frame.
 */
using UnityEngine;

public class s_SoundStatus : MonoBehaviour 
{
	public float m_timer;
	public string m_state;
	
	private float m_startVolume;
	private float m_fadeTime;

	void Start ()
	{
		m_state = "Default";
		m_startVolume = audio.volume;
	}

	void Update () 
	{
		m_timer += Time.deltaTime;
		
		switch(m_state){
		case "FadeIn":
			// The time argument is a rate, not a duration: with time 2 and 0.02 s frames, each
			// frame closes 4% of the gap to the volume captured in Start.
			audio.volume += (m_startVolume-audio.volume) * m_fadeTime * Time.deltaTime;
			if(audio.volume > m_startVolume - 0.01f){
				ChangeState("DefaultVolume");
				audio.volume = m_startVolume;
			}
			break;
			
		case "FadeOut":
			// Fade-out uses the same rate, and playback stops once the volume drops below 0.01.
			audio.volume -= audio.volume * m_fadeTime * Time.deltaTime;
			if(audio.volume < 0.01f){
				ChangeState("Stopped");
				audio.volume = 0.0f;
				audio.Stop();
			}
			break;
		}
		                                                                                
	}

	public void FadeOut(float time)
	{
		m_fadeTime = time;
		ChangeState("FadeOut");
	}
	
	public void FadeIn(float time)
	{
		m_fadeTime = time;
		ChangeState("FadeIn");
	}
	
	private void ChangeState(string state) {
		m_state = state;
		m_timer = 0.0f;
	}
}
