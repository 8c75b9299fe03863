/*
 * Registers every enemy in the scene and drives it each frame: shadow and HP-bar placement,
 * AI-driven animation, death handling and hits taken from the player. Start collects the active
 * objects tagged "Enemy", and the AddEnemyNPC overloads build one EnemyData each: stats, an
 * SGBattleNpcAI, and an index into a shared cache of AnimatorEventMgr read from per-prefab config
 * text. Update rebuilds m_EnemysProcessArray with the enemies inside the render radius on one
 * frame in eleven, then works through that list. For each enemy it feeds the AI, turns the AI
 * state into Animator cross-fades and rotation, and sends the animation events it collects to
 * OnEvent. OnAttacked is the entry point for the player's attacks: it filters the same process
 * list by a squared radius and a facing cone, runs CalcDmg, and then shows numbers, bars and the
 * hit reaction. Several values are shared through static GameGlobalInfo fields: the player
 * position, the nearest-target record, the character script and the battle UI.
 */
using System.Collections;
using UnityEngine;

public class EnemyMgr : MonoBehaviour {
    /// <summary>
    /// Both values are squared distances, compared against sqrMagnitude so no square root is
    /// needed; the render value corresponds to a radius of about 509 units (the square root of
    /// 259000).
    /// </summary>
    private enum EnemyAction_Distance
    {
        EnemyAction_DistanceSqr_Render = 259000,
        EnemyAction_DistanceSqr_AI = 1000,
    }

    /// <summary>
    /// Number of valid entries at the front of m_EnemysProcessArray; the refresh pass resets it to
    /// 0 and rebuilds it, and OnAttacked iterates only up to it.
    /// </summary>
    public int m_EnemysProcessCount = 0;
    int m_iUpdateCount = 0;
    /// <summary>
    /// Frame counter for the refresh pass: the check runs while it is above 10 and resets it to 0,
    /// and each Update ends by adding 1, so the process list is rebuilt once every 11 frames and is
    /// empty for the first 11 frames after start.
    /// </summary>
    int m_iWorkCounter2 = 0;
    /// <summary>
    /// Index of the block of m_processEnemyBlockMaxCount entries handled this frame; it wraps to 0
    /// when it reaches the number of blocks.
    /// </summary>
    int m_iWorkCounter = 0;
    /// <summary>
    /// Count of filled slots in m_EnimEventMrgArray; it is also the slot that the next newly loaded
    /// config goes into.
    /// </summary>
    int m_iAnimEventMgrCount = 0;
    public ParticlePool m_ParticlePool1 = null;
    public SoundEffectPoolMgr m_SoundEffectPoolMgr = null;
    public int m_SoundEffectPoolIndex_Attacked = 0;

	/// <summary>
	/// Every registered enemy in registration order, which is also the order GetEnemyData indexes;
	/// nothing in this class removes entries, so dead enemies stay here.
	/// </summary>
	public ArrayList m_EnemysArray = new ArrayList();//敌人数据
    /// <summary>
    /// Has fixed room for 1000 entries; the refresh pass writes one slot per enemy inside the
    /// render radius, so more than 1000 such enemies at once would run past the end. Entries past
    /// m_EnemysProcessCount are left over from earlier passes and are not read.
    /// </summary>
    public EnemyData[] m_EnemysProcessArray = new EnemyData[1000];
    /// <summary>
    /// Block size for spreading work across frames; because it exceeds the 1000-slot process array,
    /// count / 100000 + 1 is always 1, so every frame processes the whole list from index 0.
    /// </summary>
    int m_processEnemyBlockMaxCount = 100000;
    /// <summary>
    /// Cache of parsed animation-event configs, one per distinct enemy object name, shared by all
    /// enemies with that name through EnemyData.m_npcAnimIndex; it holds 100 names.
    /// </summary>
    AnimatorEventMgr[] m_EnimEventMrgArray = new AnimatorEventMgr[100];
    /// <summary>
    /// Countdown in unscaled seconds for the end-of-battle sequence; -1 means idle, and it is set
    /// to 15 when the enemy named boss_jiangwang dies.
    /// </summary>
    float m_happyEndTimer = -1.0f;

    /// <summary>
    /// Pool for the spawn effect; AddEnemyNPC plays it only when it is non-null, and Start creates
    /// it after registering the scene enemies.
    /// </summary>
    public ParticlePool m_ParticlePool_MonsterBorn = null;
    public int m_SoundEffectPoolIndex_KongQiQiang = 0;

    public UnityEngine.GameObject m_EnemyMgrObj = null;
    /// <summary>
    /// Component found on the AEnemyMgr object; OnEvent reads its m_BattleSceneNPCRefreshTable when
    /// an enemy dies.
    /// </summary>
    public StartInit StartInitFunc = null;
    /// <summary>
    /// State hashes are built in Start from full paths with the "Base Layer." prefix, because they
    /// are compared with AnimatorStateInfo.nameHash and passed to CrossFade.
    /// </summary>
    int anim_Run = 0;
    int anim_npc_battle_idle = 0;
    int anim_npc_idle01 = 0;
    int anim_npc_idle02 = 0;

    int anim_npc_BeHit1 = 0;
    int anim_npc_BeHit2 = 0;

    int anim_npc_Attack1 = 0;
    int anim_npc_Attack_Skill1 = 0;

    int anim_npc_Ground = 0;
    int anim_npc_RageAction01 = 0;
    int anim_npc_RageAction02 = 0;

    Transform m_MainCameraTransform = null;

    /// <summary>
    /// Number of successful registrations; a negative instance id passed to AddEnemyNPC becomes
    /// this value plus one.
    /// </summary>
    public int m_iEnemyCount = 0;

    /// <summary>
    /// Scratch vectors reused by the per-frame loops, so a value written in one step must be fully
    /// assigned again before the next use.
    /// </summary>
    Vector3 tmpVec3 = new Vector3();
    Vector3 tmpNeedRotVec3 = new Vector3();
    MyGUIGL m_MyGUIGL = null;
    MyGUI_ProgressBar m_MyGUIProgressBar = null;

    /// <summary>
    /// When 1, OnAttacked returns 0 at once; the boss death sets it, and Update1 also uses it to
    /// force battle stand mode 0.
    /// </summary>
    public int m_iNoAttack = 0;
    /// <summary>
    /// Shown when the end-of-battle countdown enters its second phase.
    /// </summary>
    public GameObject m_CombatResObj = null;
    public Color m_tmpColor = new Color();

    /// <summary>
    /// Order matters here: the sound manager and StartInit must be set before the enemy loop,
    /// because AddEnemyNPC reads the animation configs, and those register sounds with
    /// m_SoundEffectPoolMgr.
    /// </summary>
    void Start () {
        // Unity returns only active objects with this tag, so enemies that are inactive at scene
        // load are not registered.
        GameObject[] tmpEnemyGameObjArray = GameObject.FindGameObjectsWithTag("Enemy");

        // Every scene-placed enemy is registered with _type 1.
        int n = 1;

        // Camera.main needs a camera tagged MainCamera; the transform is kept so the HP-state
        // nodes can face it.
        m_MainCameraTransform = UnityEngine.Camera.main.transform;
        GameObject objMainCamera = GameObject.Find("Main Camera");
        if (objMainCamera)
        {
            // Both GUI components live on the object named "Main Camera"; OnAttacked draws damage
            // text only when m_MyGUIGL was found, and then also uses m_MyGUIProgressBar.
            m_MyGUIGL = objMainCamera.GetComponent<MyGUIGL>();
            m_MyGUIProgressBar = objMainCamera.GetComponent<MyGUI_ProgressBar>();
        }
        m_SoundEffectPoolMgr = SoundEffectPoolMgr.GetInstance();

        m_EnemyMgrObj = GameObject.Find("AEnemyMgr");
        if (m_EnemyMgrObj)
        {
            StartInitFunc = m_EnemyMgrObj.GetComponent<StartInit>();
        }

        int iCount = 0;
        foreach (GameObject go in tmpEnemyGameObjArray)
        {
            {
                // The optional NPCAIBlockParam component on a placed enemy supplies its patrol
                // area, movement limit and attack radii.
                NPCAIBlockParam NPCAIBlockParamComp = go.GetComponent<NPCAIBlockParam>();
                if (NPCAIBlockParamComp == null)
                {
                    // Without the component, the patrol centre is the object's own x and z and
                    // every size keeps the -10001 default, so AddEnemyNPC substitutes a 20 by 20
                    // patrol area and a 30 by 30 movement limit. Instance ids come out as 1, 2, 3
                    // and so on in the order the tag search returns the objects.
                    EnemyData tmpNpcData1 = AddEnemyNPC(go, -1, m_iEnemyCount + 1, n, go.transform.position, go.transform.rotation, go.transform.position.x, go.transform.position.z);
                }
                else
                {
                    EnemyData tmpNpcData1 = AddEnemyNPC(go, -1, m_iEnemyCount + 1, n, go.transform.position, go.transform.rotation, NPCAIBlockParamComp.fPatrolX0_Idle, NPCAIBlockParamComp.fPatrolZ0_Idle, NPCAIBlockParamComp.fPatrolW_Idle, NPCAIBlockParamComp.fPatrolH_Idle, NPCAIBlockParamComp.fGotoLimitX0, NPCAIBlockParamComp.fGotoLimitZ0, NPCAIBlockParamComp.fGotoLimitW, NPCAIBlockParamComp.fGotoLimitH, NPCAIBlockParamComp.fAttackGotoRadius, NPCAIBlockParamComp.fAttackRadius);
                }
            }
        }
        Debug.Log("count:" + iCount);

        ParticleSystem[] tmpParticleSystemArray = new ParticleSystem[1];
        ParticleSystem tmpParticleSystem = new ParticleSystem();
        // The monster_Hit_1 effect fills m_ParticlePool1, which OnAttacked plays on every enemy it
        // damages.
        tmpParticleSystemArray[0] = Resources.Load("Art/Effect/Prefab/monster_Hit_1", typeof(ParticleSystem)) as ParticleSystem;
        m_ParticlePool1 = new ParticlePool();
        m_ParticlePool1.Init(tmpParticleSystemArray, 1, 50, true);

        // This sound index is played by OnEvent each time a dead enemy's linked scene object is
        // switched off.
        m_SoundEffectPoolIndex_KongQiQiang=m_SoundEffectPoolMgr.AddAudioSource("Art/Sound/2/guanbi_qiang", 1, true);

        // The spawn-effect pool is created only after the scene enemies above were registered, so
        // they get no spawn effect; enemies added later do.
        tmpParticleSystemArray[0] = Resources.Load("Art/Effect/Prefab/monster_born_1", typeof(ParticleSystem)) as ParticleSystem;
        m_ParticlePool_MonsterBorn = new ParticlePool();
        m_ParticlePool_MonsterBorn.Init(tmpParticleSystemArray, 1, 10, true);

        anim_Run = Animator.StringToHash("Base Layer.Run");
        anim_npc_battle_idle = Animator.StringToHash("Base Layer.BattleIdle");
        // anim_npc_BeHit2 holds the hash of the state named BeHit1, which is the state OnAttacked
        // cross-fades into by name; the no-animation death check in Update compares against this
        // field for that reason.
        anim_npc_BeHit2 = Animator.StringToHash("Base Layer.BeHit1");
        anim_npc_BeHit1 = Animator.StringToHash("Base Layer.BeHit2");
        anim_npc_idle01 = Animator.StringToHash("Base Layer.Idle01");
        anim_npc_idle02 = Animator.StringToHash("Base Layer.Idle02");

        anim_npc_Attack1 = Animator.StringToHash("Base Layer.Attack01");
        anim_npc_Attack_Skill1 = Animator.StringToHash("Base Layer.AttackSkill01");

        anim_npc_Ground = Animator.StringToHash("Base Layer.Ground");
        anim_npc_RageAction01 = Animator.StringToHash("Base Layer.RageAction01");
        anim_npc_RageAction02 = Animator.StringToHash("Base Layer.RageAction02");

        // The player's controller script is cached globally; OnAttacked and OnEvent call into it
        // without a null check.
        if (GameGlobalInfo.character)
        {
            GameGlobalInfo.character_script = GameGlobalInfo.character.GetComponent<PlayerMoveController_Actions>();
        }

        {
            // Each pair below stores a value in a DataInt or DataFloat and logs the value read
            // back next to the one stored, across small, large and negative values, so a mismatch
            // shows up in the log.
            DataInt _tmpInt1 = new DataInt();
            int _initValue = (int)1;
            _tmpInt1.SetValue(_initValue);
            Debug.Log("vvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvv:\t" + _tmpInt1.GetValue() + " ; " + _initValue);

            _initValue = (int)100;
            _tmpInt1.SetValue(_initValue);
            Debug.Log("vvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvv:\t" + _tmpInt1.GetValue() + " ; " + _initValue);

            _initValue = (int)100000;
            _tmpInt1.SetValue(_initValue);
            Debug.Log("vvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvv:\t" + _tmpInt1.GetValue() + " ; " + _initValue);

            _initValue = (int)-1934653839;
            _tmpInt1.SetValue(_initValue);
            Debug.Log("vvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvv:\t" + _tmpInt1.GetValue() + " ; " + _initValue);

            _initValue = (int)1934653839;
            _tmpInt1.SetValue(_initValue);
            Debug.Log("vvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvv:\t" + _tmpInt1.GetValue() + " ; " + _initValue);

            DataFloat _tmpFloat1 = new DataFloat();
            float _initValue2 = (float)1.1234567f;
            _tmpFloat1.SetValue(_initValue2);
            Debug.Log("vvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvv:\t" + _tmpFloat1.GetValue() + " ; " + _initValue2);

            _initValue2 = (float)100.123456f;
            _tmpFloat1.SetValue(_initValue2);
            Debug.Log("vvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvv:\t" + _tmpFloat1.GetValue() + " ; " + _initValue2);

            _initValue2 = (float)100000.125f;
            _tmpFloat1.SetValue(_initValue2);
            Debug.Log("vvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvv:\t" + _tmpFloat1.GetValue() + " ; " + _initValue2);

            _initValue2 = (float)-10987654321.0f;
            _tmpFloat1.SetValue(_initValue2);
            Debug.Log("vvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvv:\t" + _tmpFloat1.GetValue() + " ; " + _initValue2);

            _initValue2 = (float)10987654321.0f;
            _tmpFloat1.SetValue(_initValue2);
            Debug.Log("vvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvv:\t" + _tmpFloat1.GetValue() + " ; " + _initValue2);
        }
    }

