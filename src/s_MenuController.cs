/*
 * Runs a two-page title menu from the camera's GameObject. Every frame it turns each label's
 * screen ratios into world positions and places the labels of the page that is showing. Once the
 * intro has ended, it also dims the unselected labels and reads gamepad axes, buttons and keys.
 * Main-page choices start a new game, open the options page or quit. Options choices cycle the
 * camera control type, start a load or return to the main page. Both start paths set a fade flag
 * that Update advances and OnGUI draws as a full-screen overlay until build index 1 loads.
 */
using UnityEngine;

public class s_MenuController : MonoBehaviour {

	/// <summary>
	/// Which page is showing. ChangeMenu flips it together with the active group, and
	/// UpdateTextPositions, UpdateMenuSelection and MenuInput all branch on it.
	/// </summary>
	public MenuType m_CurrentMenu = MenuType.Main;
	public MainMenuSelection m_CurrentMainMenuSelection = MainMenuSelection.NewGame;
	public OptionsMenuSelection m_CurrentOptionsMenuSelection = OptionsMenuSelection.CameraInversion;
	/// <summary>
	/// Chooses the indicator shown at Start and is saved under "Camera Option" as its enum index
	/// (Regular 0, XInverse 1, YInverse 2, Inverse 3).
	/// </summary>
	public CameraControlType m_CurrentCameraControlType = CameraControlType.Regular;
	
	private bool m_InMenuTransition = false;
	/// <summary>
	/// Labels are found by Unity tag, not by array position, so an object is placed or dimmed only
	/// if its tag matches one of the tag strings below.
	/// </summary>
	public GameObject[] m_MainMenuTextObjects;
	public GameObject[] m_OptionsMenuTextObjects;
	public GameObject m_CameraControlOption_Regular;
	public GameObject m_CameraControlOption_Inverse;
	public GameObject m_CameraControlOption_XInverse;
	public GameObject m_CameraControlOption_YInverse;
	public GameObject m_MainMenuGroup;
	public GameObject m_OptionsMenuGroup;
	
	/// <summary>
	/// True when a gamepad axis was past the threshold on the previous MenuInput call, so a held
	/// stick or D-pad moves the selection once per push instead of every frame.
	/// </summary>
	private bool m_DirectionHeldHorizontal = false;
	private bool m_DirectionHeldVertical = false;
	
	/// <summary>
	/// Starts true, so no selection highlighting or input runs until IntroFinished clears it;
	/// layout and fading still run during the intro.
	/// </summary>
	public bool m_InIntro = true;
	
	/// <summary>
	/// The selected label gets full alpha and the other selectable labels a quarter; titles are
	/// never changed by UpdateMenuSelection.
	/// </summary>
	private float m_SelectedAlpha = 1.0f;
	private float m_NotSelectedAlpha = 0.25f;
	
	/// <summary>
	/// Axis magnitude that counts as a push: a stick at 0.5 is ignored, while one at -0.85 counts
	/// as left or down.
	/// </summary>
	private float m_DirectionalInputMin = 0.8f;
	
	/// <summary>
	/// Fractions of the camera's pixel width and height, measured from the bottom-left corner of
	/// the screen; (0.5, 0.5) puts a label at the centre.
	/// </summary>
	public Vector2 m_TitleRatio_Main;
	public Vector2 m_NewGameRatio_Main;
	public Vector2 m_OptionsRatio_Main;
	public Vector2 m_QuitRatio_Main;
	
	/// <summary>
	/// Pixel coordinates plus a depth, recomputed every frame so the labels follow resolution
	/// changes; the world positions below are these converted through the camera.
	/// </summary>
	private Vector3 m_TitleScreenPosition_Main;
	private Vector3 m_NewGameScreenPosition_Main;
	private Vector3 m_OptionsScreenPosition_Main;
	private Vector3 m_QuitScreenPosition_Main;
	
	private Vector3 m_TitleWorldPosition_Main;
	private Vector3 m_NewGameWorldPosition_Main;
	private Vector3 m_OptionsWorldPosition_Main;
	private Vector3 m_QuitWorldPosition_Main;
	
	/// <summary>
	/// Tag strings that identify each label object in m_MainMenuTextObjects.
	/// </summary>
	private string m_TitleTag_Main = "Title_Main";
	private string m_NewGameTag_Main = "New Game_Main";
	private string m_OptionsTag_Main = "Options_Main";
	private string m_QuitTag_Main = "Quit_Main";
	
