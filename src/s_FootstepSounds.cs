/*
 * Plays a random clip each time the walking state passes one of the m_footTimes points in its
 * loop.
 */
using UnityEngine;
using System.Collections.Generic;
 
public class s_FootstepSounds : MonoBehaviour 
{
	public List<float> m_footTimes;
	public List<AudioClip> m_randomSounds;
	private int m_counter;
	private static int m_idleState = Animator.StringToHash("Base Layer.MotherIdle");
	private static int m_walkingState = Animator.StringToHash("Base Layer.WalkingBlendTree");
	private float m_lastTime;
	private Animator m_animation;
	private float m_time;
	
	void Start () 
	{
		m_animation = GetComponent<Animator>();
	}
	
	void Update () 
	{
		// normalizedTime modulo 1 is the phase within the loop, and a drop from the last frame
		// rewinds the counter. With times 0.1 and 0.6, steps play at 10% and 60% of each cycle, so
		// the list must be ascending.
		m_time = m_animation.GetCurrentAnimatorStateInfo(0).normalizedTime % 1;
		if(m_time < m_lastTime)
		{
			m_counter = 0;
		}
		
		if(m_counter < m_footTimes.Count)
		{		
			if(m_animation.GetCurrentAnimatorStateInfo(0).nameHash == m_walkingState && m_time > m_footTimes[m_counter])
			{		
				audio.clip = m_randomSounds [Random.Range (0, m_randomSounds.Count)];       
				audio.Play();
				m_counter++;
			}
		}
		m_lastTime = m_time;
	}
}
