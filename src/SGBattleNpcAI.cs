/// <summary>
/// Runs one NPC's combat behaviour as a state machine ticked by RefreshNpcState. The caller fills
/// in_aiStatus (own position, locked target position, health fraction, hit and attack-timeout
/// flags) and reads back out_aiStatus, which holds a target position and the state to show. Each
/// tick counts down the timers, checks per-id health thresholds that move battlePatrolEnum to a
/// later phase, and otherwise dispatches on npcState to an On* handler. Entry methods such as
/// Stand, Follow or MoveBack set npcState and reset the timers their handler reads, so transitions
/// go through them. RefreshNpcState reads out_npc at once, so Init must run first.
/// </summary>
public class SGBattleNpcAI
{
	/// <summary>
	/// The attack queued next; it picks the range used by IsAtAttackRadius and GetNextAttackRadius
	/// and the timer IsSkillCD checks.
	/// </summary>
	private enum AttackType
	{
		Non = -1,
		All,
		NormalAttack,
		Skill1
	}

	/// <summary>
	/// Internal state that OnUpdate dispatches on; it can differ from out_aiStatus.npcState, e.g.
	/// Attack keeps Attack here while reporting Stand.
	/// </summary>
	private NPCAIState npcState;

	private bool isLock;

	/// <summary>
	/// Set by a phase change; while it is positive, Attack only reports Stand.
	/// </summary>
	private float attackWaitingTime;

	/// <summary>
	/// Countdown for the normal attack; 999 parks it so that only the other attack can re-arm it.
	/// </summary>
	private float waitAllSkill;

	/// <summary>
	/// Countdown for the skill attack, paired with waitAllSkill in the same way.
	/// </summary>
	private float waitBossSkill;

	/// <summary>
	/// Gap after any attack; only ids 1 and 2 set it, and IsSkillCD reports cooldown while it is
	/// positive.
	/// </summary>
	private float waitAttackInterval;

	/// <summary>
	/// One-second wait set by Stand before OnStand starts a patrol.
	/// </summary>
	private float waitPatrol;

	private float patrolTimeout;

	private UnityEngine.Vector3 targetPos;

	/// <summary>
	/// Strafe point around the target, chosen by SetBattlePatrolPos.
	/// </summary>
	private UnityEngine.Vector3 battlePatrolPos;

	/// <summary>
	/// Target position remembered on entering Follow or BattlePatrol, later replaced by the
	/// approach point; comparing the live target position with it detects that the target has
	/// moved.
	/// </summary>
	private UnityEngine.Vector3 controlChangePatrolPos;

	/// <summary>
	/// Approach offset in radians, drawn once per Follow or MoveToPlayer entry from whole degrees
	/// -90 to 89.
	/// </summary>
	private float moveToPlayerRandomAngle;

	private bool isMoveToPlayer;

	/// <summary>
	/// Alternates the BattlePatrol cycle: 2 s moving, then 0.5 s standing.
	/// </summary>
	private float waitBattlePatrol;

	/// <summary>
	/// True during the standing half of the BattlePatrol cycle.
	/// </summary>
	private bool isControlChangePatrolPos;

	private bool followFlag;

	/// <summary>
	/// One-second interval between stuck checks.
	/// </summary>
	private float waitChangePatrol;

	/// <summary>
	/// Position at the last stuck check; moving less than patrolMinDistance * 2 (0.5 by default) in
	/// that interval counts as stuck.
	/// </summary>
	private UnityEngine.Vector3 lastPos;

	/// <summary>
	/// True while heading for a random unstick offset, which is then kept until the next stuck
	/// check.
	/// </summary>
	private bool isFollowRandomPos;

	/// <summary>
	/// Set to attackedChaseTime when the NPC is hit while returning; while it is positive, the
	/// leash checks in OnFollow and OnMoveToPlayer are skipped.
	/// </summary>
	private float forceChaseTime;

	private UnityEngine.Vector3 followRandomPos;

	public NpcData_Out out_npc;

	public AIData_OutPut out_aiStatus = new AIData_OutPut();

	public AIData_InPut in_aiStatus = new AIData_InPut();

	/// <summary>Seconds before a dead NPC may be brought back.</summary>
	public float m_reborn;

	/// <summary>
	/// Delay, starting at 1 s, before MoveToPlayer may attack; it only counts down once
	/// isMoveToPlayerRandomPos is set.
	/// </summary>
	private float moveToPlayerRandomTimeout;

	private bool isMoveToPlayerRandomPos;

	/// <summary>
	/// Counter for id 104 phase 2: below 1, the same attack repeats; otherwise the attack switches
	/// and the counter resets.
	/// </summary>
	private int tongNormalRandomFrequency;

	private static SGBattleNpcAI _instance;

	/// <summary>
	/// When true, Attack fires without the range check.
	/// </summary>
	private bool isTongAttack;

	/// <summary>
	/// Starts at 1 and is never reset, so IsSkillCD reports cooldown for about the first second of
	/// ticks.
	/// </summary>
	private float teClearAoiTimer = 1f;