	public Vector2 m_TitleRatio_Options;
	public Vector2 m_ControlOptionRatio_Options;
	public Vector2 m_InverseRatio_Options;
	public Vector2 m_RegularRatio_Options;
	public Vector2 m_XInverseRatio_Options;
	public Vector2 m_YInverseRatio_Options;
	public Vector2 m_LoadRatio_Options;
	public Vector2 m_QuitRatio_Options;
	
	private Vector3 m_TitleScreenPosition_Options;
	private Vector3 m_ControlOptionScreenPosition_Options;
	private Vector3 m_InverseScreenPosition_Options;
	private Vector3 m_RegularScreenPosition_Options;
	private Vector3 m_XInverseScreenPosition_Options;
	private Vector3 m_YInverseScreenPosition_Options;
	private Vector3 m_LoadScreenPosition_Options;
	private Vector3 m_QuitScreenPosition_Options;
	
	private Vector3 m_TitleWorldPosition_Options;
	private Vector3 m_ControlOptionWorldPosition_Options;
	private Vector3 m_InverseWorldPosition_Options;
	private Vector3 m_RegularWorldPosition_Options;
	private Vector3 m_XInverseWorldPosition_Options;
	private Vector3 m_YInverseWorldPosition_Options;
	private Vector3 m_LoadWorldPosition_Options;
	private Vector3 m_QuitWorldPosition_Options;
	
	/// <summary>
	/// Tag strings that identify each label object in m_OptionsMenuTextObjects.
	/// </summary>
	private string m_TitleTag_Options = "Title_Options";
	private string m_ControlOptionTag_Options = "Control Option_Options";
	private string m_InverseTag_Options = "Inverse_Options";
	private string m_RegularTag_Options = "Regular_Options";
	private string m_XInverseTag_Options = "X Inverse_Options";
	private string m_YInverseTag_Options = "Y Inverse_Options";
	private string m_LoadTag_Options = "Load_Options";
	private string m_QuitTag_Options = "Quit_Options";
	/// <summary>
	/// UpdateTextPositions never moves a label with this tag and UpdateMenuSelection always skips
	/// it, so it keeps its scene placement and alpha.
	/// </summary>
	private string m_ControllerLayout_Options = "Controller Layout_Options";
	
	public AudioSource m_MenuBack;
	public AudioSource m_MenuDPad;
	public AudioSource m_MenuOk;
	
	public enum MenuType
	{	
		Main,
		Options
	}
	
	public enum MainMenuSelection
	{
		NewGame,
		Options,
		Quit
	}
	
	public enum OptionsMenuSelection
	{
		CameraInversion,
		Load,
		Quit
	}
	
	public enum CameraControlType
	{
		Regular,
		XInverse,
		YInverse,
		Inverse
	}
	
	/// <summary>
	/// Alpha of the overlay drawn by OnGUI, starting at 0. It climbs by 0.25 per second once
	/// m_Fading is set, so reaching m_DesiredFade of 1 takes about four seconds.
	/// </summary>
	private float m_CurrentFade = 0.0f;
	private float m_DesiredFade = 1.0f;
	private float m_FadeSpeed = 0.25f;
	/// <summary>
	/// Drawn stretched over the whole screen with m_CurrentFade as its alpha.
	/// </summary>
	public Texture2D m_FadeTexture;
	/// <summary>
	/// Set by a new-game or load confirm and never cleared here; the scene change ends it.
	/// </summary>
	private bool m_Fading = false;
	
	/// <summary>
	/// Shows the main page and activates only the indicator that matches the inspector value of
	/// m_CurrentCameraControlType. This leaves exactly one indicator active, which the cycle
	/// methods rely on because they toggle only two objects.
	/// </summary>
	void Start()
	{
		m_MainMenuGroup.SetActive(true);
		m_OptionsMenuGroup.SetActive(false);
		switch(m_CurrentCameraControlType)
		{
		case CameraControlType.Regular:
			m_CameraControlOption_Regular.SetActive(true);
			
			m_CameraControlOption_Inverse.SetActive(false);
			m_CameraControlOption_XInverse.SetActive(false);
			m_CameraControlOption_YInverse.SetActive(false);
			break;
		case CameraControlType.XInverse:
			m_CameraControlOption_Regular.SetActive(false);
			m_CameraControlOption_Inverse.SetActive(false);
			m_CameraControlOption_XInverse.SetActive(true);
			m_CameraControlOption_YInverse.SetActive(false);
			break;
		case CameraControlType.YInverse:
			m_CameraControlOption_Regular.SetActive(false);
			m_CameraControlOption_Inverse.SetActive(false);
			m_CameraControlOption_XInverse.SetActive(false);
			m_CameraControlOption_YInverse.SetActive(true);
			break;
		case CameraControlType.Inverse:
			m_CameraControlOption_Regular.SetActive(false);
			m_CameraControlOption_Inverse.SetActive(true);
			m_CameraControlOption_XInverse.SetActive(false);
			m_CameraControlOption_YInverse.SetActive(false);
			break;
		}
	}
	
