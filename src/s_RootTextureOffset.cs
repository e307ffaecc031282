/*
 * Once Activate is received, the renderer's main texture scrolls downward each frame until its
 * vertical offset passes -1.
 */
using UnityEngine;

public class s_RootTextureOffset : MonoBehaviour
{
    public bool m_Activated;

    public Material m_StartMat;
    public Material m_LoopMat;
    public float m_ScrollSpeed;
    public float m_MaterialSwapCutoff;
    bool m_MaterialChanged;

	// Use this for initialization
	void Start()
    {
	
	}
	
	// Update is called once per frame
	void Update()
    {
	    if(m_Activated)
        {
            if (renderer.material.mainTextureOffset.y >= -1)
            {
                float offset = Time.deltaTime * m_ScrollSpeed;
                // The offset moves a tenth of m_ScrollSpeed per second. For example, speed 2 moves
                // it 0.2 per second, so it goes from 0 to -1 in five seconds.
                Vector2 DownOffset = new Vector2(0, -(offset / 10));
                renderer.material.mainTextureOffset += DownOffset;
            }
        }
	}

    void Activate()
    {
        m_Activated = true;
    }
}
