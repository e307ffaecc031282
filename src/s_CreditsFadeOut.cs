/*
 * Ends the credits. Global audio starts muted and rises 0.2 per second during m_Delay. A
 * full-screen texture then fades in at m_FadeSpeed while the audio falls, and reaching
 * m_DesiredFade loads scene 0.
 */
using UnityEngine;

//used in the credits to fade out to 0 volume
public class s_CreditsFadeOut : MonoBehaviour {
	public float m_Delay;
	public float m_DelayTimer;
	
	public float m_CurrentFade;
	public float m_DesiredFade;
	
	public float m_FadeSpeed;
	public Texture2D m_FadeTexture;

	public GameObject m_ListenerCamera;
	
	void Awake()
	{
		AudioListener.volume = 0;
	}
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (m_DelayTimer>=m_Delay)
		{
			if (m_CurrentFade < m_DesiredFade)
			{
				m_CurrentFade += Time.deltaTime * m_FadeSpeed;
			}
			else
			{
				Application.LoadLevel(0);
			}

			AudioListener.volume -= 0.2f * Time.deltaTime;
		}
		else
		{
			m_DelayTimer += Time.deltaTime;

			AudioListener.volume += 0.2f * Time.deltaTime;
			if (AudioListener.volume > 1.0f)
			{
				AudioListener.volume = 1.0f;
			}
		}
	}
	
	void OnGUI()
	{
		// The overlay alpha is m_CurrentFade, so a desired fade of 1 means fully opaque.
		GUI.color = new Color (1.0f, 1.0f, 1.0f, m_CurrentFade);
		
		GUI.DrawTexture(new Rect (0, 0, Screen.width, Screen.height), m_FadeTexture);
	}
}
