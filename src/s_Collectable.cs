/*
 * Bobs and spins a pickup until the mother's collider touches it. Once m_Activated is set, it
 * plays the collect sound once and shrinks for three seconds. It then restores its scale and snaps
 * to m_destination, where m_moved keeps it still.
 */
using UnityEngine;

//this class handles showing and hiding collectables
public class s_Collectable : s_VirtualEvent {
	public GameObject m_destination;
	public bool m_collected;
	float m_timer;
	float m_collectTimer;
	bool m_moved;

	s_SoundManager m_soundManager;
	
	Vector3 m_startScale;

	float m_startX;
	float m_startY;
	float m_startZ;

	// Use this for initialization
	void Start () {
		m_timer = 0.0f;
		m_soundManager = transform.FindChild("Audio").GetComponent<s_SoundManager>();
		m_startScale = transform.localScale;
		m_startX = transform.position.x;
		m_startY = transform.position.y;
		m_startZ = transform.position.z;
	}
	
	// Update is called once per frame
	void Update () {

		//dies when collected
		if (m_Activated) {
			if (!m_moved) {

				if (!m_collected)
				{
					m_soundManager.PlaySound("Collect");
					m_collected = true;
				}

				if (transform.localScale.y > 0) 
				{
					// At 0.33 per second, a scale of 1 reaches zero in about three seconds,
					// matching the timer below.
					transform.localScale -= new Vector3 (0.33f * Time.deltaTime, 0.33f * Time.deltaTime, 0.33f * Time.deltaTime);
				}

				m_collectTimer += Time.deltaTime;

				//when finished snaps to final position
				if (m_collectTimer > 3.0f)
				{
					m_moved = true;
					transform.localScale = m_startScale;
					transform.position = m_destination.transform.position;
				}
			}
		}
		//bobs around
		else {
			m_timer += Time.deltaTime;
			// Bobbing stays within 0.075 units of the starting height, and the pickup spins 3
			// degrees per frame.
			transform.position = new Vector3(m_startX, m_startY + Mathf.Sin (m_timer) * 0.075f, m_startZ);
			transform.Rotate(0.0f, 3.0f, 0.0f);
		}
	}

	//detects collision with player
	void OnTriggerEnter(Collider other)
	{
		if (other.tag == "Mother Collider") {
			Activate ();
		}
	}
}
