/*
 * Runs a darkness trap that, once on, blocks passage with a wall collider and sends lassos at the
 * two children and the mother while they stand inside it. Start builds three lassos and an audio
 * child. Activation comes from an activator event, from the snake head touching the trigger, or
 * from m_Activated already being set. Update then waits one second before arming the attack. It
 * switches off when a timed run ends, when a disabler fires, or when Stun is called by a mother
 * allowed to disable it.
 */
using UnityEngine;

public class s_DarknessSnatcher : s_VirtualEvent
{
	public GameObject m_activator;
	public GameObject m_lassoPrefab;
	public GameObject m_disabler;
	public float m_stunTimer;
	private float m_startDelay = 1.0f;
	public float m_activeFor;
	public bool m_attacker = true;
	public bool m_motherCanDisable;
	public float m_activeTimer;

	private GameObject m_lassoBlue;
	private GameObject m_lassoOrange;
	private GameObject m_lassoMother;
	private float m_startDelayTimer;
	/// <summary>
	/// True only once the start delay has passed; OnTriggerStay flags lassos only while it is set.
	/// </summary>
	private bool m_activeAndOn;
	/// <summary>
	/// Shared by the activator check and the snake-head trigger, so whichever happens first is the
	/// only one that activates the trap.
	/// </summary>
	private bool m_usedActivator;
	private s_SoundManager m_soundManager;

	void Start ()
	{
		//Turn it hasn't been activated
		m_activeAndOn = false;

		//Lassos
		for(int i = 0; i <= 2; i++)
		{
			//Lasso
			GameObject t_newLasso = Instantiate(m_lassoPrefab, transform.position, Quaternion.identity) as GameObject;
			// Three lassos are made, for indexes 0 to 2, each parented to this trap; Stun later
			// finds them among its children by the names given here.
			t_newLasso.transform.parent = transform;
			//Blue
			if(i == 0)
			{
				t_newLasso.name = "Child Blue Lasso";
				// Each lasso is tied to this trap and to a target found by scene name; the
				// children get 0.7 and the mother 1.
				t_newLasso.GetComponent<s_DarknessLasso>().Setup(gameObject, GameObject.Find("Child Blue"), 0.7f);
				m_lassoBlue = t_newLasso;
			}
			//Orange
			else if(i == 1)
			{
				t_newLasso.name = "Child Orange Lasso";
				t_newLasso.GetComponent<s_DarknessLasso>().Setup(gameObject, GameObject.Find("Child Orange"), 0.7f);
				m_lassoOrange = t_newLasso;
			}
			//Mother
			else if(i == 2)
			{
				t_newLasso.name = "Mother Lasso";
				t_newLasso.GetComponent<s_DarknessLasso>().Setup(gameObject, GameObject.Find("Player"), 1);
				m_lassoMother = t_newLasso;
			}
		}

		//Audio
		//Collects and instintiates the audio
		GameObject t_audioChannel = Resources.Load("Audio/Darkness Snatcher Audio") as GameObject;
		GameObject t_tempAudio = Instantiate(t_audioChannel, transform.position, Quaternion.identity) as GameObject;
		t_tempAudio.transform.position = transform.position;
		t_tempAudio.transform.rotation = transform.rotation;
		t_tempAudio.transform.parent = transform;
		t_tempAudio.name = "Audio";
		//Assigns it a variable for future use
		transform.FindChild("Audio").gameObject.AddComponent<s_SoundManager>();
		m_soundManager = transform.FindChild("Audio").GetComponent<s_SoundManager>();

		//Look to see if the event is on
		if(m_Activated)
		{
			//Start the sounds
			if(m_soundManager != null)
			{
				m_soundManager.PlaySound("Thunder");
			}

			if(m_soundManager != null)
			{
				m_soundManager.PlaySound("Whispers");
			}
		}
		else
		{
			//Deactivate
			transform.FindChild("Wall").collider.enabled = false;
			// An inactive trap starts with its wall collider and particles off, so it neither
			// blocks nor shows until turned on.
			transform.particleSystem.enableEmission = false;
		}
		//Start this at 0
		m_stunTimer = 0.0f;
		//Set the active timer to be the active for time, so if no activation is done it just runs
		m_activeTimer = m_activeFor;
	}
	

	void Update ()
	{
		//Look to see if the event is on
		if(m_Activated)
		{
			//Look for a start counter
			m_startDelayTimer += Time.deltaTime;
			// After the delay the trap turns on once, enabling particles, wall and m_activeAndOn,
			// which arms OnTriggerStay; e.g. attacks begin one second after activation.
			if(m_startDelayTimer > m_startDelay)
			{
				//Turn on without the event
				if(!m_activeAndOn)
				{
					//Turn it on
					m_activeAndOn = true;
					//Default active time
					m_activeTimer = m_activeFor;

					//Toggle specific commands
					//Turn on particles
					transform.particleSystem.enableEmission = true;
					//Turn on obstacle wall
					transform.FindChild("Wall").collider.enabled = true;
				}
				//Run the stun
				m_stunTimer -= Time.deltaTime;
				if(m_stunTimer < 0)
				{
					m_stunTimer = 0;
				}

				//Look to see if the event is on a timer then kill it
				if(m_activeFor != 0)
				{
					// With m_activeFor = 4, the trap deactivates four seconds after the delay
					// ends; zero means it never times out.
					m_activeTimer -= Time.deltaTime;
					if(m_activeTimer < 0)
					{
						m_activeTimer = 0;
						Deactivate();
					}
				}
			}
			//Look for a disable
			if(m_disabler != null && m_disabler.GetComponent<s_VirtualEvent>().m_Activated)
			{
				Deactivate();
			}
		}
		//It has not activated already check for the activator
		else
		{
			if(!m_usedActivator && m_activator != null && m_activator.GetComponent<s_VirtualEvent>() != null)
			{
				if(m_activator.GetComponent<s_VirtualEvent>().m_Activated == true)
				{
					m_usedActivator = true;
					Activate();
				}
			}
		}
	}