	/// <summary>
	/// Layout runs first so labels are placed before selection alpha and input are applied. Input
	/// stays live during a fade, so a later confirm still rewrites the stored NewGame value before
	/// the load.
	/// </summary>
	void Update()
	{
		// Because positions are rebuilt each frame, a window resize moves the labels on the next
		// frame.
		UpdateScreenPositions();
		UpdateWorldPositions();
		UpdateTextPositions();
		
		if(!m_InIntro)
		{
			UpdateMenuSelection();
			
			MenuInput();
		}
		
		GUIDebug();
		
		if(m_Fading)
		{
			// Once the overlay alpha reaches 1, the first level is requested. Until then the
			// overlay darkens and the listener volume falls together.
			if(m_CurrentFade >= m_DesiredFade)
			{
				Application.LoadLevel(1);
			}
			else
			{
				m_CurrentFade += Time.deltaTime * m_FadeSpeed;
				
				// Volume drops by 0.2 per second. Starting from 1.0 it is near 0.2 when the
				// four-second fade ends, so the clamp below only acts if the volume began under
				// about 0.8.
				AudioListener.volume -= 0.2f * Time.deltaTime;
				
				if(AudioListener.volume < 0.0f)
				{
					AudioListener.volume = 0.0f;
				}
			}
		}
	}
	
	void Activate()
	{
		
	}
	
	/// <summary>
	/// Rewrites the material alpha of every label on the showing page each frame. The label
	/// matching the current selection gets m_SelectedAlpha and the others m_NotSelectedAlpha, so a
	/// label left bright by an earlier selection is dimmed again. Titles keep their alpha, and so
	/// does the controller layout label on the options page.
	/// </summary>
	void UpdateMenuSelection()
	{
		switch(m_CurrentMenu)
		{
		case MenuType.Main:
			switch(m_CurrentMainMenuSelection)
			{
			case MainMenuSelection.NewGame:
				foreach(GameObject obj in m_MainMenuTextObjects)
				{
					// Only the alpha channel changes; the material's existing RGB is kept.
					if(obj.tag == m_NewGameTag_Main)
					{
						Color newColor = obj.renderer.material.color;
						newColor.a = m_SelectedAlpha;
						
						obj.renderer.material.color = newColor;
					}
					else if(obj.tag != m_TitleTag_Main)
					{
						Color newColor = obj.renderer.material.color;
						newColor.a = m_NotSelectedAlpha;
						
						obj.renderer.material.color = newColor;
					}
				}
				
				break;
				
			case MainMenuSelection.Options:
				foreach(GameObject obj in m_MainMenuTextObjects)
				{
					if(obj.tag == m_OptionsTag_Main)
					{
						Color newColor = obj.renderer.material.color;
						newColor.a = m_SelectedAlpha;
						
						obj.renderer.material.color = newColor;
					}
					else if(obj.tag != m_TitleTag_Main)
					{
						Color newColor = obj.renderer.material.color;
						newColor.a = m_NotSelectedAlpha;
						
						obj.renderer.material.color = newColor;
					}
				}
				
				break;
				
			case MainMenuSelection.Quit:
				foreach(GameObject obj in m_MainMenuTextObjects)
				{
					if(obj.tag == m_QuitTag_Main)
					{
						Color newColor = obj.renderer.material.color;
						newColor.a = m_SelectedAlpha;
						
						obj.renderer.material.color = newColor;
					}
					else if(obj.tag != m_TitleTag_Main)
					{
						Color newColor = obj.renderer.material.color;
						newColor.a = m_NotSelectedAlpha;
						
						obj.renderer.material.color = newColor;
					}
				}
				
				break;
			}
			break;
			
		case MenuType.Options:
			switch(m_CurrentOptionsMenuSelection)
			{
			case OptionsMenuSelection.CameraInversion:
				foreach(GameObject obj in m_OptionsMenuTextObjects)
				{
					// With the camera row selected, the row caption and all four mode labels light
					// up together, whichever mode is currently shown.
					if(obj.tag == m_ControlOptionTag_Options ||
						obj.tag == m_InverseTag_Options ||
							obj.tag == m_RegularTag_Options ||
								obj.tag == m_XInverseTag_Options ||
									obj.tag == m_YInverseTag_Options)
					{
						Color newColor = obj.renderer.material.color;
						newColor.a = m_SelectedAlpha;
						
						obj.renderer.material.color = newColor;
					}
					else if(obj.tag != m_TitleTag_Options && obj.tag != m_ControllerLayout_Options)
					{
						Color newColor = obj.renderer.material.color;
						newColor.a = m_NotSelectedAlpha;
						
						obj.renderer.material.color = newColor;
					}
				}
				
				break;
				
			case OptionsMenuSelection.Load:
				foreach(GameObject obj in m_OptionsMenuTextObjects)
				{
					if(obj.tag == m_LoadTag_Options)
					{
						Color newColor = obj.renderer.material.color;
						newColor.a = m_SelectedAlpha;
						
						obj.renderer.material.color = newColor;
					}
					else if(obj.tag != m_TitleTag_Options && obj.tag != m_ControllerLayout_Options)
					{
						Color newColor = obj.renderer.material.color;
						newColor.a = m_NotSelectedAlpha;
						
						obj.renderer.material.color = newColor;
					}
				}
				
				break;
				
			case OptionsMenuSelection.Quit:
				foreach(GameObject obj in m_OptionsMenuTextObjects)
				{
					if(obj.tag == m_QuitTag_Options)
					{
						Color newColor = obj.renderer.material.color;
						newColor.a = m_SelectedAlpha;
						
						obj.renderer.material.color = newColor;
					}
					else if(obj.tag != m_TitleTag_Options && obj.tag != m_ControllerLayout_Options)
					{
						Color newColor = obj.renderer.material.color;
						newColor.a = m_NotSelectedAlpha;
						
						obj.renderer.material.color = newColor;
					}
				}
				
				break;
			}
			
			break;
		}
	}
	
