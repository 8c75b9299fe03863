/*
 * Drives the player character every frame. It reads touch joystick, keyboard, mouse and gamepad
 * input, turns it into camera-relative movement through a CharacterController, and picks an
 * integer action state that it writes into the Animator. Start finds the cameras, the enemy
 * managers and the bone and shadow transforms, and ReadAnimConfig loads this model's animation
 * events into an AnimatorEventMgr. Update then polls that manager with the current and next state
 * hashes and passes each fired event to OnEvent, which spawns particles, asks both enemy managers
 * to apply hits, plays sounds and starts camera shake or hit-stop. Enemies call OnAttacked to
 * damage the player; it sets hit-stun values that Update reads back to freeze steering and force a
 * hit state. Start must run before Update, because Update dereferences the objects Start looks up.
 */
using UnityEngine;
using System.Collections;

public class PlayerMoveController_Actions : MonoBehaviour {
    public Transform character;
    public GameObject cursorPrefab;
    public GameObject joystickPrefab;
    public GameObject joystickButtonPrefab;
    /// <summary>
    /// World-space direction the character turns toward in Update. Input, the NavMeshAgent velocity
    /// or a boss hit in OnAttacked sets it, and it keeps its last value when input stops, so the
    /// character holds its facing.
    /// </summary>
    public Vector3 movementDirection;
    /// <summary>
    /// Start zeroes this. Update adds it to the camera follow target, and HandleCursorAlignment
    /// uses it to orient and scale the cursor.
    /// </summary>
    public Vector3 facingDirection;
    /// <summary>
    /// Smooth time in seconds for Vector3.SmoothDamp in Update; smaller values make the camera
    /// follow more tightly.
    /// </summary>
    public float cameraSmoothing = 0.01f;
    public float cameraPreview = 2.0f;
    /// <summary>
    /// Height of the ground01 plane relative to the character, also used as the cursor's screen
    /// anchor height.
    /// </summary>
    public float cursorPlaneHeight;
    /// <summary>
    /// Blend weight from the facing-based cursor rotation (0) to the camera-facing rotation (1).
    /// HandleCursorAlignment clamps it to 0..1.
    /// </summary>
    public float cursorFacingCamera;
    /// <summary>
    /// Blend weight from pure distance scaling (0) to constant scale (1) for the cursor, clamped to
    /// 0..1.
    /// </summary>
    public float cursorSmallerWithDistance;
    public float cursorSmallerWhenClose = 1.0f;
    private Camera mainCamera;
    private GameObject shockCameraObj;
    private Transform cursorObject;
    private Transform theCamera;
    private Transform cameraTransform;
    /// <summary>
    /// Velocity state that SmoothDamp carries between frames; it must persist, or the camera motion
    /// would restart from rest every frame.
    /// </summary>
    private Vector3 cameraVelocity = Vector3.zero;
    private Vector3 camOffsetPos = Vector3.zero;
    private JoystickPad1 moveJoystick;
    private JoystickPad1 padJoystick;
    private JoystickButtons m_ButJoystick;
    public string PlayerControlModelName = "zhaoyun";
    public GUITexture m_GUI_HP;
    public GUITexture m_GUI_SP;
    private Rect m_gui_Rect_hp;
    private Rect m_gui_Rect_sp;
    /// <summary>
    /// Start fills this from the SData_PlayerProp row 200001, and OnAttacked subtracts damage from
    /// it through AddHP.
    /// </summary>
    private DData_PlayerProp m_DData_PlayerProp = new DData_PlayerProp();
    public GUITexture m_GUI_HP_Enemy;
    public GUITexture m_GUI_SP_Enemy;
    private Rect m_gui_Rect_hp_Enemy;
    private Rect m_gui_Rect_sp_Enemy;
    public float m_fEnemyHPFactor = 1.0f;
    private GameObject ground;
    private Vector3 cameraOffsetPos;
    private Vector3 screenCenterPoint;
    private Plane ground01;
    private GameObject lockTargetObj;
    private GameObject lockEffect;
    private GameObject lockEffect2;
    /// <summary>
    /// Start computes these once from the camera's yaw only. Joystick up then maps to the camera's
    /// horizontal forward, and later camera yaw changes do not alter the mapping.
    /// </summary>
    private Quaternion refRot;
    private Vector3 cameraRight;
    private Vector3 cameraForward;
    private Animator m_anim;
    public GameObject m_EnemyMgrObj;
    public EnemyMgr m_EnemyMgrFunc;
    public EnemyMgr_Boss01 m_EnemyMgr_Boss01Func;
    public StartInit m_StartInitFunc;
    /// <summary>
    /// OnAttacked sets this from a boss hit. Update consumes it once, forcing action state 20, and
    /// resets it to 0.
    /// </summary>
    private int iPlayerAttacked_Tag = 0;
    /// <summary>
    /// Hit-stun value that OnAttacked picks at random. While it is at least 0.01, Update does not
    /// steer movementDirection. Above 0.375, further hits are ignored. Update resets it to 0 once
    /// the animator is in neither BeHit1 nor BeHit2.
    /// </summary>
    private float shortHit_Tag;
    /// <summary>
    /// These ints hold Animator.StringToHash of the full "Base Layer.X" paths, set in Start and
    /// compared against AnimatorStateInfo.nameHash.
    /// </summary>
    private int BeHit1;
    private int BeHit2;
    private int AttackSkill01;
    private int AttackSkill02;
    private int Skill01;
    private int Skill02;
    private int Skill03;
    private int Skill04;
    private int Skill05;
    private int Attack01;
    private int Attack02;
    private int Attack03;
    private int Attack04;
    private int Attack05;
    private int Attack06;
    private int Attack07;
    private int Attack08;
    private int Defense31;
    private int Defense32;
    private int dead;
    private int Ground;
    private int ShortSword_AttackSkill01;
    private int ShortSword_AttackSkill02;
    private int ShortSword_AttackSkill03;
    private int ShortSword_AttackSkill04;
    /// <summary>
    /// Holds the previous frame's state hash, so UseSkills fires only on the frame a skill state is
    /// entered.
    /// </summary>
    private int iStateTag;
    public ParticleSystem m_AttackHitParticle;
    public ParticlePool m_ParticlePool_Attacked;
    public SoundEffectPoolMgr m_SoundEffectPoolMgr;
    public int m_SoundEffectPoolIndex_Attacked;
    public AudioSource m_NowPlaySound;
    public Transform m_matPlayerBip01;
    public Transform m_matPlayerShadow;
    public float m_fShadowDist;
    /// <summary>
    /// The last frame's input strength, 0 or 1. It scales the Ground movement speed and gates some
    /// event particles and sounds in OnEvent.
    /// </summary>
    private float m_fForward;
    enum PlayerActionState2 {
        PlayerOnGround = 0,
        PlayerJump = 1,
        Attack = 3,
        Hit1 = 20,
        Hit2 = 21,
        Hit3 = 22
    };
    /// <summary>
    /// Hit-stop countdown in seconds. OnEvent sets it and zeroes the animator speed; Update
    /// restores speed 1 once it reaches zero while the player is alive.
    /// </summary>
    private float m_CameraShockForTime_Comfigure = 0;


