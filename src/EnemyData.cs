/*
 * Holds one enemy's runtime record: its scene objects and bones, its animator state info, its
 * timers and its stat objects, with most fields filled and read by other code. The constructor
 * zeroes the movement and battle timers and creates the two animator state slots. The two
 * battle-stand methods form a small timer-driven chooser of how the enemy stands off its target.
 * BattleStandModeRandom seeds a mode, and CheckAndSetBattleStandMode counts the timer down and
 * picks again when it runs out, with distance to the target always overriding the random rolls.
 */
using UnityEngine;

public class EnemyData
{
    public int m_nNpcID_FromServer;
    public int m_nSerialID;
    public int m_nTeamMode;

    public GameObject m_Object;
    public Transform m_Transform;
    public Rigidbody m_Rigidbody;
    public Animator m_Animator;

    public float m_fMaxSpeed;

    public int m_nNpcID_FromLocal;

    public float m_fOverturnTimer;

    public int m_nDieTime;

    public float m_fDieTimer;
    public float m_fFrozenTimer;
    public float m_fLifeTime;
    public float m_fForceTime;

    public float m_fSphereCastTimer;
    public float m_fSphereCastCD;
    public float m_fSlopeCheckCD;

    public int m_nDesireMoveDir;
    public float m_fDesireMoveDir;

    public float m_fShortMoveDirTimer;

    public float m_nToLandingRemainTime;
    public int m_nLandingTargetState;

    public AnimatorEventState m_pCurrentState;
    public AnimatorEventState m_pNextState;

    public Vector3 m_LandingStartPosition;
    public Vector3 m_LandingTargetPosition;

    public Transform m_transBoneAt;
    public Transform m_transBoneAt2;
    public Transform m_transBoneMove;
    public Transform m_transBoneMove2;

    public float m_fDistanceAtBoneAt;
    public float m_fUseBoneAt;
    public int m_nRandomMoveMode;
    public int m_tdbTargetID;

    public float m_fBattleIdleTime;

    /// <summary>
    /// Set by the two methods below: 1 when farther than the attack range, 2 when nearer, 0, 3 or 4
    /// from random rolls, and 100 once the close-range roll succeeds.
    /// </summary>
    public int m_nBattleStandMode;
    /// <summary>
    /// Seconds left in the current stand mode, reduced by Time.deltaTime on each
    /// CheckAndSetBattleStandMode call.
    /// </summary>
    public float m_fBattleStandModeTime;

    /// <summary>
    /// Goes 1, 2, 1, 2 each time mode 100 is entered.
    /// </summary>
    public int m_nBattleStateCount;

    public float m_fMoveAtTimer;

    public SGBattleNpcAI m_npcAI;

    public int m_nCampIndex = 0;

    /// <summary>
    /// Created empty; its Init must run before its maxima or LevelUp are used.
    /// </summary>
    public DData_PlayerProp m_MyPlayerProp = new DData_PlayerProp();

    public float m_fZeroDir = -1;
    public float m_fZeroDelta = 1;

    /// <summary>
    /// Set to 1 by the constructor and to 5 when mode 100 is entered.
    /// </summary>
    public int m_nManzuFrame;

    public float m_fDazhaoPlayTime;
    public int m_nDazhaoDestroy;

    /// <summary>
    /// Created with the enemy, so GetHPValue returns 0 only after this field is set to null.
    /// </summary>
    public NPCPropertyUpdate m_npcPropertyUpdate = new NPCPropertyUpdate();

    public MyGUIProgressBarNode m_UI_ProgressBar;

    public AnimatorStateInfo m_CurrentStateInfo0;
    public AnimatorStateInfo m_CurrentStateInfo1;
    public AnimatorStateInfo m_NextStateInfo0;
    public AnimatorStateInfo m_NextStateInfo1;

    public ParticleSystem m_ptcUseBone;

    public bool	m_bMoveToBonePos0;
    public bool	m_bMoveToBonePos1;

    public Transform m_transBuffAttach;
    public Transform m_transMainBody;

    // Registration (EnemyMgr.AddEnemyNPC) and the refresh table's bookkeeping.
    public int m_iInstanceId;
    public int enemyType = -1;      //刷怪表的波次ID，场景里摆放的敌人为 -1
    public int m_type;
    public bool m_bIsBoss;
    public bool m_bIsKeRen;
    /// <summary>The enemy's run speeds, size and reach, which StartInit sets per model.</summary>
    public EnemyScript m_EnemyScript = new EnemyScript();
    public Transform m_Obj_hadOfWeayon_p;
    public Transform m_Obj_hadOfWeayon2_p;
    public GameObject m_Boss_aura_1;
    public GameObject m_Boss_cloak_1;