	/// <summary>
	/// Handles one frame of input as an else-if chain, so at most one action fires per frame; on
	/// the options page, up and down take priority over left and right, which take priority over
	/// confirm and back. Gamepad axes are edge-detected through the held flags set at the end,
	/// while keys use GetKeyDown, which already fires once per press. Example: a stick at -0.9 on
	/// two frames moves left once, because the second frame finds m_DirectionHeldHorizontal set.
	/// </summary>
	void MenuInput()
	{
		switch(m_CurrentMenu)
		{
		case MenuType.Main:
			if(Input.GetAxis("Controller DPad Horizontal") <= -m_DirectionalInputMin ||
				Input.GetAxis("Controller LeftJoystick Horizontal") <= -m_DirectionalInputMin ||
					Input.GetKeyDown(KeyCode.A) ||
						Input.GetKeyDown(KeyCode.LeftArrow))
			{
				if(!m_DirectionHeldHorizontal)
				{
					// Left wraps, so NewGame goes to Quit.
					switch(m_CurrentMainMenuSelection)
					{
					case MainMenuSelection.NewGame:
						m_CurrentMainMenuSelection = MainMenuSelection.Quit;
						
						m_MenuDPad.Play();
						break;
					case MainMenuSelection.Options:
						m_CurrentMainMenuSelection = MainMenuSelection.NewGame;
						
						m_MenuDPad.Play();
						break;
					case MainMenuSelection.Quit:
						m_CurrentMainMenuSelection = MainMenuSelection.Options;
						
						m_MenuDPad.Play();
						break;
					}
				}
			}
			else if(Input.GetAxis("Controller DPad Horizontal") >= m_DirectionalInputMin ||
				Input.GetAxis("Controller LeftJoystick Horizontal") >= m_DirectionalInputMin ||
					Input.GetKeyDown(KeyCode.D) ||
						Input.GetKeyDown(KeyCode.RightArrow))
			{
				if(!m_DirectionHeldHorizontal)
				{
					// Right wraps, so Quit goes back to NewGame.
					switch(m_CurrentMainMenuSelection)
					{
					case MainMenuSelection.NewGame:
						m_CurrentMainMenuSelection = MainMenuSelection.Options;
						
						m_MenuDPad.Play();
						break;
					case MainMenuSelection.Options:
						m_CurrentMainMenuSelection = MainMenuSelection.Quit;
						
						m_MenuDPad.Play();
						break;
					case MainMenuSelection.Quit:
						m_CurrentMainMenuSelection = MainMenuSelection.NewGame;
						
						m_MenuDPad.Play();
						break;
					}
				}
			}
			else if(Input.GetButtonDown("Controller A Button") ||
				Input.GetKeyDown(KeyCode.N) || 
					Input.GetKeyDown(KeyCode.Return))
			{
				// Confirm comes from the A button, N or Return.
				switch(m_CurrentMainMenuSelection)
				{
				case MainMenuSelection.NewGame:
					
					m_Fading = true;
					// Stores 1 for a new game; the options Load path stores 0 under the same key.
					PlayerPrefs.SetInt("NewGame", 1);
						
					m_MenuOk.Play();
					break;
				case MainMenuSelection.Options:
					m_MenuOk.Play();
					ChangeMenu();
					// Resetting to NewGame means the next return to this page starts at the first
					// item.
					m_CurrentMainMenuSelection = MainMenuSelection.NewGame;
					break;
				case MainMenuSelection.Quit:
					m_MenuBack.Play();
					
					// Application.Quit has no effect when running inside the Unity editor.
					Application.Quit();
					break;
				}
			}
			
			break;
			
		case MenuType.Options:
			// Positive vertical axis values are grouped with W and the up arrow. The list wraps
			// from CameraInversion up to Quit.
			if(Input.GetAxis("Controller DPad Vertical") >= m_DirectionalInputMin ||
				Input.GetAxis("Controller LeftJoystick Vertical") >= m_DirectionalInputMin ||
					Input.GetKeyDown(KeyCode.W) || 
						Input.GetKeyDown(KeyCode.UpArrow))
			{
				if(!m_DirectionHeldVertical)
				{
					switch(m_CurrentOptionsMenuSelection)
					{
					case OptionsMenuSelection.CameraInversion:
						m_CurrentOptionsMenuSelection = OptionsMenuSelection.Quit;
						
						m_MenuDPad.Play();
						break;
					case OptionsMenuSelection.Load:
						m_CurrentOptionsMenuSelection = OptionsMenuSelection.CameraInversion;
						
						m_MenuDPad.Play();
						break;
					case OptionsMenuSelection.Quit:
						m_CurrentOptionsMenuSelection = OptionsMenuSelection.Load;
						
						m_MenuDPad.Play();
						break;
					}
				}
			}
			else if(Input.GetAxis("Controller DPad Vertical") <= -m_DirectionalInputMin ||
				Input.GetAxis("Controller LeftJoystick Vertical") <= -m_DirectionalInputMin ||
					Input.GetKeyDown(KeyCode.S) ||
						Input.GetKeyDown(KeyCode.DownArrow))
			{
				if(!m_DirectionHeldVertical)
				{
					// Down wraps, so Quit goes back to CameraInversion.
					switch(m_CurrentOptionsMenuSelection)
					{
					case OptionsMenuSelection.CameraInversion:
						m_CurrentOptionsMenuSelection = OptionsMenuSelection.Load;
						
						m_MenuDPad.Play();
						break;
					case OptionsMenuSelection.Load:
						m_CurrentOptionsMenuSelection = OptionsMenuSelection.Quit;
						
						m_MenuDPad.Play();
						break;
					case OptionsMenuSelection.Quit:
						m_CurrentOptionsMenuSelection = OptionsMenuSelection.CameraInversion;
						
						m_MenuDPad.Play();
						break;
					}
				}
			}
			else if(Input.GetAxis("Controller DPad Horizontal") <= -m_DirectionalInputMin ||
				Input.GetAxis("Controller LeftJoystick Horizontal") <= -m_DirectionalInputMin ||
					Input.GetKeyDown(KeyCode.A) ||
						Input.GetKeyDown(KeyCode.LeftArrow))
			{
				// Left and right act only on the camera row. On other rows this branch is still
				// entered, so a sideways push blocks confirm and back for that frame.
				if(!m_DirectionHeldHorizontal)
				{
					if(m_CurrentOptionsMenuSelection == OptionsMenuSelection.CameraInversion)
					{
						m_MenuDPad.Play();
						CameraOptionChangeLeft();
						
						// The new mode is saved on every change as the enum's integer value.
						PlayerPrefs.SetInt("Camera Option", (int)m_CurrentCameraControlType);
					}
				}
			}
			else if(Input.GetAxis("Controller DPad Horizontal") >= m_DirectionalInputMin ||
				Input.GetAxis("Controller LeftJoystick Horizontal") >= m_DirectionalInputMin ||
					Input.GetKeyDown(KeyCode.D) ||
						Input.GetKeyDown(KeyCode.RightArrow))
			{
				if(!m_DirectionHeldHorizontal)
				{
					if(m_CurrentOptionsMenuSelection == OptionsMenuSelection.CameraInversion)
					{
						m_MenuDPad.Play();
						CameraOptionChangeRight();
						
						PlayerPrefs.SetInt("Camera Option", (int)m_CurrentCameraControlType);
					}
				}
			}
			else if(Input.GetButtonDown("Controller A Button") ||
				Input.GetKeyDown(KeyCode.N) || 
					Input.GetKeyDown(KeyCode.Return))
			{
				// A confirm while CameraInversion is selected matches no case and does nothing.
				switch(m_CurrentOptionsMenuSelection)
				{
				case OptionsMenuSelection.Load:
					
					// Load reuses the new-game fade but stores NewGame as 0.
					m_Fading = true;
					
					m_MenuOk.Play();
					PlayerPrefs.SetInt("NewGame", 0);
					break;
				case OptionsMenuSelection.Quit:
					m_MenuBack.Play();
					ChangeMenu();
					// Leaving the page resets the options cursor to the camera row.
					m_CurrentOptionsMenuSelection = OptionsMenuSelection.CameraInversion;
					break;
				}
			}
			else if(Input.GetButtonDown("Controller B Button") || 
				Input.GetKeyDown(KeyCode.M))
			{
				// B or M backs out to the main page from any row of the options page.
				m_MenuBack.Play();
				ChangeMenu();
				m_CurrentOptionsMenuSelection = OptionsMenuSelection.CameraInversion;
			}
			
			break;
		}
		
		// The held flags come from gamepad axes only and are set after the actions above, so the
		// next frame compares against this frame's state. Keyboard keys never set them.
		if(Input.GetAxis("Controller DPad Horizontal") >= m_DirectionalInputMin ||
			Input.GetAxis("Controller DPad Horizontal") <= -m_DirectionalInputMin ||
				Input.GetAxis("Controller LeftJoystick Horizontal") >= m_DirectionalInputMin ||
					Input.GetAxis("Controller LeftJoystick Horizontal") <= -m_DirectionalInputMin)
		{
			m_DirectionHeldHorizontal = true;
		}
		else
		{
			m_DirectionHeldHorizontal = false;
		}
		
		if(Input.GetAxis("Controller DPad Vertical") >= m_DirectionalInputMin ||
			Input.GetAxis("Controller DPad Vertical") <= -m_DirectionalInputMin ||
				Input.GetAxis("Controller LeftJoystick Vertical") >= m_DirectionalInputMin ||
					Input.GetAxis("Controller LeftJoystick Vertical") <= -m_DirectionalInputMin)
		{
			m_DirectionHeldVertical = true;
		}
		else
		{
			m_DirectionHeldVertical = false;
		}
	}
	