    private MyGUIGL MainGUI;
    private MyGUI_ProgressBar MainGUIBar;
    private MotionBlur m_MotionBlur;
    private MobileBloom m_mobileBloom;
    /// <summary>
    /// Per-axis shake amplitude set by CameraShock; m_CameraShockMove holds the offset written to
    /// the camera's local position each frame.
    /// </summary>
    private Vector3 m_CameraShock = new Vector3(0, 0, 0);
    private Vector3 m_CameraShockMove = new Vector3(0, 0, 0);

    /// <summary>
    /// The action code chosen this frame (0 idle, 2 space, 3 attack, 5, 20 boss hit, 30 fatal, 50
    /// to 53 skills). OnAttacked also reads it: code 30 cuts incoming damage to 10%.
    /// </summary>
    private int m_iActionState_Tag;
    private Animator CameraAnimator;
    /// <summary>
    /// The event manager is fed the current and next layer-0 states each frame. The two
    /// AnimatorEventState objects carry its progress for each of them between calls.
    /// </summary>
    private AnimatorEventMgr m_PlayerAnimatorEventManager = new AnimatorEventMgr();
    private AnimatorEventState m_EventMagState1 = new AnimatorEventState(0,0);
    private AnimatorEventState m_EventMagState2 = new AnimatorEventState(0,0);
    /// <summary>
    /// Invulnerability timer. Update decrements it and OnAttacked ignores hits while it is
    /// positive; the default of -1 lets hits land immediately.
    /// </summary>
    public float m_RenewTime = -1;
    /// <summary>
    /// Particle instances created by ReadAnimConfig for event effects, kept so HidePlayer can
    /// deactivate them.
    /// </summary>
    public ArrayList m_ActionPartileList = new ArrayList();

    private AnimatorStateInfo iCurrentState;
    private AnimatorStateInfo iNextState;
    public GameObject m_matScreenUI;
    public CharacterController m_PlayerControl;
    /// <summary>
    /// When 1, Update discards all movement input.
    /// </summary>
    public int m_iPlayerNoMove;
    private Quaternion q= new Quaternion();
    /// <summary>
    /// Movement speed in units per second at full input; Start sets it to 7.
    /// </summary>
    public float m_fSpeedFactor;
    /// <summary>
    /// Attack input buffer. It is set on an attack press and survives only while an attack
    /// animation is past its first 10%, so it queues the next combo step.
    /// </summary>
    public int m_iHoldAttackState = 0;
    public bool m_bSetToPlayerStartPos = true;


