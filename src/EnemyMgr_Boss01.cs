/*
 * Drives every object tagged Enemy_Boss01. Start builds an EnemyData for each one from stat row 1,
 * looks up its bone, shadow and HP-bar transforms, and loads or reuses an AnimatorEventMgr keyed
 * by object name. Every 11 frames, Update rebuilds m_EnemysProcessArray with the enemies inside
 * render range of the player. Every frame, it picks an action state for each listed enemy from its
 * squared distance, sets animator parameters, fires animation events through OnEvent, and moves
 * and turns the enemy. OnAttacked applies player hits to the same list, and the next Update reads
 * the m_fNoAttack and nBeHitCountDown values it sets.
 */
using UnityEngine;
using System.Collections;

public class EnemyMgr_Boss01 : MonoBehaviour
{

    /// <summary>
    /// These are squared distances compared with sqrMagnitude, so Render 1590 is about 39.9 world
    /// units.
    /// </summary>
    private enum EnemyAction_Distance{
		EnemyAction_DistanceSqr_Render = 1590,
		EnemyAction_DistanceSqr_AI = 1000,
	}
	
    public ArrayList   m_EnemysArray = new ArrayList();
    public  int   m_EnemysProcessCount;//用于优化减少待处理的敌人数组个数
    /// <summary>
    /// Holds at most 1000 entries. Only the first m_EnemysProcessCount are current; later slots
    /// keep enemies from earlier refreshes and must not be read.
    /// </summary>
    public EnemyData[] m_EnemysProcessArray = new EnemyData[1000];//用于优化减少待处理的敌人数组
    int m_FrameCount;//为了优化，有敌人远近判断的间隔帧
    int m_FrameCount2;//为了优化，有敌人运前活动的响应帧
    /// <summary>
    /// No enemy count up to 1000 reaches this value, so endAllTime in Update stays 1 and every
    /// listed enemy is processed each frame.
    /// </summary>
    int m_iSplitProcess_Frame = 100000;//拆分多少个上限为一帧，用于优化多个敌人的路径查找计算帧间隔
    int m_iActionStateTick ;//动作循环的计数用

    /// <summary>
    /// One entry per distinct enemy object name, shared by every enemy with that name.
    /// nAnimEventCount counts the filled slots, up to 100.
    /// </summary>
    AnimatorEventMgr[] m_aniEventMgr = new AnimatorEventMgr[100];
    int nAnimEventCount;//AnimEvent的数目	
    
    int RunState;
    int BattleIdleState;
    int BeHit1State;
    int BeHit2State;
    int Idle01State;
    int Idle02State;
    /// <summary>
    /// Seconds of slow motion left, counted in unscaled time. OnAttacked sets it to 1.6 when a hit
    /// kills.
    /// </summary>
    float         m_fNoAttack = -1; 

    Transform m_Camera_Transform;
    Vector3 m_Pos;
    MyGUIGL m_MyGUIGL;
    MyGUI_ProgressBar m_MyGUI_ProgressBar;

    public ParticlePool m_ParticlePool1;
    public  PlayerMoveController_Actions    m_PlayerMoveController_ActionsFunc;
    public GameObject m_EnemyMgrObj;
    public EnemyMgr m_EnemyMgrFunc;

