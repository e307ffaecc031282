/*
 * A character whose light intensity tracks its energy level. UsePower spends energy by power type
 * and sets the matching state. RechargeEnergy refills both values toward a cap of 1 for a child
 * and 2 otherwise. SetTimerLock locks the character after an optional delay counted over repeated
 * calls. SetTrapped drains all energy at once.
 */
using UnityEngine;

public class s_Character : MonoBehaviour
{
    public enum m_states
    {
        Idle,
        Walk,
        Wake,
        Locked,
        Trapped,
        Power,
        SpinGlyph,
        Blast,
        PowerUse,
        PushCrate,

        TrappedUse
    }

    protected int m_animState;
    protected int m_animSpeed;
    protected int m_animEnergy;

    public m_states m_currentState;

    public Animator m_anim;

    public Light m_Light;

    public bool m_isChild;

    public float m_EnergyLevel;

    public float m_LockTimer = 8.5f;
    protected float m_LockTimerStart;

    protected float m_PowerTimer = 0;

    public bool m_TrappedActive;

    private float tempTime;
    /// <summary>
    /// This is cleared when a positive delay starts counting and set again once the lock is applied.
    /// </summary>
    private bool delayonce = true;

    public void UsePower(int a_PowerType)
    {
        // No power is used while energy is zero or the state is PowerUse, but the clamps below
        // still run.
        if (m_EnergyLevel > 0 && m_currentState != m_states.PowerUse)
        {
            switch (a_PowerType)
            {
                case 1:
                    {
                        // Type 1 costs 0.15. Type 2 costs 2.0, so a child capped at 1 always ends
                        // at zero after clamping.
                        m_PowerTimer = 2.0f;
                        m_EnergyLevel -= 0.15f;
                        m_Light.intensity -= 0.15f;
                        m_currentState = m_states.Power;
                        break;
                    }
                case 2:
                    {
                        m_PowerTimer = 3.5f;
                        m_EnergyLevel -= 2.0f;
                        m_Light.intensity -= 2.0f;
                        m_currentState = m_states.Blast;
                        break;
                    }
                case 3:
                    {
                        // Types 3 and 4 cost no energy.
                        m_PowerTimer = 1.85f;
                        m_EnergyLevel = m_EnergyLevel;
                        m_currentState = m_states.SpinGlyph;
                        break;
                    }
                case 4:
                    {
                        m_EnergyLevel = m_EnergyLevel;
                        m_PowerTimer = 0;

                        if (m_currentState != m_states.PushCrate)
                        {
                            m_currentState = m_states.PushCrate;
                        }

                        break;
                    }
                // Any other type, including 0, sets PowerUse, which blocks further calls until the
                // state changes.
                default:
                    {
                        m_currentState = m_states.PowerUse;
                        m_PowerTimer = 0;
                        m_EnergyLevel -= 0.1f;
                        m_Light.intensity -= 0.1f;
                        break;
                    }
            }


        }

        // Energy and light are floored at zero. For example, energy 0.1 after a type 1 power ends
        // at 0, not -0.05.
        if (m_EnergyLevel < 0)
        {
            m_EnergyLevel = 0;
        }

        if (m_Light.intensity < 0)
        {
            m_Light.intensity = 0;
        }
    }

    protected void RechargeEnergy()
    {
        // Each call adds a fixed 0.0025 regardless of elapsed time, so filling from 0 to 1 takes
        // 400 calls.
        if (m_isChild)
        {
            if (m_EnergyLevel < 1)
            {
                m_EnergyLevel += 0.0025f;
            }
            if (m_Light.intensity < 1)
            {
                m_Light.intensity += 0.0025f;
            }
            if (m_EnergyLevel > 1)
            {
                m_EnergyLevel = 1;
            }
            if (m_Light.intensity > 1)
            {
                m_Light.intensity = 1;
            }
        }

        else
        {
            if (m_EnergyLevel < 2)
            {
                m_EnergyLevel += 0.0025f;
            }
            if (m_Light.intensity < 2)
            {
                m_Light.intensity += 0.0025f;
            }
            if (m_EnergyLevel > 2)
            {
                m_EnergyLevel = 2;
            }
            if (m_Light.intensity > 2)
            {
                m_Light.intensity = 2;
            }
        }
    }

    public void SetTimerLock(float a_TimerLock, float delay)
    {
        // Each call subtracts deltaTime from the stored delay. For example, delay 1 at 60 fps
        // locks on about the 61st call. Locking rearms the delay, so the next request with a
        // delay counts its own; one without a delay locks at once and restarts m_LockTimerStart.
        if (delay > 0 && delayonce == true)
        {
            tempTime = delay;
            delayonce = false;
        }

        if (tempTime > 0)
        {
            tempTime -= Time.deltaTime;
        }
        else
        {
            m_currentState = m_states.Locked;
            m_LockTimer = a_TimerLock;
            m_LockTimerStart = Time.time;
            delayonce = true;
        }
    }

    public void CancelTimerLock()
    {
        // Only the duration is zeroed; the state is not changed here.
        m_LockTimer = 0;

    }

    public void SetTrapped()
    {
        // While m_TrappedActive is set, the call is ignored.
        if (!m_TrappedActive)
        {
            m_currentState = m_states.Trapped;
            m_EnergyLevel = 0;
            m_Light.intensity = 0;
        }
    }
}