    private ParticleSystem m_hide_Particle;
    public GameObject m_chibang;
    public Transform m_chibang_bangding;
    public NavMeshAgent m_NavObj;
    private Transform[] m_Hit_LightningsParticle = new Transform[2];
    /// <summary>
    /// Lazy cache of shake rows, indexed directly by shake id; ids outside 0..19 would index past
    /// the array.
    /// </summary>
    private SData_ShockCameraProp[] m_SData_ShockCameraProp = new SData_ShockCameraProp[20];
    void Awake()
    {
        // Fetched in Awake so the pool is available before any Start runs; Start fetches it again
        // before ReadAnimConfig registers sounds.
        m_SoundEffectPoolMgr = SoundEffectPoolMgr.GetInstance();
    }
    // Use this for initialization
    void Start () {

        movementDirection = Vector3.zero;
        facingDirection = Vector3.zero;
        mainCamera = Camera.main;
        // theCamera is the rig that the follow logic moves. cameraTransform belongs to
        // Camera.main, and its local offset carries the shake.
        theCamera = GameObject.Find("MainCamera").transform;

        cameraTransform = mainCamera.transform;
        cameraTransform.gameObject.active = true;
        // The camera is reset to its parent's origin so the shake offsets written to localPosition
        // in Update start from rest.
        cameraTransform.localPosition=Vector3.zero;
        cameraTransform.localRotation = Quaternion.identity;

        // Update toggles MobileBloom and MotionBlur every frame, so an object with these
        // components must exist under this name.
        GameObject MainCameraObj = GameObject.Find("Main Camera");
        if (MainCameraObj)
        {
            MainGUI = MainCameraObj.GetComponent <MyGUIGL>();
            MainGUIBar = MainCameraObj.GetComponent<MyGUI_ProgressBar>();
            m_MotionBlur = MainCameraObj.GetComponent<MotionBlur>();
            m_mobileBloom = MainCameraObj.GetComponent<MobileBloom>();
        }
        GameObject mainCameraObj = GameObject.Find("MainCameraNode");
        if (mainCameraObj)
        {
            CameraAnimator=  mainCameraObj.GetComponent<Animator>();
        }

        shockCameraObj = GameObject.Find("ShockCamera");
        if (shockCameraObj != null)
        {
            // The shock camera starts disabled.
            shockCameraObj.active = false;
        }

        if (!character)
        {
            character = this.transform;
        }

        //find playerStart point
        Transform playerStartTransform = GameObject.Find("PlayerStartPos").transform;
        // The character is snapped to the start marker only when m_bSetToPlayerStartPos is set.
        if (playerStartTransform != null && m_bSetToPlayerStartPos)
        {
            character.position = playerStartTransform.position;
        }
        m_PlayerControl = GetComponent<CharacterController>();

        // The offset is captured after the start-position snap, so the follow in Update keeps the
        // scene's authored camera-to-player offset.
        cameraOffsetPos = (theCamera.position - character.position);
        moveJoystick = GameGlobalInfo.m_JoystickPad1;
        m_ButJoystick = GameGlobalInfo.m_JoystickButtons;

        camOffsetPos = theCamera.position - character.position;
        screenCenterPoint.x = 0.5f * Screen.width;
        screenCenterPoint.y = 0.5f * Screen.height;
        screenCenterPoint.z = 0;
        // A plane facing the character's up axis, offset by cursorPlaneHeight; Update refreshes
        // its normal and distance each frame.
        ground01 = new Plane(character.up, character.position + (character.up * cursorPlaneHeight));

        m_SoundEffectPoolMgr = SoundEffectPoolMgr.GetInstance();

        // This must follow the sound-pool lookup, because ReadAnimConfig registers sounds, and the
        // character assignment, because it spawns particles at the character's position.
        ReadAnimConfig();
        SData_PlayerProp t_pSdata_PlayerProp = SDataMgr.GetInstance().GetSDataHash<SData_PlayerProp>(SDataTableEnum.SData_PlayerProp, 200001);
        m_DData_PlayerProp.Init(50, t_pSdata_PlayerProp);
        Debug.Log("OK ");
        // Example: a camera yaw of 90 degrees gives cameraForward (1,0,0), so pushing the stick up
        // moves the player along world +X.
        refRot = Quaternion.Euler(0, theCamera.eulerAngles.y, 0);
        cameraRight = refRot* Vector3.right;
        cameraForward = refRot* Vector3.forward;
        SetUpAnimator();
        // OnEvent calls OnAttacked on both managers, and Update writes the player position into
        // StartInit's table. The object must therefore provide all three components.
        m_EnemyMgrObj = GameObject.Find("AEnemyMgr");
        if (m_EnemyMgrObj)
        {
            m_EnemyMgrFunc = m_EnemyMgrObj.GetComponent<EnemyMgr>();
            m_EnemyMgr_Boss01Func = m_EnemyMgrObj.GetComponent<EnemyMgr_Boss01>();
            m_StartInitFunc = m_EnemyMgrObj.GetComponent<StartInit>();

        }

        //hashid init
        BeHit1 = Animator.StringToHash("Base Layer.BeHit1");
        BeHit2 = Animator.StringToHash("Base Layer.BeHit2");
        AttackSkill01 = Animator.StringToHash("Base Layer.AttackSkill01");
        AttackSkill02 = Animator.StringToHash("Base Layer.AttackSkill02");
        Skill01 = Animator.StringToHash("Base Layer.Skill01");
        Skill02 = Animator.StringToHash("Base Layer.Skill02");
        Skill03 = Animator.StringToHash("Base Layer.Skill03");
        Skill04 = Animator.StringToHash("Base Layer.Skill04");
        Skill05 = Animator.StringToHash("Base Layer.Skill05");
        Attack01 = Animator.StringToHash("Base Layer.Attack01");
        Attack02 = Animator.StringToHash("Base Layer.Attack02");
        Attack03 = Animator.StringToHash("Base Layer.Attack03");
        Attack04 = Animator.StringToHash("Base Layer.Attack04");
        Attack05 = Animator.StringToHash("Base Layer.Attack05");
        Attack06 = Animator.StringToHash("Base Layer.Attack06");
        Attack07 = Animator.StringToHash("Base Layer.Attack07");
        Attack08 = Animator.StringToHash("Base Layer.Attack08");
        Defense31 = Animator.StringToHash("Base Layer.Defense31");
        Defense32 = Animator.StringToHash("Base Layer.Defense32");
        dead = Animator.StringToHash("Base Layer.dead");
        Ground = Animator.StringToHash("Base Layer.Ground");
        ShortSword_AttackSkill01 = Animator.StringToHash("Base Layer.AttackSkill01");
        ShortSword_AttackSkill02 = Animator.StringToHash("Base Layer.AttackSkill02");
        ShortSword_AttackSkill03 = Animator.StringToHash("Base Layer.AttackSkill03");
        ShortSword_AttackSkill04 = Animator.StringToHash("Base Layer.AttackSkill04");

        // Three entries of the same hit prefab seed the pool that OnAttacked plays on each landed
        // hit.
        ParticleSystem[] m_HitParticles = new ParticleSystem[] { 
        Resources.Load("Art/Effect/Prefab/hero_Hit_1", typeof(ParticleSystem)) as ParticleSystem,
        Resources.Load("Art/Effect/Prefab/hero_Hit_1", typeof(ParticleSystem)) as ParticleSystem,
        Resources.Load("Art/Effect/Prefab/hero_Hit_1", typeof(ParticleSystem)) as ParticleSystem};

        m_ParticlePool_Attacked = new ParticlePool();
        m_ParticlePool_Attacked.Init(m_HitParticles, 3, 5, true);
        m_fSpeedFactor = 7.0f;

        // The bone path is built from PlayerControlModelName, so the child model must be named
        // after it.
        this.m_matPlayerBip01 = this.character.Find(PlayerControlModelName + "/Bip01");
        this.m_matPlayerShadow = this.character.Find("CJ_Shadow_001");
        // Rest height of Bip01 above the shadow, the baseline for the shadow scaling in Update.
        m_fShadowDist = this.m_matPlayerBip01.position.y - this.m_matPlayerShadow.position.y;

        this.m_chibang_bangding = this.character.Find(PlayerControlModelName + "/Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1");
        // Reparents m_chibang to the spine bone and zeroes its local pose, so it follows the
        // animated bone exactly.
        if (this.m_chibang!=null&&this.m_chibang_bangding!=null)
        {
            this.m_chibang.transform.parent = this.m_chibang_bangding;
            m_chibang.transform.localPosition = Vector3.zero;
            m_chibang.transform.localRotation = Quaternion.identity;

        }
        this.m_Hit_LightningsParticle[0] = this.character.Find("CJ_texiao_001");
        this.m_Hit_LightningsParticle[1] = this.character.Find("CJ_texiao_002");
       
        m_NavObj = GetComponent<NavMeshAgent>();

        // Enables the touch joystick that Update reads when JoystickPad1_Obj is active.
        moveJoystick.gameObject.active = true;

        Vector3 TT;
        TT= m_ButJoystick.transform.position;

    }
    void SetUpAnimator() {
        // GetComponentsInChildren includes this object's own Animator, hence the inequality check.
        // The first child Animator found lends its avatar, so the root Animator drives the child
        // model's rig.
        m_anim = GetComponent<Animator>();
        foreach (Animator childAnim in gameObject.GetComponentsInChildren<Animator>())
        {
            if (childAnim != m_anim)
            {
                m_anim.avatar = childAnim.avatar;
                break;
            }
        }
    }

    void OnDisable()
    {

    }

