/*
 * On the first collision, spawns m_SoundPrefab at the first contact point. On the next collision
 * it removes this component, so it spawns at most one sound.
 */
using UnityEngine;

public class s_CrateSoundDetector : MonoBehaviour
{
    bool m_SoundPlayed = false;

    public GameObject m_SoundPrefab;

	// Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    void OnCollisionEnter(Collision a_Collision)
    {
        if (!m_SoundPlayed)
        {
            Instantiate(m_SoundPrefab, a_Collision.contacts[0].point, Quaternion.identity);
            m_SoundPlayed = true;
        }
        else
        {
            Destroy(this);
        }
    }
}
