/*
 * Switches between the title-screen snakes. Activate pauses the wandering snake by stopping its
 * head's emission and starts a transition snake at that head's position. Any collider entering
 * this object's trigger sets the phase back to Wandering and restarts the wandering snake.
 */
using UnityEngine;

public class s_WanderingSnakeHandler : MonoBehaviour {

    public enum SnakePhase
    {
        Wandering,
        Paused
    };

    public SnakePhase m_CurrentSnakePhase;
    public GameObject m_WanderingSnakeObject;
    public GameObject m_WanderingSnakeHead;
    public GameObject m_WanderingSnakeTarget;
    public GameObject m_TransitionSnakeObject;
    public GameObject m_TransitionSnakeHead;
    public GameObject m_TransitionSnakeTarget;
    float m_TransitionSnakeBoundsRadius = 500.0f;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void Activate()
    {
            m_CurrentSnakePhase = SnakePhase.Paused;
            m_WanderingSnakeHead.transform.particleSystem.enableEmission = false;
            // Putting both the transition head and its target on the wandering head makes the
            // transition snake begin where the wandering one stopped.
            m_TransitionSnakeHead.transform.position = m_WanderingSnakeHead.transform.position;
            m_TransitionSnakeTarget.transform.position = m_TransitionSnakeHead.transform.position;
            m_TransitionSnakeObject.GetComponent<s_DarknessSnake>().Activate();
    }

    void OnTriggerEnter(Collider a_Collider)
    {
        m_CurrentSnakePhase = SnakePhase.Wandering;
        m_WanderingSnakeObject.GetComponent<s_DarknessSnake>().Restart();
    }
}