    void OnEnable()
    {

    }
    void Update()
    {
        // A GUI state of 1 suspends all player logic, including every timer below.
        if (GameGlobalInfo.GUI_State == 1)
        {
            return;
        }

        // Keeps bloom in step with the global Forward_Switch flag.
        if (GameGlobalInfo.Forward_Switch!=m_mobileBloom.enabled)
        {
            m_mobileBloom.enabled = GameGlobalInfo.Forward_Switch;
        }
        // Read before this frame writes anything, so the later reset logic compares against what
        // the animator currently holds.
        int iAnimationState = m_anim.GetInteger("iActionState");
        m_RenewTime -= Time.deltaTime;
        if (m_CameraShockForTime3 > 0.0f)
        {
            m_CameraShockForTime3 -= Time.deltaTime;
            // ratio is the remaining time times the scale, clamped to 0..1, so the shake fades
            // linearly over the last 1/scale seconds. Example: scale 2 with 0.25 s left gives 0.5
            // of full amplitude. The frame that drives the timer to zero or below writes a zero
            // offset.
            float ratio = m_CameraShockForTime3 * m_CameraShockTimeScale;
            if (ratio < 0)
            {
                ratio = 0;
            }
            if (ratio > 1.0f)
            {
                ratio = 1.0f;
            }
            // Each axis uses a different sine frequency (100, 150, 200, times the factor), so the
            // three axes do not move in lockstep.
            m_CameraShockMove.x = Mathf.Sin(Time.time * 100 * m_CameraShockFactor) * m_CameraShock.x * ratio;
            m_CameraShockMove.y = Mathf.Sin(Time.time * 150 * m_CameraShockFactor) * m_CameraShock.y * ratio;
            m_CameraShockMove.z = Mathf.Sin(Time.time * 200 * m_CameraShockFactor) * m_CameraShock.z * ratio;
            this.cameraTransform.localPosition = m_CameraShockMove;
        }

        iCurrentState = m_anim.GetCurrentAnimatorStateInfo(0);
        iNextState = m_anim.GetNextAnimatorStateInfo(0);
        // EventUpdate returns how many events fired; the first iEventCnt entries of
        // m_OutEventValues hold them, in order.
        int iEventCnt =  m_PlayerAnimatorEventManager.EventUpdate(iCurrentState.nameHash,iCurrentState.normalizedTime,iNextState.nameHash,iNextState.normalizedTime,m_EventMagState1,m_EventMagState2);
        for(int i=0;i<iEventCnt;i++)
        {
            OnEvent(m_PlayerAnimatorEventManager.m_OutEventValues[i]);
        }
        // Leaving both hit states ends hit-stun, which unlocks steering and makes the player
        // hittable again.
        if (iCurrentState.nameHash != BeHit1 && iCurrentState.nameHash != BeHit2)
        {
            shortHit_Tag = 0;
        }

        bool bUseActionByTouch = false;
        // Motion blur is on only during Skill01 to Skill05.
        if (iCurrentState.nameHash == Skill01 || iCurrentState.nameHash == Skill02 || iCurrentState.nameHash == Skill03 || iCurrentState.nameHash == Skill04 || iCurrentState.nameHash == Skill05 )
        {
            m_MotionBlur.enabled = true;
        }
        else
        {
            m_MotionBlur.enabled = false;
        }
        m_CameraShockForTime_Comfigure -= Time.deltaTime;
        // Ends hit-stop: the animator speed is restored and a paused hit particle resumes, but
        // only while HP is above zero, so a dead player stays frozen.
        if (m_CameraShockForTime_Comfigure <= 0 && PlayerPropertyUpdate.Instance.m_props.m_basicProp.CurHP>0)
        {
            m_anim.speed = 1;
            if (m_AttackHitParticle != null&&m_AttackHitParticle.isPaused)
            {
                m_AttackHitParticle.Play();
            }
            
        }

  

        // Movement 
        Vector2 pos;
        pos.x = 0 ;
        pos.y = 0;
        // Joystick and axis input are summed, so either source or both together can drive
        // movement.
        if (GameGlobalInfo.JoystickPad1_Obj.active)
        {
            pos.x = moveJoystick.position.x;
            pos.y = moveJoystick.position.y;
        }
        pos.x += Input.GetAxis("Horizontal"); 
        pos.y += Input.GetAxis("Vertical"); 
        if (this.m_iPlayerNoMove == 1)
        {
            pos.x = 0;
            pos.y = 0;
        }
        // Attack01 to Attack04 lock movement after their first 20%, and BeHit1 locks it entirely.
        if (iCurrentState.normalizedTime > 0.2f)
        {
            if (iCurrentState.nameHash == Attack01 || iCurrentState.nameHash == Attack02 || iCurrentState.nameHash == Attack03 || iCurrentState.nameHash == Attack04)
            {
                pos.x = 0;
                pos.y = 0;
            }
        }
        if (iCurrentState.nameHash == BeHit1)
        {
            pos.x = 0;
            pos.y = 0;
        }
        // After normalizing, pos has length 1 with any input and 0 without, so forward is
        // effectively 0 or 1; the clamp below only guards rounding.
        pos = pos.normalized;
        float forward = pos.sqrMagnitude;
        // During hit-stun the old direction is kept, so the player cannot steer out of a hit.
        if (forward > 0.001 && shortHit_Tag < 0.01)
        {
            movementDirection = pos.x * cameraRight + pos.y * cameraForward;
            if (movementDirection.sqrMagnitude > 1)
            {
                movementDirection.Normalize();
            }
        }
        if (forward > 1)
        {
            forward = 1;
        }

        m_anim.SetFloat("fForward", forward);
        m_fForward = forward;
        // Example: at 60 fps with factor 7 and full input, the player moves about 0.117 units per
        // frame.
        float tmpSpeed = Time.deltaTime * m_fSpeedFactor * m_fForward;
        int bGrounded = 0 ;
        // The controller is moved only in the Ground state, and only horizontally, since y is
        // fixed at 0.
        if (iCurrentState.nameHash == Ground)
        {
            Vector3 normmovementDirection = new Vector3(movementDirection.x * tmpSpeed, 0, movementDirection.z * tmpSpeed);
            m_PlayerControl.Move(normmovementDirection);
        }

            // The button joystick is updated before its touch count is read below.
            m_ButJoystick.ManualUpdate();

        bool bSpaceKeyHold = Input.GetKey(KeyCode.Space);

        bool bAttackClick = false;
        bool bFatalHit = false;
        bool bBeHit1 = false;
        

        bool bKeyOne = false;
        bool bKeyTwo = false;
        bool bKeyThree = false;
        bool bKeyFour = false;
        // Touch buttons: attack state 1 sets the attack flag, and skill states 0 to 3 set keys one
        // to four. CheckSkills rejects only negative indices.
        if (GameGlobalInfo.PlayerJoystick != null)
        {
            if (GameGlobalInfo.PlayerJoystick.GetAttackState() ==1)
            {
                bAttackClick = true;
            }
            if (GameGlobalInfo.PlayerJoystick != null)
            {
                if (GameGlobalInfo.PlayerJoystick.GetSkillState(0) ==1)
                {
                    if (CheckSkills(0) == true)
                    {
                        bKeyOne = true;
                    }
                    Debug.Log("GetSkillState0");
                }
            }

            if (GameGlobalInfo.PlayerJoystick != null)
            {
                if (GameGlobalInfo.PlayerJoystick.GetSkillState(3) == 1)
                {
                    if (CheckSkills(3) == true)
                    {
                        bKeyFour = true;
                    }
                }
            }



            if (GameGlobalInfo.PlayerJoystick != null)
            {
                if (GameGlobalInfo.PlayerJoystick.GetSkillState(1) ==1)
                {
                    if (CheckSkills(1) == true)
                    {
                        bKeyTwo = true;
                    }
                }
            }
            if (GameGlobalInfo.PlayerJoystick != null)
            {
                if (GameGlobalInfo.PlayerJoystick.GetSkillState(2) ==1)
                {
                    if (CheckSkills(2) == true)
                    {
                       
                        bKeyThree = true;
                    }
                }
            }
        }
        // Keyboard, mouse and gamepad buttons count only when no touches are active, so touch play
        // is not doubled by other devices.
        if (this.m_ButJoystick.m_iTouchNum == 0)
        {
            if (Input.GetKey(KeyCode.LeftShift))
            {
                bFatalHit = true;
            }
            if (Input.GetMouseButton(1))
            {
                bAttackClick = true;
            }
            if (Input.GetKey(KeyCode.Alpha1))
            {
                bKeyOne = true;
            }
            if (Input.GetKey(KeyCode.Alpha2))
            {
                bKeyTwo = true;
            }
            if (Input.GetKey(KeyCode.Alpha3))
            {
                bKeyThree = true;
            }
            if (Input.GetKey(KeyCode.Alpha4))
            {
                bKeyFour = true;
            }
            if (Input.GetButton("J03"))
            {
                bAttackClick = true;
            }
            if (Input.GetButton("J02"))
            {
                bKeyThree = true;
            }
            if (Input.GetButton("J06"))
            {
                bKeyFour = true;
            }
            if (Input.GetButton("J01"))
            {
                bSpaceKeyHold = true;
            }
            if (Input.GetButton("J04"))
            {
                bKeyOne = true;
            }
            if (Input.GetButton("J05"))
            {
                bKeyTwo = true;
            }
        }
        if (iCurrentState.nameHash != Ground)
        {
            GameGlobalInfo.Run_Flag=0;
        }

        // The action is chosen by priority: fatal hit (30), then skills 50 to 53, then attack (3),
        // then boss hit (20), then space (2), else idle (0).
        if (bBeHit1)
        {
            this.m_iActionState_Tag = 5;
            m_anim.SetInteger("iActionState", 5);
            m_anim.SetInteger("iSkillLevel", 5);

        }
        else if (bFatalHit)
        {
            this.m_iActionState_Tag = 30;
        }
        else if (bKeyOne)
        {
            this.m_iActionState_Tag = 50;
        }
        else if (bKeyTwo)
        {
            this.m_iActionState_Tag = 51;
        }
        else if (bKeyThree)
        {
            this.m_iActionState_Tag = 52;
        }
        else if (bKeyFour)
        {
            this.m_iActionState_Tag = 53;
        }
        else if (bAttackClick == true)
        {
            this.m_iActionState_Tag = 3;
            m_iHoldAttackState = 1;
        }
        else if (iPlayerAttacked_Tag > 0)
        {
            this.m_iActionState_Tag = 20;

            iPlayerAttacked_Tag = 0;
        }
        else if (bSpaceKeyHold == true)
        {
            this.m_iActionState_Tag = 2;
        }
        else
        {
            this.m_iActionState_Tag = 0;
        }
        // A buffered attack is dropped in the first 10% of an attack state and in any non-attack
        // state, so it survives only while an attack is past its start.
        if (iCurrentState.nameHash == Attack01 || iCurrentState.nameHash == Attack02 || iCurrentState.nameHash == Attack03 || iCurrentState.nameHash == Attack04
            || iCurrentState.nameHash == Attack05 || iCurrentState.nameHash == Attack06 || iCurrentState.nameHash == Attack07 || iCurrentState.nameHash == Attack08)
        {
            if (iCurrentState.normalizedTime < 0.1f)
            {
                m_iHoldAttackState = 0;
            }
        }
        else
        {
            m_iHoldAttackState = 0;
        }
        if (m_iHoldAttackState == 1)
        {
            // A buffered attack overrides idle, boss-hit and space requests and is written to the
            // animator at once, so the combo can chain.
            if (this.m_iActionState_Tag == 0 || this.m_iActionState_Tag == 20 ||
                this.m_iActionState_Tag == 2)
            {
                this.m_iActionState_Tag = 3;

                m_anim.SetInteger("iActionState", this.m_iActionState_Tag);


            }
        }
        // Boss hits and fatal input are applied again after the buffer, so they still win over a
        // queued attack.
        if (iPlayerAttacked_Tag > 0)
        {
            this.m_iActionState_Tag = 20;

            iPlayerAttacked_Tag = 0;
        }
        if (bFatalHit)
        {
            this.m_iActionState_Tag = 30;

        }
        if (bBeHit1)
        {
            this.m_iActionState_Tag = 5;
            m_anim.SetInteger("iActionState", 5);
            m_anim.SetInteger("iSkillLevel", 5);

        }

        // Comparing against iStateTag makes UseSkills run once, on the frame a skill state starts.
        if (iCurrentState.nameHash == ShortSword_AttackSkill01 && iStateTag != ShortSword_AttackSkill01)
        {
            UseSkills(0);

        }
        else if (iCurrentState.nameHash == ShortSword_AttackSkill02 && iStateTag != ShortSword_AttackSkill02)
        {
            UseSkills(1);

        }
        else if (iCurrentState.nameHash == ShortSword_AttackSkill03 && iStateTag != ShortSword_AttackSkill03)
        {
            UseSkills(2);
        }
        else if (iCurrentState.nameHash == ShortSword_AttackSkill04 && iStateTag != ShortSword_AttackSkill04)
        {
            UseSkills(3);
        }

        iStateTag = iCurrentState.nameHash;

        // Only Ground writes the chosen code. In other states, a non-zero parameter that differs
        // from this frame's choice is cleared to 0, so an old request does not fire when the state
        // ends.
        if (iCurrentState.nameHash == Ground)
        {
            m_anim.SetInteger("iActionState", m_iActionState_Tag);
        }
        else
        {
            if (iAnimationState != 0)
            {
                if (iAnimationState != m_iActionState_Tag)
                {
                    m_anim.SetInteger("iActionState", 0);
                }
            }
        }
        if (PlayerPropertyUpdate.Instance.m_props.m_basicProp.CurHP <= 0)
        {
            // Checking both the current and the next state keeps the death crossfade from
            // restarting while it is already blending.
            if (iCurrentState.nameHash != dead && iNextState.nameHash != dead)
            {
                m_anim.CrossFade("dead",0.1f);
                if (m_AttackHitParticle != null)
                {
                    m_AttackHitParticle.Stop();
                    m_AttackHitParticle.gameObject.active = false;
                }
            }
        }
        this. m_StartInitFunc.m_BattleSceneNPCRefreshTable.m_dataIn.m_huguTransform = this.character.position;
        ground01.normal = character.up;
        // ground01 is refreshed from the character's current height every frame.
        ground01.distance = -character.position.y + cursorPlaneHeight;

        Vector3 offsetVector = Vector3.zero;
         offsetVector = facingDirection ;
        // The camera rig eases toward the player plus the fixed start offset plus facingDirection.
        theCamera.position =
        Vector3.SmoothDamp(theCamera.position, character.position + cameraOffsetPos + offsetVector, ref cameraVelocity, cameraSmoothing);
        camOffsetPos = theCamera.position - character.position;

        // Scale is the rest height divided by the current height, times 0.39, plus 0.61, clamped
        // to 0.61..1.5. Example: rest height gives 1.0; twice the rest height gives 0.805. X is
        // kept at 90% of Y.
        float shadowY = this.m_fShadowDist / (this.m_matPlayerBip01.position.y - this.m_matPlayerShadow.position.y)*0.39f+0.61f;
        if (shadowY > 1.5)
        {
            shadowY = 1.5f;
        }
        if (shadowY < 0.61f)
        {
            shadowY = 0.61f;
        }
        Vector3 Scale;
        Scale = this.m_matPlayerShadow.localScale;
        Scale.x = shadowY*0.9f;
        Scale.y = shadowY;
        this.m_matPlayerShadow.localScale= Scale;
        //navmeshagent control
        if (GameGlobalInfo.character_script.m_NavObj.enabled == true)
        {
            movementDirection = m_NavObj.velocity;
            movementDirection = movementDirection.normalized;
            forward = 1;
            m_anim.SetFloat("fForward", forward);
        }

        //rotation control
        if (movementDirection != Vector3.zero)
        {
            // A slerp factor of deltaTime times 10 turns the character about a sixth of the
            // remaining angle per frame at 60 fps.
            q.SetLookRotation(movementDirection, Vector3.up);
            base.transform.rotation = Quaternion.Slerp(base.transform.rotation, q, Time.deltaTime * 10);
        }

        // Cleared at the end of every Update, so the 1 set by OnAttacked acts as a pulse.
        m_anim.SetInteger("iBeHitted", 0);

    }

