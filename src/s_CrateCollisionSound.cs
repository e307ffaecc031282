/*
 * When the object starts, plays one of three assigned audio sources chosen at random, and records
 * the choice in m_Test.
 */
using UnityEngine;

public class s_CrateCollisionSound : MonoBehaviour
{
    public AudioSource m_SoundOne;
    public AudioSource m_SoundTwo;
    public AudioSource m_SoundThree;
    float m_Delay = 3.0f;
    float m_Timer;

    public int m_Test;

	// Use this for initialization
	void Start ()
    {
        // Random.Range with int arguments excludes the upper bound, so l_Num is 0, 1 or 2, each
        // equally likely.
        int l_Num = Random.Range(0, 3);

        m_Test = l_Num;

        if (l_Num == 0)
        {
            m_SoundOne.Play();
        }
        else if (l_Num == 1)
        {
            m_SoundTwo.Play();
        }
        else
        {
            m_SoundThree.Play();
        }
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}
}
