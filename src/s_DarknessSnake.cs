/*
 * Moves a darkness creature along chains of path nodes, with an explosion when it appears and at
 * the end of its run. Each Sequence child heads a chain, and each node's next node is its child
 * named "Darkness Node". The head eases after an invisible target that flies straight at the
 * current node. While inactive, Update polls an activator event and a disabler event. Activate
 * takes effect at most once until Restart, and reaching the last node either loops back to the
 * first node or explodes and deactivates.
 */
using UnityEngine;

public class s_DarknessSnake : MonoBehaviour 
{
	//Variables
	public float m_speed = 12.0f;
	public bool m_loop;
	public GameObject m_activator;
	public GameObject m_disabler;
	/// <summary>
	/// Number of Sequence children whose node chains get hidden in Start; every index from 1 up to
	/// this value must exist as a child.
	/// </summary>
	public int m_sequences = 2;
	public bool m_explode = true;
	private GameObject m_explodePrefab;
	public bool m_active;
	private bool m_debug;
	public bool m_disabled;
	public bool m_startActivated;
	public bool m_finalNode;

	private GameObject m_head;
	private GameObject m_target;
	private float m_curveEasing = 20.0f;
	private GameObject m_currentNode;
	private GameObject m_firstNode;
	private bool m_wasActivated;
	private s_SoundManager m_soundManager;


	void Start () 
	{
		//Find and assign head and target
		m_disabled = false;
		m_head = transform.FindChild("Snake Head").gameObject;
		m_target = transform.FindChild("Snake Head Target").gameObject;
		//Start this at a random location in the first array
		m_firstNode = transform.FindChild("Sequence " + Random.Range(1,1)).gameObject;
		m_currentNode = m_firstNode;
		//Find and assign the sound manager, head should never move
		if(m_head.transform.FindChild("Audio") != null)
		{
			// The sound manager is added at runtime to the head's Audio child; without that child
			// m_soundManager stays null and every sound call below is skipped.
			m_head.transform.FindChild("Audio").gameObject.AddComponent<s_SoundManager>();
			m_soundManager = m_head.transform.FindChild("Audio").GetComponent<s_SoundManager>();
		}
		//Activate?
		if(m_startActivated)
		{
			Activate();
		}
		else
		{
			Deactivate();
		}
		//Disable the visibility of the first and current nodes if they have a mesh
		m_currentNode.renderer.enabled = false;
		m_firstNode.renderer.enabled = false;
		//Set target position to be near the head
		m_target.transform.position = m_head.transform.position;
		//Set up every node to be invisible
		GameObject t_tempNode;
		//Run count indevidually for each parent node set
		for(int i = 1; i <= m_sequences; i++)
		{
			t_tempNode = transform.FindChild("Sequence " + i).gameObject;
			t_tempNode.renderer.enabled = false;
			//Find every child
			int j = 0;
			// Walks down the chain one Darkness Node child per level; the counter stops the walk
			// after about a hundred nodes.
			while(t_tempNode.transform.FindChild("Darkness Node") != null)
			{
				t_tempNode = t_tempNode.transform.FindChild("Darkness Node").gameObject;
				t_tempNode.renderer.enabled = false;
				
				//Exit this loop no matter what
				if(j > 100)
				{
					break;
				}
				j++;
			}
		}
	}

	void Update ()
	{
		//Calculate for head rotation
		if(m_active)
		{
			//Moving
			m_head.transform.position += (m_target.transform.position - m_head.transform.position) / m_curveEasing;
			// The target flies along its forward axis at m_speed units per second, e.g. 12 × 1/60
			// = 0.2 units per frame at 60 fps. The head, moved just above, closes one twentieth of
			// its gap each frame, so it trails the target on a smoothed curve.
			m_target.transform.position += m_target.transform.forward * Time.deltaTime * m_speed;
			if(Vector3.Distance(m_target.transform.position, m_currentNode.transform.position) < 0.5f)
			{
				NextChild();
			}

			//Finding if the node has a child
			m_finalNode = false;
			if(m_currentNode.transform.FindChild("Darkness Node") == null)
			{
				//Present node is the final node
				m_finalNode = true;
			}
		}
		//Disabled
		else
		{
			//Check activator
			if(m_activator != null)
			{
				if(m_activator.GetComponent<s_VirtualEvent>() != null)
				{
					if(m_activator.GetComponent<s_VirtualEvent>().m_Activated == true)
					{
						Activate();
					}
				}
				if(m_activator.GetComponent<s_Event>() != null)
				{
					if(m_activator.GetComponent<s_Event>().m_Activated == true)
					{
						Activate();
					}
				}
			}
			//Also check disabler
			if(m_disabler != null && m_disabler.GetComponent<s_VirtualEvent>() != null)
			{
				// A disabler only blocks later activation and is only checked while inactive; it
				// does not stop a snake that is already running.
				if(m_disabler.GetComponent<s_VirtualEvent>().m_Activated == true)
				{
					m_disabled = true;
				}
			}
		}
	}

