/*
 * Makes a crystal glow when activated. At Start it gives the renderer its own copy of the material
 * and dims the colour and the optional light range to a tenth. After activation it raises a factor
 * from 0.1 to 1 over about 0.9 s, scaling the colour, the "_EmissionLM2" shader value and the
 * light range. Activate and LoadActivated play sparkle and shine sounds through an s_SoundManager,
 * and GetState sends the activation flag back to the object that asked.
 */
using UnityEngine;

public class s_CrystalEvent : s_VirtualEvent 
{
    public Light m_lightObject;
    Color m_originalColour;

    Material m_ownMaterial;

    float m_activateTimer;
    float m_targetLightRange;

    s_SoundManager m_soundManager;

    // Use this for initialization
	void Start () 
    {
        m_activateTimer = 0.1f;

        m_originalColour = renderer.material.color;

        // Because the material is copied, dimming this crystal does not change other objects that
        // share the original.
        m_ownMaterial = new Material(renderer.material);
        renderer.material = m_ownMaterial;

        // m_activateTimer also serves as the brightness factor; at 0.1, a red channel of 0.8
        // starts at 0.08.
        renderer.material.color *= m_activateTimer;

        if (m_lightObject == null)
        {
            // With no light the range stays 0, and every light step is skipped.
            m_targetLightRange = 0;
        }
        else
        {
            m_targetLightRange = m_lightObject.range;
            m_lightObject.range *= m_activateTimer;
        }

        m_soundManager = s_SoundManager.Attach("Audio/Crystal Audio", transform, "Audio");
    }

    void Update()
    {
        if (m_Activated)
        {
            /* -------------------
             * Time Calc
             * ------------------- */
            if (m_activateTimer < 1)
            {
                // Rising by 1 per second, the factor goes from 0.1 to 1 in 0.9 s; the next step
                // clamps any overshoot.
                m_activateTimer += 1.0f * Time.deltaTime;
            }

            /* -------------------
             * State Handling
             * ------------------- */
            // Activated
            if (m_activateTimer > 1)
            {
                m_activateTimer = 1;
            }

            /* -------------------
             * Logic
             * ------------------- */
            renderer.material.color = m_originalColour * m_activateTimer;
            // Lightmap Intensity = EmissionLM in BumpedSpecular Alpha Shader
            renderer.materials[0].SetFloat("_EmissionLM2", m_activateTimer * 0.75f);

            if (m_lightObject != null)
            {
                m_lightObject.range = m_activateTimer * m_targetLightRange ;
            }
        }
    }

	void Activate() 
    {
        base.Activate();

        audio.Play();

        m_soundManager.PlaySound("Sparkle", 100f);
        m_soundManager.PlaySound("Shine", 100f);
    }


    bool LogicCheck()
    {
        return m_Activated;
    }

    void GetState(GameObject a_ReturnSender) 
    {
        // Replies with "ChangeActivateState" carrying the flag; the sender is not required to
        // handle it.
        a_ReturnSender.SendMessage("ChangeActivateState", LogicCheck(), SendMessageOptions.DontRequireReceiver);
    }

    public void LoadActivated()
    {
        m_loadedActivated = true;
        // The value 10 is clamped to 1 on the first activated Update, so the crystal appears fully
        // lit at once. This method uses the sound manager attached in Start.
        m_activateTimer = 10;
        m_Activated = true;

        m_soundManager.PlaySound("Sparkle", 100f);
        m_soundManager.PlaySound("Shine", 100f);
    }
}