    // Placeholder stats kept beside the stats object; m_maxhp is its HP when registered.
    public int m_hitCount;
    public float m_maxhp;
    public int m_moveSpeed;
    public int m_attackspeed;
    public float m_maxhpUpdate;
    public int m_moveSpeedUpdate;
    public int m_attackspeedUpdate;
    public float attackFactor;
    public float m_fAnimSpeed;

    // Bones and the head bar.
    public Transform m_headBone;
    public Transform m_shadowUI_1;
    public float m_HeadHightOffset;
    public Transform m_hpState;
    public Transform m_hpStateSliteHp;

    // EnemyMgr's movement, fight modes, hits and death.
    public Vector3 m_birthPosLast;
    public Vector3 m_npcMoveTargetPosLast;
    public float m_fForwardDest;
    public float m_timer1;
    public float m_timer2;
    public int m_npcAnimIndex = -1;
    public int m_actionState;
    public float m_mode_his;
    public int m_remainFreeTime;
    public int m_npcMoveFlag;
    public float m_battleFightModeRandom;
    public int m_iBattleFightModeState;
    public float m_disFromCenter;
    public float m_hitTimer;
    public float m_behitFactor;
    public bool m_behitUseAnim;
    public bool m_bHeavyHit;
    public int m_currentAnimNamedHash;
    public AnimatorStateInfo m_currentAnimatorStateInfo;
    public AnimatorStateInfo m_nextAnimatorStateInfo;
    public AnimatorStateInfo m_currentAnimatorStateInfoLast;
    public AnimatorStateInfo m_nextAnimatorStateInfoLast;
    public ParticleSystem m_NPCParticleSystem;
    public int m_NPCSoundEffect;
    public float m_DestroyTimer1 = -1.0f;    //死亡后消失的倒计时，未开始时小于 0

    // EnemyMgr_Boss01's boss: its EnemyProp row, bones, path and attack rhythm.
    public int m_iPropType;
    public SData_EnemyProp m_SData_EnemyProp;
    public float m_HPMax;
    public float m_EnergyMax;
    public float m_Energy;
    public float m_fSpeedMax;
    public float m_Speed;
    public float m_fAttackMax;
    public float m_fRunSpeedReal;
    public float m_fOriginalAnimSpeed;
    public float m_fOriginalRunSpeed;
    public Transform m_footR;
    public Transform m_foot;
    public float m_YDelta;
    public Transform m_Obj_HPState;
    public Transform m_Obj_HPBar;
    public Vector3 m_PosOri;
    public Vector3 m_Pos1;
    public float m_fUpdateFocusDelay;
    public float m_fForward;
    public int nIndex = -1;
    public int m_iActionState;
    public float m_iSpeed1;
    public int m_iPhyEvent;
    public float m_fMinDistance;
    public float m_fSpeedUnSameEnemy;
    public int m_iNavState;
    public int nBeHitCountDown;
    public int m_nAttackTimes;
    public float m_fDelay;

    /// <summary>
    /// Zeroes the timers and modes, and starts m_nManzuFrame and m_nLandingTargetState at 1.
    /// </summary>
    public EnemyData()
    {
        m_fOverturnTimer = 0;
        m_fFrozenTimer = 0.0f;

        m_nDesireMoveDir = 0;

        m_fDesireMoveDir = 0.0f;
        m_nBattleStandMode = 0;
        m_fBattleStandModeTime = 0.0f;
        m_fLifeTime = 0.0f;

        m_pCurrentState = new AnimatorEventState(0, 0.0f);
        m_pNextState = new AnimatorEventState(0, 0.0f);

        m_LandingStartPosition = Vector3.zero;
        m_nManzuFrame = 1;
        m_LandingTargetPosition = Vector3.zero;
        m_nLandingTargetState = 1;

        m_fBattleIdleTime = 0.0f;

        m_nBattleStateCount = 0;

        m_fDistanceAtBoneAt = 0.0f;

        m_nRandomMoveMode = 0;

        m_bMoveToBonePos0 = false;
    }

    /// <summary>
    /// With nMode -1, the mode is (int)(1 + 5 * a random value), so a roll of 0.5 gives 3. The mode
    /// lasts 1 to 2 seconds, and distance then overrides it with 1 or 2 outside the attack range.
    /// </summary>
    public void BattleStandModeRandom(int nMode, float fDistance, float fManZuDistance, 
        float fAttackDistanceMax, float fAttackDistanceMin)
    {
        if( nMode == -1 )
            m_nBattleStandMode = (int)(1 + 5 * UnityEngine.Random.value);
        else
            m_nBattleStandMode = nMode;
        		
        m_fBattleStandModeTime = 1.0f+1.0f*UnityEngine.Random.value;
        
        if( fDistance > fAttackDistanceMax )
            m_nBattleStandMode = 1;
        else if( fDistance < fAttackDistanceMin )
            m_nBattleStandMode = 2;
    }