	public float attackedChaseTime = 7f;

	public float changeTime = 6f;

	/// <summary>
	/// Arrival threshold; the handlers also use 2x (0.5, stuck and reached checks) and 10x (2.5,
	/// target moved).
	/// </summary>
	public float patrolMinDistance = 0.25f;

	private float moveToPlayerRandomTimeoutMax = 1f;

	public float normalAttackInterval = 1f;

	public float skillAttackInterval = 1f;

	/// <summary>
	/// Combat phase: 1 at start, 2 after the first health threshold, and 3 only for id 105.
	/// </summary>
	private int battlePatrolEnum = 1;

	private AttackType randomAttackType = AttackType.NormalAttack;

	public SGBattleNpcAI Instance
	{
		// Creates the shared static object on first read and returns it afterwards.
		get
		{
			if (_instance == null)
			{
				_instance = new SGBattleNpcAI();
			}
			return _instance;
		}
	}

	public void Init(NpcData_Out npc)
	{
		out_npc = npc;
	}

	/// <summary>
	/// Subtracts Time.deltaTime from the timers, so it is meant to be called once per frame.
	/// </summary>
	public AIData_OutPut RefreshNpcState()
	{
		float num = UnityEngine.Time.deltaTime;
		waitAllSkill -= num;
		waitBossSkill -= num;
		waitAttackInterval -= num;
		teClearAoiTimer -= num;
		attackWaitingTime -= num;
		waitPatrol -= num;
		patrolTimeout -= num;
		waitBattlePatrol -= num;
		forceChaseTime -= num;
		waitChangePatrol -= UnityEngine.Time.deltaTime;
		// Counts down only after MoveToPlayer has reached attack range, and stops once it goes
		// negative.
		if (isMoveToPlayerRandomPos && moveToPlayerRandomTimeout >= 0f)
		{
			moveToPlayerRandomTimeout -= UnityEngine.Time.deltaTime;
		}
		// At HpForDec <= 0.5, ids 101 to 104 enter phase 2, report PlayAction and block attacks
		// for 2 or 4 s. The battlePatrolEnum check lets each transition fire once, and OnUpdate is
		// skipped on that tick.
		if (out_npc.NpcId == 101)
		{
			if (in_aiStatus.HpForDec <= 0.5f && battlePatrolEnum != 2)
			{
				battlePatrolEnum = 2;
				out_aiStatus.npcState = NPCAIState.PlayAction;
				attackWaitingTime = 2f;
				return out_aiStatus;
			}
		}
		else if (out_npc.NpcId == 102)
		{
			if (in_aiStatus.HpForDec <= 0.5f && battlePatrolEnum != 2)
			{
				battlePatrolEnum = 2;
				out_aiStatus.npcState = NPCAIState.PlayAction;
				attackWaitingTime = 4f;
				return out_aiStatus;
			}
		}
		else if (out_npc.NpcId == 103)
		{
			if (in_aiStatus.HpForDec <= 0.5f && battlePatrolEnum != 2)
			{
				battlePatrolEnum = 2;
				out_aiStatus.npcState = NPCAIState.PlayAction;
				attackWaitingTime = 4f;
				return out_aiStatus;
			}
		}
		else if (out_npc.NpcId == 104)
		{
			if (in_aiStatus.HpForDec <= 0.5f && battlePatrolEnum != 2)
			{
				battlePatrolEnum = 2;
				out_aiStatus.npcState = NPCAIState.PlayAction;
				attackWaitingTime = 4f;
				return out_aiStatus;
			}
		}
		else if (out_npc.NpcId == 105)
		{
			// For id 105, 0.6 gives phase 2 with PlayAction; a later 0.3 gives phase 3 with
			// PlayAction2. A drop from above 0.7 straight to 0.35 or below goes directly to phase
			// 3.
			if (in_aiStatus.HpForDec > 0.35f && in_aiStatus.HpForDec <= 0.7f && battlePatrolEnum != 2)
			{
				battlePatrolEnum = 2;
				out_aiStatus.npcState = NPCAIState.PlayAction;
				attackWaitingTime = 2f;
				return out_aiStatus;
			}
			else if (in_aiStatus.HpForDec <= 0.35f && battlePatrolEnum != 3)
			{
				battlePatrolEnum = 3;
				out_aiStatus.npcState = NPCAIState.PlayAction2;
				attackWaitingTime = 2f;
				return out_aiStatus;
			}
		}
		OnUpdate();
		return out_aiStatus;
	}

	private void OnUpdate()
	{
		// States without a case here leave out_aiStatus as the last tick set it.
		switch (npcState)
		{
		case NPCAIState.Stand:
			OnStand();
			break;
		case NPCAIState.Patrol:
			OnPatrol();
			break;
		case NPCAIState.Follow:
			OnFollow();
			break;
		case NPCAIState.BattlePatrol:
			OnBattlePatrol();
			break;
		case NPCAIState.MoveToPlayer:
			OnMoveToPlayer();
			break;
		case NPCAIState.MoveBack:
			OnMoveBack();
			break;
		case NPCAIState.Attack:
			OnAttack();
			break;
		}
	}