	/// <summary>
	/// Switches between the two pages, changing the page enum and the active groups together so
	/// UpdateTextPositions lays out the page that is visible. The callers reset the selection of
	/// the page being left.
	/// </summary>
	void ChangeMenu()
	{
		switch(m_CurrentMenu)
		{
		case MenuType.Main:
			m_CurrentMenu = MenuType.Options;
			
			m_MainMenuGroup.SetActive(false);
			m_OptionsMenuGroup.SetActive(true);
			break;
		case MenuType.Options:
			m_CurrentMenu = MenuType.Main;
			
			m_MainMenuGroup.SetActive(true);
			m_OptionsMenuGroup.SetActive(false);
			break;
		}
	}
	
	/// <summary>
	/// Multiplies each ratio by the camera's pixel size. The z value is the distance in front of
	/// the camera, in world units, that ScreenToWorldPoint uses. Example: ratio (0.5, 0.8) on a
	/// 1920x1080 viewport gives (960, 864, 1.75) for a main-page item. The main title sits at depth
	/// 13, far behind the items at 1.75.
	/// </summary>
	void UpdateScreenPositions()
	{
		m_TitleScreenPosition_Main = new Vector3(camera.pixelWidth * m_TitleRatio_Main.x,
			camera.pixelHeight * m_TitleRatio_Main.y, 
				13.0f);
		m_NewGameScreenPosition_Main = new Vector3(camera.pixelWidth * m_NewGameRatio_Main.x, 
			camera.pixelHeight * m_NewGameRatio_Main.y,
				1.75f);
		m_OptionsScreenPosition_Main = new Vector3(camera.pixelWidth * m_OptionsRatio_Main.x,
			camera.pixelHeight * m_OptionsRatio_Main.y,
				1.75f);
		m_QuitScreenPosition_Main = new Vector3(camera.pixelWidth * m_QuitRatio_Main.x,
			camera.pixelHeight * m_QuitRatio_Main.y,
				1.75f);
		
		m_TitleScreenPosition_Options = new Vector3(camera.pixelWidth * m_TitleRatio_Options.x,
			camera.pixelHeight * m_TitleRatio_Options.y,
				0.7f);
		m_ControlOptionScreenPosition_Options = new Vector3(camera.pixelWidth * m_ControlOptionRatio_Options.x,
			camera.pixelHeight * m_ControlOptionRatio_Options.y, 
				1.25f);
		m_InverseScreenPosition_Options = new Vector3(camera.pixelWidth * m_InverseRatio_Options.x, 
			camera.pixelHeight * m_InverseRatio_Options.y,
				1.25f);
		m_RegularScreenPosition_Options = new Vector3(camera.pixelWidth * m_RegularRatio_Options.x, 
			camera.pixelHeight * m_RegularRatio_Options.y,
				1.25f);
		m_XInverseScreenPosition_Options = new Vector3(camera.pixelWidth * m_XInverseRatio_Options.x, 
			camera.pixelHeight * m_XInverseRatio_Options.y,
				1.25f);
		m_YInverseScreenPosition_Options = new Vector3(camera.pixelWidth * m_YInverseRatio_Options.x, 
			camera.pixelHeight * m_YInverseRatio_Options.y,
				1.25f);
		m_LoadScreenPosition_Options = new Vector3(camera.pixelWidth * m_LoadRatio_Options.x,
			camera.pixelHeight * m_LoadRatio_Options.y,
				1.25f);
		m_QuitScreenPosition_Options = new Vector3(camera.pixelWidth * m_QuitRatio_Options.x,
			camera.pixelHeight * m_QuitRatio_Options.y,
				1.55f);
	}
	