    /// <summary>
    /// Each call first subtracts Time.deltaTime from the mode timer, so calling it once per frame
    /// counts that timer in seconds.
    /// </summary>
    public void CheckAndSetBattleStandMode( int nModeType, float fDistance, 
		float fManZuDistance, float fAttackDistanceMax, float fAttackDistanceMin, 
		float fManZuRate )
    {
        m_fBattleStandModeTime -= Time.deltaTime;

        // Once mode 100 is set, this method changes only the timer.
        if( m_nBattleStandMode == 100 ) return;

        if( fDistance > fAttackDistanceMax )
        {
            m_nBattleStandMode = 1;
        }
        else if( fDistance < fAttackDistanceMin )
        {
            m_nBattleStandMode = 2;
        }

        // f is how far the enemy stands beyond the close-range distance, and it is negative when
        // the enemy is inside it.
        float f = fDistance - fManZuDistance;

        if( m_nBattleStandMode == 1 || m_nBattleStandMode == 2 )
        {
            // Coming within 0.5 of that distance while closing in or backing off ends the mode at
            // once, so a new one is picked.
            if( Mathf.Abs( f ) < 0.5f )
            {
                m_fBattleStandModeTime = -1.0f;
            }
        }

        // A mode of 0 never passes this check, so mode 0 is chosen again on every call whatever
        // its timer holds.
        if( m_fBattleStandModeTime >= 0.0f && m_nBattleStandMode != 0 ) return;
		
        // Inside the close-range distance, a roll at or below fManZuRate switches to mode 100.
        if( fDistance <= fManZuDistance && UnityEngine.Random.value <= fManZuRate ) 
        {	
            m_nManzuFrame = 5;
			
            m_nBattleStandMode = 100;
			
            m_nBattleStateCount ++;
            if(m_nBattleStateCount>2)
                m_nBattleStateCount = 1;
        }
        else
        {
            if( nModeType == -1 )
            {
                // When f is above 1, a roll above 0.056 gives mode 1. Otherwise the roll gives 2
                // above 0.9, 1 above 0.8, 4 above 0.5, 3 above 0.2 and 0 above 0, so f 0.3 with a
                // roll of 0.6 gives mode 4 for 1 to 4 seconds. A roll of exactly 0 changes
                // nothing.
                float vv = UnityEngine.Random.value;
                if( f > 1.0f && vv > 0.056f )
                {
                    m_nBattleStandMode = 1;
                    m_fBattleStandModeTime = 1.0f+2.0f*UnityEngine.Random.value;
                }
                else if( vv > 0.9f )
                {
                    m_nBattleStandMode = 2;
                    m_fBattleStandModeTime = 0.5f+2.0f*UnityEngine.Random.value;
                }
                else if( vv > 0.8f )
                {
                    m_nBattleStandMode = 1;
                    m_fBattleStandModeTime = 0.5f+2.0f*UnityEngine.Random.value;
                }
                else if( vv > 0.5f )
                {
                    m_nBattleStandMode = 4;
                    m_fBattleStandModeTime = 1.0f+3.0f*UnityEngine.Random.value;
                }
                else if( vv > 0.2f )
                {
                    m_nBattleStandMode = 3;
                    m_fBattleStandModeTime = 1.0f+3.0f*UnityEngine.Random.value;
                }
                else if( vv > 0.0f )
                {
                    m_nBattleStandMode = 0;
                    m_fBattleStandModeTime = 1.0f+1.0f*UnityEngine.Random.value;
                }
            }
            else
            {
                m_nBattleStandMode = nModeType;
                m_fBattleStandModeTime = 1.0f+3.0f*UnityEngine.Random.value;
            }

            // Distance has the last word: outside the attack range the mode is forced to 1 or 2,
            // whatever was rolled.
            if( fDistance > fAttackDistanceMax )
            {
                m_nBattleStandMode = 1;
            }
            else if( fDistance < fAttackDistanceMin )
            {
                m_nBattleStandMode = 2;
            }
        }
    }

    /// <summary>
    /// Returns the HP held by the enemy's stats object, or 0 when no property update is attached, so 0 can also mean
    /// no data.
    /// </summary>
    public int GetHPValue()
    {
        if( m_npcPropertyUpdate != null )
        {
            return m_npcPropertyUpdate.m_props.HP;
        }
        else
        {
            return 0;
        }
    }
};