    //type 标准战斗场景如何配置的说明，1单个怪物点，2几个怪物的的点，3，几伙怪物的点
    public EnemyData AddEnemyNPC(GameObject _obj, int _enemyType, int _enemyInstanceId, int _type,
        Vector3 _pos,
        Quaternion _rotation,
        float fPatrolX0_Idle = -10001,
        float fPatrolZ0_Idle = -10001,
        float fPatrolW_Idle = -10001,
        float fPatrolH_Idle = -10001,
        float fGotoLimitX0 = -10001,
        float fGotoLimitZ0 = -10001,
        float fGotoLimitW = -10001,
        float fGotoLimitH = -10001,

        float fAttackGotoRadius = 10.0f,
        float fAttackRadius = 3.5f
        )
    {
        // Builds an EnemyData for an existing object, registers it and returns it; a null object
        // returns null. The object needs an Animator and child transforms named Bip01 and
        // CJ_Shadow_001, because those are used without checks.
        GameObject obj1 = _obj;
        if (obj1 == null)
        {
            return null;
        }
        obj1.active = true;

        // A negative id is replaced by the next count: with 3 enemies already registered the new
        // one gets 4. Explicit ids are taken as given, so duplicates are possible.
        if (_enemyInstanceId < 0)
        {
            _enemyInstanceId = m_iEnemyCount + 1;
        }
        //生成数据
        EnemyData tmpEnemyData = new EnemyData();
        tmpEnemyData.m_iInstanceId = _enemyInstanceId;
        tmpEnemyData.enemyType = _enemyType;

        tmpEnemyData.m_type = _type;

        tmpEnemyData.m_Object = obj1;
        tmpEnemyData.m_Transform = obj1.transform;
        tmpEnemyData.m_Rigidbody = obj1.GetComponent<Rigidbody>();
        tmpEnemyData.m_Animator = obj1.GetComponent<Animator>();

        // These are starting values; m_maxhp is overwritten below by GetHPValue once the property
        // block has been initialised.
        tmpEnemyData.m_fAnimSpeed = 1.0f;

        tmpEnemyData.m_hitCount = 10;
        tmpEnemyData.m_maxhp = 6000;
        tmpEnemyData.m_moveSpeed = 1000;
        tmpEnemyData.m_attackspeed = 100;
        tmpEnemyData.m_maxhpUpdate = tmpEnemyData.m_maxhp;
        tmpEnemyData.m_moveSpeedUpdate = tmpEnemyData.m_moveSpeed;
        tmpEnemyData.m_attackspeedUpdate = tmpEnemyData.m_attackspeed;
        tmpEnemyData.attackFactor = 0.8f;

        tmpEnemyData.m_Object.active = true;
        tmpEnemyData.m_Animator.speed = 1.0f;

        // The birth position comes from the object's transform rather than from _pos, and
        // wandering in Update1 is centred on it.
        tmpEnemyData.m_birthPosLast = tmpEnemyData.m_Transform.position;
        tmpEnemyData.m_npcMoveTargetPosLast = tmpEnemyData.m_birthPosLast;

        // m_timer2 is the wander re-target timeout in seconds; m_fForwardDest starts anywhere in
        // [0.3, 1.0) so idle enemies do not all move at the same pace.
        tmpEnemyData.m_timer2 = 5.0f;
        tmpEnemyData.m_fForwardDest = 0.3f + Random.value * 0.7f;

        tmpEnemyData.m_headBone = tmpEnemyData.m_Transform.Find("Bip01");
        tmpEnemyData.m_shadowUI_1 = tmpEnemyData.m_Transform.Find("CJ_Shadow_001"); ;
        // Rest-pose height of the Bip01 bone above the shadow; each frame the shadow is scaled by
        // this rest height divided by the current height, as explained in Update.
        tmpEnemyData.m_HeadHightOffset = tmpEnemyData.m_headBone.position.y - tmpEnemyData.m_shadowUI_1.position.y;

        // Both nodes may be missing; Update moves m_hpState only when it is non-null.
        tmpEnemyData.m_hpState = tmpEnemyData.m_Transform.Find("HPState02");
        tmpEnemyData.m_hpStateSliteHp = tmpEnemyData.m_Transform.Find("HPState02/HP01");

        SData_PlayerProp tmpCalNpcHpLevelProp_Last = SDataMgr.GetInstance().GetSDataHash<SData_PlayerProp>(SDataTableEnum.SData_PlayerProp, 200001);
        // The level argument 50 and the property record fetched above set up the stat block that
        // GetHPValue and the damage calculation read.
        tmpEnemyData.m_npcPropertyUpdate.Init(50, tmpCalNpcHpLevelProp_Last);//现在初始化，服务器会修改此值

        tmpEnemyData.m_maxhp = tmpEnemyData.GetHPValue();

        // Enemies that share an object name share one parsed config. The first one loads it into
        // the next free cache slot; if no config file exists, m_npcAnimIndex stays -1, no
        // animation events are handled for that enemy, and every later enemy with that name tries
        // the load again.
        int npcAnimIndex = -1;
        tmpEnemyData.m_npcAnimIndex = -1;
        for (int i = 0; i < m_iAnimEventMgrCount; i++)
        {
            if (m_EnimEventMrgArray[i] != null && m_EnimEventMrgArray[i].m_Name == tmpEnemyData.m_Object.name)
            {
                npcAnimIndex = i;
                break;
            }
        }
        if (npcAnimIndex != -1)
        {
            tmpEnemyData.m_npcAnimIndex = npcAnimIndex;
        }
        else
        {
            AnimatorEventMgr tmpAnimatorEventMgr1 = ReadAnimConfig(tmpEnemyData.m_Object.name);
            if (tmpAnimatorEventMgr1 != null)
            {
                m_EnimEventMrgArray[m_iAnimEventMgrCount] = tmpAnimatorEventMgr1;
                tmpEnemyData.m_npcAnimIndex = m_iAnimEventMgrCount;
                m_iAnimEventMgrCount++;
            }
        }

        {//方便检查，必要的断点
            // With the default -10001 this test is false, because -10001 is greater than -100000;
            // it is the width test below that replaces the defaults.
            if (fPatrolX0_Idle <= -100000.0f && fPatrolZ0_Idle <= 100000.0f)
            {
                fPatrolX0_Idle = tmpEnemyData.m_birthPosLast.x;
                fPatrolZ0_Idle = tmpEnemyData.m_birthPosLast.z;
            }
            // A negative width means no area was given: centre it on the birth point and use 20 by
            // 20 for patrol, and 30 by 30 for the movement limit below.
            if (fPatrolW_Idle < 0.0f)
            {
                fPatrolX0_Idle = tmpEnemyData.m_birthPosLast.x;
                fPatrolZ0_Idle = tmpEnemyData.m_birthPosLast.z;
                fPatrolW_Idle = 20.0f;
                fPatrolH_Idle = 20.0f;
            }
            if (fGotoLimitX0 <= -100000.0f && fGotoLimitZ0 <= 100000.0f)
            {
                fGotoLimitX0 = tmpEnemyData.m_birthPosLast.x;
                fGotoLimitZ0 = tmpEnemyData.m_birthPosLast.z;
            }
            if (fGotoLimitW < 0.0f)
            {
                fGotoLimitX0 = tmpEnemyData.m_birthPosLast.x;
                fGotoLimitZ0 = tmpEnemyData.m_birthPosLast.z;
                fGotoLimitW = 30.0f;
                fGotoLimitH = 30.0f;
            }
        }

        // The AI takes half-extents, so a 20-wide patrol area becomes a radius of 10 and a 30-wide
        // limit becomes 15; the patrol centre is _pos, and searchDistance is the attack-approach
        // radius (10 by default).
        NpcData_Out tmpNpcData_Out1 = new NpcData_Out();
        tmpNpcData_Out1.patrolCenterPos = _pos;
        tmpNpcData_Out1.patrolRadius.x = fPatrolW_Idle * 0.5f;
        tmpNpcData_Out1.patrolRadius.y = fPatrolH_Idle * 0.5f;
        tmpNpcData_Out1.maxMoveBackRadius.x = fGotoLimitW * 0.5f;
        tmpNpcData_Out1.maxMoveBackRadius.y = fGotoLimitH * 0.5f;
        tmpNpcData_Out1.searchDistance = fAttackGotoRadius;
        tmpEnemyData.m_npcAI = new SGBattleNpcAI();
        tmpEnemyData.m_npcAI.Init(tmpNpcData_Out1);
        // m_reborn is set to 5 seconds on the new AI instance.
        tmpEnemyData.m_npcAI.m_reborn = 5.0f;

        // A new enemy is only stored here; it joins m_EnemysProcessArray, and so gets updates and
        // can be hit, at the next refresh pass, up to 11 frames later.
        m_EnemysArray.Add(tmpEnemyData);
        m_iEnemyCount++;

        if (m_ParticlePool_MonsterBorn != null)
        {
            m_ParticlePool_MonsterBorn.Play(tmpEnemyData.m_Transform);
        }

        return tmpEnemyData;
    }