	private void Stand()
	{
		npcState = NPCAIState.Stand;
		waitPatrol = 1f;
		out_aiStatus.targetPosition = in_aiStatus.curPos;
		out_aiStatus.npcState = NPCAIState.Stand;
	}

	/// <summary>
	/// Detection uses horizontal distance, so height differences do not count.
	/// </summary>
	private void OnStand()
	{
		float distance = GetDistance(in_aiStatus.curPos, in_aiStatus.lockPos);
		if (distance <= out_npc.searchDistance)
		{
			MoveToPlayer();
		}
		else if (waitPatrol <= 0f)
		{
			Patrol();
		}
		else
		{
			out_aiStatus.targetPosition = in_aiStatus.curPos;
			out_aiStatus.npcState = NPCAIState.Stand;
		}
	}

	/// <summary>
	/// Gives up to 1 s before the first stuck check, measured against lastPos.
	/// </summary>
	private void Patrol()
	{
		npcState = NPCAIState.Patrol;
		patrolTimeout = 3f;
		SetPatrolPosition();
		waitChangePatrol = 1f;
		out_aiStatus.targetPosition = targetPos;
		out_aiStatus.npcState = NPCAIState.Patrol;
	}

	private void SetPatrolPosition()
	{
		// Seeding from a new Guid gives objects created in the same instant different sequences.
		System.Random random = new System.Random(System.Guid.NewGuid().GetHashCode());
		// Random.Next takes truncated ints and excludes its upper bound. For example, centre x
		// 10.7 and radius 3 give Next(7, 13), so x is a whole number from 7 to 12. The radius must
		// not be negative.
		float x = random.Next((int)(out_npc.patrolCenterPos.x - out_npc.patrolRadius.x), (int)(out_npc.patrolCenterPos.x + out_npc.patrolRadius.x));
		float z = random.Next((int)(out_npc.patrolCenterPos.z - out_npc.patrolRadius.y), (int)(out_npc.patrolCenterPos.z + out_npc.patrolRadius.y));
		targetPos = new UnityEngine.Vector3(x, in_aiStatus.curPos.y, z);
	}

	private void OnPatrol()
	{
		// Detection comes before the arrival check, so a target in range interrupts the patrol.
		if (GetDistance(in_aiStatus.curPos, in_aiStatus.lockPos) <= out_npc.searchDistance)
		{
			MoveToPlayer();
			return;
		}
		float distance = GetDistance(in_aiStatus.curPos, targetPos);
		if (distance < patrolMinDistance)
		{
			Stand();
			return;
		}
		// If the NPC has moved under 0.5 in the last second, it is stuck and gets a new point.
		if (waitChangePatrol <= 0f)
		{
			if (GetDistance(lastPos, in_aiStatus.curPos) < patrolMinDistance * 2f)
			{
				SetPatrolPosition();
			}
			waitChangePatrol = 1f;
			lastPos = in_aiStatus.curPos;
		}
		out_aiStatus.targetPosition = targetPos;
		out_aiStatus.npcState = NPCAIState.Patrol;
	}

	private void Follow()
	{
		// Sets waitChangePatrol to 0 so that the first OnFollow tick computes an approach point at
		// once; this tick reports FollowStand in place.
		npcState = NPCAIState.Follow;
		controlChangePatrolPos = in_aiStatus.lockPos;
		System.Random random = new System.Random(System.Guid.NewGuid().GetHashCode());
		int num = random.Next(-90, 90);
		moveToPlayerRandomAngle = (float)num * (float)System.Math.PI / 180f;
		followFlag = false;
		lastPos = in_aiStatus.curPos;
		waitChangePatrol = 0f;
		out_aiStatus.targetPosition = in_aiStatus.curPos;
		out_aiStatus.npcState = NPCAIState.FollowStand;
	}

