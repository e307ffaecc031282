/*
 * Runs a dark creature's lasso, which flies from its owner toward a child, drags a particle rope
 * back toward the owner and traps the child when its orbiter gets close. It stays active only
 * while m_triggering keeps being set from outside. That flag is cleared every frame, so it acts as
 * a one-frame pulse. Setup must run first so that m_parent, m_target and the height offset are
 * set. The parent needs an s_DarknessSnatcher, whose stun timer shuts the lasso down.
 */
using UnityEngine;

//Darkness odoe to capture
public class s_DarknessLasso : MonoBehaviour {
	public bool m_active;
	public GameObject m_parent;
	public GameObject m_target;
	public bool m_triggering;

	Vector3 m_velocity;
	float m_timer;
	float m_pullSpeed;
	GameObject m_orbiter;

	float m_offsetY;
	float m_triggerDeactivateDelay;
	
	float m_shootSpeed = 1.5f;

	// Use this for initialization
	void Start () {
		collider.enabled = false;
		m_pullSpeed = 0.0f;
		m_orbiter = transform.FindChild("Orbiter").gameObject;
		particleSystem.enableEmission = false;
		m_orbiter.transform.FindChild("Orbit particles").particleSystem.enableEmission = false;
		m_triggering = false;
	}

	public void Setup(GameObject parent, GameObject target, float offset)
	{
		m_parent = parent;
		m_target = target;
		m_offsetY = offset;
	}
	
	// Update is called once per frame
	void Update () {

		//triggering = touching target
		if (m_triggering) {
			// Each pulse refreshes a 0.5 s grace time, so the lasso survives short gaps between
			// triggers.
			m_triggerDeactivateDelay = 0.5f;
			Activate ();					//activate
		}

		if (m_active) {

			//shoot at the target
			if (m_target.transform.position.x > transform.position.x) {
				m_velocity += new Vector3 (m_shootSpeed * Time.deltaTime, 0, 0);
			} else {
				m_velocity -= new Vector3 (m_shootSpeed * Time.deltaTime, 0, 0);
			}
			
			if (m_target.transform.position.y + m_offsetY > transform.position.y) {
				m_velocity += new Vector3 (0, m_shootSpeed * Time.deltaTime, 0);
			} else {
				m_velocity -= new Vector3 (0, m_shootSpeed * Time.deltaTime, 0);
			}
			
			if (m_target.transform.position.z > transform.position.z) {
				m_velocity += new Vector3 (0, 0, m_shootSpeed * Time.deltaTime);
			} else {
				m_velocity -= new Vector3 (0, 0, m_shootSpeed * Time.deltaTime);
			}
			
			m_timer += Time.deltaTime;

			transform.position += m_velocity * Time.deltaTime;

			//procedural animation using sin, particles and trigonometry
			m_shootSpeed = 15.0f;
			m_velocity = m_velocity * 0.9f;
			// Pull speed grows only 0.01 per second, so it stays small unless the lasso is active
			// for a long time.
			m_pullSpeed += Time.deltaTime*0.01f;
			if (m_pullSpeed > 10.0f) {
				m_pullSpeed = 10.0f;
			}
			// Facing the parent makes transform.forward point back along the rope, which the
			// particle loop below relies on.
			transform.LookAt (m_parent.transform.position);
			m_orbiter.transform.Rotate (Vector3.up, 400.0f * Time.deltaTime);
			m_orbiter.transform.localPosition = new Vector3(0, Mathf.Sin (m_timer)/2, 0);
			
			m_triggerDeactivateDelay -= Time.deltaTime;

			//turn off if trigger is off for a bit
			if(m_triggerDeactivateDelay<0 || m_parent.GetComponent<s_DarknessSnatcher>().m_stunTimer>0)
			{
				Deactivate();
			}

			//if close to target with contact on, then grab and trap target
			if (m_target != null && Vector3.Distance (m_orbiter.transform.position, m_target.transform.position) < 0.5f && !m_target.GetComponent<s_Character>().m_TrappedActive) {
				m_target.GetComponent<s_Character>().SetTrapped();
			}
		} 
		//if not activated pull back lazily
		else {
			m_pullSpeed -= 1.5f * Time.deltaTime;
			if (m_pullSpeed < 0) {
				m_pullSpeed = 0;
			}
		}
		
		m_triggering = false;

		//procedural rope using particles
		ParticleSystem.Particle[] particles = new ParticleSystem.Particle[particleSystem.particleCount+1];
		
		var count = particleSystem.GetParticles(particles);
		
		for (var i = 0; i < count; i++)
		{
			particles[i].velocity += transform.forward * m_pullSpeed;
			// A stronger pull both pushes rope particles toward the parent and shortens their
			// lifetime, by pullSpeed/6 each frame.
			particles[i].lifetime -= m_pullSpeed / 6.0f;
		}
		
		particleSystem.SetParticles(particles, count);
	}

	public void Activate()
	{
		transform.particleSystem.enableEmission = true;
		m_orbiter.transform.GetChild(0).particleSystem.enableEmission = true;
		m_active = true;
		collider.enabled = true;
	}

	public void Deactivate()
	{
		m_triggerDeactivateDelay = 1.0f;
		transform.particleSystem.enableEmission = false;
		transform.collider.enabled = false;
		m_orbiter.transform.GetChild(0).particleSystem.enableEmission = false;
		m_active = false;
		m_pullSpeed = 0.0f;
		// Snapping back to the local origin and resetting the target to Idle with m_TrappedActive
		// cleared lets s_Child run its trap step again on a later capture.
		transform.localPosition = new Vector3(0, 0, 0);
		m_target.GetComponent<s_Character> ().m_TrappedActive = false;
		m_target.GetComponent<s_Character> ().m_currentState = s_Child.m_states.Idle;
	}
}