	void NextChild()
	{
		bool a_faceNode = false;
		if(m_currentNode.transform.FindChild("Darkness Node") != null)
		{
			m_currentNode = m_currentNode.transform.FindChild("Darkness Node").gameObject;
			a_faceNode = true;
		}
		else
		{
			// Both branches reset to the first node; a looping snake turns back toward it,
			// otherwise it explodes and stops.
			m_currentNode = m_firstNode;
			//Loop or die?
			if(!m_loop)
			{
				//Sounds
				if(m_soundManager != null)
				{
					m_soundManager.PlaySound("Explode");
				}
				if(m_soundManager != null)
				{
					m_soundManager.StopSound("Thunder",100.0f);
				}
				if(m_soundManager != null)
				{
					m_soundManager.StopSound("Jet",100.0f);
				}
				if(m_soundManager != null)
				{
					m_soundManager.StopSound("Whispers",100.0f);
				}
				Explode();
				//Disable if not looping
				Deactivate();
			}
			else
			{
				//Face the first one
				a_faceNode = true;
			}
		}

		//Face next node
		if(a_faceNode)
		{
			FaceNode();
		}
	}

	/// <summary>
	/// Deactivates, puts head and target on the first node's position and rotation, then clears
	/// the was-activated flag and calls Activate, which still does nothing while disabled.
	/// </summary>
	public void Restart()
	{
		//Turn off
		Deactivate();
		//Teleport to first node and rotate to face the next node
		m_currentNode = m_firstNode;
		m_head.transform.rotation = m_firstNode.transform.rotation;
		m_head.transform.position = m_firstNode.transform.position;
		m_target.transform.rotation = m_firstNode.transform.rotation;
		m_target.transform.position = m_firstNode.transform.position;
		//Turn this back on
		m_wasActivated = false;
		Activate();
	}

	void FaceNode()
	{
		m_target.transform.LookAt(m_currentNode.transform.position);
	}

	void Deactivate()
	{
		//Specific to this script
		m_head.transform.particleSystem.enableEmission = false;

		m_active = false;
	}

	public void Activate()
	{
		// m_disabled or m_wasActivated blocks this, so activation happens at most once until
		// Restart; FaceNode runs first so the target points at the current node.
		if(!m_disabled && !m_wasActivated)
		{
			FaceNode();
			//Specific to this script
			m_head.transform.particleSystem.enableEmission = true;
			m_active = true;
			m_wasActivated = true;
			//Sounds
			if(m_soundManager != null)
			{
				m_soundManager.PlaySound("Appear");
			}
			if(m_soundManager != null)
			{
				m_soundManager.PlaySound("Thunder");
			}
			if(m_soundManager != null)
			{
				m_soundManager.PlaySound("Jet");
			}
			if(m_soundManager != null)
			{
				m_soundManager.PlaySound("Whispers");
			}
			Explode();
		}
	}

	public void Explode()
	{
		if(m_explode)
		{
			// The prefab is loaded from Resources on every call, and the instance is parented to
			// the head so it travels with it.
			m_explodePrefab = Resources.Load("Darkness Explosion") as GameObject;
			GameObject a_tempExplode = Instantiate(m_explodePrefab, m_head.transform.position, Quaternion.identity) as GameObject;
			a_tempExplode.transform.position = m_head.transform.position;
			a_tempExplode.transform.rotation = m_head.transform.rotation;
			a_tempExplode.transform.parent = m_head.transform;
			a_tempExplode.name = "Self Destructing Explosion";
		}
	}
}
