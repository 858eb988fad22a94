/*
 * Runs the in-level HUD of a shooting game and turns touch input into player aiming. EasyTouch
 * handlers mark which fingers came down away from the UIInput layer. A swipe by such a finger
 * becomes the steering finger, and each Update turns its raw movement into clamped pitch and yaw
 * on the player, while a two-finger pinch that grows past a threshold opens the scope. Public item
 * methods forward fire, reload, prop and aim actions to Player and show or hide panels. A level
 * runs through StartShow, Start_Item, optional PauseGame/ResumeGame, then Dead or GameOver leading
 * to GameOverFunc, and finally restart or quit, which load LoadingScene; gesture events are
 * subscribed only in Start_Item, and after cleanAll Update does nothing.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One instance is expected per scene; getInstance finds it lazily, and clean() drops the cached
/// reference.
/// </summary>
public class UIInputControl : MonoBehaviour
{
    private Transform m_PlayerTransform;
    /// <summary>
    /// Working Euler rotation for the player, where x is pitch and y is yaw. Start_Item seeds it,
    /// and TouchUpdate changes it and clamps it on each steering frame before writing it back to
    /// the transform.
    /// </summary>
    private Vector3 m_tmpPlayerRos;
    private Player m_Player;
    public Camera UICamera;
	public Transform m_UISignsParent; 
	public GameStartShow m_CameraStartShow;
	public BombCamera m_BombCamera;
	private Camera m_mainCamera;
	/// <summary>
	/// Yaw limits in degrees for swipe steering. TouchUpdate clamps y to [m_Left_Max, m_Right_Max],
	/// so m_Left_Max has to be the smaller value.
	/// </summary>
	public int m_Left_Max;
	public int m_Right_Max;
	public GameObject m_AimPanel;
	public UILabel m_AimDistaneLabel;
	public UILabel m_ShootNameLabel;
	public UISlider m_ShootNameSlider;
	
	public GameObject m_AimAlsoPanel;
	public GameObject m_AimOpenBtnObj;
	public GameObject m_AimCloseBtnObj;
    public Transform m_AlsoGunType1;
    public Transform m_AlsoGunType2;
    /// <summary>
    /// Muzzle animations for secondary fire, filled in Start. This list takes the children of
    /// m_AlsoGunType2, used for gun types 2 and 3; the Gun1 list takes those of m_AlsoGunType1,
    /// used for gun type 1.
    /// </summary>
    private List<AlsoFireAnima> m_AlsoTexture = new List<AlsoFireAnima>();
    private List<AlsoFireAnima> m_AlsoTexture_Gun1 = new List<AlsoFireAnima>();
	
	public bool m_techShouldMove = true;
	
	public UISprite m_ShootBtnSprite;
	public UIAtlas m_ShootAtlas;
	public UIAtlas m_ShootTouchAtlas;
	
    public GameObject m_PlayerPanel;

    public GameObject m_ResumePanel;

    public GameObject m_GameOverPanel;
    private GameOverControl m_gameOverControl;
	
	public GameObject m_KillGameOverPanel;
	private KillTaskGameOverControl m_killTaskGameOver;
	
	public GameObject m_timeInfoPanel;
	public GameObject m_StartShowPanel;
    public UILabel m_StartShowLabel;

    /// <summary>
    /// True only while the aim control button is held, as set by aimPress_CallBack.
    /// </summary>
    private bool m_isZooming;
    public UILabel m_CartridgeLabel;
    public UITexture m_DetailTexture;

    public GameObject m_AimControlButton;

    public GameObject m_SnooperObj;
    public GameObject m_PiercingObj;
    public GameObject m_DeadPanelObj;

    public UISceneAnimation m_DeadAnimation;
    public UIPanel m_DeadTexturePanel;

    public Transform m_Move_Left;
    public Transform m_Move_Right;
    public GameObject m_Left_Btn;
    public GameObject m_Right_Btn;

    public UILabel m_AimSliderLabel;
    public BoxCollider m_AimSliderBox_1;
    public BoxCollider m_AimSliderBox_2;
    public GameObject m_BuyPanelObj;
    private GameObject m_UI_BuyPanelObj;
    private BuyItemManage m_BuyPanelManage;

    public AudioClip m_Music_Start;
    public AudioClip m_Music_Bg_nomal;
    public AudioClip m_Music_Bg_fire;
    public AudioClip m_Music_Dead_fire;
    public AudioSource m_Music_Source;
    public AudioClip[] m_FailAudios;

    public GameObject m_EnergyTishi;
    private GameObject m_UI_EnergyTishi;
    public TimePanelSet m_TimePanel;
	public GunLoad m_gunLoad;
	
	public GameObject m_PropsObj;
	public GameObject m_ChangeObj;
	public GameObject m_FireInHomeObj;
	public GameObject m_EmemiesObj;
	
    public GameObject m_EnemyShootBlood;
	
	public GuideManage m_guideMan;
	/// <summary>
	/// Rotation captured at Start and the latest steered rotation; teachMove compares the two to
	/// tell whether the player has turned far enough for the guide.
	/// </summary>
	public Vector3 m_teachPlayerOldAngle;
	public Vector3 m_teachPlayerNewAngel;
	public GameObject m_guide;
	/// <summary>
	/// Active state of the guide object, saved by PauseGame and restored by ResumeGame.
	/// </summary>
	private bool m_stateGuide;
	
	public GameKillTypeShow m_killTypeShow;

    public GameObject m_ShowMessageObj;
    private GameObject m_UI_ShowMessageObj;
    private ShowMessage m_ShowMessage;
	
	public PropEffect m_PropEffect;
	
	public GameObject m_HaiqingTishiObj;
    public Transform m_UIRoot;
	
	/// <summary>
	/// Built in Start as a single-bit mask for the layer named UIInput. Every raycast here uses it
	/// to decide whether a screen point lies on a control.
	/// </summary>
	private LayerMask _TouchInRectMaskLayer = new LayerMask();
	/// <summary>
	/// Reused buffer for isTouchOffControls; only x and y are written, so z stays 0.
	/// </summary>
	private Vector3 _TouchInRectPos = Vector3.zero;
	
	/// <summary>
	/// Indexed by EasyTouch fingerIndex: whether that finger went down away from the controls. The
	/// handlers ignore indexes of 10 or more.
	/// </summary>
	private bool[] _fingerDownOffControls = new bool[10];
    /// <summary>
    /// Raised by On_SwipeStart and lowered again by the next On_Swipe event.
    /// </summary>
    private bool isSwipeed = false;
	/// <summary>
	/// fingerIndex of the swipe that currently steers, or -2 when none does; On_SwipeStart only
	/// accepts a new swipe while it is -2.
	/// </summary>
	private int Swipe_fingerIndex = -2;
	/// <summary>
	/// Set by clean(); once it is true, Update returns at once because the references it uses have
	/// been nulled.
	/// </summary>
	private bool _isCleanAll = false;
	private static UIInputControl _instance = null;
	/// <summary>
	/// The fingerId of the raw touch that swipe rotation reads. Its index into Input.GetTouch moves
	/// when a lower-indexed finger lifts, so the touch is found by this id each time.
	/// </summary>
	private int _moveTouchFingerId = -1;
	
	private void Start()
    {
        // Caches the singletons and the optional kill-task panel, then wires the NGUI press
        // callbacks. setAimBtnObj(false) makes the open-scope button the one shown first.
        m_Player = Player.getInstance;
        m_PlayerTransform = m_Player.transform;
		m_mainCamera = Gun.getInstance.m_MainCameraObj.camera;
        m_gameOverControl = m_GameOverPanel.GetComponent<GameOverControl>();
		
		if(m_KillGameOverPanel!=null)
		{
			m_killTaskGameOver = m_KillGameOverPanel.GetComponent<KillTaskGameOverControl>();
		}
		
        UIEventListener.Get(m_AimControlButton).onPress = aimPress_CallBack;
        UIEventListener.Get(m_Left_Btn).onPress = Left_Item;
        UIEventListener.Get(m_Right_Btn).onPress = Right_Item;
       setAimBtnObj(false);

		// Gun types 2 and 3 share the second group, so its animations go into m_AlsoTexture. The
		// GetComponent check skips children that have no AlsoFireAnima.
		foreach (Transform _trans in m_AlsoGunType2)
        {
            AlsoFireAnima _AlsoFireAnima = _trans.GetComponent<AlsoFireAnima>();
            if (_AlsoFireAnima)
            {
				m_AlsoTexture.Add(_AlsoFireAnima);
            }
        }

        foreach (Transform _trans in m_AlsoGunType1)
        {
            AlsoFireAnima _AlsoFireAnima = _trans.GetComponent<AlsoFireAnima>();
            if (_AlsoFireAnima)
            {
                m_AlsoTexture_Gun1.Add(_AlsoFireAnima);
            }
        }
		
		_gameOverArmed = true;
		
		// The normal background clip is assigned only if it is not already set. A PlayerPrefs
		// bgMusic value of 0 means music is on; any other value stops the source.
		if (m_Music_Source.clip != m_Music_Bg_nomal)
        {
            m_Music_Source.clip = m_Music_Bg_nomal;
			if(PlayerPrefs.GetInt("bgMusic")==0)
			{
            	m_Music_Source.Play();
			}
			else
			{
				m_Music_Source.Stop();
			}
        }
		// Both teach angles start out equal, so teachMove returns false until steering changes the
		// new one.
		m_teachPlayerOldAngle = new Vector3(m_PlayerTransform.eulerAngles.x, m_PlayerTransform.eulerAngles.y, m_PlayerTransform.eulerAngles.z);
		m_teachPlayerNewAngel = new Vector3(m_teachPlayerOldAngle.x, m_teachPlayerOldAngle.y, m_teachPlayerOldAngle.z);
		
		_TouchInRectMaskLayer = 1<<LayerMask.NameToLayer("UIInput");
    }
	
	private void OnDisable()
	{
		// Removing a handler that was never added leaves a C# event unchanged, so this also covers
		// an object disabled before Start_Item subscribed.
		UnsubscribeEvent();
	}
	
	private void OnDestroy()
	{
		UnsubscribeEvent();
	}
	
	private void subscribeEvent()
	{
		// Called only from Start_Item, so gestures neither steer nor zoom during the intro show.
		EasyTouch.On_Swipe += On_Swipe;
        EasyTouch.On_SwipeStart += On_SwipeStart;
		EasyTouch.On_SwipeEnd += On_SwipeEnd;
		EasyTouch.On_TouchDown += On_TouchDown;
		EasyTouch.On_TouchUp += On_TouchUp;
		EasyTouch.On_TouchStart2Fingers += On_TouchStart2Fingers;
		EasyTouch.On_PinchOut += On_PinchOut;
		EasyTouch.On_PinchEnd += On_PinchEnd;
		EasyTouch.On_Cancel2Fingers += On_Cancel2Fingers;
	}
	
	private void UnsubscribeEvent()
	{
		EasyTouch.On_Swipe -= On_Swipe;
        EasyTouch.On_SwipeStart -= On_SwipeStart;
		EasyTouch.On_SwipeEnd -= On_SwipeEnd;
		EasyTouch.On_TouchDown -= On_TouchDown;
		EasyTouch.On_TouchUp -= On_TouchUp;
		EasyTouch.On_TouchStart2Fingers -= On_TouchStart2Fingers;
		EasyTouch.On_PinchOut -= On_PinchOut;
		EasyTouch.On_PinchEnd -= On_PinchEnd;
		EasyTouch.On_Cancel2Fingers -= On_Cancel2Fingers;
	}
	
	//双指按下，准备拉开开镜
	private void On_TouchStart2Fingers(Gesture gesture)
	{
		// Pinch-to-scope starts only when the player is not already aiming and no raw touch lies
		// on a UIInput control. Twist is then turned off and pinch on, so the two fingers feed
		// On_PinchOut.
		if (!m_Player.GunAim && isTouchOffControls(gesture.position))
		{
			bool _isOnUI = false;
			for (int i = 0; i < Input.touchCount; i++)
			{
				Ray _tmpRay = UICamera.ScreenPointToRay(Input.GetTouch(i).position);
				RaycastHit[] _tmpIn = Physics.RaycastAll(_tmpRay, 10.0f, _TouchInRectMaskLayer);
				if (_tmpIn.Length > 0)
				{
					_isOnUI = true;
					break;
				}
			}
			if (!_isOnUI)
			{
				_isMoveOpenAimTouch = true;
				_openAimDistance = 0.0f;
				EasyTouch.SetEnableTwist(false);
				EasyTouch.SetEnablePinch(true);
			}
		}
	}
	
	private void On_PinchOut(Gesture gesture)
	{
		// Accumulates pinch growth scaled by frame time, and TouchUpdate opens the scope once the
		// total exceeds 2. For example, deltaPinch 60 at deltaTime 0.016 adds 0.96, so the third
		// such event passes the threshold.
		_openAimDistance += Time.deltaTime * gesture.deltaPinch;
	}
	
	private void On_PinchEnd(Gesture gesture)
	{
		// Ends the pinch attempt without restoring twist or pinch settings. If the ending finger
		// was the steering swipe, steering stops as well.
		_isMoveOpenAimTouch = false;
		_openAimDistance = 0.0f;
		if (gesture != null && Swipe_fingerIndex == gesture.fingerIndex)
		{
			Swipe_fingerIndex = -2;
			m_isAxis = false;
		}
	}
	
	private void On_Cancel2Fingers(Gesture gesture)
	{
		// TouchUpdate also calls this with null once the scope opens. The null check then skips
		// the finger match, and twist and pinch go back to the single-finger setup.
		_isMoveOpenAimTouch = false;
		_openAimDistance = 0.0f;
		if (gesture != null && Swipe_fingerIndex == gesture.fingerIndex)
		{
			Swipe_fingerIndex = -2;
			m_isAxis = false;
		}
		EasyTouch.SetEnableTwist(true);
		EasyTouch.SetEnablePinch(false);
	}
	
	/// <summary>
	/// Returns true when the screen point hits nothing on the UIInput layer within 10 units of the
	/// UICamera, meaning the touch is off the controls and free to aim.
	/// </summary>
	private bool isTouchOffControls(Vector2 pos)
	{
		_TouchInRectPos.x = pos.x;
		_TouchInRectPos.y = pos.y;
        Ray _tmpRay = UICamera.ScreenPointToRay(_TouchInRectPos);
        RaycastHit[] _tmpIn = Physics.RaycastAll(_tmpRay, 10.0f, _TouchInRectMaskLayer);
        if (_tmpIn.Length > 0)
        {
			return false;
        }
        return true;
	}

    //手指按下
    private void On_TouchDown(Gesture gesture)
    {
		//判断是否有摇杆操作
        if (isTouchOffControls(gesture.position) && gesture.fingerIndex < _fingerDownOffControls.Length)
        {
            // Marks that this finger started away from the controls, which On_SwipeStart requires.
            _fingerDownOffControls[gesture.fingerIndex] = true;
			// While nothing steers, the steering finger becomes the first raw touch that has just
			// begun and is not on a control. Its fingerId is stored so GetMoveTouchPosition can
			// track it even when touch indexes shift.
			if(!m_isAxis)
			{
				for (int i = 0; i < Input.touchCount; i++)
				{
					Touch theCurTouch = Input.GetTouch(i);
                    Ray _tmpRay = UICamera.ScreenPointToRay(theCurTouch.position);
                    RaycastHit[] _tmpIn = Physics.RaycastAll(_tmpRay, 10.0f, _TouchInRectMaskLayer);
                    if (_tmpIn.Length == 0)
                    {
                        if (theCurTouch.phase == TouchPhase.Began)
                        {
                            _moveTouchFingerId = theCurTouch.fingerId;
							break;
                        }
                    }
				}
			}
        }
    }
	
	private void On_TouchUp(Gesture gesture)
	{
        if (gesture.fingerIndex < _fingerDownOffControls.Length)
        {
            // Clearing the mark keeps a lifted finger from later starting a swipe with a stale
            // flag.
            _fingerDownOffControls[gesture.fingerIndex] = false;
        }
	}
	
    private void On_Swipe(Gesture gesture)
    {
        // Only lowers the flag raised in On_SwipeStart; the rotation itself is read from raw
        // touches in TouchUpdate.
        if (isSwipeed)
        {
            isSwipeed = false;
        }
    }
	
	/// <summary>
	/// Steering finger's position on the previous steering frame; TouchUpdate turns the difference
	/// to the current position into rotation.
	/// </summary>
	private Vector2 _LastPosition;
	private Vector2 _tmpDisVector;
	/// <summary>
	/// True while a swipe steers. TouchUpdate rotates the player only then, and On_TouchDown stops
	/// choosing a new steering finger.
	/// </summary>
	private bool m_isAxis = false;
	
    private void On_SwipeStart(Gesture gesture)
    {
        // A swipe is accepted only when none is active, it begins off the controls, and
        // On_TouchDown marked the finger.
        if (Swipe_fingerIndex == -2 && isTouchOffControls(gesture.position) && gesture.fingerIndex < _fingerDownOffControls.Length)
        {
            if (_fingerDownOffControls[gesture.fingerIndex])
            {
                // Steers by the swiping finger: a later touch-down may have picked another one in
                // On_TouchDown. The first TouchUpdate delta is measured from where that touch is
                // now, not from the gesture start.
                _moveTouchFingerId = gesture.fingerIndex;
                _LastPosition = GetMoveTouchPosition();
                Swipe_fingerIndex = gesture.fingerIndex;
				m_isAxis = true;
				isSwipeed = true;
            }
        }
    }

    private void On_SwipeEnd(Gesture gesture)
    {
        // Only the swipe that is steering can end steering; swipes by other fingers leave it
        // running.
        if (Swipe_fingerIndex == gesture.fingerIndex)
        {
            Swipe_fingerIndex = -2;
			m_isAxis = false;
        }
    }
	
	private void Update()
	{
		if(_isCleanAll)
		{
			return;
		}
		// A paused game freezes all per-frame work here, including auto-fire and the delayed
		// game-over timer.
		if(GameControl.getInstance.GameStatus!=GameControl.enGameStatus.pause)
		{
			TouchUpdate();
			MoveTouchUpdate();
			SetAimDistaneLabel();
			SetShootNameLabel();
			shootItemUpdate();
			GameOverUpdate();
		}
	}
	
	public static UIInputControl getInstance
    {
        get
        {
            // Found with FindObjectOfType on first use and then cached. When no instance is active
            // it logs an error and returns null; clean() resets the cache so the next lookup
            // searches again.
            if (_instance == null)
            {
                _instance = (UIInputControl)FindObjectOfType(typeof(UIInputControl));
                if (_instance == null)
                    Debug.LogError("There needs to be one active UIInputControl script on a GameObject in your scene.");
            }

            return _instance;
        }
    }
	
	//处理触摸逻辑 
	private bool _isTouchUpdate;
	/// <summary>
	/// Degrees of turn per pixel of finger movement, before Player.aimScale is applied.
	/// </summary>
	private float _TouchUpdate_Ratio = 0.15f;
	/// <summary>
	/// _isTouchUpdate is raised in Start_Item and lowered by StopTouch, StopPlay and Dead. While
	/// the pinch flag is set, swipe steering is skipped.
	/// </summary>
	private bool _isMoveOpenAimTouch = false;
	private float _openAimDistance = 0.0f;
	private void TouchUpdate()
	{
		if(_isTouchUpdate)
		{
			if(_isMoveOpenAimTouch)
			{
				// Once the scope is open the pinch is cancelled, so this branch fires only once
				// per pinch.
				if(!m_Player.GunAim)
				{
					if(_openAimDistance>2.0f)
					{
						openAim_Item();
						On_Cancel2Fingers(null);
					}
				}
			}
			else if(m_isAxis)
			{
				// Rotation uses only this frame's delta. Example: with aimScale 1, a finger moving
				// 100 px right and 40 px up adds 15 degrees of yaw and takes 6 degrees off pitch.
				Vector2 theCurPosition = GetMoveTouchPosition();
	            _tmpDisVector = theCurPosition - _LastPosition;
	            _LastPosition = theCurPosition;
	            m_tmpPlayerRos.y += _tmpDisVector.x * _TouchUpdate_Ratio * m_Player.aimScale;
	            m_tmpPlayerRos.x -= _tmpDisVector.y * _TouchUpdate_Ratio * m_Player.aimScale;
	            // Pitch is held within [-20, 40] degrees and yaw within the configured limits
	            // before the rotation is written to the player.
	            if (m_tmpPlayerRos.x > 40)
	            {
	                m_tmpPlayerRos.x = 40;
	            }
	            else if (m_tmpPlayerRos.x < -20)
	            {
	                m_tmpPlayerRos.x = -20;
	            }
	
	            if (m_tmpPlayerRos.y > m_Right_Max)
	            {
	                m_tmpPlayerRos.y = m_Right_Max;
	            }
	            else if (m_tmpPlayerRos.y < m_Left_Max)
	            {
	                m_tmpPlayerRos.y = m_Left_Max;
	            }
	            m_PlayerTransform.eulerAngles = m_tmpPlayerRos;
				
				// Records the steered angle for teachMove's guide check.
				m_teachPlayerNewAngel.Set(m_tmpPlayerRos.x,m_tmpPlayerRos.y,m_tmpPlayerRos.z);
				
				if(m_guide!=null)
				{
					m_teachPlayerNewAngel.Set(m_tmpPlayerRos.x,m_tmpPlayerRos.y,m_tmpPlayerRos.z);
				}
			}
		}
	}
	/// <summary>
	/// Where the steering finger is now; while it is not down, the last position, so it turns nothing.
	/// </summary>
	private Vector2 GetMoveTouchPosition()
	{
		for (int i = 0; i < Input.touchCount; i++)
		{
			if (Input.GetTouch(i).fingerId == _moveTouchFingerId)
			{
				return Input.GetTouch(i).position;
			}
		}
		return _LastPosition;
	}
	public void StopTouch()
	{
		// Stops both pinch-to-scope and swipe steering; gesture events still arrive, but
		// TouchUpdate ignores them.
		_isTouchUpdate = false;
	}
	
	private void SetAimDistaneLabel()
	{
		// The distance text is refreshed only while the scope panel is showing.
		if (AimPanelActive)
		{
			m_AimDistaneLabel.text = m_Player.getAimDistanceStr();
		}
	}
	public bool teachMove()
	{
		// Example: an old yaw of 10 and a new yaw of 31 differ by 21, so this returns true, while
		// differences of 19 on both axes return false. The angles are compared as plain numbers,
		// with no wrapping at 360.
		if(Mathf.Abs(m_teachPlayerNewAngel.x-m_teachPlayerOldAngle.x)>=20 || Mathf.Abs(m_teachPlayerNewAngel.y-m_teachPlayerOldAngle.y)>=20)
		{
			return true;
		}
		
		return false;
	}
	private void SetShootNameLabel()
	{
		if (AimPanelActive)
		{
			string shootName = m_Player.getShootNameStr();
			// An empty shoot name hides the label.
			if(shootName.CompareTo(string.Empty)==0)
			{
				if(m_ShootNameLabel.gameObject.activeSelf)
				{
					m_ShootNameLabel.gameObject.SetActive(false);
				}
			}
			else
			{
				if(!m_ShootNameLabel.gameObject.activeSelf)
				{
					m_ShootNameLabel.gameObject.SetActive(true);
				}
				m_ShootNameLabel.text = shootName;
				m_ShootNameLabel.color = m_Player.getShootNameColor();
				float Percent = m_Player.getShootNamePercent();
				// A percent of -1 or exactly 1 hides the progress slider; any other value shows it
				// filled to that fraction.
				if(Percent==-1)
				{
					if(m_ShootNameSlider.gameObject.activeSelf)
					{
						m_ShootNameSlider.gameObject.SetActive(false);
					}
				}
				else if(Percent==1)
				{
					if(m_ShootNameSlider.gameObject.activeSelf)
					{
						m_ShootNameSlider.gameObject.SetActive(false);
					}
				}
				else
				{
					if(!m_ShootNameSlider.gameObject.activeSelf)
					{
						m_ShootNameSlider.gameObject.SetActive(true);
					}
					m_ShootNameSlider.value = Percent;
				}
			}
		}
		else
		{
			// Outside the scope only the label is hidden; the slider keeps whatever state it last
			// had.
			if(m_ShootNameLabel.gameObject.activeSelf)
			{
				m_ShootNameLabel.gameObject.SetActive(false);
			}
		}
		
	}
    /// <summary>
    /// 副武器开火
    /// </summary>
    public void alsoFire()
    {
        // Gun types 2 and 3 animate the second group and type 1 the first; any other type plays no
        // animation.
        if (m_Player.getGunType() == enGunInfoType.Gun_Type_3 || m_Player.getGunType() == enGunInfoType.Gun_Type_2)
        {
            foreach (AlsoFireAnima _AlsoFireAnima in m_AlsoTexture)
            {
                _AlsoFireAnima.fireAnima();
            }
        }
        else if (m_Player.getGunType() == enGunInfoType.Gun_Type_1)
        {
            foreach (AlsoFireAnima _AlsoFireAnima in m_AlsoTexture_Gun1)
            {
                _AlsoFireAnima.fireAnima();
            }
        }
    }
	
	public void openAim_Item()
    {
        // Marks the player as being in the aim scene before the scope is enabled; closeAim_Item
        // reverses both steps.
        PlayerData.Instance.m_playerInScene = GameScene.GameAimScene;
        m_Player.GunAim = true;
    }

    public void closeAim_Item()
    {
        PlayerData.Instance.m_playerInScene = GameScene.GameShootScene;
        m_Player.GunAim = false;
    }
	
	public bool setAimSlider
    {
        set
        {
            // Setting both colliders makes the two aim sliders accept or ignore touches together.
            m_AimSliderBox_1.enabled = value;
            m_AimSliderBox_2.enabled = value;
        }
    }
	
	public void setAimBtnObj(bool aimControl)
	{
		// Exactly one of the open and close buttons ends up active; true shows the close button.
		if(aimControl)
		{
			m_AimOpenBtnObj.SetActive(false);
			m_AimCloseBtnObj.SetActive(true);
		}
		else
		{
			m_AimOpenBtnObj.SetActive(true);
			m_AimCloseBtnObj.SetActive(false);
		}
	}
	
	public void setAimActive(bool aimControl)
	{
        // Only gun type 1 switches to the scope panel; other gun types keep the current panels.
        if (m_Player.getGunType() == enGunInfoType.Gun_Type_1)
        {
            AimPanelActive = aimControl;
        }
	}
	
	private bool AimPanelActive
    {
		// The scope panel and the secondary panel are shown exclusively. The getter reads only the
		// scope panel.
		get
		{
			return m_AimPanel.activeSelf;
		}
        set
        {
            m_AimAlsoPanel.SetActive(!value);
            m_AimPanel.SetActive(value);
        }
    }
	
	/// <summary>
	/// Value captured from the cloned aim slider, or -1 when no value is waiting to be copied.
	/// </summary>
	private float m_cloneVal = -1;
	public void aimSlider()
	{
		// Runs inside an NGUI slider change, where UIProgressBar.current is the slider that fired.
		// A value from the clone is held and handed to the original slider the next time it fires,
		// keeping the two in step. The player receives the inverted value, so a slider at 0.25
		// sets 0.75.
		if(UIProgressBar.current!=null)
		{

			if(UIProgressBar.current.name.Equals("aimControl(Clone)"))
			{
				m_cloneVal = UIProgressBar.current.value;
			}
			if(m_cloneVal>=0 && UIProgressBar.current.name.Equals("aimControl"))
			{
				UIProgressBar.current.value = m_cloneVal;
				m_cloneVal=-1;
			}
			m_Player.SetGunAimSlider(1.0f - UIProgressBar.current.value);
		}
	}
	
	public void techAimSlider(float val)
	{
		// Unlike aimSlider, this passes val straight through without inversion, and still applies
		// it when no slider is current.
		if(UIProgressBar.current!=null)
		{
			UIProgressBar.current.value = val;
		}
		m_Player.SetGunAimSlider(val);
	}

    private void aimPress_CallBack(GameObject go, bool isPress)
    {
        if (isPress)
        {
            if (!m_isZooming)
            {
                m_isZooming = true;
            }
        }
        else
        {
            m_isZooming = false;
        }
    }
	
	public void setAimPress(string strLabel)
	{
		// Shows the magnification with an x suffix, so "4" becomes "4x". The raw text also goes to
		// the guide when one exists.
		m_AimSliderLabel.text = strLabel + "x";
		if(m_guideMan!=null)
		{
			m_guideMan.setInfo(strLabel);
		}
	}

    public void shoot_Item()
    {
        // When the gun actually fired, enemies are alerted, and only the first alert records where
        // the player stood. The button art then switches to the pressed atlas, and the held flag
        // lets shootItemUpdate keep firing.
        if(m_Player.GunShoot())
		{
			if(!EnemyController.getInstance.m_enemyFindPlayer)
			{
				EnemyController.getInstance.isPlay = true;
				EnemyController.getInstance.m_playPoint = m_Player.transform.position;
			}
			EnemyController.getInstance.m_enemyFindPlayer = true;
			GameTime.playerShoot = true;
		}
		m_ShootBtnSprite.atlas = m_ShootTouchAtlas;
		_isShoot_Item = true;
    }
    public void shootMusic()
    {
        // Switches to the combat clip only once, because later calls find it already set. The clip
        // and volume are assigned even when music is off; the clip is just not played.
        if (m_Music_Source.clip != m_Music_Bg_fire)
        {
            m_Music_Source.clip = m_Music_Bg_fire;
            m_Music_Source.volume = 0.45f;
			if(PlayerPrefs.GetInt("bgMusic")==0)
			{
            	m_Music_Source.Play();
			}
        }
    }

    public void shoot_over_Item()
    {
		// Clearing the held flag first means shootItemUpdate cannot fire again after the gun is
		// told the trigger is released.
		_isShoot_Item = false;
		m_Player.GunShootOver();
        m_ShootBtnSprite.atlas = m_ShootAtlas;
    }
	
	private bool _isShoot_Item = false;
    public void shootItemUpdate()
    {
        // Automatic fire: while the button is held and no bullet camera runs, gun types 2 and 3
        // call shoot_Item on every unpaused frame. Gun type 1 fires only on the press itself.
        if (_isShoot_Item && !isBulletCameraRun)
        {
            if (Gun.getInstance.mainGunType == enGunInfoType.Gun_Type_2 || Gun.getInstance.mainGunType == enGunInfoType.Gun_Type_3)
            {
                shoot_Item();
            }
        }
    }
    public void change_Item()
    {
        m_Player.GunChange();
    }
    private void setAlsoPanel(enGunInfoType gunType)
    {
        // Does nothing while the secondary panel is hidden, for example while scoped. Otherwise
        // type 1 shows the first group and types 2 and 3 the second.
        if (m_AimAlsoPanel.activeSelf)
        {
            switch (gunType)
            {
                case enGunInfoType.Gun_Type_1:
                    m_AlsoGunType1.gameObject.SetActive(true);
                    m_AlsoGunType2.gameObject.SetActive(false);
                    break;
                case enGunInfoType.Gun_Type_2:
                    m_AlsoGunType1.gameObject.SetActive(false);
                    m_AlsoGunType2.gameObject.SetActive(true);
                    break;
                case enGunInfoType.Gun_Type_3:
                    m_AlsoGunType1.gameObject.SetActive(false);
                    m_AlsoGunType2.gameObject.SetActive(true);
                    break;
                default:
                    Debug.Log("setAlsoPanel error!");
                    break;
            }
        }
    }
	
    public void cartridge_Item()
    {
        m_Player.GunMagazines();
    }

    public string CartridgeLabel
    {
        get
        {
            return m_CartridgeLabel.text;
        }
        set
        {
            // On the daily map the label is fixed to the maximum-bullets text and the given value
            // is dropped. The comparison avoids rewriting text that is already there.
            if (PlayerData.Instance.getStartGameType() == MapType.DailyMap)
            {
                if (m_CartridgeLabel.text.CompareTo(StringManage.str_show_bulletMax) != 0)
                {
                    m_CartridgeLabel.text = StringManage.str_show_bulletMax;
                }
            }
            else
            {
                m_CartridgeLabel.text = value;
            }
        }
    }

    public void snooper_Item()
    {
        m_Player.useSnooper();
		PlayerData.Instance.m_playerInScene = GameScene.GameAimScene;
    }

    private void setPropVisable(enGunInfoType gunType)
    {
        // A prop button is changed only outside region 1, or in region 1 from level 1 for the
        // snooper and level 14 for piercing; below that it keeps its state. Type 1 shows the
        // buttons, types 2 and 3 hide them. Example: region 1, level 5 with gun type 1 shows the
        // snooper and leaves piercing as it is.
        switch (gunType)
        {
            case enGunInfoType.Gun_Type_1:
				if(PlayerData.Instance.MapRegion!=1 || PlayerData.Instance.MapPrimary>=1)
				{
                	m_SnooperObj.SetActive(true);
				}
				if(PlayerData.Instance.MapRegion!=1 || PlayerData.Instance.MapPrimary>=14)
				{
                	m_PiercingObj.SetActive(true);
				}
                break;
            case enGunInfoType.Gun_Type_2:
                if (PlayerData.Instance.MapRegion != 1 || PlayerData.Instance.MapPrimary >= 1)
                {
                    m_SnooperObj.SetActive(false);
                }
                if (PlayerData.Instance.MapRegion != 1 || PlayerData.Instance.MapPrimary >= 14)
                {
                    m_PiercingObj.SetActive(false);
                }
                break;
            case enGunInfoType.Gun_Type_3:
				if(PlayerData.Instance.MapRegion!=1 || PlayerData.Instance.MapPrimary>=1)
				{
               	 	m_SnooperObj.SetActive(false);
				}
				if(PlayerData.Instance.MapRegion!=1 || PlayerData.Instance.MapPrimary>=14)
				{
               		m_PiercingObj.SetActive(false);
				}
                break;
            default:
                Debug.Log("setPropVisable error!");
                break;
        }
    }

    public void StartShow()
    {
        // Hides every gameplay panel and freezes time with timeScale 0 while the intro panel
        // shows; Start_Item undoes this.
        m_AimPanel.SetActive(false);
        m_ResumePanel.SetActive(false);
        m_GameOverPanel.SetActive(false);
		if(m_KillGameOverPanel!=null){
        	m_KillGameOverPanel.SetActive(false);
		}
        m_DeadPanelObj.SetActive(false);

        m_AimAlsoPanel.SetActive(false);
        m_PlayerPanel.SetActive(false);
		m_timeInfoPanel.SetActive(false);

        //切换文本展示
        m_StartShowLabel.text = PlayerData.Instance.getMapInfo();
        
        m_StartShowPanel.SetActive(true);

        PlayerData.Instance.m_playerInScene = GameScene.GameShowPersonScene;
		Time.timeScale = 0.0f;
    }
	
	private bool _isShow = true;
	public void StartShowByEnemy(Transform enemyTransform)
	{
		// Only the first call shows an enemy; later calls are ignored for the life of this
		// instance.
		if(_isShow)
		{
			_isShow = false;
        	//设置要展示的脸
			if(m_StartShowPanel!=null)
			{
				m_StartShowPanel.GetComponent<GameStartShowTalk>().m_obj = enemyTransform;
			}
        	m_CameraStartShow.Show(enemyTransform);
		}
	}

    public void Start_Item()
    {
		// Order matters: time resumes before the camera show stops, and the rotation baseline is
		// read before touch updates start, so the first steering frame continues from the current
		// view. Gesture events are subscribed last.
		Time.timeScale = 1;
        m_CameraStartShow.StopShow();
        StartGame();
		setAlsoPanel(Gun.getInstance.mainGunType);
        m_tmpPlayerRos = m_PlayerTransform.eulerAngles;
        PlayerData.Instance.m_playerInScene = GameScene.GameShootScene;
        _isTouchUpdate = true;
		subscribeEvent();
		
		if(m_guideMan!=null)
		{
			m_guideMan.m_inGame = true;
		}
    }

    private void StartGame()
    {
        m_AimPanel.SetActive(false);
        m_ResumePanel.SetActive(false);
        m_GameOverPanel.SetActive(false);
		if(m_KillGameOverPanel!=null){
        	m_KillGameOverPanel.SetActive(false);
		}
        m_DeadPanelObj.SetActive(false);
        m_StartShowPanel.SetActive(false);
        GameFunc.getInstance.ObjSetActive(m_UI_ShowMessageObj, false);

        m_AimAlsoPanel.SetActive(true);
        m_PlayerPanel.SetActive(true);
		m_timeInfoPanel.SetActive(true);

		UISprite _changeSprite = m_ChangeObj.GetComponent<UISprite>();
		UIButton _changeButton = m_ChangeObj.GetComponent<UIButton>();
		
		// The weapon-change button is darkened and disabled when there is no second gun, and on
		// the daily map regardless of the second gun.
		if(PlayerData.Instance.getOhterGun()==null)
		{
			_changeSprite.color = new Color(0, 0, 0);
			_changeButton.enabled = false;
		}
		else
		{
			_changeSprite.color = new Color(1, 1, 1);
			_changeButton.enabled = true;
		}
		
        MapType _tmpMapType = PlayerData.Instance.getStartGameType();
        if (_tmpMapType == MapType.DailyMap)
        {
            //无任何道具
			m_PropsObj.SetActive(false);
			
			_changeSprite.color = new Color(0, 0, 0);
			_changeButton.enabled = false;
        }
        else if (_tmpMapType == MapType.KillMap)
        {
			m_FireInHomeObj.SetActive(false);
			//击杀任务声音
			if(PlayerPrefs.GetInt("audioMusic")==0 && m_Music_Start!=null)
			{
				AudioSource.PlayClipAtPoint(m_Music_Start, transform.position);
			}
        }else if(_tmpMapType == MapType.MoneyMap)
		{
			if(PlayerPrefs.GetInt("audioMusic")==0 && m_Music_Start!=null)
			{
				AudioSource.PlayClipAtPoint(m_Music_Start, transform.position);
			}
		}
    }

    //游戏暂停
    private bool m_pauseAimActive;
    private float m_pauseTimeScale;
    public void PauseGame()
    {
        // Saves whether the scope was showing and the current time scale, which may be slowed, so
        // ResumeGame can restore them. The HUD is then hidden and time stopped.
        m_pauseAimActive = AimPanelActive;
        m_pauseTimeScale = Time.timeScale;
        m_AimPanel.SetActive(false);
        m_AimAlsoPanel.SetActive(false);
        m_PlayerPanel.SetActive(false);
        m_ResumePanel.SetActive(true);
		
		if(m_guide!=null)
		{
			m_stateGuide = m_guide.activeSelf;
			m_guide.SetActive(false);
		}
		
        Time.timeScale = 0;
        System.GC.Collect();
    }

    public void ResumeGame()
    {
        //设置道具数量
        m_Player.UpdatePropsNum();
        // Restores exactly one of the scope and secondary panels from the saved state.
        if (m_pauseAimActive)
        {
            m_AimPanel.SetActive(true);
            m_AimAlsoPanel.SetActive(false);
        }
        else
        {
            m_AimPanel.SetActive(false);
            m_AimAlsoPanel.SetActive(true);
        }

        m_ResumePanel.SetActive(false);
        m_PlayerPanel.SetActive(true);
		
        // Returns to the saved scale rather than 1, so a slow-motion effect in progress continues.
        Time.timeScale = m_pauseTimeScale;
		if(m_guide!=null)
		{
			m_guide.SetActive(m_stateGuide);
		}
    }
	/// <summary>
	/// One-shot guard so GameOverFunc runs at most once. _FailGameTime holds the scaled Time.time
	/// at which a delayed failure completes, or -1 when none is pending.
	/// </summary>
	private bool _gameOverArmed = true;
	private float _FailGameTime = -1;
    public void GameOver()
    {
        // On a loss (type 2) with sound on, a random fail clip plays and GameOverUpdate runs
        // GameOverFunc 1.5 seconds later. In every other case GameOverFunc runs immediately, still
        // at most once.
        if (GameDataControl.getInstance.m_gameType == 2 && PlayerPrefs.GetInt("audioMusic") == 0)
        {
            _FailGameTime = Time.time + 1.5f;
			// Integer Random.Range excludes the upper bound, so the index stays inside the array;
			// the array needs at least one clip. Clip 0 plays at volume 1.0, clip 2 at 0.65 and
			// the rest at 0.8.
			int _tmpIndex = Random.Range(0,m_FailAudios.Length);
			float _tmpLV = 0.8f;
			if(_tmpIndex==0)
			{
				_tmpLV = 1.0f;
			}
			else if(_tmpIndex==2)
			{
				_tmpLV = 0.65f;
			}
            AudioSource.PlayClipAtPoint(m_FailAudios[_tmpIndex], transform.position,_tmpLV);
        }
        else
        {
			if(_gameOverArmed)
			{
				_gameOverArmed = false;
				GameOverFunc();
			}
        }
    }
	
	private void GameOverUpdate()
	{
		// Fires the delayed game over once the scaled clock passes the deadline. Update skips
		// paused frames and scaled time does not advance at timeScale 0, so pauses stretch the
		// wait.
		if(_gameOverArmed)
		{
			if(_FailGameTime!=-1)
			{
				if(_FailGameTime<Time.time)
				{
					_gameOverArmed = false;
					_FailGameTime = -1;
					GameOverFunc();
				}
			}
		}
	}
	
	private void GameOverFunc()
	{
		// Stops input and the HUD, hides every enemy and the bullets, then shows the kill-task or
		// the regular result panel animated for the result type. Type 1 records a win and type 2 a
		// loss in the statistics, and the music stops last.
		StopPlay();
		Player.getInstance.isPauseSnooper = true;
        foreach (Enemy _enemy in EnemyController.getInstance.Enemies.Values)
        {
        	_enemy.gameObject.SetActive(false);
        }
        m_EmemiesObj.SetActive(false);
        Gun.getInstance.m_BulletParent.gameObject.SetActive(false);
        if (PlayerData.Instance.getStartGameType() == MapType.KillMap)
        {
			if(m_KillGameOverPanel!=null)
			{
				m_KillGameOverPanel.SetActive(true);
			}
			if(m_killTaskGameOver!=null)
			{
                m_killTaskGameOver.GameOverAnimationRun(GameDataControl.getInstance.m_gameType);
			}
        }
        else
        {
			m_GameOverPanel.SetActive(true);
	        if (m_gameOverControl!=null)
	        {
	            m_gameOverControl.GameOverAnimationRun(GameDataControl.getInstance.m_gameType);
	        }
        }
        if (GameDataControl.getInstance.m_gameType == 1)
        {
            //胜利
            TSingleton<CollectData>.Instance.sucGame();
        }
        else if (GameDataControl.getInstance.m_gameType == 2)
        {
            //失败
            TSingleton<CollectData>.Instance.faildGame();
        }

        if (m_Music_Source.isPlaying)
        {
            m_Music_Source.Stop();
        }
	}

    public void StopPlay(int nType=0)
    {
		// With nType 1 the bullet camera also runs toward the stop position. If no position was
		// set, the last enemy in the dictionary with m_count 0 is used; if none qualifies, the
		// camera aims at Vector3.zero.
		_isTouchUpdate = false;

        m_AimPanel.SetActive(false);
        m_AimAlsoPanel.SetActive(false);
        m_PlayerPanel.SetActive(false);
        m_ResumePanel.SetActive(false);
        m_timeInfoPanel.SetActive(false);

        m_Player.GameOver();
		if(nType==1)
		{
			BulletCameraRun();
			if(_StopPlayPos==Vector3.zero)
			{
				foreach (Enemy _enemy in EnemyController.getInstance.Enemies.Values)
		        {
					if(_enemy.m_count==0)
					{
		        		_StopPlayPos = _enemy.transform.position;
					}
		        }
			}
			//设置摄像机起始位置
			m_BombCamera.BombCameraRun(_StopPlayPos,m_mainCamera.transform);
		}
    }
	
	private Vector3 _StopPlayPos = Vector3.zero;
	private bool _isStopPlayPosSet = false;
	public Vector3 SetStopPlayPos(Vector3 StopPos,bool isForce=false)
	{
		// Unforced calls overwrite the position until a forced call locks it, and forced calls
		// always overwrite. Example: calls with A, then B forced, then C return B. The position
		// now in effect is returned.
		if(!_isStopPlayPosSet)
		{
			_StopPlayPos = StopPos;
		}
		if(isForce)
		{
			_isStopPlayPosSet = true;
			_StopPlayPos = StopPos;
		}
		
		return _StopPlayPos;	
	}
	
	private bool _isBulletCameraRun = false;
	public bool isBulletCameraRun
	{
		get
		{
			return _isBulletCameraRun;
		}
	}
	
    public void BulletCameraRun()
    {
		// Hides the HUD and the guide and ends held fire. It also sets the flag that blocks
		// automatic fire and blood effects.
		m_PlayerPanel.SetActive(false);
        m_timeInfoPanel.SetActive(false);
		m_AimPanel.SetActive(false);
        m_AimAlsoPanel.SetActive(false);
		m_UISignsParent.gameObject.SetActive(false);
		
		if(m_guide!=null)
		{
			m_guide.SetActive(false);
		}
		
		m_Player.BulletCameraRun();
		_isShoot_Item = false;
		_isBulletCameraRun = true;
    }

    public void BulletCameraOver()
    {
        GameControl.getInstance.GameStatus = GameControl.enGameStatus.gameover;
    }

    public void pause_Item()
    {
        // Only play changes to pause, and resume_Item only changes pause back to play; other
        // states such as game over are left untouched.
        if (GameControl.getInstance.GameStatus == GameControl.enGameStatus.play)
        {
            GameControl.getInstance.GameStatus = GameControl.enGameStatus.pause;
        }
    }

    public void resume_Item()
    {
        if (GameControl.getInstance.GameStatus == GameControl.enGameStatus.pause)
        {
            GameControl.getInstance.GameStatus = GameControl.enGameStatus.play;
        }
    }
    private void setChangeTexture(Texture textrue)
    {
        m_DetailTexture.mainTexture = textrue;
    }
	
	private GameObject m_UI_HaiqingTishiObj = null;
	private void ShowHaiqing_1()
    {
		// Created once under m_UIRoot and reused; later calls only reactivate it.
		if (m_UI_HaiqingTishiObj == null)
        {
			m_UI_HaiqingTishiObj = GameObject.Instantiate(m_HaiqingTishiObj, Vector3.zero, Quaternion.identity) as GameObject;
			m_UI_HaiqingTishiObj.transform.parent = m_UIRoot;
            m_UI_HaiqingTishiObj.transform.localScale = Vector3.one;
            m_UI_HaiqingTishiObj.transform.localPosition = Vector3.zero;
        }
        if (m_UI_HaiqingTishiObj != null)
        {
			m_UI_HaiqingTishiObj.SetActive(true);
        }
    }
	

    public void restart_Item()
    {
        // Counts the abandoned attempt as a failure, then asks PlayerData to start the same map
        // again.
        TSingleton<CollectData>.Instance.faildGame();
        bool isStartSuccess = PlayerData.Instance.startGame(PlayerData.Instance.getStartGameType(), PlayerData.Instance.getStartGameReg(), PlayerData.Instance.getStartGameLevel(), false);
        if (isStartSuccess)
        {
            if (PlayerData.Instance.m_showUseGoodsAlert)
            {
                // In region 1 past level 7, or in any later region, a consumables hint appears
                // first and restartGame runs from its end callback. setMessage receives the alert
                // type minus one.
                if (PlayerData.Instance.MapRegion > 1 || PlayerData.Instance.MapPrimary > 7)
                {
                    if (PlayerData.Instance.getStartGameType() == MapType.KillMap)
                    {
						if(m_KillGameOverPanel!=null)
						{
                        	m_KillGameOverPanel.SetActive(false);
						}
                    }
                    else
                    {
                        m_GameOverPanel.SetActive(false);
                    }
                    int alertType = PlayerData.Instance.getStartMapAlertType();
                    ShowHaiqing_1();
                    m_UI_HaiqingTishiObj.GetComponentInChildren<HaiqingTishi>().setMessage(alertType - 1);
					m_UI_HaiqingTishiObj.GetComponentInChildren<HaiqingTishi>().m_endCallBack = restartGame;
                    return;
                }
            }
			restartGame();
        }
        else
        {
            // Daily maps show a message with button type 4, for which ShowMessage sets no resume
            // callback. Other maps open the energy hint, which is created once and reused.
            if (PlayerData.Instance.getStartGameType() == MapType.DailyMap)
            {
                this.ShowMessage(StringManage.str_alert_lowDailyEnter, 4);
            }
            else
            {
                if (m_UI_EnergyTishi == null)
                {
                    m_UI_EnergyTishi = GameObject.Instantiate(m_EnergyTishi, Vector3.zero, Quaternion.identity) as GameObject;
                    m_UI_EnergyTishi.transform.parent = UICamera.transform.parent;
                    m_UI_EnergyTishi.transform.localScale = Vector3.one;
                    m_UI_EnergyTishi.transform.localPosition = Vector3.zero;
                }
                GameFunc.getInstance.ObjSetActive(m_UI_EnergyTishi, true);
            }
        }
    }

	public void restartGame()
	{
        // Returns to play, then resets the time scale to 1 and the physics step to 0.02 s before
        // loading.
        resume_Item();
        Time.timeScale = 1;
        Time.fixedDeltaTime = 0.02F * Time.timeScale;

        TSingleton<CollectData>.Instance.playGame();

        // In region 1, level 1 the small guide is reset when guide 4 has not been completed.
        if (PlayerData.Instance.MapRegion == 1 && PlayerData.Instance.MapPrimary == 1)
        {
            if (PlayerData.Instance.getGuideByIndex(4) == 0)
            {
                PlayerData.Instance.setSmallGuide("0");
            }
        }

        string missionId = string.Empty;
        string missionName = string.Empty;
        // Mission ids join the region, the numeric map type and the level with hyphens. The daily
        // map uses the region and a fixed 4, and kill maps use a fixed region 1. Any other map
        // type keeps the empty strings.
        switch (PlayerData.Instance.getStartGameType())
        {
            case MapType.MainMap: missionId = PlayerData.Instance.getStartGameReg()+"-"+(int)PlayerData.Instance.getStartGameType()+"-"+PlayerData.Instance.getStartGameLevel();
				missionName = StringManage.str_show_taskNum_main + " " + PlayerData.Instance.getStartGameReg() + "-" + PlayerData.Instance.getStartGameLevel();
				break;
            case MapType.DailyMap:
                missionId = PlayerData.Instance.getStartGameReg() + "-" + 4;
				missionName = StringManage.str_show_taskNum_daily + " " + PlayerData.Instance.getStartGameReg();
				break;
            case MapType.MoneyMap:
                missionId = PlayerData.Instance.getStartGameReg() + "-" + (int)PlayerData.Instance.getStartGameType() + "-" + PlayerData.Instance.getStartGameLevel();
				missionName = StringManage.str_show_taskNum_money + " " + PlayerData.Instance.getStartGameReg() + "-" + PlayerData.Instance.getStartGameLevel();
				break;
            case MapType.KillMap:
                missionId = 1 + "-" + (int)PlayerData.Instance.getStartGameType() + "-" + PlayerData.Instance.getStartGameLevel();
				missionName = StringManage.str_show_taskNum_kill + " " + PlayerData.Instance.getStartGameLevel();
				break;
            case MapType.SnipMap:
                missionId = PlayerData.Instance.getStartGameReg() + "-" + (int)PlayerData.Instance.getStartGameType() + "-" + PlayerData.Instance.getStartGameLevel();
				missionName = StringManage.str_show_taskNum_snip + " " + PlayerData.Instance.getStartGameReg() + "-" + PlayerData.Instance.getStartGameLevel();
				break;
        }
		TDGAMission.OnBegin(missionId);
        Dictionary<string, object> _mDictionary = new Dictionary<string, object>();
        _mDictionary.Add(missionId, missionName);
        TalkingDataGA.OnEvent("GameLevel", _mDictionary);
        // Daily maps choose their scene by whether the daily gun type is 3; every other map
        // reloads the current scene. LoadingScene then reads g_LoadName.
        if (PlayerData.Instance.getStartGameType() == MapType.DailyMap)
        {
            if (PlayerData.Instance.getDailyGun().m_gunType == 3)
            {
                g_LoadName._LoadName = "Scene_Daily";
            }
            else
            {
                g_LoadName._LoadName = "Scene_KillMap";
            }
        }
        else
        {
            g_LoadName._LoadName = Application.loadedLevelName;
        }
        Application.LoadLevel("LoadingScene");
    }

    public void quit_Item()
    {
        TSingleton<CollectData>.Instance.faildGame();
        quit_1_Item();
    }

    public void quit_1_Item()
    {
        // Goes back to the menu scene without recording a failure. Kill maps store _switchIn 2; on
        // other maps the stored value is left as it is.
        resume_Item();
        Time.timeScale = 1;
        Time.fixedDeltaTime = 0.02F * Time.timeScale;
		
        if (PlayerData.Instance.getStartGameType() == MapType.KillMap)
        {
            PlayerPrefs.SetInt("_switchIn", 2);
        }
		cleanAll();
        g_LoadName._LoadName = "SwitchUIScene";
        Application.LoadLevel("LoadingScene");
    }

    public void quit_2_Item()
    {
        // Unlike quit_1_Item, this records a failure and stores _switchIn 1 on every map type.
        TSingleton<CollectData>.Instance.faildGame();
        resume_Item();
        Time.timeScale = 1;
        Time.fixedDeltaTime = 0.02F * Time.timeScale;
        
		PlayerPrefs.SetInt("_switchIn", 1);
		cleanAll();
        g_LoadName._LoadName = "SwitchUIScene";
        Application.LoadLevel("LoadingScene");
    }
	
	private void cleanAll()
	{
		// Clears gun, player and game control state, then this object, and finally unloads assets
		// that are no longer referenced.
		Gun.getInstance.clean();
		Player.getInstance.clean();
		GameControl.getInstance.clean();
		clean();
		Resources.UnloadUnusedAssets();
	}
	
	private void clean()
	{
		// The flag makes Update return from now on, because the references it uses are nulled
		// below. Clearing _instance makes getInstance search again.
		_isCleanAll = true;
		
		m_PlayerTransform = null;
		UICamera = null;
		m_UISignsParent = null;
		m_CameraStartShow = null;
		m_BombCamera = null;
		m_mainCamera = null;
		
		m_AimPanel = null;
		m_AimDistaneLabel = null;
		m_ShootNameLabel = null;
		m_ShootNameSlider = null;
		
		m_AimAlsoPanel = null;
		m_AimOpenBtnObj = null;
		m_AimCloseBtnObj = null;
	    m_AlsoGunType1 = null;
	    m_AlsoGunType2 = null;
		m_AlsoTexture.Clear();
		m_AlsoTexture_Gun1.Clear();
		
		m_ShootBtnSprite = null;
		m_ShootAtlas = null;
		m_ShootTouchAtlas = null;
		
	    m_PlayerPanel = null;
	
	    m_ResumePanel = null;
	
	    m_GameOverPanel = null;
	    m_KillGameOverPanel = null;
	    m_gameOverControl = null;
		m_killTaskGameOver = null;
		
		m_timeInfoPanel = null;
		m_StartShowPanel = null;
	    m_StartShowLabel = null;
	
	    m_CartridgeLabel = null;
	    m_DetailTexture = null;
	
	    m_AimControlButton = null;
	
	    m_SnooperObj = null;
	    m_PiercingObj = null;
	    m_DeadPanelObj = null;
	
	    m_DeadAnimation = null;
	    m_DeadTexturePanel = null;
	
	    m_Move_Left = null;
	    m_Move_Right = null;
	    m_Left_Btn = null;
	    m_Right_Btn = null;
	
	    m_AimSliderLabel = null;
	    m_AimSliderBox_1 = null;
	    m_AimSliderBox_2 = null;
	    m_BuyPanelObj = null;
	    m_UI_BuyPanelObj = null;
	    m_BuyPanelManage = null;
	
	    m_Music_Bg_nomal = null;
	    m_Music_Bg_fire = null;
	    m_Music_Dead_fire = null;
	    m_Music_Source = null;
	
	    m_EnergyTishi = null;
	    m_UI_EnergyTishi = null;

        m_TimePanel = null;
		m_gunLoad = null;
		
		m_PropsObj = null;
		m_ChangeObj = null;
		m_FireInHomeObj = null;
		m_EmemiesObj = null;
	
	    m_EnemyShootBlood = null;
		
		m_guideMan = null;
		m_guide = null;
		
		m_killTypeShow = null;
	
	    m_ShowMessage = null;
	    m_ShowMessageObj = null;
	    m_UI_ShowMessageObj = null;
		
		m_PropEffect = null;
		
		_instance = null;
	}

    //使用火力支援道具
    public void paodan_item()
    {
        // When the fire-support prop cannot be used, the buy panel opens for prop 1. On success
        // the stop position is locked to the first living enemy found, which the bullet camera
        // targets later.
        if (!m_Player.useFireInHome())
        {
            BuyProps(1);
        }
        else
        {
            foreach (Enemy _enemy in EnemyController.getInstance.Enemies.Values)
            {
                if (_enemy && _enemy.m_enemyHealth.Blood > 0)
                {
                    SetStopPlayPos(_enemy.transform.position, true);
                    break;
                }
            }
        }
    }
	
	public void Dead()
	{
		// Stops steering and held fire, tells the player, and swaps the HUD for the dead panel. It
		// plays the death sound when sound is on and starts the death animation.
		_isTouchUpdate = false;
		_isShoot_Item = false;
		m_Player.GameOver();
		m_Player.Dead();
        m_AimPanel.SetActive(false);
        m_AimAlsoPanel.SetActive(false);
        m_PlayerPanel.SetActive(false);
        m_ResumePanel.SetActive(false);
        m_timeInfoPanel.SetActive(false);

        m_DeadPanelObj.SetActive(true);

        if (PlayerPrefs.GetInt("audioMusic") == 0)
        {
            AudioSource.PlayClipAtPoint(m_Music_Dead_fire, transform.position);
        }
        m_DeadAnimation.runAnimation();
	}
	
	public void setDeadTexture(float value)
	{
		// Values of 0.7 or more are ignored, so the overlay's alpha stays at the last value below
		// 0.7.
		if(value<0.7f)
		{
			m_DeadTexturePanel.alpha = value;
		}
	}
	
	public void setGunInfoType(GunInfo mainGunInfo)
	{
		// Updates prop buttons, the secondary panel and the gun picture for the newly selected
		// main gun.
		setPropVisable(mainGunInfo.m_GunInfo_Type);
        setAlsoPanel(mainGunInfo.m_GunInfo_Type);
        setChangeTexture(mainGunInfo.m_GunInfo_Texture);
	}
	
	public void piercing_Item()
	{
		// Each prop item tries the player first and opens the buy panel for its id only when that
		// fails.
		if(!m_Player.openPiercing())
		{
			BuyProps(2);
		}
	}
	
	public void slow_Item()
	{
		if(!m_Player.useSlow())
		{
			BuyProps(3);
		}
	}
	
	public void Spotter_Item()
	{
		if(!m_Player.useSpotter())
		{
			BuyProps(4);
		}
	}
    /// <summary>
    /// 购买游戏道具1,2,3,4->火力支援,穿透弹,减速,观察员
    /// </summary>
    /// <param name="nId"></param>
    private void BuyProps(int nId)
    {
        // The panel and its manager are created once under the UI camera's parent and reused;
        // setInfo receives the prop id.
        if (m_UI_BuyPanelObj == null)
        {
            m_UI_BuyPanelObj = GameObject.Instantiate(m_BuyPanelObj, Vector3.zero, Quaternion.identity) as GameObject;
			m_UI_BuyPanelObj.transform.parent = UICamera.transform.parent;
            m_UI_BuyPanelObj.transform.localScale = Vector3.one;
            m_UI_BuyPanelObj.transform.localPosition = Vector3.zero;
        }
        GameFunc.getInstance.ObjSetActive(m_UI_BuyPanelObj, true);
        if(m_BuyPanelManage==null)
        {
            m_BuyPanelManage = m_UI_BuyPanelObj.GetComponent<BuyItemManage>();
        }
        m_BuyPanelManage.setInfo(nId);
    }
    //移动游戏视野操纵杆的按键
    private int _MoveNum = 0;
    private void Left_Item(GameObject go, bool isPress)
    {
        // The first button pressed owns the movement (1 left, 2 right); releasing either button
        // stops it.
        if (_MoveNum == 0)
        {
            _MoveNum = 1;
        }
        if (!isPress)
        {
			_MoveTouchNum = -1;
            _MoveNum = 0;
        }
    }
    private void Right_Item(GameObject go, bool isPress)
    {
        if (_MoveNum == 0)
        {
            _MoveNum = 2;
        }
        if (!isPress)
        {
			_MoveTouchNum = -1;
            _MoveNum = 0;
        }
    }
    private void MoveTouchUpdate()
    {
        // _fTimeMove is 0 at the right point and 1 at the left, starting at 0.5. Each unpaused
        // frame moves it by 0.01, so an end is reached about 50 frames from the middle, regardless
        // of frame time. Vector3.Lerp clamps t, so a small overshoot keeps the player at the end
        // point.
        if (_MoveNum == 1)
        {
            if (_fTimeMove < 1.0f)
            {
                _fTimeMove += 0.01f;
            }
            m_PlayerTransform.position = Vector3.Lerp(m_Move_Right.position, m_Move_Left.position, _fTimeMove);
        }
        else if (_MoveNum == 2)
        {
            if (_fTimeMove > 0.0f)
            {
                _fTimeMove -= 0.01f;
            }
            m_PlayerTransform.position = Vector3.Lerp(m_Move_Right.position, m_Move_Left.position, _fTimeMove);
        }
    }
    private float _fTimeMove = 0.5f;
	private int _MoveTouchNum = -1;

	public void setTimeType(float gameTime)
	{
		// Time type 1 shows the given game time and type 2 the enemy controller's time; any other
		// type shows 0.
		int _MapTimeType = PlayerData.Instance.getMapTimeType();
    	float _SurplusTime = 0;
    	if(_MapTimeType==1)
    	{
    		_SurplusTime = gameTime;
    	}
    	else if(_MapTimeType==2)
    	{
    		_SurplusTime = EnemyController.getInstance.getGameTime();
    	}
    	m_TimePanel.setTimeType(_MapTimeType,_SurplusTime);
	}

    public void setLoadTime(float time)
    {
        m_gunLoad.setLoad(time);
    }
    public void EnemyShootBlood(Transform enemyTransform)
    {
        // Skipped while the bullet camera runs. Integer Random.Range(0, 10) yields 0 to 9, so the
        // values 0 to 4 spawn the effect half the time.
        if (!_isBulletCameraRun)
        {
            if (Random.Range(0, 10) <= 4)
            {
                if (m_EnemyShootBlood != null)
                {
                    GameObject _tmpGameObj = GameObject.Instantiate(m_EnemyShootBlood) as GameObject;
                    _tmpGameObj.transform.parent = UICamera.transform;

                    // Projects the enemy through the main camera onto the screen and back into UI
                    // space. The angle from the UI camera centre is converted from radians to
                    // degrees and turned by 180; an enemy straight to the right gives 0, which
                    // becomes 180.
                    Vector3 _pos = m_mainCamera.WorldToScreenPoint(enemyTransform.position);
                    Vector3 _last = UICamera.ScreenToWorldPoint(_pos);

                    _last.z = 0;
                    float _tmpAngle = 360 / (2 * Mathf.PI) * Mathf.Atan2(_last.y - UICamera.transform.position.y, _last.x - UICamera.transform.position.x);
                    _tmpAngle = _tmpAngle + 180;

                    Vector3 _pos2 = Vector3.zero;
                    // Integer ranges exclude the top value, so x is 0 to 19 and y is -5 to 4 local
                    // units.
                    _pos2.x = Random.Range(0, 20);
                    _pos2.y = Random.Range(-5, 5);
                    _tmpGameObj.transform.localPosition = _pos2;

                    _pos2.x = 1;
                    _pos2.y = 1;
                    _pos2.z = 1;
                    _tmpGameObj.transform.localScale = _pos2;

                    _pos2.x = 0;
                    _pos2.y = 0;
                    _pos2.z = _tmpAngle;
                    _tmpGameObj.transform.localEulerAngles = _pos2;
                }
            }
        }
    }
    public void KillTypeShow(int _enemyDeathType, bool isSlow = false)
    {
        m_killTypeShow.createNew(_enemyDeathType, isSlow);
    }

    //展示主要的弹出提示
    public void ShowMessage(string str, int nType = 1)
    {
        // Pauses play, then creates the popup once under the UI camera's parent and reuses it.
        // Only button type 1 assigns resume_Item as the close callback.
        pause_Item();
        if (m_UI_ShowMessageObj == null)
        {
            m_UI_ShowMessageObj = GameObject.Instantiate(m_ShowMessageObj, Vector3.zero, Quaternion.identity) as GameObject;
			m_UI_ShowMessageObj.transform.parent = UICamera.transform.parent;
            m_UI_ShowMessageObj.transform.localScale = Vector3.one;
            m_UI_ShowMessageObj.transform.localPosition = Vector3.zero;
        }
        GameFunc.getInstance.ObjSetActive(m_UI_ShowMessageObj, true);
        if (m_ShowMessage == null)
        {
            m_ShowMessage = m_UI_ShowMessageObj.GetComponent<ShowMessage>();
        }
        m_ShowMessage.setString(str);
        m_ShowMessage.switchButton(nType);
        if (nType == 1)
        {
            m_ShowMessage.m_endCallBack = resume_Item;
        }
    }
	
	public void setPropEffect(bool isOpen,int nStatus)
	{
		// False closes the effect for nStatus and true opens it; PropEffect does the actual work.
		if(!isOpen)
		{
			m_PropEffect.closeEffect(nStatus);
		}
		else
		{
			m_PropEffect.openEffect(nStatus);
		}
	}
}
