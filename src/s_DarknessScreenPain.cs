/*
 * Shows a shrinking pain overlay. Each Hurt makes it visible and 0.02 smaller, down to
 * m_limitSmall, and it grows back 0.1 per second, hiding again at m_limitLarge.
 */
using UnityEngine;

//when Darkness is seen, show pain to player
public class s_DarknessScreenPain : MonoBehaviour {
	
	float m_size;
	public float m_limitSmall = 0.035f;
	public float m_limitLarge = 0.57f;
	float m_speedUp = 0.1f;
	
	// Use this for initialization
	void Start () {
		renderer.enabled = false;
		m_size = m_limitLarge;
		// Starting from the large limit, one hit gives 0.55, so this opening flash lasts about 0.2
		// s.
		Hurt ();
	}
	
	// Update is called once per frame
	void Update () {
		m_size += m_speedUp * Time.deltaTime;
		
		if (m_size > m_limitLarge) {
			m_size = m_limitLarge;
			renderer.enabled = false;
		}
		
		transform.localScale = new Vector3 (m_size, m_size, m_size);
	}
	
	public void Hurt() {
		renderer.enabled = true;
		m_size -= 0.02f;
		if (m_size < m_limitSmall) {
			m_size = m_limitSmall;
		}
	}
}
