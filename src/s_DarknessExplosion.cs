/*
 * Destroys its own GameObject once the attached particle system has stopped playing, which clears
 * away finished explosion effects.
 */
using UnityEngine;

//individual explosion particles
public class s_DarknessExplosion : MonoBehaviour {
	ParticleSystem m_particleSystem;

	// Use this for initialization
	void Start () {
		m_particleSystem = GetComponent<ParticleSystem>();
	}
	
	// Update is called once per frame
	void Update () {
		//removes themselves when their work is done
		if (!m_particleSystem.isPlaying) {
			Destroy(gameObject);
		}
	}
}