	/// <summary>
	/// Leash checks come first, then an attack as soon as cooldown allows, then movement.
	/// </summary>
	private void OnFollow()
	{
		float distance = GetDistance(in_aiStatus.curPos, in_aiStatus.lockPos);
		if (distance > out_npc.searchDistance && forceChaseTime <= 0f)
		{
			MoveBack();
			return;
		}
		float distance2 = GetDistance(in_aiStatus.curPos, out_npc.patrolCenterPos);
		// maxMoveBackRadius.x is the leash radius measured from patrolCenterPos.
		if (distance2 > out_npc.maxMoveBackRadius.x && forceChaseTime <= 0f)
		{
			MoveBack();
			return;
		}
		if (!IsSkillCD())
		{
			Attack();
			return;
		}
		// How far the target has moved from the remembered point.
		float distance3 = GetDistance(controlChangePatrolPos, in_aiStatus.lockPos);
		if (waitChangePatrol <= 0f)
		{
			isFollowRandomPos = false;
			// When stuck, heads to an offset of -5 to 4 whole units per axis from the current
			// position.
			if (GetDistance(lastPos, in_aiStatus.curPos) < patrolMinDistance * 2f)
			{
				System.Random random = new System.Random(System.Guid.NewGuid().GetHashCode());
				int num = random.Next(-5, 5);
				int num2 = random.Next(-5, 5);
				followRandomPos = in_aiStatus.curPos + new UnityEngine.Vector3(num, 0f, num2);
				out_aiStatus.targetPosition = followRandomPos;
				waitChangePatrol = 1f;
				lastPos = in_aiStatus.curPos;
				isFollowRandomPos = true;
			}
			else if (distance3 > patrolMinDistance * 10f)
			{
				UnityEngine.Vector3 lockPos = in_aiStatus.lockPos;
				UnityEngine.Vector3 curPos = in_aiStatus.curPos;
				UnityEngine.Vector2 vector = new UnityEngine.Vector2((lockPos - curPos).x, (lockPos - curPos).z);
				vector = vector.normalized;
				vector = new UnityEngine.Vector2(vector.x * UnityEngine.Mathf.Cos(moveToPlayerRandomAngle) - vector.y * UnityEngine.Mathf.Sin(moveToPlayerRandomAngle), vector.x * UnityEngine.Mathf.Sin(moveToPlayerRandomAngle) + vector.y * UnityEngine.Mathf.Cos(moveToPlayerRandomAngle));
				out_aiStatus.targetPosition = new UnityEngine.Vector3(in_aiStatus.lockPos.x - vector.x * GetNextAttackRadius(), in_aiStatus.lockPos.y, in_aiStatus.lockPos.z - vector.y * GetNextAttackRadius());
				controlChangePatrolPos = out_aiStatus.targetPosition;
				waitChangePatrol = 1f;
				lastPos = in_aiStatus.lockPos;
			}
			else if (GetDistance(controlChangePatrolPos, in_aiStatus.curPos) < patrolMinDistance * 2f)
			{
				out_aiStatus.targetPosition = in_aiStatus.curPos;
				out_aiStatus.npcState = NPCAIState.FollowStand;
				lastPos = in_aiStatus.curPos;
			}
			else
			{
				out_aiStatus.targetPosition = controlChangePatrolPos;
				out_aiStatus.npcState = NPCAIState.Follow;
			}
		}
		else if (isFollowRandomPos)
		{
			out_aiStatus.targetPosition = followRandomPos;
		}
		else if (distance3 > patrolMinDistance * 10f)
		{
			UnityEngine.Vector3 lockPos2 = in_aiStatus.lockPos;
			UnityEngine.Vector3 curPos2 = in_aiStatus.curPos;
			UnityEngine.Vector2 vector2 = new UnityEngine.Vector2((lockPos2 - curPos2).x, (lockPos2 - curPos2).z);
			vector2 = vector2.normalized;
			vector2 = new UnityEngine.Vector2(vector2.x * UnityEngine.Mathf.Cos(moveToPlayerRandomAngle) - vector2.y * UnityEngine.Mathf.Sin(moveToPlayerRandomAngle), vector2.x * UnityEngine.Mathf.Sin(moveToPlayerRandomAngle) + vector2.y * UnityEngine.Mathf.Cos(moveToPlayerRandomAngle));
			out_aiStatus.targetPosition = new UnityEngine.Vector3(in_aiStatus.lockPos.x - vector2.x * GetNextAttackRadius(), in_aiStatus.lockPos.y, in_aiStatus.lockPos.z - vector2.y * GetNextAttackRadius());
			controlChangePatrolPos = out_aiStatus.targetPosition;
		}
		else if (GetDistance(controlChangePatrolPos, in_aiStatus.curPos) < patrolMinDistance * 2f)
		{
			out_aiStatus.targetPosition = in_aiStatus.curPos;
			out_aiStatus.npcState = NPCAIState.FollowStand;
			lastPos = in_aiStatus.curPos;
		}
		else
		{
			out_aiStatus.targetPosition = controlChangePatrolPos;
			out_aiStatus.npcState = NPCAIState.Follow;
		}
	}

	private void BattlePatrol()
	{
		// Starts strafing around the target; OnAttack switches here after an attack times out.
		npcState = NPCAIState.BattlePatrol;
		controlChangePatrolPos = in_aiStatus.lockPos;
		waitBattlePatrol = 2f;
		isControlChangePatrolPos = false;
		waitChangePatrol = 1f;
		lastPos = in_aiStatus.curPos;
		SetBattlePatrolPos();
		out_aiStatus.targetPosition = battlePatrolPos;
		out_aiStatus.npcState = NPCAIState.BattlePatrol;
	}

	private void SetBattlePatrolPos()
	{
		System.Random random = new System.Random(System.Guid.NewGuid().GetHashCode());
		// Picks a random square centred on the target with a half-width of 1.5x the next attack
		// radius. For example, target x 5 and radius 2 give Next(2, 8), so x is 2 to 7.
		float x = random.Next((int)(in_aiStatus.lockPos.x - GetNextAttackRadius() * 1.5f), (int)(in_aiStatus.lockPos.x + GetNextAttackRadius() * 1.5f));
		float z = random.Next((int)(in_aiStatus.lockPos.z - GetNextAttackRadius() * 1.5f), (int)(in_aiStatus.lockPos.z + GetNextAttackRadius() * 1.5f));
		battlePatrolPos = new UnityEngine.Vector3(x, in_aiStatus.curPos.y, z);
	}

