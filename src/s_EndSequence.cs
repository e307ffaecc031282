/*
 * Fires an End Blast prefab at each object in m_Lights in order, then fades the screen to a
 * texture. Activation waits until m_DelayTimer runs out, and m_Timer starts at zero, so the first
 * blast fires on that frame.
 */
using UnityEngine;

public class s_EndSequence : MonoBehaviour 
{
	public int m_Range = 100;
	public float m_ExpandSpeed = 5.0f;
	private float m_Timer;
	private float m_BlastTime = 3.8f;
	private int m_BlastCount;
	public Texture2D m_FadeTexture;
	public float m_FadeAmount;

	public bool m_Activated; // put activator on these.

	public float m_DelayTimer; // this is set beyond the time it takes to scale HUGE
	private bool m_Finished;

	public GameObject[] m_Lights;
	private GameObject[] m_LightBlasts;
	private GameObject m_LightBlast;
	public float[] m_LightsTimeToNext;

	// Use this for initialization
	void Start () 
	{
		m_LightBlasts = new GameObject[m_Lights.Length];
		m_LightBlast = Resources.Load("End Blast") as GameObject;
	}
	
	void Update ()
	{
		if(m_Finished)
		{
			m_FadeAmount += Time.deltaTime * 0.25f;
		}
		//Activation
		if(m_Activated && !m_Finished)
		{
			// Each blast resets m_Timer to that light's m_LightsTimeToNext entry minus 0.2, e.g. 2
			// gives 1.8 seconds to the next blast; the array needs an entry for each light.
			if(m_DelayTimer <= 0)
			{
				//Tick down time
				m_Timer -= Time.deltaTime;

				//Look to see if it is ready to fire, -0.2f is to account for blast lag
				if(m_Timer <= 0)
				{
					//Reset light flash
					m_Timer = m_LightsTimeToNext[m_BlastCount]-0.2f;
					//Create blast
					m_LightBlasts[m_BlastCount] = Instantiate(m_LightBlast, m_Lights[m_BlastCount].transform.position, Quaternion.identity) as GameObject;
					//Next blast spot
					m_BlastCount++;
				}

				//End the program
				if(m_BlastCount == m_Lights.Length)
				{
					// After the last blast, Update raises m_FadeAmount by 0.25 per second, so the
					// screen is fully covered after four seconds.
					m_Finished = true;
				}
			}
			else
			{
				m_DelayTimer -= Time.deltaTime;
			}
		}
		
	}

	void Activate()
	{
		m_Activated = true;
	}

	void OnGUI()
	{
		GUI.color = new Color(1, 1, 1, m_FadeAmount);
		GUI.DrawTexture(new Rect(0, 0, Screen.width,Screen.height), m_FadeTexture);
	}
}