    //type 标准战斗场景如何配置的说明，1单个怪物点，2几个怪物的的点，3，几伙怪物的点
    public EnemyData AddEnemyNPC(string _objname, int _enemyType, int _enemyInstanceId, int _type,
        Vector3 _pos,
        Quaternion _rotation,
        float fPatrolX0_Idle = -10001,
        float fPatrolZ0_Idle = -10001,
        float fPatrolW_Idle = -10001,
        float fPatrolH_Idle = -10001,
        float fGotoLimitX0 = -10001,
        float fGotoLimitZ0 = -10001,
        float fGotoLimitW = -10001,
        float fGotoLimitH = -10001,
        float fAttackGotoRadius = 10.0f,
        float fAttackRadius = 3.5f,
        float _ScaleFactor = 1.0f
        )
    {
        // Instantiates the prefab at Resources path Enemy/<name> at the given pose, then registers
        // it through the GameObject overload.
        GameObject obj1 = (GameObject)Instantiate((GameObject)Resources.Load("Enemy/" + _objname, typeof(GameObject)), _pos, _rotation);
        if (obj1 == null)
        {
            return null;
        }
        // Giving the clone the bare prefab name matters: it is the key for the animation-config
        // cache and the file name ReadAnimConfig loads from SDataTable.
        obj1.name = _objname;

        EnemyData tmpEnemyData1 = AddEnemyNPC(obj1, _enemyType, _enemyInstanceId, _type, _pos, _rotation, fPatrolX0_Idle, fPatrolZ0_Idle, fPatrolW_Idle, fPatrolH_Idle, fGotoLimitX0, fGotoLimitZ0,
            fGotoLimitW, fGotoLimitH, fAttackGotoRadius, fAttackRadius);

        // The scale factor is clamped to [0.8, 1.2] and multiplies the prefab's own localScale, so
        // 1.5 becomes 1.2 and 0.5 becomes 0.8.
        if (_ScaleFactor < 0.8f)
        {
            _ScaleFactor = 0.8f;
        }
        if (_ScaleFactor > 1.2f)
        {
            _ScaleFactor = 1.2f;
        }
        tmpEnemyData1.m_Object.transform.localScale *= _ScaleFactor;

        return tmpEnemyData1;
    }

    //type 标准战斗场景如何配置的说明，1单个怪物点，2几个怪物的的点，3，几伙怪物的点
    public EnemyData AddEnemyNPC(GameObject _obj, int _enemyType, int _enemyInstanceId, int _type,
        NpcData_Out _npcdata_out
        )
    {
        // Same registration as the positional GameObject overload, except that the AI is
        // configured from a prepared NpcData_Out. It applies no default patrol area, does not set
        // m_reborn and plays no spawn effect.
        GameObject obj1 = _obj;
        if (obj1 == null)
        {
            return null;
        }
        obj1.active = true;

        if (_enemyInstanceId < 0)
        {
            _enemyInstanceId = m_iEnemyCount + 1;
        }
        //生成数据
        EnemyData tmpEnemyData = new EnemyData();
        tmpEnemyData.m_iInstanceId = _enemyInstanceId;
        tmpEnemyData.enemyType = _enemyType;

        tmpEnemyData.m_type = _type;

        tmpEnemyData.m_Object = obj1;
        tmpEnemyData.m_Transform = obj1.transform;
        tmpEnemyData.m_Rigidbody = obj1.GetComponent<Rigidbody>();
        tmpEnemyData.m_Animator = obj1.GetComponent<Animator>();

        tmpEnemyData.m_fAnimSpeed = 1.0f;

        tmpEnemyData.m_hitCount = 10;
        tmpEnemyData.m_maxhp = 6000;
        tmpEnemyData.m_moveSpeed = 1000;
        tmpEnemyData.m_attackspeed = 100;
        tmpEnemyData.m_maxhpUpdate = tmpEnemyData.m_maxhp;
        tmpEnemyData.m_moveSpeedUpdate = tmpEnemyData.m_moveSpeed;
        tmpEnemyData.m_attackspeedUpdate = tmpEnemyData.m_attackspeed;
        tmpEnemyData.attackFactor = 0.8f;

        tmpEnemyData.m_Object.active = true;
        tmpEnemyData.m_Animator.speed = 1.0f;

        tmpEnemyData.m_birthPosLast = tmpEnemyData.m_Transform.position;
        tmpEnemyData.m_npcMoveTargetPosLast = tmpEnemyData.m_birthPosLast;

        tmpEnemyData.m_timer2 = 5.0f;
        tmpEnemyData.m_fForwardDest = 0.3f + Random.value * 0.7f;

        tmpEnemyData.m_headBone = tmpEnemyData.m_Transform.Find("Bip01");
        tmpEnemyData.m_shadowUI_1 = tmpEnemyData.m_Transform.Find("CJ_Shadow_001"); ;
        tmpEnemyData.m_HeadHightOffset = tmpEnemyData.m_headBone.position.y - tmpEnemyData.m_shadowUI_1.position.y;

        tmpEnemyData.m_hpState = tmpEnemyData.m_Transform.Find("HPState02");
        tmpEnemyData.m_hpStateSliteHp = tmpEnemyData.m_Transform.Find("HPState02/HP01");

        SData_PlayerProp tmpCalNpcHpLevelProp_Last = SDataMgr.GetInstance().GetSDataHash<SData_PlayerProp>(SDataTableEnum.SData_PlayerProp,200001);
        tmpEnemyData.m_npcPropertyUpdate.Init(50, tmpCalNpcHpLevelProp_Last);//现在初始化，服务器会修改此值

        tmpEnemyData.m_maxhp = tmpEnemyData.GetHPValue();

        int npcAnimIndex = -1;
        tmpEnemyData.m_npcAnimIndex = -1;
        for (int i = 0; i < m_iAnimEventMgrCount; i++)
        {
            if (m_EnimEventMrgArray[i] != null && m_EnimEventMrgArray[i].m_Name == tmpEnemyData.m_Object.name)
            {
                npcAnimIndex = i;
                Debug.Log("enemy:" + tmpEnemyData.m_iInstanceId);
                Debug.Log("enemy:");
                break;
            }
        }
        if (npcAnimIndex != -1)
        {
            tmpEnemyData.m_npcAnimIndex = npcAnimIndex;
        }
        else
        {
            AnimatorEventMgr tmpAnimatorEventMgr1 = ReadAnimConfig(tmpEnemyData.m_Object.name);
            if (tmpAnimatorEventMgr1 != null)
            {
                m_EnimEventMrgArray[m_iAnimEventMgrCount] = tmpAnimatorEventMgr1;
                tmpEnemyData.m_npcAnimIndex = m_iAnimEventMgrCount;
                m_iAnimEventMgrCount++;
            }
        }

        // This overload does not assign a new SGBattleNpcAI; it calls Init on whatever m_npcAI the
        // new EnemyData already holds.
        tmpEnemyData.m_npcAI.Init(_npcdata_out);

        m_EnemysArray.Add(tmpEnemyData);
        m_iEnemyCount++;

        return tmpEnemyData;
    }