	private void OnBattlePatrol()
	{
		// The attack check comes first, so strafing ends as soon as cooldown allows.
		if (!IsSkillCD())
		{
			Attack();
			return;
		}
		float distance = GetDistance(controlChangePatrolPos, in_aiStatus.lockPos);
		// A target that moves more than patrolMinDistance from where strafing began switches to
		// Follow.
		if (distance > patrolMinDistance)
		{
			Follow();
			return;
		}
		// In the standing half, the NPC waits out 0.5 s and then starts another 2 s of moving.
		if (isControlChangePatrolPos)
		{
			if (waitBattlePatrol <= 0f)
			{
				isControlChangePatrolPos = false;
				waitBattlePatrol = 2f;
			}
			out_aiStatus.targetPosition = in_aiStatus.curPos;
			out_aiStatus.npcState = NPCAIState.FollowStand;
			return;
		}
		// After 2 s of moving, the flag is set; this tick still moves, and standing begins on the
		// next tick.
		if (waitBattlePatrol <= 0f)
		{
			isControlChangePatrolPos = true;
			waitBattlePatrol = 0.5f;
		}
		float distance2 = GetDistance(in_aiStatus.curPos, battlePatrolPos);
		if (distance2 < patrolMinDistance)
		{
			SetBattlePatrolPos();
		}
		if (waitChangePatrol <= 0f)
		{
			if (GetDistance(lastPos, in_aiStatus.curPos) < patrolMinDistance * 2f)
			{
				SetBattlePatrolPos();
			}
			waitChangePatrol = 1f;
			lastPos = in_aiStatus.curPos;
		}
		out_aiStatus.targetPosition = battlePatrolPos;
		out_aiStatus.npcState = NPCAIState.BattlePatrol;
	}

	/// <summary>
	/// Picks a fresh approach angle and resets the attack delay; isMoveToPlayerRandomPos stays
	/// false until attack range is reached.
	/// </summary>
	private void MoveToPlayer()
	{
		isMoveToPlayer = true;
		npcState = NPCAIState.MoveToPlayer;
		System.Random random = new System.Random(System.Guid.NewGuid().GetHashCode());
		int num = random.Next(-90, 90);
		moveToPlayerRandomAngle = (float)num * (float)System.Math.PI / 180f;
		isMoveToPlayerRandomPos = false;
		moveToPlayerRandomTimeout = 1f;
		out_aiStatus.targetPosition = battlePatrolPos;
		out_aiStatus.npcState = NPCAIState.MoveToPlayer;
	}

	private void OnMoveToPlayer()
	{
		float distance = GetDistance(in_aiStatus.curPos, out_npc.patrolCenterPos);
		if (distance > out_npc.maxMoveBackRadius.x && forceChaseTime <= 0f)
		{
			MoveBack();
			return;
		}
		float distance2 = GetDistance(in_aiStatus.curPos, in_aiStatus.lockPos);
		// Chasing continues up to 1.1x the detection range. With searchDistance 10, the NPC
		// detects at 10 and gives up beyond 11.
		if (distance2 <= out_npc.searchDistance * 1.1f || forceChaseTime > 0f)
		{
			if (waitChangePatrol <= 0f)
			{
				isFollowRandomPos = false;
				if (GetDistance(lastPos, in_aiStatus.curPos) < patrolMinDistance * 2f)
				{
					System.Random random = new System.Random(System.Guid.NewGuid().GetHashCode());
					int num = random.Next(-5, 5);
					int num2 = random.Next(-5, 5);
					followRandomPos = in_aiStatus.curPos + new UnityEngine.Vector3(num, 0f, num2);
					out_aiStatus.targetPosition = followRandomPos;
					waitChangePatrol = 1f;
					lastPos = in_aiStatus.curPos;
					isFollowRandomPos = true;
				}
				else
				{
					UnityEngine.Vector3 lockPos = in_aiStatus.lockPos;
					UnityEngine.Vector3 curPos = in_aiStatus.curPos;
					UnityEngine.Vector2 vector = new UnityEngine.Vector2((lockPos - curPos).x, (lockPos - curPos).z);
					vector = vector.normalized;
					vector = new UnityEngine.Vector2(vector.x * UnityEngine.Mathf.Cos(moveToPlayerRandomAngle) - vector.y * UnityEngine.Mathf.Sin(moveToPlayerRandomAngle), vector.x * UnityEngine.Mathf.Sin(moveToPlayerRandomAngle) + vector.y * UnityEngine.Mathf.Cos(moveToPlayerRandomAngle));
					// Using 0.8 of the attack radius puts the point inside range. With radius 2,
					// it sits 1.6 from the target.
					out_aiStatus.targetPosition = new UnityEngine.Vector3(in_aiStatus.lockPos.x - vector.x * GetNextAttackRadius() * 0.8f, in_aiStatus.lockPos.y, in_aiStatus.lockPos.z - vector.y * GetNextAttackRadius() * 0.8f);
				}
				waitChangePatrol = 1f;
				lastPos = in_aiStatus.curPos;
			}
			else if (isFollowRandomPos)
			{
				out_aiStatus.targetPosition = followRandomPos;
			}
			else
			{
				UnityEngine.Vector3 lockPos2 = in_aiStatus.lockPos;
				UnityEngine.Vector3 curPos2 = in_aiStatus.curPos;
				UnityEngine.Vector2 vector2 = new UnityEngine.Vector2((lockPos2 - curPos2).x, (lockPos2 - curPos2).z);
				vector2 = vector2.normalized;
				vector2 = new UnityEngine.Vector2(vector2.x * UnityEngine.Mathf.Cos(moveToPlayerRandomAngle) - vector2.y * UnityEngine.Mathf.Sin(moveToPlayerRandomAngle), vector2.x * UnityEngine.Mathf.Sin(moveToPlayerRandomAngle) + vector2.y * UnityEngine.Mathf.Cos(moveToPlayerRandomAngle));
				out_aiStatus.targetPosition = new UnityEngine.Vector3(in_aiStatus.lockPos.x - vector2.x * GetNextAttackRadius() * 0.8f, in_aiStatus.lockPos.y, in_aiStatus.lockPos.z - vector2.y * GetNextAttackRadius() * 0.8f);
			}
			out_aiStatus.npcState = NPCAIState.MoveToPlayer;
			// The first in-range tick with cooldown ready only sets the flag. The attack follows
			// once moveToPlayerRandomTimeout has run out, about 1 s of ticks later.
			if (distance2 <= GetNextAttackRadius() && !IsSkillCD())
			{
				if (isMoveToPlayerRandomPos)
				{
					if (moveToPlayerRandomTimeout <= 0f)
					{
						Attack();
					}
				}
				else
				{
					isMoveToPlayerRandomPos = true;
				}
			}
		}
		else
		{
			MoveBack();
		}
	}