	/// <summary>
	/// Must run after UpdateScreenPositions in the same frame, or labels are placed from the
	/// previous frame's screen positions. Both pages are converted even though only the showing
	/// page is laid out.
	/// </summary>
	void UpdateWorldPositions()
	{
		m_TitleWorldPosition_Main = camera.ScreenToWorldPoint(m_TitleScreenPosition_Main);
		m_NewGameWorldPosition_Main = camera.ScreenToWorldPoint(m_NewGameScreenPosition_Main);
		m_OptionsWorldPosition_Main = camera.ScreenToWorldPoint(m_OptionsScreenPosition_Main);
		m_QuitWorldPosition_Main = camera.ScreenToWorldPoint(m_QuitScreenPosition_Main);
		
		m_ControlOptionWorldPosition_Options = camera.ScreenToWorldPoint(m_ControlOptionScreenPosition_Options);
		m_InverseWorldPosition_Options = camera.ScreenToWorldPoint(m_InverseScreenPosition_Options);
		m_RegularWorldPosition_Options = camera.ScreenToWorldPoint(m_RegularScreenPosition_Options);
		m_XInverseWorldPosition_Options = camera.ScreenToWorldPoint(m_XInverseScreenPosition_Options);
		m_YInverseWorldPosition_Options = camera.ScreenToWorldPoint(m_YInverseScreenPosition_Options);
		m_QuitWorldPosition_Options = camera.ScreenToWorldPoint(m_QuitScreenPosition_Options);
		m_TitleWorldPosition_Options = camera.ScreenToWorldPoint(m_TitleScreenPosition_Options);
		m_LoadWorldPosition_Options = camera.ScreenToWorldPoint(m_LoadScreenPosition_Options);
	}
	