    //type 标准战斗场景如何配置的说明，1单个怪物点，2几个怪物的的点，3，几伙怪物的点
    public EnemyData AddEnemyNPC(string _objname, int _enemyType, int _enemyInstanceId, int _type,
        NpcData_Out _npcdata_out
        )
    {
        // Spawns the prefab at the AI's patrol centre with identity rotation, renames it to the
        // prefab name for the config lookup, and registers it; no scale is applied.
        GameObject obj1 = (GameObject)Instantiate((GameObject)Resources.Load("Enemy/" + _objname, typeof(GameObject)), _npcdata_out.patrolCenterPos, Quaternion.identity);
        if (obj1 == null)
        {
            return null;
        }
        obj1.name = _objname;

        EnemyData tmpEnemyData1 = AddEnemyNPC(obj1, _enemyType, _enemyInstanceId, _type, _npcdata_out);

        return tmpEnemyData1;
    }
    /// <summary>
    /// Indexes m_EnemysArray, so idx is the registration order; any out-of-range index, including a
    /// negative one, returns null.
    /// </summary>
    public EnemyData GetEnemyData(int idx)
    {
        if (idx < 0 || idx >= m_EnemysArray.Count)
        {
            return null;
        }

        return (EnemyData)m_EnemysArray[idx];
    }
    /// <summary>
    /// Per-frame driver that uses fixed distance bands instead of SGBattleNpcAI: it picks an action
    /// state from the squared distance to the player and sets the Animator parameters iActionState,
    /// fForward and fBattleWalkMode directly.
    /// </summary>
    void Update1()
    {
        m_iUpdateCount++;
        Vector3 centerpos = GameGlobalInfo.character_topos.position;
        // All thresholds are squared distances: chase 200 is about 14.1 units, pressure 100 is 10
        // units, AI 3 is about 1.73 units, and fight 5 is about 2.24 units.
        int iRenderDistanceSqr = (int)EnemyAction_Distance.EnemyAction_DistanceSqr_Render;
        int iChaseDistanceSqr = 200;
        int iAiDistanceSqr = 3;
        int iFightDistanceSqr = 5;
        int iGivePressDistanceSqr = 100;
        if (m_happyEndTimer > 0.0f)
        {
            m_happyEndTimer = m_happyEndTimer - Time.unscaledDeltaTime;
            if (m_happyEndTimer > 9.0f)
            {
                Time.timeScale = 0.2361f;
            }
            else if (m_happyEndTimer > 1.0f)
            {
                Time.timeScale = 1.0f;
                if (m_CombatResObj != null)
                {
                    m_CombatResObj.active = true;
                }
            }
            else
            {
                Time.timeScale = 1.0f;
                Application.LoadLevel("denglu");
            }
        }
        //每10帧一次检查计算敌我距离
        if (m_iWorkCounter2 > 10)
        {
            m_EnemysProcessCount = 0;
            //第一步
            foreach (EnemyData enemy in m_EnemysArray)
            {
                Vector3 _dis = enemy.m_Transform.position - centerpos;
                float _sqrMag = _dis.sqrMagnitude;
                enemy.m_disFromCenter = _sqrMag;
                if (_sqrMag < iRenderDistanceSqr)
                {
                    if (enemy.GetHPValue() > 0)
                    {
                        enemy.m_Object.active = true;
                    }
                }
                else
                {
                    enemy.m_Object.active = false;
                }


                {
                    if (_sqrMag < iRenderDistanceSqr)
                    {
                        m_EnemysProcessArray[m_EnemysProcessCount] = enemy;
                        m_EnemysProcessCount++;

                    }
                }
            }
            //end 第一步
            m_iWorkCounter2 = 0;
        }


        int iProcessEnemyCount = m_EnemysProcessCount;
        int iProcessBlockCount = iProcessEnemyCount / m_processEnemyBlockMaxCount + 1;
        if (m_iWorkCounter >= iProcessBlockCount)
        {
            m_iWorkCounter = 0;
        }
        int iProcessStart = m_iWorkCounter * m_processEnemyBlockMaxCount;
        int iProcessEnd = iProcessStart + m_processEnemyBlockMaxCount;

        if (iProcessEnd > iProcessEnemyCount)
        {
            iProcessEnd = iProcessEnemyCount;
        }
        for (int _iEnemy = iProcessStart; _iEnemy < iProcessEnd; _iEnemy++)
        {
            var enemy = m_EnemysProcessArray[_iEnemy];
            //设置为与怪物的距离
            Vector3 _dis = enemy.m_Transform.position - centerpos;
            float _sqrMag = _dis.sqrMagnitude;


            float _hpValue = enemy.GetHPValue();

            /////////////////////阴影大小调整///////////////////////////

            float factor = enemy.m_HeadHightOffset / (enemy.m_headBone.position.y - enemy.m_shadowUI_1.position.y) * 0.39f + 0.61f;

            if (factor > 1.0f)
            {
                factor = 1.0f;
            }
            if (factor < 0.61f)
            {
                factor = 0.61f;
            }
            Vector3 _scale = enemy.m_shadowUI_1.localScale;
            _scale.x = factor;
            _scale.y = factor;
            enemy.m_shadowUI_1.localScale = _scale;
            /////////////////////阴影大小调整///////////////////////////

            AnimatorStateInfo _tmpAnimatorStateInfo1 = enemy.m_Animator.GetCurrentAnimatorStateInfo(0);
            AnimatorStateInfo _tmpNextAnimatorStateInfo1 = enemy.m_Animator.GetNextAnimatorStateInfo(0);

            // While the hit timer that OnAttacked sets to 0.1 s runs, the enemy is jittered by up
            // to ±0.05 in x and z; the time-scale test suppresses this during the 0.2361 slow
            // motion.
            if (enemy.m_hitTimer > 0.0f && Time.timeScale >= 0.9)
            {
                enemy.m_hitTimer -= Time.deltaTime;
                Vector3 _shakePos = enemy.m_Transform.position;
                _shakePos.x += 0.05f - Random.value * 0.1f;
                _shakePos.z += 0.05f - Random.value * 0.1f;
                enemy.m_Transform.position = _shakePos;
            }

            // The bands have hysteresis. An enemy already in state 2 is demoted to 1 only beyond
            // 205, and one in state 4 falls back to 2 only beyond 115: at a squared distance of
            // 110 a state-4 enemy stays 4, at 116 it becomes 2. Inside 3, and for state 5, the
            // state is left unchanged.
            if (_sqrMag > iChaseDistanceSqr)
            {
                if (enemy.m_actionState != 2 || (enemy.m_actionState == 2 && _sqrMag > iChaseDistanceSqr + 5))
                {
                    enemy.m_actionState = 1;
                }
            }
            else if (_sqrMag > iGivePressDistanceSqr)
            {
                if (enemy.m_actionState != 4 || (enemy.m_actionState == 4 && _sqrMag > iGivePressDistanceSqr + 15))
                {
                    enemy.m_actionState = 2;
                }
            }
            else if (_sqrMag > iAiDistanceSqr && enemy.m_actionState != 5)
            {
                enemy.m_actionState = 4;
            }

            if (enemy.m_hpState != null)
            {
                Vector3 _pos = enemy.m_hpState.position;

                _pos.y = enemy.m_headBone.position.y + 2.0f;
                enemy.m_hpState.position = _pos;
                enemy.m_hpState.LookAt(m_MainCameraTransform);
            }

            // Dead enemies still handle their animation events so the death event can fire; once
            // OnEvent has frozen the Animator (speed 0) the rest of the work is skipped.
            if (_hpValue <= 0)
            {
                if (enemy.m_npcAnimIndex >= 0)
                {
                    AnimatorEventMgr tmpAnimatorEventMgr1 = m_EnimEventMrgArray[enemy.m_npcAnimIndex];
                    int iEventCount = tmpAnimatorEventMgr1.EventUpdate(_tmpAnimatorStateInfo1.nameHash, _tmpAnimatorStateInfo1.normalizedTime, _tmpNextAnimatorStateInfo1.nameHash, _tmpNextAnimatorStateInfo1.normalizedTime, enemy.m_pCurrentState, enemy.m_pNextState);
                    for (int _index = 0; _index < iEventCount; _index++)
                    {
                        OnEvent(enemy, tmpAnimatorEventMgr1.m_OutEventValues[_index]);
                    }
                }
                //死亡特效  

                if (enemy.m_Animator.speed <= 0.0f)
                {
                    continue;
                }
            }

            if (_sqrMag < iRenderDistanceSqr)
            {
                if (_hpValue > 0f)
                {
                    enemy.m_Object.active = true;
                }

                // States 1 and 3 wander: a new target within ±5 units of the birth point in x and
                // z is chosen when the enemy is within 1 unit of its target (squared distance ≤ 1)
                // or after 5 seconds.
                if (enemy.m_actionState == 1 || enemy.m_actionState == 3)
                {
                    _dis = enemy.m_Transform.position - enemy.m_npcMoveTargetPosLast;
                    float _sqrMag2 = _dis.sqrMagnitude;
                    enemy.m_timer2 -= Time.deltaTime;
                    if (_sqrMag2 <= 1.0f || enemy.m_timer2 < 0.0f)
                    {
                        //在出生点附近闲逛
                        tmpVec3.x = enemy.m_birthPosLast.x + (Random.value - 0.5f) * 10;
                        tmpVec3.y = enemy.m_birthPosLast.y;
                        tmpVec3.z = enemy.m_birthPosLast.z + (Random.value - 0.5f) * 10;
                        enemy.m_timer2 = 5.0f;
                        enemy.m_fForwardDest = 0.3f + Random.value * 0.7f;
                        // The target is accepted only when the Run and BattleIdle hashes differ
                        // from both Idle hashes, which holds whenever those four state names hash
                        // differently.
                        if (anim_Run != anim_npc_idle01
                            && anim_Run != anim_npc_idle02
                            && anim_npc_battle_idle != anim_npc_idle01
                            && anim_npc_battle_idle != anim_npc_idle02
                            )
                        {
                            enemy.m_npcMoveTargetPosLast = tmpVec3;
                        }
                    }
                    enemy.m_Animator.SetInteger("iActionState", 0);
                    float _tmpForward1 = enemy.m_fForwardDest;
                    enemy.m_Animator.SetFloat("fForward", _tmpForward1);
                }
                else
                {
                    // Chasing enemies are pinned to the player's height.
                    tmpVec3 = enemy.m_Transform.position;
                    tmpVec3.y = GameGlobalInfo.character_topos.position.y;
                    enemy.m_Transform.position = tmpVec3;

                    // While a hit animation plays the previous target is kept, so the enemy does
                    // not turn to track the player mid-reaction.
                    if (_tmpAnimatorStateInfo1.nameHash != anim_npc_BeHit2 
                        && _tmpAnimatorStateInfo1.nameHash != anim_npc_BeHit1)
                    {
                        enemy.m_npcMoveTargetPosLast = GameGlobalInfo.character_topos.position;
                    }
                    //计算一下前进的方向
                    if (enemy.m_mode_his == 0)
                    {
                        enemy.m_mode_his = 5.0f + 50.0f * Random.value;
                    }
                    float _fKeepDist = _sqrMag - enemy.m_mode_his;
                    float _tmpForward1 = _fKeepDist * 5f;
                    if (_tmpForward1 < 0.0f)
                    {
                        _tmpForward1 = 0.0f;
                    }
                    else if (_tmpForward1 > 1.0f)
                    {
                        _tmpForward1 = 1.0f;
                    }
                    // In fight mode 100, a new random stand mode is picked only when no transition
                    // is pending and the Animator sits in Run or BattleIdle; otherwise the frame's
                    // animation events are processed.
                    if (enemy.m_iBattleFightModeState == 100)
                    {
                        if (_tmpNextAnimatorStateInfo1.nameHash == 0 && (_tmpAnimatorStateInfo1.nameHash == anim_Run || _tmpAnimatorStateInfo1.nameHash == anim_npc_battle_idle))
                        {
                            enemy.BattleStandModeRandom(-1, _sqrMag, iFightDistanceSqr, iGivePressDistanceSqr, iAiDistanceSqr);
                        }
                        //////////////事件////////////////// 
                        else if (enemy.m_npcAnimIndex >= 0)
                        {
                            AnimatorEventMgr tmpAnimatorEventMgr1 = m_EnimEventMrgArray[enemy.m_npcAnimIndex];
                            int iEventCount = tmpAnimatorEventMgr1.EventUpdate(_tmpAnimatorStateInfo1.nameHash, _tmpAnimatorStateInfo1.normalizedTime,
                                _tmpNextAnimatorStateInfo1.nameHash, _tmpNextAnimatorStateInfo1.normalizedTime, enemy.m_pCurrentState, enemy.m_pNextState);
                            for (int _index = 0; _index < iEventCount; _index++)
                            {
                                OnEvent(enemy, tmpAnimatorEventMgr1.m_OutEventValues[_index]);
                            }
                        }
                        //////////////事件////////////////// 
                    }
                    // A non-zero m_remainFreeTime skips one frame of state handling and is then
                    // cleared.
                    if (enemy.m_remainFreeTime == 0)
                    {
                        if (enemy.m_actionState == 4)
                        {
                            // Movement uses hysteresis: start walking when the excess over the
                            // keep-away value reaches 20, stop when it falls to 1 or less, and
                            // keep the previous choice in between.
                            if (_fKeepDist >= 20.0f)
                            {
                                enemy.m_npcMoveFlag = 1;
                            }
                            else if (_fKeepDist <= 1.0f)
                            {
                                enemy.m_npcMoveFlag = 0;
                            }
                            //////////////////////////////////////////////////
                            if (enemy.m_npcMoveFlag == 1)
                            {
                                enemy.m_Animator.SetInteger("iActionState", 0);
                            }
                            else
                            {
                                // Standing enemies use action 50 and a walk-mode blend of the
                                // fight-mode state divided by 4, so state 2 gives 0.5.
                                enemy.m_Animator.SetInteger("iActionState", 50);
                                float fBattleStandMode = enemy.m_battleFightModeRandom;

                                if (m_iNoAttack == 1)
                                {
                                    fBattleStandMode = 0.0f;
                                }
                                enemy.CheckAndSetBattleStandMode(-1, _sqrMag, iFightDistanceSqr, iGivePressDistanceSqr, iAiDistanceSqr, fBattleStandMode);
                                enemy.m_Animator.SetFloat("fBattleWalkMode", enemy.m_iBattleFightModeState / 4.0f);
                            }
                        }
                        // State 5 fires attack action 3 once, sets fight mode 100 and goes
                        // straight back to state 4.
                        if (enemy.m_actionState == 5)
                        {
                            enemy.m_Animator.SetInteger("iActionState", 3);
                            enemy.m_iBattleFightModeState = 100;
                            enemy.m_actionState = 4;
                        }
                    }
                    else
                    {
                        enemy.m_remainFreeTime = 0;
                    }

                    enemy.m_Animator.SetFloat("fForward", _tmpForward1);
                }

                // Rotation eases toward the target with a Slerp factor of deltaTime × 5, about
                // 0.083 per frame at 60 fps; a zero target is skipped.
                if (enemy.m_npcMoveTargetPosLast != Vector3.zero)//m_birthPosLast前面的已经修改--为了调试方便
                {
                    Quaternion toq;
                    toq = new Quaternion();
                    tmpNeedRotVec3 = enemy.m_npcMoveTargetPosLast - enemy.m_Transform.position;
                    tmpNeedRotVec3.Normalize();
                    toq.SetLookRotation(tmpNeedRotVec3, Vector3.up);
                    enemy.m_Transform.rotation = Quaternion.Slerp(enemy.m_Transform.rotation, toq, Time.deltaTime * 5.0f);
                }

            }
            else
            {
                enemy.m_Object.active = false;
            }
        }

        m_iWorkCounter++;
        m_iWorkCounter2++;
    }
    void Update()
    {
        m_iUpdateCount++;
        Vector3 centerpos = GameGlobalInfo.character_topos.position;
        int iRenderDistanceSqr = (int)EnemyAction_Distance.EnemyAction_DistanceSqr_Render;
        // The countdown uses unscaled time so the 0.2361 slow motion does not stretch it. From 15
        // down to 9 (6 real seconds) the game runs slowed; from 9 down to 1 (8 seconds) it runs at
        // normal speed with the result object shown; after that the denglu level is loaded.
        if (m_happyEndTimer > 0.0f)
        {
            m_happyEndTimer = m_happyEndTimer - Time.unscaledDeltaTime;
            if (m_happyEndTimer > 9.0f)
            {
                Time.timeScale = 0.2361f;
            }
            else if (m_happyEndTimer > 1.0f)
            {
                Time.timeScale = 1.0f;
                if (m_CombatResObj != null)
                {
                    m_CombatResObj.active = true;
                }
            }
            else
            {
                Time.timeScale = 1.0f;
                Application.LoadLevel("denglu");
            }
        }

        //每10帧一次检查计算敌我距离
        if (m_iWorkCounter2 > 10)
        {
            m_EnemysProcessCount = 0;
            //第一步
            foreach (EnemyData enemy in m_EnemysArray)
            {
                Vector3 _dis = enemy.m_Transform.position - centerpos;
                float _sqrMag = _dis.sqrMagnitude;
                enemy.m_disFromCenter = _sqrMag;
                // Inactive dead enemies are skipped; a living one hidden by distance is shown again
                // once it is back in range.
                if (!enemy.m_Object.active && enemy.GetHPValue() <= 0)
                {
                    continue;
                }
                if (_sqrMag < iRenderDistanceSqr)
                {
                    if (enemy.GetHPValue() > 0)
                    {
                        enemy.m_Object.active = true;
                    }
                }
                else
                {
                    enemy.m_Object.active = false;
                }


                {
                    if (_sqrMag < iRenderDistanceSqr)
                    {
                        m_EnemysProcessArray[m_EnemysProcessCount] = enemy;
                        m_EnemysProcessCount++;

                    }
                }
            }
            m_iWorkCounter2 = 0;
        }


        // Because the block size is far above the list size, this yields one block covering the
        // whole list: start 0, end m_EnemysProcessCount.
        int iProcessEnemyCount = m_EnemysProcessCount;
        int iProcessBlockCount = iProcessEnemyCount / m_processEnemyBlockMaxCount + 1;
        if (m_iWorkCounter >= iProcessBlockCount)
        {
            m_iWorkCounter = 0;
        }
        int iProcessStart = m_iWorkCounter * m_processEnemyBlockMaxCount;
        int iProcessEnd = iProcessStart + m_processEnemyBlockMaxCount;

        if (iProcessEnd > iProcessEnemyCount)
        {
            iProcessEnd = iProcessEnemyCount;
        }
        for (int _iEnemy = iProcessStart; _iEnemy < iProcessEnd; _iEnemy++)
        {
            var enemy = m_EnemysProcessArray[_iEnemy];
            //设置为与怪物的距离
            Vector3 _dis = enemy.m_Transform.position - centerpos;
            float _sqrMag = _dis.sqrMagnitude;

            float _hpValue = enemy.GetHPValue();

            // Unity's overloaded null test also catches objects that have been destroyed.
            if (!enemy.m_Object)
            {
                continue;
            }

            // Records the nearest living enemy in the shared target. StartInit.LateUpdate resets
            // TargetEnemyDist after reading it, so the search starts afresh every frame.
            if (_hpValue > 0 && GameGlobalInfo.TargetEnemyDist > _sqrMag)
            {
                GameGlobalInfo.TargetEnemyDist = _sqrMag;
                GameGlobalInfo.TargetPosition = enemy.m_Transform.position;
            }
            /////////////////////阴影大小调整///////////////////////////
            float factor = enemy.m_HeadHightOffset / (enemy.m_headBone.position.y - enemy.m_shadowUI_1.position.y) * 0.39f + 0.61f;

            if (factor > 1.0f)
            {
                factor = 1.0f;
            }
            if (factor < 0.61f)
            {
                factor = 0.61f;
            }
            Vector3 _scale = enemy.m_shadowUI_1.localScale;
            _scale.x = factor;
            _scale.y = factor;
            enemy.m_shadowUI_1.localScale = _scale;
            /////////////////////阴影大小调整///////////////////////////

            enemy.m_currentAnimatorStateInfoLast = enemy.m_currentAnimatorStateInfo;
            enemy.m_nextAnimatorStateInfoLast = enemy.m_nextAnimatorStateInfo;
            AnimatorStateInfo _tmpAnimatorStateInfo1 = enemy.m_Animator.GetCurrentAnimatorStateInfo(0);
            AnimatorStateInfo _tmpNextAnimatorStateInfo1 = enemy.m_Animator.GetNextAnimatorStateInfo(0);
            enemy.m_currentAnimatorStateInfo = _tmpAnimatorStateInfo1;
            enemy.m_nextAnimatorStateInfo = _tmpNextAnimatorStateInfo1;

            // The HP-state node is kept 2 units above the head bone and turned toward the camera
            // each frame.
            if (enemy.m_hpState != null)
            {
                Vector3 _pos = enemy.m_hpState.position;

                _pos.y = enemy.m_headBone.position.y + 2.0f;
                enemy.m_hpState.position = _pos;
                enemy.m_hpState.LookAt(m_MainCameraTransform);
            }

            // Dead enemies keep handling events so the death event can freeze the Animator. After
            // that, a corpse that froze at the very start of the BeHit1 state has its Animator
            // restarted so the hit reaction plays.
            if (_hpValue <= 0)
            {
                if (enemy.m_npcAnimIndex >= 0)
                {
                    AnimatorEventMgr tmpAnimatorEventMgr1 = m_EnimEventMrgArray[enemy.m_npcAnimIndex];
                    int iEventCount = tmpAnimatorEventMgr1.EventUpdate(_tmpAnimatorStateInfo1.nameHash, _tmpAnimatorStateInfo1.normalizedTime, _tmpNextAnimatorStateInfo1.nameHash, _tmpNextAnimatorStateInfo1.normalizedTime, enemy.m_pCurrentState, enemy.m_pNextState);
                    for (int _index = 0; _index < iEventCount; _index++)
                    {
                        OnEvent(enemy, tmpAnimatorEventMgr1.m_OutEventValues[_index]);
                    }
                }
                //死亡特效  

                if (enemy.m_Animator.speed <= 0.0f)
                {
                    //无动画死亡
                    if (enemy.m_currentAnimatorStateInfo.normalizedTime == 0.0f && enemy.m_currentAnimatorStateInfo.nameHash == anim_npc_BeHit2)
                    {
                        enemy.m_Animator.speed = 1.0f;
                    }
                    //////////////////////////////////////////////////////////////////
                    if (enemy.m_npcPropertyUpdate.m_props.HP < 0)
                    {
                        Collider collider1 = enemy.m_Object.GetComponent<Collider>();
                        collider1.enabled = false;
                    }
                    // OnEvent sets m_timer1 to 2 s at death: the corpse sinks 1 unit per second
                    // for those 2 seconds. The enemy is hidden once the timer goes negative, and
                    // the refresh pass then skips it because it is inactive and dead.
                    enemy.m_timer1 -= Time.deltaTime;
                    if (enemy.m_timer1 >= 0.0f && enemy.m_timer1 < 2.0f)
                    {
                        tmpVec3 = enemy.m_Transform.position;
                        tmpVec3.y -= 1.0f * Time.deltaTime;
                        enemy.m_Transform.position = tmpVec3;
                    }
                    if (enemy.m_timer1 < 0.0f)
                    {
                        if(enemy.m_UI_ProgressBar!=null)
                        {
                            enemy.m_UI_ProgressBar.view_length = 0.0f;
                        }
                        
                        enemy.m_Object.active = false;
                    }
                    continue;
                }
            }
            if (_sqrMag < iRenderDistanceSqr)
            {
                // In range: the enemy is shown even if dead, which happens only while its Animator
                // is still running.
                enemy.m_Object.active = true;

                // The AI is paused while either hit state is current or next, so the hit reaction
                // is not cut off.
                if (_tmpAnimatorStateInfo1.nameHash != anim_npc_BeHit2
                    && _tmpNextAnimatorStateInfo1.nameHash != anim_npc_BeHit2
                    && _tmpAnimatorStateInfo1.nameHash != anim_npc_BeHit1
                    && _tmpNextAnimatorStateInfo1.nameHash != anim_npc_BeHit1
                    )
                {
                    enemy.m_timer2 -= Time.deltaTime;

                    //计算控制函数
                    enemy.m_npcAI.in_aiStatus.lockPos = GameGlobalInfo.character_topos.position;
                    enemy.m_npcAI.in_aiStatus.curPos = enemy.m_Transform.position;
                    // HP is passed to the AI as a fraction of maximum: 1500 of 6000 gives 0.25.
                    enemy.m_npcAI.in_aiStatus.HpForDec = (float)enemy.m_npcPropertyUpdate.m_props.HP / (float)enemy.m_npcPropertyUpdate.m_props.MaxHP;

                    int iTmpCurrentAnimNamedHash = _tmpAnimatorStateInfo1.nameHash;
                    // m_currentAnimNamedHash still holds the previous frame's state, because it is
                    // updated only after the AI runs. So this flag is true on exactly the frame
                    // the Animator leaves Attack01 or AttackSkill01.
                    if((enemy.m_currentAnimNamedHash == anim_npc_Attack1 && iTmpCurrentAnimNamedHash != anim_npc_Attack1) ||
                   (enemy.m_currentAnimNamedHash == anim_npc_Attack_Skill1 && iTmpCurrentAnimNamedHash != anim_npc_Attack_Skill1))
                    {
                        enemy.m_npcAI.in_aiStatus.isAttackingTimeOut = true;
                    }
                    else
                    {
                        enemy.m_npcAI.in_aiStatus.isAttackingTimeOut = false;
                    }
                    enemy.m_npcAI.RefreshNpcState();
                    enemy.m_npcMoveTargetPosLast = enemy.m_npcAI.out_aiStatus.targetPosition;
                    // Either global switch overrides the AI's choice and forces the Stand state.
                    if (GameGlobalInfo.noMonster == 1)
                    {
                        enemy.m_npcAI.out_aiStatus.npcState = NPCAIState.Stand;
                    }
                    if (GameGlobalInfo.noAttack == 1)
                    {
                        enemy.m_npcAI.out_aiStatus.npcState = NPCAIState.Stand;
                    }
                    enemy.m_Animator.SetInteger("iActionState", 0);
                    if (enemy.m_npcAI.out_aiStatus.npcState == NPCAIState.Attack)
                    {
                        // Attacks start only from the Ground state with no transition pending (a
                        // next-state hash of 0); the 0.1 s cross-fade is not issued again while
                        // the attack is already playing.
                        if (_tmpAnimatorStateInfo1.nameHash == anim_npc_Ground && _tmpNextAnimatorStateInfo1.nameHash==0)
                        {
                            enemy.m_Animator.CrossFade(anim_npc_Attack1, 0.1f);
                        }
                    }
                    else if (enemy.m_npcAI.out_aiStatus.npcState == NPCAIState.AttackBossSkill)
                    {
                        if (_tmpAnimatorStateInfo1.nameHash == anim_npc_Ground && _tmpNextAnimatorStateInfo1.nameHash == 0)
                        {
                            enemy.m_Animator.CrossFade(anim_npc_Attack_Skill1, 0.1f);
                        }
                    }
                    else if (enemy.m_npcAI.out_aiStatus.npcState == NPCAIState.PlayAction)
                    {
                        {
                            // PlayAction cross-fades to RageAction01 on every frame the AI reports
                            // it, with no state check, and switches on the boss aura and cloak
                            // when present; NpcId 105 gets only the aura.
                            enemy.m_Animator.CrossFade(anim_npc_RageAction01, 0.1f);
                        }
                        if (enemy.m_npcAI.out_npc.NpcId != 105)
                        {
                            if (enemy.m_Boss_aura_1 != null)
                            {
                                enemy.m_Boss_aura_1.active = true;
                            }
                            if (enemy.m_Boss_cloak_1 != null)
                            {
                                enemy.m_Boss_cloak_1.active = true;
                            }
                        }
                        else
                        {
                            if (enemy.m_Boss_aura_1 != null)
                            {
                                enemy.m_Boss_aura_1.active = true;
                            }
                        }
                    }
                    else if (enemy.m_npcAI.out_aiStatus.npcState == NPCAIState.PlayAction2)
                    {
                        // PlayAction2 uses RageAction02 for NpcId 105 and RageAction01 for the
                        // others, and enables both boss effects when present.
                        if (enemy.m_npcAI.out_npc.NpcId != 105)
                        {
                            enemy.m_Animator.CrossFade(anim_npc_RageAction01, 0.1f);
                        }
                        else
                        {
                            enemy.m_Animator.CrossFade(anim_npc_RageAction02, 0.1f);
                        }
                        if (enemy.m_Boss_aura_1 != null)
                        {
                            enemy.m_Boss_aura_1.active = true;
                        }
                        if (enemy.m_Boss_cloak_1 != null)
                        {
                            enemy.m_Boss_cloak_1.active = true;
                        }
                    }
                    else if (enemy.m_npcAI.out_aiStatus.npcState == NPCAIState.Stand || enemy.m_npcAI.out_aiStatus.npcState == NPCAIState.FollowStand)
                    {
                        enemy.m_fForwardDest = 0.0f;
                    }
                    else
                    {
                        enemy.m_fForwardDest = 0.0f;
                    }

                    Vector3 _dis1 = enemy.m_npcMoveTargetPosLast - enemy.m_Transform.position;
                    // During an attack the enemy turns toward the player only in the early part of
                    // the clip: normalized time below 0.3, or below 0.2 when the AI's found-target
                    // distance is 10 or more. The Slerp factor is deltaTime × 15, about 0.25 per
                    // frame at 60 fps.
                    if (enemy.m_currentAnimNamedHash == anim_npc_Attack1 || enemy.m_currentAnimNamedHash == anim_npc_Attack_Skill1)
                    {
                        //攻击的时候3帧，停止转向
                        float _tmp1 = 0.3f;
                        if(enemy.m_npcAI.in_aiStatus.m_found_target_distance>=10)
                        {
                            _tmp1 = 0.2f;
                        }
                        else if (enemy.m_npcAI.out_npc.NpcId == 104)
                        {
                            _tmp1 = 0.3f;
                        }
                        if (_tmpAnimatorStateInfo1.normalizedTime < _tmp1)
                        {
                            Quaternion toq;
                            toq = new Quaternion();
                            tmpNeedRotVec3 = GameGlobalInfo.character_topos.position - enemy.m_Transform.position;
                            tmpNeedRotVec3.Normalize();
                            toq.SetLookRotation(tmpNeedRotVec3, Vector3.up);
                            enemy.m_Transform.rotation = Quaternion.Slerp(enemy.m_Transform.rotation, toq, Time.deltaTime * 15.0f);
                        }
                    }
                    else
                    {
                        // Outside attacks, an enemy more than 0.2 units from its AI target turns
                        // toward it and runs at full forward; otherwise it stops.
                        if (_dis1.magnitude > 0.2f)
                        {
                            Quaternion toq;
                            toq = new Quaternion();
                            tmpNeedRotVec3 = enemy.m_npcMoveTargetPosLast - enemy.m_Transform.position;
                            tmpNeedRotVec3.Normalize();
                            toq.SetLookRotation(tmpNeedRotVec3, Vector3.up);
                            enemy.m_Transform.rotation = Quaternion.Slerp(enemy.m_Transform.rotation, toq, Time.deltaTime * 15.0f);
                            enemy.m_fForwardDest = 1.0f;
                        }
                        else
                        {
                            enemy.m_fForwardDest = 0.0f;
                        }

                    }
                    // Stand and FollowStand always end with zero forward, even when the AI target
                    // is more than 0.2 units away.
                    if (enemy.m_npcAI.out_aiStatus.npcState == NPCAIState.Stand || enemy.m_npcAI.out_aiStatus.npcState == NPCAIState.FollowStand)
                    {
                        enemy.m_fForwardDest = 0.0f;
                    }
                    //战斗状态
                    enemy.m_currentAnimNamedHash = iTmpCurrentAnimNamedHash;
                    enemy.m_Animator.SetFloat("fForward", enemy.m_fForwardDest);
                    //////////////事件////////////////// 
                    if (enemy.m_npcAnimIndex >= 0)
                    {
                        AnimatorEventMgr tmpAnimatorEventMgr1 = m_EnimEventMrgArray[enemy.m_npcAnimIndex];
                        int iEventCount = tmpAnimatorEventMgr1.EventUpdate(_tmpAnimatorStateInfo1.nameHash, _tmpAnimatorStateInfo1.normalizedTime,
                            _tmpNextAnimatorStateInfo1.nameHash, _tmpNextAnimatorStateInfo1.normalizedTime, enemy.m_pCurrentState, enemy.m_pNextState);
                        for (int _index = 0; _index < iEventCount; _index++)
                        {
                            OnEvent(enemy, tmpAnimatorEventMgr1.m_OutEventValues[_index]);
                        }
                    }
                    //////////////事件////////////////// 
                }
                else
                {
                    enemy.m_Animator.SetInteger("iActionState", 0);
                }
            }
            else
            {
                enemy.m_Object.active = false;
            }
        }

        // Both counters advance once per frame, including frames with an empty process list.
        m_iWorkCounter++;
        m_iWorkCounter2++;
    }

