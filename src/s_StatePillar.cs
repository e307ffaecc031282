/*
 * A rotating puzzle pillar with six states, spaced 60 degrees apart around the Y axis. Start picks
 * a random state. Each ActivateInteractable message, accepted only while m_Interactable is set,
 * steps the state once around the cycle. Update turns a state change into a rotation on
 * m_DestinationObject and eases m_PillarObject toward it. It then plays or pauses the AudioSource
 * as the pillar starts or stops turning. GetState reports whether the current state equals
 * m_CorrectState.
 */
using UnityEngine;

public class s_StatePillar : MonoBehaviour
{
    /// <summary>
    /// UpdateDestination maps StateOne to 0 degrees, then 60 more per state, up to StateSix at 300.
    /// </summary>
    public enum PillarStates
    {
        StateOne,
        StateTwo,
        StateThree,
        StateFour,
        StateFive,
        StateSix
    }

    public bool m_Interactable;

    public PillarStates m_CorrectState;
    public PillarStates m_CurrentState;
    /// <summary>
    /// This is the last state seen by UpdateDestination. A mismatch with m_CurrentState is what
    /// triggers a new destination.
    /// </summary>
    public PillarStates m_PreviousState;

    public GameObject m_PillarObject;
    public GameObject m_DestinationObject;

    private Quaternion m_PreviousRotation;

    public float m_Speed;
    /// <summary>
    /// This factor resets to 0 whenever the destination changes and rises by m_Speed per second.
    /// </summary>
    private float m_RotationLerp;
    private bool m_Moving;

	// Use this for initialization
	void Start()
    {
        int l_RandomState = Random.Range(1, 7);

        switch (l_RandomState)
        {
            case 1:
                {
                    m_CurrentState = PillarStates.StateOne;
                    break;
                }
            case 2:
                {
                    m_CurrentState = PillarStates.StateTwo;
                    break;
                }
            case 3:
                {
                    m_CurrentState = PillarStates.StateThree;
                    break;
                }
            case 4:
                {
                    m_CurrentState = PillarStates.StateFour;
                    break;
                }
            case 5:
                {
                    m_CurrentState = PillarStates.StateFive;
                    break;
                }
            case 6:
                {
                    m_CurrentState = PillarStates.StateSix;
                    break;
                }
        }

        // A random start equal to m_CorrectState is advanced one step, but only if m_Interactable
        // is already set.
        if (m_CurrentState == m_CorrectState)
        {
            ActivateInteractable();
        }

        // This seeds the movement check in Sound, so the first frame does not count as motion.
        m_PreviousRotation = m_PillarObject.transform.rotation;
	}
	
	// Update is called once per frame
	void Update()
    {
        // Order matters: the destination is refreshed before rotating, and Sound compares the
        // rotation after this frame's turn.
        UpdateDestination();
        RotatePillar();
        Sound();
	}

    /// <summary>
    /// This toggles whether the pillar accepts ActivateInteractable. Receiving it twice restores
    /// the earlier setting.
    /// </summary>
    private void Activate()
    {
        if (m_Interactable)
        {
            m_Interactable = false;
        }
        else
        {
            m_Interactable = true;
        }
    }

    private void ActivateInteractable()
    {
        // The state steps once around the cycle and wraps StateSix back to StateOne. For example,
        // StateFive becomes StateSix, a further 60 degree turn.
        if (m_Interactable)
        {
            if (m_CurrentState == PillarStates.StateOne)
            {
                m_CurrentState = PillarStates.StateTwo;
            }
            else if (m_CurrentState == PillarStates.StateTwo)
            {
                m_CurrentState = PillarStates.StateThree;
            }
            else if (m_CurrentState == PillarStates.StateThree)
            {
                m_CurrentState = PillarStates.StateFour;
            }
            else if (m_CurrentState == PillarStates.StateFour)
            {
                m_CurrentState = PillarStates.StateFive;
            }
            else if (m_CurrentState == PillarStates.StateFive)
            {
                m_CurrentState = PillarStates.StateSix;
            }
            else if (m_CurrentState == PillarStates.StateSix)
            {
                m_CurrentState = PillarStates.StateOne;
            }
        }
    }

    private void UpdateDestination()
    {
        // Only a changed state rewrites the destination and restarts the lerp, so a turn already
        // under way is not restarted every frame.
        if (m_CurrentState != m_PreviousState)
        {
            switch (m_CurrentState)
            {
                case PillarStates.StateOne:
                    {
                        m_DestinationObject.transform.rotation = Quaternion.Euler(0, 0, 0);
                        m_RotationLerp = 0;
                        break;
                    }
                case PillarStates.StateTwo:
                    {
                        m_DestinationObject.transform.rotation = Quaternion.Euler(0, 60, 0);
                        m_RotationLerp = 0;
                        break;
                    }
                case PillarStates.StateThree:
                    {
                        m_DestinationObject.transform.rotation = Quaternion.Euler(0, 120, 0);
                        m_RotationLerp = 0;
                        break;
                    }
                case PillarStates.StateFour:
                    {
                        m_DestinationObject.transform.rotation = Quaternion.Euler(0, 180, 0);
                        m_RotationLerp = 0;
                        break;
                    }
                case PillarStates.StateFive:
                    {
                        m_DestinationObject.transform.rotation = Quaternion.Euler(0, 240, 0);
                        m_RotationLerp = 0;
                        break;
                    }
                case PillarStates.StateSix:
                    {
                        m_DestinationObject.transform.rotation = Quaternion.Euler(0, 300, 0);
                        m_RotationLerp = 0;
                        break;
                    }
            }
        }

        m_PreviousState = m_CurrentState;
    }

    private void RotatePillar()
    {
        // Each frame lerps from the current rotation, not a fixed start, closing a growing
        // fraction of the remaining gap. With m_Speed 1, the factor passes 1 after about a second,
        // and the rotation is then no longer written.
        if (m_RotationLerp <= 1)
        {
            m_PillarObject.transform.rotation = Quaternion.Lerp(m_PillarObject.transform.rotation, m_DestinationObject.transform.rotation, m_RotationLerp);
            m_RotationLerp += Time.deltaTime * m_Speed;
        }
    }

    private void GetState(GameObject a_ReturnSender)
    {
        a_ReturnSender.SendMessage("ChangeActivateState", LogicCheck(), SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// The result is true only when the current state equals m_CorrectState; GetState sends this
    /// answer.
    /// </summary>
    private bool LogicCheck()
    {
        if (m_CurrentState == m_CorrectState)
        {
            return true;
        }

        return false;
    }

    private void Sound()
    {
        // Exact equality with last frame's rotation means the pillar did not move this frame.
        if (m_PillarObject.transform.rotation == m_PreviousRotation)
        {
            if (m_Moving)
            {
                // m_Moving makes Play and Pause fire once per start or stop, rather than every
                // frame.
                gameObject.GetComponent<AudioSource>().Pause();
                m_Moving = false;
            }
        }

        else
        {
            if (!m_Moving)
            {
                gameObject.GetComponent<AudioSource>().Play();
                m_Moving = true;
            }
        }

        m_PreviousRotation = m_PillarObject.transform.rotation;
    }
}