    public int m_iNoAttack = 0;
    // Use this for initialization
    void Start()
    {
    	GameObject[] objs_srcenemies;
		objs_srcenemies = GameObject.FindGameObjectsWithTag("Enemy_Boss01");
		int count = 0;
    	int id = 1;
		Camera camera = Camera.main;
		m_Camera_Transform = camera.transform;
		GameObject mainCamera = GameObject.Find("Main Camera");
		if(mainCamera){
			m_MyGUIGL = mainCamera.GetComponent<MyGUIGL>();
			m_MyGUI_ProgressBar = mainCamera.GetComponent<MyGUI_ProgressBar>();
		}
    	foreach (GameObject obj_scrtrooper in objs_srcenemies) {
    		EnemyData enemy = new EnemyData();
	    	//进行赋值处理
	    	enemy.m_iPropType = id;
    		enemy.m_Object = obj_scrtrooper;
            enemy.m_Transform = obj_scrtrooper.transform;
            enemy.m_Rigidbody = obj_scrtrooper.GetComponent<Rigidbody>();
            enemy.m_Animator = obj_scrtrooper.GetComponent<Animator>();
            enemy.m_fOriginalAnimSpeed = 1.0f;
            enemy.m_fOriginalRunSpeed = 0.8f;
	        // id is never changed inside the loop, so every enemy takes its stats from table row
	        // 1.
	        enemy.m_SData_EnemyProp = SDataMgr.GetInstance().GetSDataHash<SData_EnemyProp>(SDataTableEnum.SData_EnemyProp, id);
	        enemy.m_HPMax = enemy.m_SData_EnemyProp.m_PlayerBaseProp.m_fHPMax;
	        enemy.m_fRunSpeedReal = enemy.m_HPMax;
	        enemy.m_EnergyMax = enemy.m_SData_EnemyProp.m_PlayerBaseProp.m_fEnergyMax;
	        enemy.m_Energy = enemy.m_EnergyMax;
	        enemy.m_fSpeedMax = enemy.m_SData_EnemyProp.m_PlayerBaseProp.m_fSpeedMax;
	        enemy.m_Speed = enemy.m_fSpeedMax;
	        enemy.m_fAttackMax = enemy.m_SData_EnemyProp.m_PlayerBaseProp.m_fAttackMax;
	        
	        enemy.m_Object.active = true;
			// Gives each enemy a playback speed between 0.8 and 1.1.
			enemy.m_Animator.speed = 0.8f + Random.value*0.3f;
			enemy.m_PosOri = enemy.m_Transform.position;
			enemy.m_Pos1 = enemy.m_PosOri;
			enemy.m_fUpdateFocusDelay = 5;
			enemy.m_fForward = 0.3f + Random.value*0.7f;
	        enemy.m_footR = enemy.m_Transform.Find("Bip01");
	        enemy.m_foot = enemy.m_Transform.Find("CJ_Shadow_001");
	        // Height of Bip01 above the shadow at spawn. Update divides this by the current gap to
	        // shrink the shadow as the body rises.
	        enemy.m_YDelta = enemy.m_footR.position.y - enemy.m_foot.position.y;
	        enemy.m_Obj_HPState = enemy.m_Transform.Find("HPState02");//头顶状态条	        
	        enemy.m_Obj_HPBar = enemy.m_Transform.Find("HPState02/HP01");
	        SData_PlayerProp SData_CameraProp = SDataMgr.GetInstance().GetSDataHash<SData_PlayerProp>(SDataTableEnum.SData_PlayerProp, 200001);
	        enemy.m_npcPropertyUpdate.Init(80,SData_CameraProp);
	        
	        // Reuses a cached event manager whose m_Name matches this object. Otherwise it reads
	        // the config; if that config is missing, nIndex stays -1 and Update fires no animation
	        // events for this enemy.
	        int index = -1;
	    	enemy.nIndex = -1;
	        for(int j=0;j<nAnimEventCount;j++){
	        	AnimatorEventMgr animatorEventMgr = m_aniEventMgr[j];
	        	if(animatorEventMgr!=null&&animatorEventMgr.m_Name==enemy.m_Object.name){
	        		index = j;
	        		break;
	        	}
	        }
	        if(index!=-1){
	        	enemy.nIndex = index;
	        }else{
	        	AnimatorEventMgr animatorEventMgr = ReadAnimConfig(enemy.m_Object.name);
	        	if(animatorEventMgr!=null){
		        	m_aniEventMgr[nAnimEventCount] = animatorEventMgr;
		        	enemy.nIndex = nAnimEventCount;
		        	nAnimEventCount++;
	        	}	        	
	        }
			m_EnemysArray.Add(enemy);
            count++;
        }
        Debug.Log("count:" + count);
        //为了粒子池的建立，现要得到一些载入预制粒子，待建立池的模版。
        ParticleSystem[] particle1 = new ParticleSystem[3];
        particle1[0] = Resources.Load("Effect/effect/shouji/200", typeof(ParticleSystem)) as ParticleSystem;
        particle1[1] = Resources.Load("Effect/effect/shouji/201", typeof(ParticleSystem)) as ParticleSystem;
        particle1[2] = Resources.Load("Effect/effect/shouji/202", typeof(ParticleSystem)) as ParticleSystem;
        m_ParticlePool1 = new ParticlePool();
        // These three hit templates back m_ParticlePool1, which OnAttacked plays on each enemy it
        // damages.
        m_ParticlePool1.Init(particle1,1,50,true);
        // These hashes are compared with AnimatorStateInfo.nameHash, so they use the full "Base
        // Layer.X" path.
        RunState = Animator.StringToHash("Base Layer.Run");
        BattleIdleState = Animator.StringToHash("Base Layer.BattleIdle");
        BeHit1State = Animator.StringToHash("Base Layer.BeHit1");
        BeHit2State = Animator.StringToHash("Base Layer.BeHit2");
        Idle01State = Animator.StringToHash("Base Layer.Idle01");
        Idle02State = Animator.StringToHash("Base Layer.Idle02");
        if (GameGlobalInfo.character){
        	m_PlayerMoveController_ActionsFunc = GameGlobalInfo.character.GetComponent<PlayerMoveController_Actions>();
        }
        m_EnemyMgrObj = GameObject.Find("AEnemyMgr");
        if(m_EnemyMgrObj){
        	m_EnemyMgrFunc = m_EnemyMgrObj.GetComponent<EnemyMgr>();
        }
        
        DataInt _registerHP = new DataInt();
        int _register = 1;
        _registerHP.SetValue(_register);
        Debug.Log("vvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvv:\t" + _registerHP.GetValue() +" ; "+ _register + " ; "+_registerHP.value);
        _register = 100;
        _registerHP.SetValue(_register);
        Debug.Log("vvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvv:\t" + _registerHP.GetValue() +" ; "+ _register + " ; "+_registerHP.value);
        _register = 100000;
        _registerHP.SetValue(_register);
        Debug.Log("vvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvv:\t" + _registerHP.GetValue() +" ; "+ _register + " ; "+_registerHP.value);
        _register = -1934653839;
        _registerHP.SetValue(_register);
        Debug.Log("vvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvv:\t" + _registerHP.GetValue() +" ; "+ _register + " ; "+_registerHP.value);
        _register = 1934653839;
        _registerHP.SetValue(_register);
        Debug.Log("vvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvv:\t" + _registerHP.GetValue() +" ; "+ _register + " ; "+_registerHP.value);
        DataFloat _registerFloat = new DataFloat();
        float _register_float = 1.1234568f;
        _registerFloat.SetValue(_register_float);
        Debug.Log("vvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvv:\t" + _registerFloat.GetValue() +" ; "+ _register_float + " ; "+_registerFloat.value);
        _register_float = 100.12346f;
        _registerFloat.SetValue(_register_float);
        Debug.Log("vvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvv:\t" + _registerFloat.GetValue() +" ; "+ _register_float + " ; "+_registerFloat.value);
        _register_float = 100000.125f;
        _registerFloat.SetValue(_register_float);
        Debug.Log("vvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvv:\t" + _registerFloat.GetValue() +" ; "+ _register_float + " ; "+_registerFloat.value);
        _register_float = -10987654321.0f;
        _registerFloat.SetValue(_register_float);
        Debug.Log("vvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvv:\t" + _registerFloat.GetValue() +" ; "+ _register_float + " ; "+_registerFloat.value);
        _register_float = 10987654321.0f;
        _registerFloat.SetValue(_register_float);
        Debug.Log("vvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvv:\t" + _registerFloat.GetValue() +" ; "+ _register_float + " ; "+_registerFloat.value);
    }

    
    void Update()
    {
        m_iActionStateTick++;
		float fNearestDistance = Mathf.Infinity;
        Vector3 charactor_topos = GameGlobalInfo.character_topos.position;
        //中型
        int distance = 500;
        int distance2 = distance;
        int distanceStandLoop = 399;
        int distanceStandRun = 3;
        int iAttackRange = 300;
        // While m_fNoAttack is positive, the time scale is held at 0.2361. Because the countdown
        // uses unscaledDeltaTime, 1.6 lasts 1.6 real seconds. Afterwards the scale returns to 1
        // only if it still equals 0.2361, which leaves any other scale set elsewhere alone.
        if(m_fNoAttack > 0){
        	m_fNoAttack -= Time.unscaledDeltaTime;
        	Time.timeScale = 0.2361f;
        }else{
        	if(Time.timeScale ==0.2361f){
        		Time.timeScale = 1;
        	}
        }

        //每n帧就判断敌人的远近，是否开启行为逻辑
        if (m_FrameCount > 10) {
        	m_EnemysProcessCount = 0;
			//所有敌人的渲染状态判断
			foreach (EnemyData enemy in m_EnemysArray) {
			    Vector3 diff_true = enemy.m_Transform.position - charactor_topos;//是否过大的距离判断
			    float distSqrt = diff_true.sqrMagnitude;
			    enemy.m_fMinDistance = distSqrt;
			    if (distSqrt < ((int)EnemyAction_Distance.EnemyAction_DistanceSqr_Render)){
			        enemy.m_Object.active = true;
			    }else{
			        enemy.m_Object.active = false;
			    }
                if (distSqrt < ((int)EnemyAction_Distance.EnemyAction_DistanceSqr_Render)){
                    m_EnemysProcessArray[m_EnemysProcessCount] = enemy;
                    m_EnemysProcessCount++;
                }					    
			}
            m_FrameCount = 0;
        }
        
        int enemyNum = m_EnemysProcessCount;
        // Example: with 30 listed enemies, 30/100000+1 = 1, so m_FrameCount2 resets to 0 every
        // frame and the batch runs from id1=0 to id2=30.
        int endAllTime = enemyNum / m_iSplitProcess_Frame + 1;

        if (m_FrameCount2 >= endAllTime)//层次数,是否从头开始重
            m_FrameCount2 = 0;

        int id1 = m_FrameCount2 * m_iSplitProcess_Frame;//一批敌人开始计算的敌人数据的位置
        int id2 = id1 + m_iSplitProcess_Frame;//一批敌人结束计算的敌人数据的位置              
        if (id2 > enemyNum) id2 = enemyNum;
        //计算AI出来的行为决定，并没有真正移动角色（为了实现多人优化）
		for(int index1 = id1;index1<id2;index1++){
			EnemyData enemy = m_EnemysProcessArray[index1];
            Vector3 diff_true = enemy.m_Transform.position - charactor_topos;//是否过大的距离判断
		    float distSqrt = diff_true.sqrMagnitude;

			float HP = enemy.m_npcPropertyUpdate.m_props.HP;//当前HP
            // Scales the shadow by the spawn gap over the current gap, mapped into [0.61, 1].
            // Example: with the bone at twice its spawn height above the shadow, 0.5*0.39+0.61 =
            // 0.805.
            float deltaFoot = enemy.m_YDelta/(enemy.m_footR.position.y - enemy.m_foot.position.y)*0.39f+0.61f;
            if(deltaFoot>1)deltaFoot = 1;
            if(deltaFoot<0.61f)deltaFoot = 0.61f;
            Vector3 _s = enemy.m_foot.localScale;
            _s.x = deltaFoot;
            _s.y = deltaFoot;
            enemy.m_foot.localScale = _s;

			AnimatorStateInfo stateInfo = enemy.m_Animator.GetCurrentAnimatorStateInfo(0);
			AnimatorStateInfo nextFrameInfo = enemy.m_Animator.GetNextAnimatorStateInfo(0);
            // The action state comes from squared distance with margins against flicker. Above 500
            // the state is 1 (Idle02 wander), but an enemy in state 2 must exceed 505. Above 399
            // the state is 2, but from state 4 it must exceed 414. Above 3 the state is 4 unless
            // it is 5. At 3 or below the state stays unchanged.
            if(distSqrt>distance){
				if(enemy.m_iActionState!=2 || (enemy.m_iActionState==2 && distSqrt>distance+5)){//防止频繁动作切换
					if(enemy.m_iActionState !=1){
						enemy.m_Animator.CrossFade("Idle02", 0);
                        enemy.m_fUpdateFocusDelay = 5;
					}
					enemy.m_iActionState = 1;
				}
			}else if(distSqrt>((int)distanceStandLoop)){
				if(enemy.m_iActionState !=4 || (enemy.m_iActionState ==4 && distSqrt>distanceStandLoop+15)){//防止频繁动作切换
					if(enemy.m_iActionState ==1){
						enemy.m_Animator.CrossFade("Idle01", 0);
					}
					enemy.m_iActionState = 2;
				}
			}else if(distSqrt>((int)distanceStandRun)){//战有的动作
				if(enemy.m_iActionState != 5){
					enemy.m_iActionState = 4;
				}
			}

            // Keeps the overhead HP state 2 units above Bip01 and turned toward the camera.
            if(enemy.m_Obj_HPState!=null){
            	Vector3 _pos1 = enemy.m_Obj_HPState.position;
            	_pos1.y = enemy.m_footR.position.y + 2;
            	enemy.m_Obj_HPState.position = _pos1;
            	enemy.m_Obj_HPState.LookAt(m_Camera_Transform);
            }
			// Dead enemies still run their animation events, so the death event (category 3 in
			// OnEvent) can set the animator speed to 0. Once the speed is 0, the rest of the loop
			// is skipped for that enemy every frame.
			if(HP<=0){//当前HP
				if(enemy.nIndex>=0){
					AnimatorEventMgr animatorEventMgr = m_aniEventMgr[enemy.nIndex];
					int evtCount = animatorEventMgr.EventUpdate(stateInfo.nameHash,stateInfo.normalizedTime,nextFrameInfo.nameHash,nextFrameInfo.normalizedTime ,enemy.m_pCurrentState ,enemy.m_pNextState);
					for(int j=0;j<evtCount;j++){
						OnEvent(enemy,animatorEventMgr.m_OutEventValues[j]);
					}
				}
				if(enemy.m_Animator.speed>0){
				}else{
					continue;
				}
			}
			//根据距离，再对AI行为决定进行修正。
			//如果在渲染范围内就进行有效范围的动作实现
			if(distSqrt<((int)EnemyAction_Distance.EnemyAction_DistanceSqr_Render)){
                enemy.m_Object.active = true;
				//更新运动状态 m_iStateAction
				if(enemy.m_iActionState == 1 || enemy.m_iActionState == 3){
					Vector3 diff = enemy.m_Transform.position - enemy.m_Pos1;
					float delta = diff.sqrMagnitude;
					enemy.m_fUpdateFocusDelay -= Time.deltaTime;
					if(delta<=1f|| enemy.m_fUpdateFocusDelay<0){
						m_Pos.x = enemy.m_PosOri.x + (Random.value - 0.5f) * 10;
						m_Pos.y = enemy.m_PosOri.y;
						m_Pos.z = enemy.m_PosOri.z + (Random.value - 0.5f) * 10;
						enemy.m_fUpdateFocusDelay = 5;
				        enemy.m_fForward = 0.3f + Random.value*0.7f;
				        if(RunState!=Idle01State && RunState!=Idle02State && BattleIdleState!=Idle01State && BattleIdleState!=Idle02State){
							enemy.m_Pos1 = m_Pos;
				        }
					}

                    enemy.m_Animator.SetInteger("iActionState", 0);
                    float forward = enemy.m_fForward;
					enemy.m_Animator.SetFloat("fForward", forward);
				}else{
					// Combat branch: the enemy is held at the player's height and faces the
					// player, except during BeHit1 or BeHit2, when it keeps its last target.
					Vector3 _pos = enemy.m_Transform.position;
					_pos.y = GameGlobalInfo.character_topos.position.y;
					enemy.m_Transform.position = _pos;

					if(stateInfo.nameHash != BeHit1State && stateInfo.nameHash != BeHit2State){
						enemy.m_Pos1 = GameGlobalInfo.character_topos.position;
					}	
					// A value of 0 means unset. Each enemy gets a fixed squared-distance threshold
					// between 200 and 260 once.
					if(enemy.m_fSpeedUnSameEnemy == 0){
    					enemy.m_fSpeedUnSameEnemy = 200 + (60)*Random.value;
					}
					float distanceFactor = distSqrt - enemy.m_fSpeedUnSameEnemy;//不同的敌人进入不同的距离下冲刺
					// fForward reaches 1 once the enemy is 0.2 past its threshold. Example: a
					// threshold of 205 and distSqrt 210 give 25, clamped to 1; distSqrt 200 gives
					// a negative value, clamped to 0.
					float fForward = distanceFactor*5;
					if(fForward<0){
						fForward = 0;
					}else if(fForward>1){
						fForward = 1;
					}
					// m_iPhyEvent is set to 100 when an attack is issued below. While it is 100
					// and the animator sits in Run or BattleIdle with no transition,
					// BattleStandModeRandom picks again; otherwise the current clip's events are
					// processed.
					if(enemy.m_iPhyEvent==100){
						if(nextFrameInfo.nameHash==0 && (stateInfo.nameHash == RunState||stateInfo.nameHash == BattleIdleState)){
							enemy.BattleStandModeRandom(-1,distSqrt,iAttackRange,distanceStandLoop,distanceStandRun);
						}else if(enemy.nIndex>=0){
							AnimatorEventMgr animatorEventMgr = m_aniEventMgr[enemy.nIndex];
							int evtCount = animatorEventMgr.EventUpdate(stateInfo.nameHash,stateInfo.normalizedTime,nextFrameInfo.nameHash,nextFrameInfo.normalizedTime ,enemy.m_pCurrentState ,enemy.m_pNextState);
				            for (int EventCountIndex = 0; EventCountIndex < evtCount; EventCountIndex++){
				                if (animatorEventMgr.m_OutEventValues[EventCountIndex].m_id == 5060201
				                    || animatorEventMgr.m_OutEventValues[EventCountIndex].m_id == 5060202
				                    || animatorEventMgr.m_OutEventValues[EventCountIndex].m_id == 5060203 )
				                {
				                    // Speed that closes the distance to 2 units in about 0.667
				                    // seconds. Example: distSqrt 36 gives (6-2)/0.66667 ≈ 6 units
				                    // per second.
				                    enemy.m_iSpeed1 = (Mathf.Sqrt(distSqrt)-2)/0.66667f;
				                }else if (animatorEventMgr.m_OutEventValues[EventCountIndex].m_id == 1410201
				                          || animatorEventMgr.m_OutEventValues[EventCountIndex].m_id == 1410202
				                          || animatorEventMgr.m_OutEventValues[EventCountIndex].m_id == 1410203) {
				                    enemy.m_iSpeed1 = 0;
				                }else if (animatorEventMgr.m_OutEventValues[EventCountIndex].m_id == 1060101) {
				                    enemy.m_iSpeed1 = (Mathf.Sqrt(distSqrt) - 2) / 0.66667f;
				                }else if (animatorEventMgr.m_OutEventValues[EventCountIndex].m_id == 1060108) {
				                    enemy.m_iSpeed1 = 0;
				                }

				                OnEvent(enemy,animatorEventMgr.m_OutEventValues[EventCountIndex]);
			            	}
						}
						// The lunge moves the transform directly along its forward axis each frame
						// until an event sets the speed back to 0.
						if(enemy.m_iSpeed1>0.1){
							Vector3 _posMove = enemy.m_Transform.position;
							enemy.m_Transform.position =_posMove + enemy.m_Transform.forward*Time.deltaTime*enemy.m_iSpeed1;
						}
					}

					//人物对敌人的行为决定AI也要受到约束
					if(enemy.nBeHitCountDown == 0){//一般行为
						// While standing with no lunge speed, m_fDelay builds up. After 5 seconds
						// an attack is issued. m_nAttackTimes starts at 0, so attacks alternate 1,
						// 2, 1, 2.
						if(enemy.m_iActionState == 2||enemy.m_iActionState == 4){//战斗站立里的随机走位
							if(enemy.m_iSpeed1 == 0){
								enemy.m_fDelay += Time.deltaTime;
								if(enemy.m_fDelay>5){
									enemy.m_iActionState = 5;
									enemy.m_iPhyEvent = 100;
                                    enemy.m_nAttackTimes++;
									if(enemy.m_nAttackTimes > 2)enemy.m_nAttackTimes = 1;
									enemy.m_fDelay =0;
								}
							}	
						}
						// Chasing starts once distanceFactor reaches 20 and stops at 1 or below.
						// Values in between keep the previous m_iNavState.
						if(enemy.m_iActionState ==4){
                             if (distanceFactor >= 20){
                                enemy.m_iNavState = 1;//nav寻路中
                            }else if(distanceFactor <= 1){
                                enemy.m_iNavState = 0;
                            }
                            if (enemy.m_iNavState == 1) {
                                enemy.m_Animator.SetInteger("iActionState", 0);
                            }
                            else {
                                enemy.m_Animator.SetInteger("iActionState", 50);
                                enemy.CheckAndSetBattleStandMode(-1,distSqrt,iAttackRange,distanceStandLoop,distanceStandRun,1);
                                int m_iSpecial = enemy.m_iPhyEvent;
                                enemy.m_Animator.SetFloat("fBattleWalkMode", enemy.m_iPhyEvent / 4.0f);
                            }
						}
						// State 5 is used up in the same frame it is set: attack 1 plays
						// iActionState 3, attack 2 plays 60, and the enemy returns to state 4.
						if(enemy.m_iActionState == 5){
							if(enemy.m_nAttackTimes == 1){
								enemy.m_Animator.SetInteger("iActionState", 3);
							}else{
								enemy.m_Animator.SetInteger("iActionState", 60);
							}
							enemy.m_iPhyEvent = 100;
							enemy.m_iActionState = 4;
						}
					}else{
						enemy.m_Animator.SetInteger("iActionState", 20);
						enemy.m_Animator.CrossFade("BeHit1", 0, -1, 0);
						enemy.nBeHitCountDown = 0;
					}
					enemy.m_Animator.SetFloat("fForward", fForward);
				}
				// A zero m_Pos1 is treated as no target. Otherwise the enemy turns toward it at a
				// rate of 5*deltaTime per frame, about 0.083 at 60 frames per second.
				if(enemy.m_Pos1 != Vector3.zero){
					Quaternion qua;
			        qua = new Quaternion();
					Vector3 relativePos = enemy.m_Pos1 - enemy.m_Transform.position;
			        relativePos.Normalize();
			        qua.SetLookRotation(relativePos, Vector3.up);
			        enemy.m_Transform.rotation = Quaternion.Slerp(enemy.m_Transform.rotation, qua, Time.deltaTime * 5);
				}
			}else{
                enemy.m_Object.active = false;
			}
        }
		m_FrameCount2++;
		m_FrameCount++;
    }
            