    //计算伤害基础函数，传入攻击者Enemy数据结构，攻击值，传出伤害数据，是否暴击，迎击
    public int OnAttacked(int actionid, Transform _ontrans, float distance, float attackvalue, float cos, int shockvalue)
    {
        int iCount = 0;
        if (m_iNoAttack == 1)
        {
            return iCount;
        }
        float distancetemp = distance;
        //一个角色一次能伤害敌人的数量
        for (int i = 0; i < m_EnemysProcessCount; i++)
        {
            var tmpEnemyData1 = m_EnemysProcessArray[i];

            // A frozen Animator marks an enemy whose death event has already run, so corpses take
            // no further hits.
            if (tmpEnemyData1.m_Animator.speed <= 0)
            {
                continue;
            }
            ////////////
            Vector3 somedistance = tmpEnemyData1.m_Transform.position - _ontrans.position;
            float sqmag = somedistance.sqrMagnitude;
            Vector3 dir1;
            float fDirDot = 100.0f;

            if (sqmag < distancetemp)
            {
                // With cos 0.5 the cone spans 60 degrees on each side of the attacker's forward;
                // any cos below -1 sets the dot to 100, so every enemy in range passes.
                if (cos >= -1.0f)
                {
                    dir1 = Vector3.Normalize(tmpEnemyData1.m_Transform.position - _ontrans.position);
                    fDirDot = Vector3.Dot(_ontrans.forward, dir1);
                }
                else
                {
                    fDirDot = 100.0f;
                }
                if (fDirDot > cos)
                {
                    //角色伤害乱数
                    float _fDamageRandomFactor = 0.9f + Random.value * 0.2f;
                    float tmpfDmgValue = attackvalue * _fDamageRandomFactor;
                    ////////////
                    float fDecHpValue = 100;
                    // Update1 jitters the enemy while this timer is positive.
                    tmpEnemyData1.m_hitTimer = 0.1f;
                    if (CalcDmg(tmpEnemyData1, actionid) == false)
                    {
                        continue;
                    }
                    // The number shown and the critical flag both come from the property update's
                    // output after CalcDmg ran the attack calculation.
                    tmpfDmgValue = tmpEnemyData1.m_npcPropertyUpdate.CallOut.Damage;
                    bool _bIsCriticalHit = tmpEnemyData1.m_npcPropertyUpdate.CallOut.IsOngoing;
                    // The battle UI's hit counter goes up once per enemy damaged by this attack.
                    GameGlobalInfo.m_UIpanel_Fighting.HitCount = GameGlobalInfo.m_UIpanel_Fighting.HitCount + 1;
                    /////////////////////////////
                    bool bBossHp=false;
                    // For the enemy named boss_jiangwang, its remaining HP fraction is copied to
                    // the player script before the end-of-battle checks below.
                    if (tmpEnemyData1.m_Object.name == "boss_jiangwang")
                    {
                        bBossHp = true;
                        GameGlobalInfo.character_script.m_fEnemyHPFactor =  tmpEnemyData1.GetHPValue() / tmpEnemyData1.m_npcPropertyUpdate.m_props.MaxHP;
                        Debug.Log("Enemy:" + GameGlobalInfo.character_script.m_fEnemyHPFactor);
                    }

                    /////////////////////////////
                    int iHpMax = tmpEnemyData1.m_npcPropertyUpdate.m_props.MaxHP;
                    // From here fDecHpValue holds the enemy's HP after the hit, not the damage;
                    // the branches below test it for death.
                    fDecHpValue = tmpEnemyData1.m_npcPropertyUpdate.m_props.HP;
                    ///////////////////////////////
                    //怪物掉血特效，数字

                    iCount++;

                    if (m_MyGUIGL)
                    {
                        Vector3 _tmpOutVec1 = tmpEnemyData1.m_Transform.position;
                        _tmpOutVec1.y += 1.6f;
                        // A zero-damage hit shows 0 in critical style and, if the enemy is still
                        // alive, skips the HP bar, hit reaction and hit effect. That skip happens
                        // only when m_MyGUIGL exists.
                        if (tmpfDmgValue != 0.0f)
                        {
                            if (_bIsCriticalHit == false)
                            {
                                m_MyGUIGL.AddText((int)(-tmpfDmgValue), _tmpOutVec1, 1.0f, 1.0f, 1.0f, 2.0f, 1.0f, 1.0f, 1.0f, 1.0f, 0.0f, 2.0f, 0.0f);
                            }
                            else
                            {
                                m_MyGUIGL.AddCriText((int)(-tmpfDmgValue), _tmpOutVec1, 1.0f, 1.0f, 1.0f, 3.0f, 1.0f, 1.0f, 1.0f, 1.0f, 0.0f, 2.0f, 0.0f);
                            }
                        }
                        else
                        {
                            m_MyGUIGL.AddCriText(0, _tmpOutVec1, 1.0f, 1.0f, 1.0f, 3.0f, 1.0f, 1.0f, 1.0f, 1.0f, 0.0f, 2.0f, 0.0f);

                            if (fDecHpValue > 0.0f)
                            {
                                continue;
                            }
                        }
                        /////////////////////////////
                        if (tmpEnemyData1.m_UI_ProgressBar == null)
                        {
                            tmpEnemyData1.m_UI_ProgressBar = m_MyGUIProgressBar.AddProgressBar2(iHpMax, fDecHpValue, _tmpOutVec1, 1.0f, 1.0f, 10000.0f, 1, 0, 1.0f, 1.0f, 1f, 1f, 0f, 0f, 0f);
                            _tmpOutVec1.x = 0.0f;
                            _tmpOutVec1.y = 2.0f;
                            _tmpOutVec1.z = 0.0f;
                            tmpEnemyData1.m_UI_ProgressBar.BindObject(tmpEnemyData1.m_headBone.transform, _tmpOutVec1);
                            tmpEnemyData1.m_UI_ProgressBar.eBloodClear = 2;
                        }
                        else
                        {
                            tmpEnemyData1.m_UI_ProgressBar.view_length = fDecHpValue;
                        }
                    }
                    tmpEnemyData1.m_remainFreeTime = actionid;

                    float behitValue = tmpEnemyData1.m_behitFactor;
                    if (fDecHpValue > 0.0f)//
                    {
                        behitValue = 0.0f + 0.21428572f * Random.value;
                    }
                    else
                    {
                        //尸体击打效果
                        {
                            if (shockvalue == 0)
                            {
                                shockvalue = 1;
                            }
                            if (tmpEnemyData1.m_bHeavyHit)
                            {
                                shockvalue = 1000;
                            }
                        }

                        // The boss's death starts the 15-second end-of-battle sequence in Update,
                        // blocks further attacks and stops the player from moving.
                        if (bBossHp==true)//boss死亡时结算//趴下并不是死亡
                        {
                            m_happyEndTimer = 15;
                            m_iNoAttack = 1;
                            GameGlobalInfo.character_script.m_iPlayerNoMove = 1;
                        }
                        // The death sound from the enemy's config (the event category 13 entry)
                        // plays once per enemy, guarded by the 100-slot cache bounds.
                        if (tmpEnemyData1.m_NPCSoundEffect == 0 && tmpEnemyData1.m_npcAnimIndex >= 0 && tmpEnemyData1.m_npcAnimIndex < 100)
                        {
                            AnimatorEventMgr tmpAnimatorEventMgr1 = m_EnimEventMrgArray[tmpEnemyData1.m_npcAnimIndex];
                            m_SoundEffectPoolMgr.Play(tmpAnimatorEventMgr1.m_Global_soundEffect_index, tmpEnemyData1.m_Transform.position);
                            tmpEnemyData1.m_NPCSoundEffect = 1;
                        }
                        //被锤死亡
                        if (tmpEnemyData1.m_NPCParticleSystem != null)
                        {
                            tmpEnemyData1.m_NPCParticleSystem.Stop();
                            tmpEnemyData1.m_NPCParticleSystem.gameObject.active = false;
                        }
                    }
                    // Shock level sets the hit-reaction blend: 0 gives [0, 0.125), 1 gives [0.25,
                    // 0.375), 2 gives [0.5, 0.625), 3 and 4 give [0.75, 0.875), 5 gives [0.25,
                    // 0.625), 6 gives [0.5, 0.875), 1000 gives exactly 1, and any other value
                    // gives [0, 0.125).
                    if (shockvalue == 0)
                    {
                        behitValue = 0.0f + 0.125f * Random.value;
                    }
                    else if (shockvalue == 1)
                    {
                        behitValue = 0.25f + 0.125f * Random.value;
                    }
                    else if (shockvalue == 2)
                    {
                        behitValue = 0.5f + 0.125f * Random.value;
                    }
                    else if (shockvalue == 3)
                    {
                        behitValue = 0.75f + 0.125f * Random.value;
                    }
                    else if (shockvalue == 4)
                    {
                        behitValue = 0.75f + 0.125f * Random.value;
                    }
                    else if (shockvalue == 5)
                    {
                        behitValue = 0.25f + 0.375f * Random.value;
                    }
                    else if (shockvalue == 6)
                    {
                        behitValue = 0.5f + 0.375f * Random.value;
                    }
                    else if (shockvalue == 1000)
                    {
                        behitValue = 1.0f;
                    }
                    else
                    {
                        behitValue = 0.0f + 0.125f * Random.value;
                    }
                    // Overkill (HP below zero) lifts weak reactions: a value under 0.3 is redrawn
                    // in [0.3, 0.6).
                    if (fDecHpValue < 0.0f)
                    {
                        if (behitValue < 0.3f)
                        {
                            behitValue = 0.3f + 0.3f * Random.value;
                        }
                    }

                    tmpEnemyData1.m_behitFactor = behitValue;
                    tmpEnemyData1.m_Animator.SetFloat("fBeHitFactor", behitValue);
                    // The hit state is restarted from time 0 with no blend. With m_behitUseAnim
                    // set, it plays only on a kill or while HP stays above 35% of max: 3000 of
                    // 6000 (0.5) plays, 2000 of 6000 (about 0.33) does not.
                    if (tmpEnemyData1.m_behitUseAnim == false)
                    {
                        tmpEnemyData1.m_Animator.CrossFade("BeHit1", 0.0f, -1, 0f);
                    }
                    else if (tmpEnemyData1.m_behitUseAnim == true)
                    {
                        if (fDecHpValue <= 0.0f || ((((float)tmpEnemyData1.m_npcPropertyUpdate.m_props.HP) / ((float)tmpEnemyData1.m_npcPropertyUpdate.m_props.MaxHP)) > 0.35f))
                        {
                            tmpEnemyData1.m_Animator.CrossFade("BeHit1", 0.0f, -1, 0f);
                        }
                    }

                    tmpEnemyData1.m_remainFreeTime = 0;
                    // LookAt turns the enemy fully toward the player's transform, including pitch.
                    tmpEnemyData1.m_Transform.LookAt(GameGlobalInfo.character_topos);

                    // The hit effect is placed at the Rigidbody's transform, so every hittable
                    // enemy needs a Rigidbody.
                    m_ParticlePool1.Play(tmpEnemyData1.m_Rigidbody.transform);
                }
            }
        }

        return iCount;
    }

