/*
 * Fades in from a full-screen texture while raising the listener volume from zero, then removes
 * itself.
 */
using UnityEngine;

public class s_EndCreditFadeIn : MonoBehaviour 
{

	public float m_CurrentFade;
	public float m_DesiredFade;
	public float m_FadeSpeed;
	public Texture2D m_FadeTexture;
	
	void Awake () 
	{
		//Turn the volume off while it is fading
		AudioListener.volume = 0;
	}
	

	void Start () 
	{
	
	}
	

	void Update () 
	{
		//Once finished, destroy this scripts existance and enable volume
		if(m_CurrentFade <= m_DesiredFade)
		{
			Destroy(this);
			AudioListener.volume = 1;
		}
		//Else continue fading
		else
		{
			// The overlay alpha drops 1 per second and the volume rises 0.25 per second, so a fade
			// from 1 to 0 leaves the volume at 0.25 before it is set to 1.
			m_CurrentFade -= Time.deltaTime;
			AudioListener.volume += 0.25f * Time.deltaTime;
			//If the speed of the volume is increased by the long fade, ensure it maxes at 1.0
			if(AudioListener.volume > 1)
			{
				AudioListener.volume = 1;
			}
		}
	
	}

	void OnGUI()
	{
		GUI.color = new Color(1, 1, 1, m_CurrentFade);
		GUI.DrawTexture(new Rect(0, 0, Screen.width,Screen.height), m_FadeTexture);
	}
}
