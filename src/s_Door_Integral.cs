/*
 * Moves a door in steps driven by pressure plates. At Start it registers itself with each plate
 * through "ChangeEventHandler". Each Activate(false) moves a destination marker by
 * m_MovementPerIntegral and restarts the lerp, while Activate(true) sends every plate "Deactivate"
 * and returns the marker to its starting point. Update eases the door toward the marker; after ten
 * steps the marker snaps to the final destination, the door approaches at a tenth of the speed,
 * and the plates are told "Completed".
 */
using UnityEngine;

public class s_Door_Integral : MonoBehaviour {

    public GameObject m_DoorObject;
    public GameObject m_OriginalPosition;
    public GameObject m_Destination;
    public GameObject m_FinalDestination;
    /// <summary>
    /// Grows by deltaTime * m_Speed each frame while it is at most 1, and is set back to 0 whenever
    /// the marker moves.
    /// </summary>
    public float m_Lerp;
    public float m_Speed;

    public Vector3 m_MovementPerIntegral;

    private int m_MaxIntergralCount;
    private int m_IntergralCount;

    public GameObject[] m_PressurePlates;

    public GameObject m_ResetObject;

    Vector3 m_PreviousPosition;
    Vector3 m_PreviousPositionMaxLeeway;
    Vector3 m_PreviousPositionMinLeeway;

    public GameObject m_Animation;

    bool m_Moving;
    public AudioSource m_MovingSound;
    public AudioSource m_StartMovingSound;
    public bool m_completed = false;

    // Use this for initialization
    void Start () {
        m_Lerp = 0;
        // After 10 steps the door is sent on to m_FinalDestination.
        m_MaxIntergralCount = 10;
        m_IntergralCount = 0;

        foreach(GameObject l_Object in m_PressurePlates)
        {
            l_Object.SendMessage("ChangeEventHandler", this.gameObject);
        }       

	}
	
	// Update is called once per frame
	void Update () {
        if(m_Lerp <= 1)
        {
            // The lerp starts from the door's current position each frame, so a factor of 0.1
            // closes 10% of the remaining gap and the motion eases out instead of moving at a
            // steady rate.
            m_DoorObject.transform.position = Vector3.Lerp(m_DoorObject.transform.position, m_Destination.transform.position, m_Lerp);
            m_Lerp += Time.deltaTime * m_Speed;
        }

        // IF algorithm complete, snap to final destination
        if (m_IntergralCount == m_MaxIntergralCount)
        {
            // The inequality makes the snap and the speed cut happen only once, but Completed runs
            // on every frame while the count equals ten.
            if (m_Destination.transform.position != m_FinalDestination.transform.position)
            {
                m_Lerp = 0.0f;
                // Slows the final approach; DeactivateAllPressurePlates multiplies the speed back
                // by 10 only when the marker is at the final destination.
                m_Speed /= 10.0f;
                m_Destination.transform.position = m_FinalDestination.transform.position;
            }
            
            Completed();
        }

        SoundAndAnimation();
	}


    void Activate(bool a_ActivationType)
    {
        // true resets all plates and the door; false advances it one step.
        if (a_ActivationType)
        {
            DeactivateAllPressurePlates();
        }
        else
        {
            m_Destination.transform.position += m_MovementPerIntegral;
            m_IntergralCount++;

            m_Lerp = 0.0f;
        }

        // The start sound plays for either kind of activation, unless it is already playing.
        if (!m_StartMovingSound.isPlaying)
        {
            m_StartMovingSound.Play();
        }
    }


    void DeactivateAllPressurePlates()
    {
        foreach (GameObject l_Object in m_PressurePlates)
        {
            // Sent without DontRequireReceiver, so every plate needs a Deactivate handler, or
            // Unity reports an error.
            l_Object.SendMessage("Deactivate");
        }


        // The speed is restored only after the final snap has happened, which undoes the earlier
        // divide by 10.
        if (m_Destination.transform.position == m_FinalDestination.transform.position)
        {
            m_Speed *= 10.0f;
        }

        m_Destination.transform.position = m_OriginalPosition.transform.position;
        m_Lerp = 0.0f;
        m_IntergralCount = 0;
    }

    void ResetAllPressurePlates()
    {
        foreach (GameObject l_Object in m_PressurePlates)
        {
            l_Object.SendMessage("Unlock");
        }

    }
    

    void Completed()
    {
        foreach (GameObject l_Object in m_PressurePlates)
        {
            l_Object.SendMessage("Completed");
        }
        m_completed = true;
    }

    void SoundAndAnimation()
    {
        // m_Moving is true only early in a lerp, while the factor is below 0.1.
        if (m_Lerp >= 0.1f)
        {
            if (m_Moving)
            {
                m_Moving = false;
            }
        }
        else
        {
            if (!m_Moving)
            {
                m_Moving = true;
            }
        }
        float l_DestinationHeight, l_DoorHeight, l_HeightDifference;

        l_DestinationHeight = m_Destination.transform.position.y;
        l_DoorHeight = m_DoorObject.transform.position.y;
        l_HeightDifference = l_DestinationHeight - l_DoorHeight;

        // Once the door is within 0.1 units of the marker's height, the moving sound is paused;
        // farther away it plays again.
        if ((l_HeightDifference <= 0.1f) && (l_HeightDifference >= -0.1f))
        {
            if (m_MovingSound.isPlaying)
            {
                m_MovingSound.Pause();
            }
        }
        else if (!m_MovingSound.isPlaying)
        {
            m_MovingSound.Play();
        }

        m_PreviousPosition = m_DoorObject.transform.position;
    }

    // MUST BE RUN AFTER SETTING ACTIVATION TO TRUE!
    public void LoadActivated()
    {
        // After this, the next Update sees the count at ten and the marker away from the final
        // destination, so the marker snaps there and the door travels from its original position
        // at a tenth of the speed.
        Completed();
        m_IntergralCount = m_MaxIntergralCount;
        m_Destination.transform.position = m_OriginalPosition.transform.position;
        m_DoorObject.transform.position = m_OriginalPosition.transform.position;
    }
}