    /// <summary>
    /// Dispatches one animation event by its category, the id's millions digit by integer division
    /// (1002003 gives 1): 1 is an attack on the player, 2 a particle effect, 3 death, 12 a sound.
    /// Any positive camera-shock id also shakes the camera, whatever the category.
    /// </summary>
    private void OnEvent(EnemyData _enemydata, EventValue _eventValue)
    {
        int _eventType = _eventValue.m_id;
        float fdistance = _eventValue.m_para0;
        float fangle = _eventValue.m_para1;
        float fBejarkValue = _eventValue.m_para2;
        int shockvalue = _eventValue.m_cameraShockID;
        int _iEventFollowBoneIndex = _eventValue.m_iParticleBindingFlag;
        int _iEnventAdd1 = _eventValue.m_int;
        //攻击指令
        int iEventTypeValue = _eventType / 1000000;
        if (iEventTypeValue == 1)
        {
            // The enemy's attack passes the event's radius, angle, reaction value and extra
            // integer to the player's own OnAttacked.
            GameGlobalInfo.character_script.OnAttacked( _enemydata, (int)_eventType, _enemydata.m_Transform, fdistance, fangle, fBejarkValue, _iEnventAdd1);                           
        }
        else if (iEventTypeValue == 3)
        {
            float _hpValue = _enemydata.GetHPValue();
            // The death event acts only when HP is at or below zero. The first time, while the
            // Animator still runs, it starts the 2-second sink timer and reports the death to the
            // scene refresh table.
            if (_hpValue <= 0.0f)
            {
                if (_enemydata.m_Animator.speed != 0)
                {
                    _enemydata.m_timer1 = 2.0f;
                    // Enemies registered with a negative type, as all scene-placed ones are, are
                    // not reported to the refresh table.
                    if (_enemydata.enemyType >= 0)
                    {
                        bool _tmpNpcAllHalfDead = false;
                        // The table returns names of scene objects to switch off because of this
                        // death, plus a flag that Endless mode and the avatar test state both
                        // react to.
                        string[] _deadObjNameArray = StartInitFunc.m_BattleSceneNPCRefreshTable.NpcIsDead(_enemydata.enemyType, _enemydata.m_iInstanceId, _enemydata.m_type, out _tmpNpcAllHalfDead);
                        if (_deadObjNameArray != null)
                        {
                            for (int jjj = 0; jjj < _deadObjNameArray.Length; jjj++)
                            {
                                if (_deadObjNameArray[jjj] != null && _deadObjNameArray[jjj] != string.Empty)
                                {
                                    GameObject tmpGo = GameObject.Find(_deadObjNameArray[jjj]);
                                    if (tmpGo != null)
                                    {
                                        tmpGo.active = false;
                                        m_SoundEffectPoolMgr.Play(m_SoundEffectPoolIndex_KongQiQiang, transform.position);
                                    }
                                }
                            }
                        }
                        // In Endless mode the flag completes a batch: it reports the batch time
                        // and clear id, updates the score multiplier, and ends the run when the
                        // table says every monster is cleared.
                        if (GameGlobalInfo.m_bEndless && _tmpNpcAllHalfDead==true)
                        {
                            BattleBGInterface.BG_CALL_EndlessBattleFinishOneBatch((int)GameGlobalInfo.m_UIpanel_Fighting.mCurBoConsumeTime,GameGlobalInfo.TestTmpMonsterClearId);

                            float _deFenXiShu = Singleton<BattleManager>.Instance.EndlessBattleEfficiencyPointMul();
                            GameGlobalInfo.m_UIpanel_Fighting.SetDeFenXiShu(_deFenXiShu);

                            Debug.Log("BG_CALL_EndlessBattleFinishOneBatch:" + GameGlobalInfo.TestTmpMonsterClearId);
                            bool clearallmonster =StartInitFunc.m_BattleSceneNPCRefreshTable.MonstersAllClear();
                            if (clearallmonster == true)
                            {
                                BattleBGInterface.BG_CALL_EndlessBattleFinishAllBatch();
                            }
                        }
                        if (_tmpNpcAllHalfDead==true && GameGlobalInfo.Test_Avatar_Ground == 2)
                        {
                            GameGlobalInfo.Test_Avatar_Ground = 3;
                        }
                    }
                }
                _enemydata.m_currentAnimatorStateInfoLast = _enemydata.m_Animator.GetCurrentAnimatorStateInfo(0);
                // Freezing the Animator is what marks a finished death: Update and OnAttacked test
                // speed ≤ 0, and the state it froze in is recorded just before.
                _enemydata.m_Animator.speed = 0.0f;
                //敌人消失十秒           
                if (_enemydata.m_DestroyTimer1 < 0)
                {
                    _enemydata.m_DestroyTimer1 = 10.0f;
                }
            }
        }
        else if (iEventTypeValue == 12)
        {
            // Event sounds play at the manager's position, not the enemy's.
            m_SoundEffectPoolMgr.Play(_eventValue.m_iSoundID, transform.position);
        }
        else if (iEventTypeValue == 2)
        {
            ParticlePool _tmpParticlePool = _eventValue.m_pUsedParticle as ParticlePool;
            if (_tmpParticlePool != null)
            {
                {
                    // A nonzero binding flag parents the effect to the enemy so it follows it;
                    // otherwise it stays in world space. Stop then Play restarts a pooled
                    // instance, and the reference is kept so OnAttacked can stop it on a kill.
                    var _tmpParticleSystem1 = _tmpParticlePool.GetInstance();
                    if (_tmpParticleSystem1)
                    {
                        _tmpParticleSystem1.transform.position = _enemydata.m_Transform.position;
                        _tmpParticleSystem1.transform.rotation = _enemydata.m_Transform.rotation;

                        if (_iEventFollowBoneIndex != 0)
                        {
                            _tmpParticleSystem1.transform.parent = _enemydata.m_Transform;
                        }
                        else
                        {
                            _tmpParticleSystem1.transform.parent = null;
                        }
                        _tmpParticleSystem1.Stop();
                        _tmpParticleSystem1.Play();
                        _enemydata.m_NPCParticleSystem = _tmpParticleSystem1;
                    }
                }
            }
        }

        if (shockvalue > 0)
        {
            int _shockvalue = shockvalue;
            GameGlobalInfo.character_script.CameraShock(_shockvalue);
        }
    }