	private void MoveBack()
	{
		isMoveToPlayer = false;
		npcState = NPCAIState.MoveBack;
		out_aiStatus.targetPosition = out_npc.patrolCenterPos;
		out_aiStatus.npcState = NPCAIState.MoveBack;
	}

	private void OnMoveBack()
	{
		float distance = GetDistance(in_aiStatus.curPos, out_npc.patrolCenterPos);
		// Being hit while returning turns the NPC back to chase with forceChaseTime set;
		// isAttacked is cleared here.
		if (in_aiStatus.isAttacked)
		{
			in_aiStatus.isAttacked = false;
			forceChaseTime = attackedChaseTime;
			MoveToPlayer();
			return;
		}
		// The NPC returns to patrol within 20% of the leash radius. With maxMoveBackRadius.x 20,
		// that is within 4 units.
		if (distance < out_npc.maxMoveBackRadius.x * 0.2f)
		{
			Patrol();
			return;
		}
		if (waitChangePatrol <= 0f)
		{
			isFollowRandomPos = false;
			if (GetDistance(lastPos, in_aiStatus.curPos) < patrolMinDistance * 2f)
			{
				System.Random random = new System.Random(System.Guid.NewGuid().GetHashCode());
				int num = random.Next(-5, 5);
				int num2 = random.Next(-5, 5);
				// The unstick offset is measured from the previous output target, not from the
				// current position.
				followRandomPos = out_aiStatus.targetPosition + new UnityEngine.Vector3(num, 0f, num2);
				out_aiStatus.targetPosition = followRandomPos;
				waitChangePatrol = 1f;
				lastPos = in_aiStatus.curPos;
				isFollowRandomPos = true;
			}
			else
			{
				out_aiStatus.targetPosition = out_npc.patrolCenterPos;
			}
			waitChangePatrol = 1f;
			lastPos = in_aiStatus.curPos;
		}
		else if (isFollowRandomPos)
		{
			out_aiStatus.targetPosition = followRandomPos;
		}
		else
		{
			out_aiStatus.targetPosition = out_npc.patrolCenterPos;
		}
		out_aiStatus.npcState = NPCAIState.MoveBack;
	}

