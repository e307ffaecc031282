/*
 * Toggles pause from a key or a controller button. On a quit request it fades to a full-screen
 * texture and loads level 0. F12 reloads scene1.
 */
using UnityEngine;

public class s_GameStateController : MonoBehaviour 
{
	public bool m_paused;
	private bool m_pauseDown;
	public float m_CurrentFade;
	public float m_DesiredFade;
	public float m_FadeSpeed;
	public Texture2D m_FadeTexture;
	private bool m_fading;

	
	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
		//Catch for pause
		if(Input.GetKey(KeyCode.P) || Input.GetButtonDown("Controller Start Button"))
		{
			// GetKey stays true while P is held, so m_pauseDown limits the toggle to one change
			// per press until all pause input is released.
			if(!m_pauseDown)
			{
				//Toggle perversly, pausing = true, and will pause on next fram pauselock = true
				m_paused = !m_paused;
				
				//Since the timescale is binary, we need to convert the boolean into a value without affecting the else blocks 
				int t_timeScale;
				if(m_paused)
				{
					t_timeScale = 0;
				}
				else
				{
					t_timeScale = 1;
				}

				Time.timeScale = t_timeScale;
				m_pauseDown = true;
			}
		}
		else
		{
			m_pauseDown = false;
		}

		if(m_fading)
		{
			if(m_CurrentFade >= m_DesiredFade)
			{
				Application.LoadLevel(0);
			}
			else
			{
				// The fade grows with scaled time, one alpha unit per second, so it only advances
				// while the game is unpaused.
				m_CurrentFade += Time.deltaTime;
			}
		}

		//Debug aid quit
		if (Input.GetKey("escape") || Input.GetButtonDown("Controller Back Button")) 
		{
			m_fading = true;
		}
		if (Input.GetKey("f12")) 
		{
			Application.LoadLevel("scene1");
		}
	}

	void OnGUI()
	{
		GUI.color = new Color (1, 1, 1, m_CurrentFade);
		GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), m_FadeTexture);
	}
}