    //动画处理
    AnimatorEventMgr ReadAnimConfig(string _objname)
    {
        // Parses SDataTable/<name> into an AnimatorEventMgr for one enemy type, or returns null
        // when the asset is missing. Sounds and particle pools named by the entries are created
        // here, once per type.
        AnimatorEventMgr tmpAnimatorEventMgr = new AnimatorEventMgr();
        tmpAnimatorEventMgr.SetName(_objname);
        SDate_PlayerAnimEventConfig tmpSDate_PlayerAnimEventConfig = new SDate_PlayerAnimEventConfig();
        TextAsset binAsset =
            Resources.Load("SDataTable/" + _objname, typeof(TextAsset)) as TextAsset;
        if (binAsset == null)
        {
            return null;
        }
        //从文本中读入数据
        string[] lines = binAsset.text.Split('\r');

        for (int i = 1; i < lines.Length; i++)
        {
            int iN = tmpSDate_PlayerAnimEventConfig.InputData(lines[i]);

            if (iN > 0)
            {
                // A category-13 entry sets the type's death sound; if there are several, the last
                // one read is kept. The entry is still added as an ordinary event below.
                if (tmpSDate_PlayerAnimEventConfig.type / 1000000 == 13)
                {
                    int iIndex = m_SoundEffectPoolMgr.AddAudioSource(tmpSDate_PlayerAnimEventConfig.modelfile, 1, true);
                    tmpAnimatorEventMgr.m_Global_soundEffect_index = iIndex;
                }

                AnimatorEventData tmpEventValue = new AnimatorEventData();
                tmpEventValue.m_FrameSec = tmpSDate_PlayerAnimEventConfig.size_z;
                tmpEventValue.m_int = tmpSDate_PlayerAnimEventConfig.size_h;
                tmpEventValue.m_id = tmpSDate_PlayerAnimEventConfig.type;
                tmpEventValue.m_para0 = tmpSDate_PlayerAnimEventConfig.cZoom;
                tmpEventValue.m_para1 = tmpSDate_PlayerAnimEventConfig.cAngle1;
                tmpEventValue.m_StateName = tmpSDate_PlayerAnimEventConfig.stateName;
                tmpEventValue.m_para2 = tmpSDate_PlayerAnimEventConfig.cAngle2;
                tmpEventValue.m_iParticleBindingFlag = tmpSDate_PlayerAnimEventConfig.size_w;
                tmpEventValue.m_cameraShockID = tmpSDate_PlayerAnimEventConfig.sTimes;

                // Category-2 entries get their own pool of the named effect; when the effect fails
                // to load the pool stays null, and OnEvent then ignores the event.
                if (tmpSDate_PlayerAnimEventConfig.type / 1000000 == 2)
                {
                    ParticleSystem[] tmpParticleSystemArray1 = null;
                    ParticleSystem tmpParticleSystem1 = ((ParticleSystem)Resources.Load(tmpSDate_PlayerAnimEventConfig.modelfile, typeof(ParticleSystem)));
                    if (tmpParticleSystem1)
                    {
                        tmpParticleSystemArray1 = new ParticleSystem[1];
                        tmpParticleSystemArray1[0] = tmpParticleSystem1;
                    }
                    ParticlePool tmpParticlePool1 = null;
                    if (tmpParticleSystemArray1 != null)
                    {
                        tmpParticlePool1 = new ParticlePool();
                        tmpParticlePool1.Init(tmpParticleSystemArray1[0], 5, true);
                    }
                    tmpEventValue.m_pUsedParticle = tmpParticlePool1;
                }
                if (tmpSDate_PlayerAnimEventConfig.type / 1000000 == 12)
                {
                    int iIndex = m_SoundEffectPoolMgr.AddAudioSource(tmpSDate_PlayerAnimEventConfig.modelfile, 1, true);
                    tmpEventValue.m_iSoundID = iIndex;
                }


                tmpAnimatorEventMgr.AddEvent(tmpEventValue);
            }
        }

        // Sorting runs once, after all events have been added.
        tmpAnimatorEventMgr.SortEvent();
        return tmpAnimatorEventMgr;
    }