    /// <summary>
    /// Starts a shake with per-axis amplitude, duration dt, frequency factor and fade scale. A
    /// non-positive ScaleScale becomes 1, which fades over the final second; 0 would keep the ratio
    /// at 0.
    /// </summary>
    public void CameraShock(float x, float y, float z, float dt, float factor,float ScaleScale)
    {
        m_CameraShock.x = x;
        m_CameraShock.y = y;
        m_CameraShock.z = z;

        m_CameraShockForTime3 = dt;
        m_CameraShockFactor = factor;
        if (ScaleScale <= 0)
        {
            ScaleScale = 1;

        }
        m_CameraShockTimeScale = ScaleScale;
    }
    /// <summary>
    /// Looks up the shake row by id, caching it on first use, and applies it like the float
    /// overload. It returns null without changing the current shake when the table has no row for
    /// that id.
    /// </summary>
    public SData_ShockCameraProp CameraShock(int ShockCameraId)
    {
        int ShockCameraIndex = ShockCameraId;
        SData_ShockCameraProp outSProp = null;
        if (this.m_SData_ShockCameraProp[ShockCameraIndex] == null)
        {
            this.m_SData_ShockCameraProp[ShockCameraIndex] = SDataMgr.GetInstance().GetSDataHash<SData_ShockCameraProp>(SDataTableEnum.SData_ShockCameraProp, ShockCameraIndex);
        }
        if (this.m_SData_ShockCameraProp[ShockCameraIndex] != null)
        {
            SData_ShockCameraProp tmp_SData_ShockCameraProp = this.m_SData_ShockCameraProp[ShockCameraIndex];
            outSProp = tmp_SData_ShockCameraProp;
            m_CameraShock.x = tmp_SData_ShockCameraProp.degreemax_ux;
            m_CameraShock.y = tmp_SData_ShockCameraProp.degreemax_uy;
            m_CameraShock.z = tmp_SData_ShockCameraProp.degreemax_uz;

            m_CameraShockForTime3 = tmp_SData_ShockCameraProp.speedoffset_ts;
            m_CameraShockFactor = tmp_SData_ShockCameraProp.speedoffset_angle;
            m_CameraShockTimeScale = tmp_SData_ShockCameraProp.speedoffset_speed;
            if (m_CameraShockTimeScale <= 0)
            {
                m_CameraShockTimeScale = 1.0f;

            }
           
            return outSProp;
        }
        return null;
    }
    void OnEvent(EventValue pEvent)
    {
        int iEventType = pEvent.m_id;
        float fPara0 = pEvent.m_para0;
        float fPara1 = pEvent.m_para1;
        float fPara2 = pEvent.m_para2;
        int iCameraShockID = pEvent.m_cameraShockID;
        int pBindingFlag = pEvent.m_iParticleBindingFlag;
        bool bPlayTrigger = true;
        // These two event ids show their particle only while the player has movement input.
        if (iEventType == 6010101 || iEventType == 6010102)
        {
            if (m_fForward < 0.5)
            {
                bPlayTrigger = false;
            }
        }
        ParticleSystem pParticle = (ParticleSystem)pEvent.m_pUsedParticle;
        // The particle is placed on the character and parented to it only when the binding flag is
        // non-zero. Stop then Play restarts it if it is already running. It becomes
        // m_AttackHitParticle, which hit-stop pauses.
        if (pParticle && bPlayTrigger)
        {
            pParticle.gameObject.active = true;
            pParticle.transform.position = character.position;
            pParticle.transform.rotation = character.rotation;
            if (pBindingFlag != 0)
            {
                pParticle.transform.parent = character;
            }
            else
            {
                pParticle.transform.parent = null;
            }
            pParticle.Stop();
            pParticle.Play();
            m_AttackHitParticle = pParticle;
        }
        // The event category is the id divided by 1,000,000; for example, 6010101 gives 6.
        int iType = iEventType / 1000000;
        if (iType == (int)AnimatorEventType.Player)
        {
            int atkObjNum = 0;
            // Hit counts from both managers are summed. A negative shock id means shake plus
            // hit-stop only when something was hit, while a positive id (below) shakes on every
            // event.
            atkObjNum = m_EnemyMgrFunc.OnAttacked(iEventType, this.character, fPara0, fPara1, fPara2, pEvent.m_int);
            atkObjNum += m_EnemyMgr_Boss01Func.OnAttacked(iEventType, this.character, fPara0, fPara1, fPara2, pEvent.m_int);
            if (atkObjNum > 0 && iCameraShockID < 0)
            {
                int ShockCameraId = -iCameraShockID;
                SData_ShockCameraProp hShProp = CameraShock(ShockCameraId);
                if (hShProp != null)
                {
                    // Hit-stop freezes the animator for speedoffset_time seconds; Update restores
                    // it.
                    m_anim.speed = 0;
                    m_CameraShockForTime_Comfigure = hShProp.speedoffset_time;
                    if (m_AttackHitParticle != null)
                    {
                        this.m_AttackHitParticle.Pause();
                    }
                }
            }
        }
        else if (iType == (int)AnimatorEventType.Attack_S)
        {
            float fHP = PlayerPropertyUpdate.Instance.m_props.m_basicProp.CurHP;
            if (fHP <= 0)
            {
                // When this event fires at zero HP, the animator freezes.
                this.m_anim.speed = 0;
            }
        }
        else if (iType == (int)AnimatorEventType.System_timeScale)
        {
            // This sets the global time scale, which stays until another event changes it.
            Time.timeScale = fPara1;


        }
        else if (iType == (int)AnimatorEventType.System_CameraAnimation)
        {
            CameraAnimator.SetInteger("iCameraState", (int)fPara1);
            Debug.Log("iCameraState" + (int)fPara1);
        }
        else if (iType == (int)AnimatorEventType.Sound)
        {
            // Outside Ground, or while blending to a non-Ground state, sounds always play; while
            // in Ground, they play only with movement input.
            if (iCurrentState.nameHash != Ground || (iNextState.nameHash != 0 && iNextState.nameHash != Ground))
            {
                m_NowPlaySound = m_SoundEffectPoolMgr.Play(pEvent.m_iSoundID, this.transform.position);
            }
            else 
            {
                if (m_fForward>0)
                {
                    m_NowPlaySound = m_SoundEffectPoolMgr.Play(pEvent.m_iSoundID, this.transform.position);
                }
            }
        }
        // Any event of another type resets the camera animator state to 0.
        if (iType != (int)AnimatorEventType.System_CameraAnimation)
        {
            CameraAnimator.SetInteger("iCameraState", 0);
        }

        if (iCameraShockID > 0)
        {
            int ShockCameraId = iCameraShockID;
            CameraShock(ShockCameraId);



        }

    }
    void OnAttack(int number)
    {
        Debug.Log("Attack" + number);
       
    }

