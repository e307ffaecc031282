/*
 * Each frame copies the m_Activated flags of two s_PoweredGlyph objects and gives the wall one of
 * four materials: both lit, blue only, orange only, or default.
 */
using UnityEngine;

public class s_ClueWall : MonoBehaviour {

    public bool m_BlueActivated = false;
    public bool m_OrangeActivated = false;
    public GameObject m_BlueGlyphObject;
    public GameObject m_OrangeGlyphObject;
    public Material m_DefaultMaterial;
    public Material m_BlueActivatedMaterial;
    public Material m_OrangeActivatedMaterial;
    public Material m_BothActivatedMaterial;
    public GameObject m_ClueWallObject;

	// Use this for initialization
	void Start () {

    }
	
	// Update is called once per frame
	void Update () {
        ActivatedCheck();

        // The both-lit case is tested first so that it wins over either single colour.
        if ((m_BlueActivated) && (m_OrangeActivated))
        {
            m_ClueWallObject.renderer.material = m_BothActivatedMaterial;
        }
        else if (m_BlueActivated)
        {
            m_ClueWallObject.renderer.material = m_BlueActivatedMaterial;
        }
        else if (m_OrangeActivated)
        {
            m_ClueWallObject.renderer.material = m_OrangeActivatedMaterial;
        }
        else
        {
            m_ClueWallObject.renderer.material = m_DefaultMaterial;
        }
	}

    void ActivatedCheck()
    {
        m_BlueActivated = m_BlueGlyphObject.GetComponent<s_PoweredGlyph>().m_Activated;
        // The flags are read again every frame, so the wall follows a glyph turning off as well as
        // on.
        m_OrangeActivated = m_OrangeGlyphObject.GetComponent<s_PoweredGlyph>().m_Activated;
    }
}