    /// <summary>
    /// Runs the property update's attack calculation for skill id _action, scatters the drops it
    /// reports, shows experience gained, flags the AI as attacked, and returns true.
    /// </summary>
    bool CalcDmg(EnemyData _enemy, int _action)
    {
        _enemy.m_npcPropertyUpdate.CallIn.m_Type = CDataIn_Update.CallType.Atack;
        _enemy.m_npcPropertyUpdate.CallIn.ShifterHneck = false;
        _enemy.m_npcPropertyUpdate.CallIn.SkillID = _action;
        _enemy.m_npcPropertyUpdate.CallOnce();

        var _setdropitem = _enemy.m_npcPropertyUpdate.CallOut.DropItems;
        int iDropCount = _setdropitem.Count;
        int iRandomValue1 = 0;
        if (iDropCount > 0)
        {
            // Drops are fanned around the vertical axis at 360 / count degrees each by integer
            // division: 3 drops land at 0, 120 and 240 degrees, and 7 drops step by 51.
            iRandomValue1 = 360 / iDropCount;
        }
        for (int i = 0; i < iDropCount; i++)
        {
            // A drop's level selects the pool (level 1 is pool 0); levels outside the configured
            // pool count are skipped.
            int indexIn1 = _setdropitem[i].nLevel - 1;
            if (indexIn1 < 0 || indexIn1 >= GameGlobalInfo.g_WupinClassType)
            {
                continue;
            }
            WupinPool _tmpParticlePool1 = GameGlobalInfo.g_WupinPool[indexIn1];
            WupinData _tmpWupinData = _tmpParticlePool1.Play(_enemy.m_Object.transform.position, Quaternion.AngleAxis(i * iRandomValue1, Vector3.up));
            if (_tmpWupinData != null)
            {
                _tmpWupinData.droptype = _setdropitem[i].ItemType;
                _tmpWupinData.count = _setdropitem[i].nCount;
                _tmpWupinData.color =_setdropitem[i].FColor;
                _tmpWupinData.dropindex = i;
            }
        }
        // Experience above zero shows a reward tip in a fixed blue (0.2, 0.6, 0.9).
        if (_enemy.m_npcPropertyUpdate.CallOut.Exp > 0)
        {
            m_tmpColor.r = 0.2f;
            m_tmpColor.g = 0.6f;
            m_tmpColor.b = 0.9f;
            m_tmpColor.a = 1.0f;
            GameGlobalInfo.m_UIpanel_Fighting.SetRewardTip("经验", _enemy.m_npcPropertyUpdate.CallOut.Exp, m_tmpColor);
        }
        _enemy.m_npcAI.in_aiStatus.isAttacked = true;
        
        return true;
    }        
    /// <summary>
    /// Logs the text Attack2.
    /// </summary>
    void NewEvent()
    {
        Debug.Log("Attack2");
    }
}