    public static Vector3 PlaneRayIntersection(Plane plane, Ray ray)
    {
        float dist;
        // Returns the point at the distance Plane.Raycast reports along the ray.
        plane.Raycast(ray, out dist);
        return ray.GetPoint(dist);
    }
    public static Vector3 ScreenPointToWorldPointOnPlane(Vector3 screenPoint, Plane plane, Camera lookingCam)
    {
        Ray ray = lookingCam.ScreenPointToRay(screenPoint);
        return PlaneRayIntersection(plane, ray);
    }

    void HandleCursorAlignment(Vector3 cursorWorldPos)
    {
        // Nothing is done until cursorObject is assigned.
        if (!cursorObject)
        {
            return;
        }

        // PHYSICS PLANE CASTING METHOD:

        // Set position of cursor
        cursorObject.position = cursorWorldPos;

        // Show OS hardware cursor?
        Screen.showCursor = (Input.mousePosition.x < 0 || Input.mousePosition.x > Screen.width
                || Input.mousePosition.y < 0 || Input.mousePosition.y > Screen.height) ? true : false;

        // Always rotate cursor according to character's facing direction
        Quaternion refACQ = cursorObject.rotation;
        if (facingDirection != Vector3.zero)
        {
            refACQ = Quaternion.LookRotation(facingDirection);
        }

        // Optional axis-constraint (always face cameras) + rotate to face movement direction
        Vector3 cursorScreenspace = Input.mousePosition - mainCamera.WorldToScreenPoint(base.transform.position + (character.up * cursorPlaneHeight));
        cursorScreenspace.z = 0;
        // Points the cursor from the character's screen anchor toward the mouse, expressed in
        // camera space; cursorFacingCamera blends this with the facing-based rotation.
        Quaternion cursorFaceCamera = theCamera.rotation * Quaternion.LookRotation(cursorScreenspace, -Vector3.forward);
        cursorObject.rotation = Quaternion.Slerp(refACQ, cursorFaceCamera, cursorFacingCamera);

        // Distance-to-camera scaling
        float planarDist = 0.1f * (Vector3.Dot(cursorWorldPos - theCamera.position, theCamera.forward));
        float desiredFinalScale = Mathf.Lerp(0.7f, 1.0f, Mathf.InverseLerp(0.5f, 4, facingDirection.magnitude));
        cursorObject.localScale = Vector3.one * Mathf.Lerp(planarDist, 1, cursorSmallerWithDistance) * desiredFinalScale;

        // Adjusting how much (glob + dist) mode is in effect
        if (Input.GetKey(KeyCode.O))
        {
            cursorFacingCamera += Time.deltaTime * 0.5f;
        }
        if (Input.GetKey(KeyCode.P))
        {
            cursorFacingCamera -= Time.deltaTime * 0.5f;
        }
        cursorFacingCamera = Mathf.Clamp01(cursorFacingCamera);
        if (Input.GetKey(KeyCode.K))
        {
            cursorSmallerWithDistance += Time.deltaTime * 0.5f;
        }
        if (Input.GetKey(KeyCode.L))
        {
            cursorSmallerWithDistance -= Time.deltaTime * 0.5f;
        }
        cursorSmallerWithDistance = Mathf.Clamp01(cursorSmallerWithDistance);
    }
    private void ReadAnimConfig( ) 
    {
        SDate_PlayerAnimEventConfig tmp_Data = new SDate_PlayerAnimEventConfig();
        // The event table is a text resource named after PlayerControlModelName. It is split into
        // rows on '\r', and row 0 is skipped as a header.
        string file = "SDataTable/" + PlayerControlModelName  ;

        TextAsset textAsset = (TextAsset)Resources.Load(file, typeof(TextAsset));
        string[] _autoStrings = textAsset.text.Split('\r');

        for (int i = 1; i < _autoStrings.Length; i++)
        {
            // InputData returns a positive value for a parsed row; other rows are skipped.
            int _load = tmp_Data.InputData(_autoStrings[i]);
            if (_load > 0)
            {
                AnimatorEventData sData = new AnimatorEventData();
                sData.m_iID = tmp_Data.nID;
                sData.m_iParticleBindingFlag = tmp_Data.size_w;
                sData.m_id = tmp_Data.type;
                sData.m_FrameSec = tmp_Data.size_z;
                sData.m_StateName = tmp_Data.stateName;
                sData.m_para2 = tmp_Data.cAngle2;
                sData.m_cameraShockID = tmp_Data.sTimes;

                sData.m_para0 = tmp_Data.cZoom;
                sData.m_para1 = tmp_Data.cAngle1;

                // Category 2 rows get a stopped particle instance spawned at the character, stored
                // on the event and in m_ActionPartileList. It is null when the prefab is missing.
                if ((tmp_Data.type / 1000000) == 2)
                {
                    ParticleSystem sResEffects = Resources.Load(tmp_Data.modelfile, typeof(ParticleSystem)) as ParticleSystem;
                    ParticleSystem sResEffects2 = null;
                    if (sResEffects)
                    {
                        sResEffects2 = (ParticleSystem)Object.Instantiate(sResEffects, this.character.position, this.character.rotation);
                        sResEffects2.gameObject.active = true;
                        sResEffects2.Stop();
                        if (sResEffects.gameObject != null)
                        {
                            sResEffects.gameObject.active = false;
                        }
                    }
                    sData.m_pUsedParticle = sResEffects2;
                    m_ActionPartileList.Add(sResEffects2);
                  
                }
                // Category 12 rows register their audio file with the sound pool and keep the
                // returned id for OnEvent.
                if ((tmp_Data.type / 1000000) == 12)
                {
                    int result = m_SoundEffectPoolMgr.AddAudioSource(tmp_Data.modelfile,1,true);
                    sData.m_iSoundID = result;
                }
                m_PlayerAnimatorEventManager.AddEvent(sData);
            }
        }
        // Sorted once after all rows are added; EventUpdate relies on the sorted order.
        m_PlayerAnimatorEventManager.SortEvent();
    }
    private float m_CameraShockForTime3;//画面振动时间
    private float m_CameraShockFactor;
    private float m_CameraShockTimeScale = 1.0f;
    /// <summary>
    /// Called by enemies to apply a hit. Hits are ignored while m_RenewTime is positive, while
    /// hit-stun exceeds 0.375, or when HP is zero.
    /// </summary>
    public void OnAttacked(EnemyData pEnemyData ,int number, Transform target, float attackRange, float damage,float minDot,int iRunFlag)
    {

        if (m_RenewTime > 0)
        {
            return;
        }
        float tattackRange = attackRange;
        Vector3 targetDist = character.position - target.position;
        float _distance = (targetDist).sqrMagnitude;
        // Against a boss, the player turns to face the attacker in defence, hit or Ground states.
        // movementDirection is set to the new forward so Update's rotation does not turn it back.
        // This happens even when the hit itself is later ignored.
        if (pEnemyData.m_bIsBoss)
        {
            if (iCurrentState.nameHash == Defense31 || iNextState.nameHash == Defense31 || iCurrentState.nameHash == Defense32 || iNextState.nameHash == Defense32 ||
                iCurrentState.nameHash == BeHit1 || iNextState.nameHash == BeHit1 || iCurrentState.nameHash == BeHit2 || iNextState.nameHash == BeHit2 ||
                iCurrentState.nameHash == Ground || iNextState.nameHash == Ground)
            {
                character.LookAt(target);
            }
            movementDirection = character.forward;
        }
        if (shortHit_Tag > 0.375f)
            return;

        iPlayerAttacked_Tag = 0;
        Vector3 curFromTargetDist;
        float fdot = 100;
        if (PlayerPropertyUpdate.Instance.m_props.m_basicProp.CurHP <= 0)
        {
            return;
        }
        // _distance is squared, so attackRange is a squared range: 4 means hits within 2 units.
        if (_distance < tattackRange)
        {
            // minDot below -1 skips the angle test, because fdot stays 100. Otherwise the player
            // must lie inside the attacker's cone; for example, 0.5 means within 60 degrees of its
            // forward.
            if (minDot >= -1)
            {
                curFromTargetDist = Vector3.Normalize(character.position - target.position);
                fdot = Vector3.Dot(target.forward, curFromTargetDist);

            }
            else
            {
                fdot = 100;
            }
            if (fdot > minDot)
            {
                if (this.m_iActionState_Tag == 30)
                {
                    damage *= 0.1f;
                }
                float ChangeMain_Parma = m_DData_PlayerProp.AddHP(-damage);

                CalcDmg(pEnemyData,  number);

                bool absorbtedhurting;
                float tFloat;
                tFloat = pEnemyData.m_npcPropertyUpdate.m_props.Dodge;
                absorbtedhurting = pEnemyData.m_npcPropertyUpdate.CallOut.IsDodge;
                m_anim.SetInteger("iBeHitted", 1);

                if (pEnemyData.m_bIsBoss)
                {
                    // A boss hit queues action state 20 for Update. If the player is already in a
                    // hit state, BeHit1 restarts from its beginning.
                    iPlayerAttacked_Tag = number;
                    if (iCurrentState.nameHash == BeHit1 || iCurrentState.nameHash == BeHit2)
                    {
                        m_anim.CrossFade("BeHit1", 0.0f, -1, 0.0f);
                    }
                }
               

                // iRunFlag picks the hit-stun range. Example: flag 2 gives 0.5 to 0.625, above
                // 0.375, so further hits are ignored until Update resets it; flags 0 and 7 or more
                // give 0 to 0.125, which allows hits to stack. The value also drives fBeHitFactor.
                if (iRunFlag == 0)
                {
                    shortHit_Tag = 0.0f + 0.125f * Random.value;
                }
                else if (iRunFlag == 1)
                {
                    shortHit_Tag = 0.25f + 0.125f * Random.value;

                }
                else if (iRunFlag == 2)
                {
                    shortHit_Tag = 0.5f + 0.125f * Random.value;

                }
                else if (iRunFlag == 3)
                {
                    shortHit_Tag = 0.75f + 0.125f * Random.value;

                }
                else if (iRunFlag == 4)
                {
                    shortHit_Tag = 0.75f + 0.125f * Random.value;

                }
                else if (iRunFlag == 5)
                {
                    shortHit_Tag = 0.25f + 0.375f * Random.value;

                }
                else if (iRunFlag == 6)
                {
                    shortHit_Tag = 0.5f + 0.375f * Random.value;

                }
                else
                {
                    shortHit_Tag = 0.0f + 0.125f * Random.value;
                }
                m_anim.SetFloat("fBeHitFactor", shortHit_Tag);
                m_ParticlePool_Attacked.Play(character);
            }
        }

    }
    /// <summary>
    /// Fills the enemy's update request as an attack with the given skill id and runs it once; it
    /// always returns true.
    /// </summary>
    private bool CalcDmg(EnemyData enemyData, int SkillId)
    {
        enemyData.m_npcPropertyUpdate.CallIn.m_Type = CDataIn_Update.CallType.Atack;
        enemyData.m_npcPropertyUpdate.CallIn.ShifterHneck = true;
        
        enemyData.m_npcPropertyUpdate.CallIn.SkillID= SkillId;
        enemyData.m_npcPropertyUpdate.CallOnce();
        return true;
    }