	void OnTriggerEnter(Collider other)
	{
		//Just catch the node that resets the trail of the snake
		if(!m_Activated && other.name == "Snake Head" && !m_usedActivator)
		{
			//Cant be called again
			m_usedActivator = true;
			//Requires nodes to track the snakes path
			Activate();
		}
	}

	void OnTriggerStay(Collider other)
	{
		//Only kill the one player if active and not in reset
		if(m_activeAndOn && m_attacker)
		{
			if(other.gameObject.tag == "Blue Child")
			{
				//Let lasso know to start the capture process
				m_lassoBlue.GetComponent<s_DarknessLasso>().m_triggering = true;
			}
			else if(other.gameObject.tag == "Orange Child")
			{
				//Let lasso know to start the capture process
				m_lassoOrange.GetComponent<s_DarknessLasso>().m_triggering = true;
			}
			else if(other.gameObject.name == "Player")
			{
				//Let lasso know to start the capture process
				m_lassoMother.GetComponent<s_DarknessLasso>().m_triggering = true;
			}
		}
	}

	/// <summary>
	/// Turns on particles, wall and sounds at once and restarts the timed run, but attacks still
	/// wait for Update to set m_activeAndOn after the delay.
	/// </summary>
	public void Activate()
	{
		//Specific params
		base.Activate();
		//Set the active timer to be the active for time
		m_activeTimer = m_activeFor;
		//Restart the start delay
		m_startDelayTimer = 0;

		//Turn on particles
		transform.particleSystem.enableEmission = true;
		//Turn on obstacle wall
		transform.FindChild("Wall").collider.enabled = true;

		//Start the sounds
		if(m_soundManager != null)
		{
			m_soundManager.PlaySound("Thunder");
		}
		
		if(m_soundManager != null)
		{
			m_soundManager.PlaySound("Whispers");
		}
	}

	/// <summary>
	/// Clearing m_activeAndOn stops OnTriggerStay from flagging lassos, and the wall collider goes
	/// off so the path opens.
	/// </summary>
	public void Deactivate()
	{
		//Specific params
		base.Deactivate();
		//Turn off particles
		transform.particleSystem.enableEmission = false;
		//Turn off active and on
		m_activeAndOn = false;
		//Turn off obstacle wall
		transform.FindChild("Wall").collider.enabled = false;

		//Stop the sounds
		if(m_soundManager != null)
		{
			m_soundManager.StopSound("Thunder", 100.0f);
		}
		
		if(m_soundManager != null)
		{
			m_soundManager.StopSound("Whispers", 100.0f);
		}
	}

	public void Explode()
	{
		//Explosion
		GameObject t_explode = Resources.Load("Darkness Explosion") as GameObject;
		GameObject t_tempExplode = Instantiate(t_explode, transform.position, Quaternion.identity) as GameObject;
		t_tempExplode.transform.position = transform.position;
		t_tempExplode.transform.rotation = transform.rotation;
		t_tempExplode.name = "Snatcher Explosion";
	}

	public void Stun(Vector3 a_attackerPos)
	{
		//Check for distance
		if(Vector3.Distance(a_attackerPos, transform.position) < 15)
		{
			// Without the disable ability the attack stuns: the stun timer is set to five seconds,
			// each lasso is deactivated, and its particles are pushed along the trap's forward
			// axis by 5.
			if(!m_motherCanDisable)
			{
				//give child stun time
				m_stunTimer = 5;
				//Push the lassos out
				foreach(Transform a_child in transform)
				{
					if(a_child.name == "Child Blue Lasso" || a_child.name == "Child Orange Lasso" || a_child.name == "Mother Lasso")
					{
						//Grab the lasso
						s_DarknessLasso t_lasso = a_child.GetComponent<s_DarknessLasso>();
						t_lasso.Deactivate();
						
						//Grab its particles
						ParticleSystem.Particle[] t_aura = new ParticleSystem.Particle[t_lasso.particleSystem.particleCount + 1];
						// The buffer holds one more than the current count; GetParticles returns
						// how many were copied, and only those are changed and written back.
						int t_auraCount = t_lasso.particleSystem.GetParticles(t_aura);
						//Add the push to the particles
						for (int n = 0; n < t_auraCount; n++)
						{
							t_aura[n].velocity += transform.forward * 5;
						}
						//Reassign
						t_lasso.particleSystem.SetParticles(t_aura, t_auraCount);
					}
				}
				
				//Push this baby out
				Vector3 t_difference = (transform.position - a_attackerPos).normalized;
				
				//Grab its particles
				ParticleSystem.Particle[] t_aura2 = new ParticleSystem.Particle[particleSystem.particleCount + 1];
				int t_auraCount2 = particleSystem.GetParticles(t_aura2);
				//Add the push to the particles
				for (int n = 0; n < t_auraCount2; n++)
				{
					// The trap's own particles get speed 8 in the direction from the attacker to
					// the trap, replacing their previous velocity.
					t_aura2[n].velocity = t_difference * 8;
				}
				//Reassign
				particleSystem.SetParticles(t_aura2, t_auraCount2);
			}
			else
			{
				//Find out if the snatcher is active, and kill it if so
				if(m_activeAndOn)
				{
					//Explosion noise
					if(m_soundManager != null)
					{
						// A disabling attack only works on a trap that is fully on; during the
						// start delay it does nothing.
						m_soundManager.PlaySound("Disable");
					}
					//Explode
					Explode();
					//Turn off
					Deactivate();
				}
			}
		}
	}
}