	/// <summary>
	/// Moves only the showing page's labels, matched by tag. Objects with any other tag stay where
	/// they are.
	/// </summary>
	void UpdateTextPositions()
	{
		switch(m_CurrentMenu)
		{
		case MenuType.Main:
			
			foreach(GameObject obj in m_MainMenuTextObjects)
			{
				if(obj.tag == m_TitleTag_Main)
				{
					obj.transform.position = m_TitleWorldPosition_Main;
				}
				else if(obj.tag == m_NewGameTag_Main)
				{
					obj.transform.position = m_NewGameWorldPosition_Main;
				}
				else if(obj.tag == m_OptionsTag_Main)
				{
					obj.transform.position = m_OptionsWorldPosition_Main;
				}
				else if(obj.tag == m_QuitTag_Main)
				{
					obj.transform.position = m_QuitWorldPosition_Main;
				}
			}
			
			break;
			
		case MenuType.Options:
			
			foreach(GameObject obj in m_OptionsMenuTextObjects)
			{
				if(obj.tag == m_TitleTag_Options)
				{
					obj.transform.position = m_TitleWorldPosition_Options;
				}
				else if(obj.tag == m_ControlOptionTag_Options)
				{
					obj.transform.position = m_ControlOptionWorldPosition_Options;
				}
				else if(obj.tag == m_InverseTag_Options)
				{
					obj.transform.position = m_InverseWorldPosition_Options;
				}
				else if(obj.tag == m_RegularTag_Options)
				{
					obj.transform.position = m_RegularWorldPosition_Options;
				}
				else if(obj.tag == m_XInverseTag_Options)
				{
					obj.transform.position = m_XInverseWorldPosition_Options;
				}
				else if(obj.tag == m_YInverseTag_Options)
				{
					obj.transform.position = m_YInverseWorldPosition_Options;
				}
				else if(obj.tag == m_LoadTag_Options)
				{
					obj.transform.position = m_LoadWorldPosition_Options;
				}
				else if(obj.tag == m_QuitTag_Options)
				{
					obj.transform.position = m_QuitWorldPosition_Options;
				}
			}
			
			break;
		}
	}
	