    /// <summary>
    /// Rejects only negative keys, so every touch skill press passes.
    /// </summary>
    private bool CheckSkills(int skillKey)
    {
        if (skillKey < 0)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Looks up the skill id in the selected player's m_Props list, after bounds-checking the key.
    /// It requests a skill use through CallActionOnce and, if the skill was used, releases the
    /// matching joystick button. It returns whether the skill was used.
    /// </summary>
    private bool UseSkills(int skillKey)
    {
        if (skillKey < 0)
        {
            return false;
        }
        if (skillKey >= Singleton<PlayerPropertyUpdate>.Instance.m_playerPropLst[GameGlobalInfo.g_PlayerSelectIndex].m_basicProp.m_Props.Count)
        {

            return false;
        }
        int iID = Singleton<PlayerPropertyUpdate>.Instance.m_playerPropLst[GameGlobalInfo.g_PlayerSelectIndex].m_basicProp.m_Props[skillKey];
        Singleton<PlayerPropertyUpdate>.Instance.m_playerPropLst[GameGlobalInfo.g_PlayerSelectIndex].CallIn.CallMotionType = CPlayerCall_In.PlayerMotionType.PlayerUseSkill;
        Singleton<PlayerPropertyUpdate>.Instance.m_playerPropLst[GameGlobalInfo.g_PlayerSelectIndex].CallIn.CallAttackSkillID = iID;
        Singleton<PlayerPropertyUpdate>.Instance.m_playerPropLst[GameGlobalInfo.g_PlayerSelectIndex].CallActionOnce();
        if (Singleton<PlayerPropertyUpdate>.Instance.m_playerPropLst[GameGlobalInfo.g_PlayerSelectIndex].CallMotion.IsSkillUsed && GameGlobalInfo.PlayerJoystick != null)
        {
        
            GameGlobalInfo.PlayerJoystick.Releaseskills(skillKey);
        }
        return Singleton<PlayerPropertyUpdate>.Instance.m_playerPropLst[GameGlobalInfo.g_PlayerSelectIndex].CallMotion.IsSkillUsed;
    }

    public void HidePlayer()
    {
        // Deactivates every event particle instance; null entries, from missing prefabs, are
        // skipped.
        foreach (ParticleSystem iter in m_ActionPartileList)
        {
            if (iter != null)
            {
                iter.gameObject.active = false;
            }
        }
    }

}