	private void Attack()
	{
		float distance = GetDistance(in_aiStatus.curPos, in_aiStatus.lockPos);
		// If the queued attack is out of range, the NPC goes back to approaching, unless
		// isTongAttack is set.
		if (!IsAtAttackRadius(distance) && !isTongAttack)
		{
			MoveToPlayer();
			return;
		}
		npcState = NPCAIState.Attack;
		out_aiStatus.targetPosition = in_aiStatus.curPos;
		// Reports Stand unless a branch below fires; a tick where no timer is ready holds
		// position.
		out_aiStatus.npcState = NPCAIState.Stand;
		if (attackWaitingTime > 0f)
		{
			return;
		}
		// Each branch sets randomAttackType to the attack queued next, which decides the range and
		// timer used before the next attack.
		if (out_npc.NpcId == 101)
		{
			if (battlePatrolEnum == 1)
			{
				if (waitAllSkill <= 0f)
				{
					out_aiStatus.npcState = NPCAIState.Attack;
					waitAllSkill = 2f + normalAttackInterval;
					randomAttackType = AttackType.NormalAttack;
				}
			}
			else if (battlePatrolEnum == 2 && waitBossSkill <= 0f)
			{
				out_aiStatus.npcState = NPCAIState.AttackBossSkill;
				waitBossSkill = 3f + skillAttackInterval;
				randomAttackType = AttackType.Skill1;
			}
		}
		else if (out_npc.NpcId == 102)
		{
			// Ids 102 and 104 alternate in phase 1. A normal attack parks waitAllSkill at 999 and
			// arms the skill after 2 + normalAttackInterval s, and the skill does the reverse.
			if (battlePatrolEnum == 1)
			{
				if (waitAllSkill <= 0f)
				{
					out_aiStatus.npcState = NPCAIState.Attack;
					waitAllSkill = 999f;
					waitBossSkill = 2f + normalAttackInterval;
					randomAttackType = AttackType.Skill1;
				}
				else if (waitBossSkill < 0f)
				{
					out_aiStatus.npcState = NPCAIState.AttackBossSkill;
					waitBossSkill = 999f;
					waitAllSkill = 2f + skillAttackInterval;
					randomAttackType = AttackType.NormalAttack;
				}
			}
			else if (battlePatrolEnum == 2)
			{
				if (waitAllSkill <= 0f)
				{
					out_aiStatus.npcState = NPCAIState.Attack;
					waitAllSkill = 999f;
					waitBossSkill = normalAttackInterval;
					isTongAttack = true;
					randomAttackType = AttackType.Skill1;
				}
				else if (waitBossSkill <= 0f)
				{
					out_aiStatus.npcState = NPCAIState.AttackBossSkill;
					waitAllSkill = 3f + skillAttackInterval;
					waitBossSkill = 999f;
					isTongAttack = false;
					randomAttackType = AttackType.NormalAttack;
				}
			}
		}
		else if (out_npc.NpcId == 103)
		{
			if (battlePatrolEnum == 1)
			{
				if (waitAllSkill <= 0f)
				{
					out_aiStatus.npcState = NPCAIState.Attack;
					waitAllSkill = 2f + normalAttackInterval;
					randomAttackType = AttackType.NormalAttack;
				}
			}
			else if (battlePatrolEnum == 2 && waitBossSkill <= 0f)
			{
				out_aiStatus.npcState = NPCAIState.AttackBossSkill;
				waitBossSkill = 3f + skillAttackInterval;
				randomAttackType = AttackType.Skill1;
			}
		}
		else if (out_npc.NpcId == 104)
		{
			if (battlePatrolEnum == 1)
			{
				if (waitAllSkill <= 0f)
				{
					out_aiStatus.npcState = NPCAIState.Attack;
					waitAllSkill = 999f;
					waitBossSkill = 2f + normalAttackInterval;
					randomAttackType = AttackType.Skill1;
				}
				else if (waitBossSkill < 0f)
				{
					out_aiStatus.npcState = NPCAIState.AttackBossSkill;
					waitBossSkill = 999f;
					waitAllSkill = 2f + skillAttackInterval;
					randomAttackType = AttackType.NormalAttack;
				}
			}
			else if (battlePatrolEnum == 2)
			{
				if (waitAllSkill <= 0f)
				{
					out_aiStatus.npcState = NPCAIState.Attack;
					// With default intervals and the counter at 0, the sequence is: normal, normal
					// after 1 s, skill after 4 s, skill after 1 s, then normal after 4 s.
					if (tongNormalRandomFrequency < 1)
					{
						waitAllSkill = normalAttackInterval;
						waitBossSkill = 999f;
						tongNormalRandomFrequency++;
						isTongAttack = true;
						randomAttackType = AttackType.NormalAttack;
					}
					else
					{
						waitAllSkill = 999f;
						waitBossSkill = 3f + normalAttackInterval;
						tongNormalRandomFrequency = 0;
						isTongAttack = false;
						randomAttackType = AttackType.Skill1;
					}
				}
				else if (waitBossSkill <= 0f)
				{
					out_aiStatus.npcState = NPCAIState.AttackBossSkill;
					if (tongNormalRandomFrequency < 1)
					{
						waitBossSkill = skillAttackInterval;
						waitAllSkill = 999f;
						tongNormalRandomFrequency++;
						isTongAttack = true;
						randomAttackType = AttackType.Skill1;
					}
					else
					{
						waitBossSkill = 999f;
						waitAllSkill = 3f + skillAttackInterval;
						tongNormalRandomFrequency = 0;
						isTongAttack = false;
						randomAttackType = AttackType.NormalAttack;
					}
				}
			}
		}
		else if (out_npc.NpcId == 105)
		{
			if (battlePatrolEnum == 1)
			{
				if (waitAllSkill <= 0f)
				{
					out_aiStatus.npcState = NPCAIState.Attack;
					waitAllSkill = 2f + normalAttackInterval;
					randomAttackType = AttackType.NormalAttack;
				}
			}
			else if (battlePatrolEnum == 2)
			{
				if (waitBossSkill <= 0f)
				{
					out_aiStatus.npcState = NPCAIState.AttackBossSkill;
					waitBossSkill = 3f + skillAttackInterval;
					randomAttackType = AttackType.Skill1;
				}
			}
			else if (battlePatrolEnum == 3)
			{
				if (waitAllSkill <= 0f)
				{
					out_aiStatus.npcState = NPCAIState.Attack;
					waitAllSkill = 999f;
					waitBossSkill = normalAttackInterval;
					isTongAttack = true;
					randomAttackType = AttackType.Skill1;
				}
				else if (waitBossSkill <= 0f)
				{
					out_aiStatus.npcState = NPCAIState.AttackBossSkill;
					waitAllSkill = 3f + skillAttackInterval;
					waitBossSkill = 999f;
					isTongAttack = false;
					randomAttackType = AttackType.NormalAttack;
				}
			}
		}
		else if (out_npc.NpcId == 2)
		{
			if (waitBossSkill <= 0f)
			{
				out_aiStatus.npcState = NPCAIState.AttackBossSkill;
				waitBossSkill = out_npc.skillCD;
				waitAttackInterval = out_npc.attackIntervalCD;
			}
			else if (waitAllSkill <= 0f)
			{
				out_aiStatus.npcState = NPCAIState.Attack;
				waitAllSkill = out_npc.normalAttackCD;
				waitAttackInterval = out_npc.attackIntervalCD;
			}
		}
		else if (out_npc.NpcId == 1)
		{
			out_aiStatus.npcState = NPCAIState.Attack;
			waitAllSkill = out_npc.normalAttackCD;
			waitAttackInterval = out_npc.attackIntervalCD;
		}
	}

