/*
 * Shows a tutorial image and a text block once the s_GenericTrigger on the same object reports
 * activation, then fades both in, holds them and fades them out before it stops drawing. Positions
 * and sizes are screen fractions that UpdateValues turns into pixels, once at Start and, in
 * placement mode, every frame at full opacity so the layout can be tuned while running.
 */
using UnityEngine;

public class s_TutorialMessage
    : MonoBehaviour 
{

    public bool m_Active = false;
    public Texture2D m_Image;
    /// <summary>
    /// Fractions of Screen.width and Screen.height; 0.25 on a 1280-pixel-wide screen puts x at 320
    /// px.
    /// </summary>
    public Vector2 m_ImageLocation;
    public Vector2 m_ImageSize;
    public bool m_UseTextureAspectRatio;
    public Color m_ImageTint = Color.white;
    public string[] m_TextLines;
    public Vector2 m_TextLocation;
    public Vector2 m_TextBoxSize = new Vector2(1, 1);
    public Color m_TextTint = Color.white;
    public Font m_Font;
    public int m_FontSize = 12;
    public TextAnchor m_Alignment;
    /// <summary>
    /// A single style reused for every draw: UpdateValues copies the font, size and alignment into
    /// it, and OnGUI sets its text colour.
    /// </summary>
    private GUIStyle m_Style = new GUIStyle();

    public float m_FadeInTime = 2.0f;
    public float m_DisplayTime = 5.0f;
    public float m_FadeOutTime = 1.0f;
    private float m_Timer = 0;
    private float m_Alpha = 0;

    public bool m_PlacementMode = false;

    private Vector2 tempImagePos;
    private Vector2 tempImageSize;
    private string tempMessage;
    private Vector2 tempTextPos;
    private Vector2 tempTextSize;

    // Use this for initialization
    void Start()
    {
        UpdateValues();
    }

    // Update is called once per frame
    void Update()
    {
        if (!m_PlacementMode)
        {
            // m_Timer is never reset, so a trigger that stays activated after the fade-out only
            // re-enters the fade-out branch, and the message does not appear again.
            if (GetComponent<s_GenericTrigger>().m_Activated)
            {
                if (!m_Active)
                {
                    m_Active = true;
                }
            }

            if (m_Active)
            {
                // The phase comes from the alpha and the timer: it fades in while the hold timer
                // is at zero, holds for m_DisplayTime seconds, then fades out. With the defaults
                // of 2, 5 and 1 s, the message is visible for about 8 s.
                if ((m_Alpha < 1) && (m_Timer <= 0))
                {
                    m_Alpha += Time.deltaTime / m_FadeInTime;
                }
                else if (m_Timer < m_DisplayTime)
                {
                    m_Timer += Time.deltaTime;
                }
                else
                {
                    m_Alpha -= Time.deltaTime / m_FadeOutTime;
                }

                if (m_Alpha <= 0)
                {
                    // Drawing stops once the alpha reaches zero; the alpha may end slightly below
                    // it.
                    m_Active = false;
                }

                m_ImageTint.a = m_Alpha;
                m_TextTint.a = m_Alpha;
            }
        }
        else
        {
            UpdateValues();
        }
    }

    void OnGUI()
    {
        if (m_Active || m_PlacementMode)
        {
            GUI.color = m_ImageTint;
            GUI.DrawTexture(new Rect(tempImagePos.x, tempImagePos.y, tempImageSize.x, tempImageSize.y), m_Image);
            m_Style.normal.textColor = m_TextTint;
            GUI.Label(new Rect(tempTextPos.x, tempTextPos.y, tempTextSize.x, tempTextSize.y), tempMessage, m_Style);
        }
    }

    void UpdateValues()
    {
        // Full opacity is what placement mode shows; in normal play the fade in Update overwrites
        // these alphas.
        m_ImageTint.a = 1;
        m_TextTint.a = 1;

        m_Style.fontSize = m_FontSize;
        m_Style.font = m_Font;
        m_Style.alignment = m_Alignment;

        tempImagePos.x = Screen.width * m_ImageLocation.x;
        tempImagePos.y = Screen.height * m_ImageLocation.y;
        tempImageSize.x = Screen.width * m_ImageSize.x;
        tempImageSize.y = Screen.height * m_ImageSize.y;
        if (m_UseTextureAspectRatio)
        {
            // The height follows the texture's shape, so a 512x256 image drawn 400 px wide gets
            // 200 px high.
            tempImageSize.y = tempImageSize.x * ((float)m_Image.height / m_Image.width);
        }

        tempMessage = string.Empty;
        for (int i = 0; i < m_TextLines.Length; i++)
        {
            // Every line gets a trailing newline, the last one included.
            tempMessage += m_TextLines[i] + "\n";
        }
        tempTextPos.x = Screen.width * m_TextLocation.x;
        tempTextPos.y = Screen.height * m_TextLocation.y;
        tempTextSize.x = Screen.width * m_TextBoxSize.x;
        tempTextSize.y = Screen.height * m_TextBoxSize.y;
    }

}