	/// <summary>
	/// Cycles Regular, XInverse, YInverse, Inverse and back to Regular, hiding the old indicator
	/// and showing the new one. Only those two objects change, so exactly one indicator stays
	/// active only if exactly one was active before the call.
	/// </summary>
	void CameraOptionChangeRight()
	{
		switch(m_CurrentCameraControlType)
		{
		case CameraControlType.Regular:
			m_CurrentCameraControlType = CameraControlType.XInverse;
			
			m_CameraControlOption_Regular.SetActive(false);
			m_CameraControlOption_XInverse.SetActive(true);
			break;
		case CameraControlType.XInverse:
			m_CurrentCameraControlType = CameraControlType.YInverse;
			
			m_CameraControlOption_XInverse.SetActive(false);
			m_CameraControlOption_YInverse.SetActive(true);
			break;
		case CameraControlType.YInverse:
			m_CurrentCameraControlType = CameraControlType.Inverse;
			
			m_CameraControlOption_YInverse.SetActive(false);
			m_CameraControlOption_Inverse.SetActive(true);
			break;
		case CameraControlType.Inverse:
			m_CurrentCameraControlType = CameraControlType.Regular;
			
			m_CameraControlOption_Inverse.SetActive(false);
			m_CameraControlOption_Regular.SetActive(true);
			break;
		}
	}
	
	/// <summary>
	/// Runs the same cycle in reverse, so Regular goes to Inverse and Inverse goes to YInverse.
	/// </summary>
	void CameraOptionChangeLeft()
	{
		switch(m_CurrentCameraControlType)
		{
		case CameraControlType.Regular:
			m_CurrentCameraControlType = CameraControlType.Inverse;
			
			m_CameraControlOption_Regular.SetActive(false);
			m_CameraControlOption_Inverse.SetActive(true);
			break;
		case CameraControlType.XInverse:
			m_CurrentCameraControlType = CameraControlType.Regular;
			
			m_CameraControlOption_XInverse.SetActive(false);
			m_CameraControlOption_Regular.SetActive(true);
			break;
		case CameraControlType.YInverse:
			m_CurrentCameraControlType = CameraControlType.XInverse;
			
			m_CameraControlOption_YInverse.SetActive(false);
			m_CameraControlOption_XInverse.SetActive(true);
			break;
		case CameraControlType.Inverse:
			m_CurrentCameraControlType = CameraControlType.YInverse;
			
			m_CameraControlOption_Inverse.SetActive(false);
			m_CameraControlOption_YInverse.SetActive(true);
			break;
		}
	}
	
	/// <summary>
	/// Public entry that ends the intro; until it is called, UpdateMenuSelection and MenuInput do
	/// not run.
	/// </summary>
	public void IntroFinished()
	{
		m_InIntro = false;
	}
	
	void GUIDebug()
	{
	}
	
	/// <summary>
	/// Runs on every GUI pass, even before a fade starts, when m_CurrentFade at 0 draws the texture
	/// fully transparent. GUI.color tints the texture, so the screen fades toward the texture's own
	/// colour.
	/// </summary>
	void OnGUI()
	{
		GUI.color = new Color(1.0f, 1.0f, 1.0f, m_CurrentFade);
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), m_FadeTexture);
	}
}