    /// <summary>
    /// Returns how many enemies took damage. distance is compared with the squared player-to-enemy
    /// distance cached at the last refresh, so callers must pass a squared range measured from the
    /// player position.
    /// </summary>
    public int OnAttacked(int msgID,Transform shooter,float distance ,float value, float angle_cos,int nType)
    {
    	int attacked_number = 0;
    	float distanceTemp= distance;
		for (int j = 0; j < m_EnemysProcessCount; j++){
			EnemyData enemy = m_EnemysProcessArray[j];
			Vector3 diff_true = Vector3.zero;//判断是否正面
			float s_Dot = 100;
            // Frozen (dead) enemies are skipped.
            if (enemy.m_Animator.speed <= 0){
                continue;
            }
			if(enemy.m_fMinDistance<distanceTemp){//1:距离判断
				// An angle_cos below -1 turns off the facing test. Otherwise an enemy counts only
				// if the dot product of the shooter's forward and its direction to the enemy
				// exceeds angle_cos; for example, 0.5 covers about 60° either side.
				if(angle_cos >= -1){
			    	diff_true = Vector3.Normalize(enemy.m_Transform.position - shooter.position);
				    s_Dot = System.Convert.ToSingle (Vector3.Dot(shooter.forward,diff_true));//判断是否正面
				}else{
					s_Dot = 100;
				}
				if(s_Dot >angle_cos){
					#region 以后的攻击力底层 和属性搭配的数值化修正
					// The displayed damage is value times a random factor from 0.9 to 1.1.
					float harm1 = 0.9f+Random.value*0.2f;//制造伤害的随机
					float iRectify = value*harm1;//伤害
					//打击和HP数值处理，以后的范围技也是如此
					float fHP = enemy.m_npcPropertyUpdate.m_props.HP;
					// Enemies already at 0 HP are neither damaged nor counted.
					if(fHP<=0){
						continue;
					}
					float HP = enemy.m_npcPropertyUpdate.AddHP(-value);
					attacked_number++;
					#region 飘字提示
					if(m_MyGUIGL){
						Vector3 pos = enemy.m_Transform.position;
						pos.y += 1.6f;
						// The displayed damage decides the style: plain text up to 108.9, the
						// critical style above it.
						if(iRectify <= 108.9){
							m_MyGUIGL.AddText((int)(-iRectify),pos,1,1,1,1,1,1,1,0,2,0,0);
						}else{
							m_MyGUIGL.AddCriText((int)(-iRectify),pos,2,2,1,1,0,0,1,0,2,0,0);
						}
						// The first hit creates a progress bar bound 3.15 units above Bip01. Later
						// hits only set its view_length to the new HP.
						if(enemy.m_UI_ProgressBar == null){
							enemy.m_UI_ProgressBar = m_MyGUI_ProgressBar.AddProgressBar2(enemy.m_npcPropertyUpdate.m_props.MaxHP,HP,pos,1,1,10000,1,0,1,1,1,1,0,0,0);//加入小头顶状态
							//让状态条绑定在函数上，跟随函数移动
							pos.x = 0;
							pos.y = 3.15f;
							pos.z = 0;
							enemy.m_UI_ProgressBar.BindObject(enemy.m_footR.transform,pos);
							enemy.m_UI_ProgressBar.bar_show_style = 2;
						}else{
							enemy.m_UI_ProgressBar.view_length = HP;
						}
					}
					#endregion
					enemy.nBeHitCountDown = msgID;
					int emSate = (msgID%10000)/100;//获取技能码的判断部分
					float iFectScale = 0;
					// On a killing hit, BeHit1 plays with a factor from 0.25 to 0.375, a
					// 1.6-second slow motion starts, and the hit particle is skipped.
					if(HP>0){
						iFectScale = 0+Random.value*0.21428572f;
					}else{
						if(nType == 0){
							nType = 1;
						}
						iFectScale = 0.25f+(Random.value*0.125f);
						enemy.m_Animator.SetFloat("fBeHitFactor", iFectScale);
						enemy.m_Animator.CrossFade("BeHit1",0);
						m_fNoAttack = 1.6f;
						m_iNoAttack = 1;
						continue;
					}
					// nType selects the fBeHitFactor band: 0 → [0, 0.125), 1 → [0.25, 0.375), 2 →
					// [0.5, 0.625), 3 and 4 → [0.75, 0.875), 5 → [0.25, 0.625), 6 → [0.5, 0.875),
					// and any other value → [0, 0.125).
					if(nType==0){
						iFectScale = 0+(Random.value*0.125f);
					}else if(nType==1){
						iFectScale = 0.25f+(Random.value*0.125f);
					}else if(nType==2){
						iFectScale = 0.5f+(Random.value*0.125f);
					}else if(nType==3){
						iFectScale = 0.75f+(Random.value*0.125f);
					}
					else if(nType==4){
						iFectScale = 0.75f+(Random.value*0.125f);
					}
					else if(nType==5){
						iFectScale = 0.25f+(Random.value*0.375f);
					}
					else if(nType==6){
						iFectScale = 0.5f+(Random.value*0.375f);
					}
					else{
						iFectScale = 0+(Random.value*0.125f);
					}

					enemy.m_Animator.SetFloat("fBeHitFactor", iFectScale);
					#endregion
					m_ParticlePool1.Play(enemy.m_Rigidbody.transform);
				}
			}
		}
        return attacked_number;
    }        

