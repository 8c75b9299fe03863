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

    public int m_nBattleStandMode;
    public float m_fBattleStandModeTime;

    public int m_nBattleStateCount;

    public float m_fMoveAtTimer;

    public SGBattleNpcAI m_npcAI;

    public int m_nCampIndex = 0;

    public DData_PlayerProp m_MyPlayerProp = new DData_PlayerProp();

    public float m_fZeroDir = -1;
    public float m_fZeroDelta = 1;

    public int m_nManzuFrame;

    public float m_fDazhaoPlayTime;
    public int m_nDazhaoDestroy;

    public NPCPropertyUpdate m_npcPropertyUpdate;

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
    /// With nMode -1 it picks 1 to 5, or 6 only if Random.value is exactly 1.0. The mode lasts 1 to
    /// 2 s. Distance wins over the pick: beyond fAttackDistanceMax forces 1 and under
    /// fAttackDistanceMin forces 2.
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
    /// Expects one call per frame, because the timer counts down by Time.deltaTime.
    /// </summary>
    public void CheckAndSetBattleStandMode( int nModeType, float fDistance, 
		float fManZuDistance, float fAttackDistanceMax, float fAttackDistanceMin, 
		float fManZuRate )
    {
        m_fBattleStandModeTime -= Time.deltaTime;

        // Mode 100 is latched. Nothing in this method leaves it, so it holds until
        // m_nBattleStandMode is changed from outside.
        if( m_nBattleStandMode == 100 ) return;

        // Range limits override the current mode before the timer is checked.
        if( fDistance > fAttackDistanceMax )
        {
            m_nBattleStandMode = 1;
        }
        else if( fDistance < fAttackDistanceMin )
        {
            m_nBattleStandMode = 2;
        }

        float f = fDistance - fManZuDistance;

        // Once mode 1 or 2 brings the enemy within 0.5 of fManZuDistance, the timer expires so a
        // new pick happens now. E.g. fManZuDistance 3 and distance 3.4 give f 0.4, which triggers
        // a re-pick.
        if( m_nBattleStandMode == 1 || m_nBattleStandMode == 2 )
        {
            if( Mathf.Abs( f ) < 0.5f )
            {
                m_fBattleStandModeTime = -1.0f;
            }
        }

        // A running timer keeps the mode, except mode 0, which is re-evaluated every frame.
        if( m_fBattleStandModeTime >= 0.0f && m_nBattleStandMode != 0 ) return;
		
        // With fManZuRate at 1 or more, this always fires once inside fManZuDistance.
        if( fDistance <= fManZuDistance && UnityEngine.Random.value <= fManZuRate ) 
        {	
            m_nManzuFrame = 5;
			
            m_nBattleStandMode = 100;
			
            // Cycles 1, 2, 1, 2 and so on, starting from 0.
            m_nBattleStateCount ++;
            if(m_nBattleStateCount>2)
                m_nBattleStateCount = 1;
        }
        else
        {
            if( nModeType == -1 )
            {
                // Weighted pick. More than 1 beyond fManZuDistance, about 94% go to mode 1; with
                // vv ≤ 0.056 the chain falls through to mode 0. Otherwise: mode 2 10%, mode 1 10%,
                // mode 4 30%, mode 3 30%, mode 0 20%. If vv is exactly 0, no branch runs and the
                // expired timer forces another pick next frame.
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

            // Range limits are applied again so a fresh pick never overrides them; the new timer
            // is kept.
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
    /// Returns the server-reported HP, or 0 when no property update is attached, so 0 can also mean
    /// no data.
    /// </summary>
    public int GetHPValue()
    {
        if( m_npcPropertyUpdate != null )
        {
            return m_npcPropertyUpdate.m_pMsg.HP;
        }
        else
        {
            return 0;
        }
    }
};
