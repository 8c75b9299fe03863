/// <summary>
/// 关卡引导步骤。The value is what the player's data records (DataPool.m_passPlayerGuideSteps),
/// so each step keeps its number; the sub-steps of step 1 are only tracked in memory.
/// </summary>
public enum eGuideStep
{
	NONE = 0,
	STEP_1 = 1,
	STEP_2 = 2,
	STEP_3 = 3,
	STEP_4 = 4,
	Step_5 = 5,
	STEP_6 = 6,
	STEP_7 = 7,
	STEP_8 = 8,
	STEP_9 = 9,
	STEP_10 = 10,
	STEP_11 = 11,
	STEP_12 = 12,
	STEP_1_1 = 101,
	STEP_1_2 = 102,
	STEP_1_3 = 103,
}