    /// <summary>
    /// The event category is the id's millions digit. Example: 1410201/1000000 = 1 is an attack on
    /// the player, and any id above 1200000 is also sent to EnemyMgr. Category 3 is death: if HP is
    /// 0 or less, the animator is frozen and the time scale restored.
    /// </summary>
    private void OnEvent(EnemyData enemy,EventValue msg){
    	int evt1 = msg.m_id;
    	float evt2 = msg.m_para0 ;//攻击等
		float evt6 = msg.m_para1;//伤害
    	float evt7 = msg.m_para2;//避免闪躲,
		int evt3 = msg.m_cameraShockID;
		int evt4 = msg.m_iParticleBindingFlag;//飞行下层
		int nType = msg.m_int;
		int iAAWeiYi = evt1/1000000;
		if(iAAWeiYi == 1){//技能攻击,攻击
			m_PlayerMoveController_ActionsFunc.OnAttacked(enemy,evt1,enemy.m_Transform,evt2,evt6,evt7,nType);
			if(evt1>1200000){
				m_EnemyMgrFunc.OnAttacked(evt1,enemy.m_Transform,evt2,evt6,evt7,nType);
			}
		}else if(iAAWeiYi == 3){//死亡
			float hp = enemy.m_npcPropertyUpdate.m_props.HP;//当前HP
			if(hp<=0){
				enemy.m_Animator.speed = 0;
				Time.timeScale = 1;
			}
		}
		// Each event plays from its own particle pool. A nonzero binding flag parents the instance
		// to the enemy. Stop then Play restarts an instance reused from the pool.
		ParticlePool  ofparticlem_ParticlePool = msg.m_pUsedParticle as ParticlePool;
		if(ofparticlem_ParticlePool!=null){
			ParticleSystem ppp = ofparticlem_ParticlePool.GetInstance();
			if(ppp){
				ppp.transform.position = enemy.m_Transform.position;
				ppp.transform.rotation = enemy.m_Transform.rotation;
				if(evt4!=0){
					ppp.transform.parent = enemy.m_Transform;
				}else{
					ppp.transform.parent = null;
				}
				ppp.Stop();
				ppp.Play();
			}
		}
		// A positive id asks the player controller to shake the camera.
		if(evt3>0){
			m_PlayerMoveController_ActionsFunc.CameraShock(evt3);
		}
	}
	/// <summary>
	/// Reads SDataTable/&lt;name&gt;, skipping the header row. Each row that InputData reports as
	/// having events becomes an AnimatorEventData, with a five-instance particle pool when its
	/// effect file loads. Events are sorted once all rows are added. Returns null when the table
	/// asset is missing.
	/// </summary>
	private AnimatorEventMgr ReadAnimConfig(string _name){
		AnimatorEventMgr animatorEventMgr = new AnimatorEventMgr();
		animatorEventMgr.SetName(_name);
		SDate_PlayerAnimEventConfig SDate_PlayerAnimEventConfig1 = new SDate_PlayerAnimEventConfig();
		TextAsset textAsset = (TextAsset)Resources.Load("SDataTable/" + _name, typeof(TextAsset));
		if(textAsset ==null){
			return null;
		}
		string[] _file = textAsset.text.Split(new char[] { '\r' });
		for (int i = 1; i < _file.Length; i++){//除抬头外
			int m_eventsCount = SDate_PlayerAnimEventConfig1.InputData(_file[i]);
			if(m_eventsCount>0){
				AnimatorEventData animatorEventData = new AnimatorEventData();
				animatorEventData.m_id = SDate_PlayerAnimEventConfig1.type;
				animatorEventData.m_para0 = SDate_PlayerAnimEventConfig1.cZoom;
				animatorEventData.m_FrameSec = SDate_PlayerAnimEventConfig1.size_z;
				animatorEventData.m_para1 = SDate_PlayerAnimEventConfig1.cAngle1;
				animatorEventData.m_para2 = SDate_PlayerAnimEventConfig1.cAngle2;
				animatorEventData.m_StateName = SDate_PlayerAnimEventConfig1.stateName;
				animatorEventData.m_cameraShockID = SDate_PlayerAnimEventConfig1.sTimes;
				animatorEventData.m_iParticleBindingFlag = SDate_PlayerAnimEventConfig1.size_w;
				animatorEventData.m_int = SDate_PlayerAnimEventConfig1.size_h;
				ParticleSystem particle = (ParticleSystem)Resources.Load(SDate_PlayerAnimEventConfig1.modelfile, typeof(ParticleSystem)) as ParticleSystem;
				ParticleSystem particle2 = null;
				ParticlePool m_p = null;
				if(particle){
					m_p = new ParticlePool();//这个数组动态生成，绝对每个模型不一样
					m_p.Init (particle,5,true);
				}
				animatorEventData.m_pUsedParticle = m_p;
				animatorEventMgr.AddEvent(animatorEventData);
			}
		}
		animatorEventMgr.SortEvent();
		return animatorEventMgr;
	}
	private void NewEvent(){
		Debug.Log("Attack2");
	}//end function
}