	private void OnAttack()
	{
		if (in_aiStatus.isAttackingTimeOut)
		{
			// Next(1, 100) yields 1 to 99, so Follow (50 to 99) is chosen on 50 of 99 outcomes.
			System.Random random = new System.Random(System.Guid.NewGuid().GetHashCode());
			int num = random.Next(1, 100);
			if (num >= 50)
			{
				Follow();
			}
			else
			{
				BattlePatrol();
			}
		}
		else
		{
			Attack();
		}
	}

	/// <summary>
	/// Type 2, the default, gives horizontal xz distance; any other type gives 3D distance. For
	/// (0,0,0) and (3,5,4), that is 5 against about 7.07.
	/// </summary>
	private float GetDistance(UnityEngine.Vector3 A, UnityEngine.Vector3 B, int type = 2)
	{
		if (type != 2)
		{
			return UnityEngine.Vector3.Distance(A, B);
		}
		return UnityEngine.Mathf.Sqrt((A.x - B.x) * (A.x - B.x) + (A.z - B.z) * (A.z - B.z));
	}

	private bool IsLockOfPlayer()
	{
		// Uses full 3D distance, unlike the horizontal checks in the state handlers.
		if (UnityEngine.Vector3.Distance(in_aiStatus.curPos, in_aiStatus.lockPos) <= out_npc.searchDistance)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Attack types other than NormalAttack and Skill1 are never in range.
	/// </summary>
	private bool IsAtAttackRadius(float distance)
	{
		if (randomAttackType == AttackType.NormalAttack)
		{
			if (distance <= out_npc.skillAttackNormalSkillDistance)
			{
				return true;
			}
		}
		else if (randomAttackType == AttackType.Skill1 && distance <= out_npc.skillAttackDistance)
		{
			return true;
		}
		return false;
	}

	private float GetNextAttackRadius()
	{
		if (randomAttackType == AttackType.NormalAttack)
		{
			return out_npc.skillAttackNormalSkillDistance;
		}
		if (randomAttackType == AttackType.Skill1)
		{
			return out_npc.skillAttackDistance;
		}
		return 0f;
	}

	/// <summary>
	/// True means not ready. Ids 101 to 105 check the timer of the queued attack, id 2 waits only
	/// while both timers run, and other ids are ready once the shared timers expire.
	/// </summary>
	private bool IsSkillCD()
	{
		if (waitAttackInterval > 0f || teClearAoiTimer > 0f)
		{
			return true;
		}
		if (out_npc.NpcId == 101 || out_npc.NpcId == 102 || out_npc.NpcId == 103 || out_npc.NpcId == 104 || out_npc.NpcId == 105)
		{
			if (randomAttackType == AttackType.NormalAttack)
			{
				if (waitAllSkill > 0f)
				{
					return true;
				}
				return false;
			}
			if (randomAttackType == AttackType.Skill1)
			{
				if (waitBossSkill > 0f)
				{
					return true;
				}
				return false;
			}
		}
		else if (out_npc.NpcId == 1)
		{
			if (waitAllSkill > 0f)
			{
				return true;
			}
		}
		else if (out_npc.NpcId == 2 && waitAllSkill > 0f && waitBossSkill > 0f)
		{
			return true;
		}
		return false;
	}
}
