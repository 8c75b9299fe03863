/*
 * Sets up a battle scene and then runs it every frame. Awake builds one hero from each entry of
 * the player property list, with its per-model swap effect, weapon children and m_chibang object.
 * It then stores the enemy manager, camera components, joysticks, scene colours and 22 pickup
 * pools in static GameGlobalInfo fields. Update advances the NPC refresh table, spawns and tunes
 * the NPCs it lists, and sets Time.timeScale for pauses and the end of battle. It also switches
 * heroes through ChangePlayer, which moves the new hero to the old one's pose and hides the rest.
 * LateUpdate steers the hero toward a target once input has been idle.
 */
using UnityEngine;

/// <summary>
/// Unity calls Awake, Start, Update and LateUpdate in that order. Start and Update therefore rely
/// on what Awake stored: the joystick scripts, mStartPosObj, m_ScreenUI and the GameGlobalInfo
/// entries.
/// </summary>
public class StartInit : MonoBehaviour {
	// name of the model in Resources/Player
	public string strModelName = "zhaoyun";
	
	/// <summary>
	/// Reassigned for every hero that is built, so after Awake it points at the controller of the
	/// last hero instantiated, not at the selected one. BuyNewPlayer relies on it pointing at the
	/// hero it has just built.
	/// </summary>
	public PlayerMoveController_Actions m_PlayerMoveController_ActionsFunc;
	
	/// <summary>
	/// Awake overwrites this with the object named "AEnemyMgr". When no such object exists the
	/// field becomes null and the three enemy-manager globals keep their earlier values.
	/// </summary>
	public GameObject m_EnemyMgrObj;
	/// <summary>
	/// Update spawns every NPC through the GameGlobalInfo copy of this component, so the scene
	/// needs an EnemyMgr on the "AEnemyMgr" object.
	/// </summary>
	public EnemyMgr m_EnemyMgrFunc;
	public EnemyMgr_Boss01 m_EnemyMgr_Boss01Func;

    /// <summary>
    /// Grows by Time.deltaTime in Update. Because deltaTime is scaled, it does not advance while
    /// timeScale is 0. It is copied into the refresh table's battle_time every frame before the
    /// table updates.
    /// </summary>
    public float m_fSceneTime;
    /// <summary>
    /// Set when a spawned enemy's m_type equals the table's checkBossId. From then on Update writes
    /// HP / m_maxhp of that enemy into checkBossHp every frame.
    /// </summary>
    public EnemyData m_VipNPCData;
	
	// joystick prefab
	public GameObject joystickPrefab;
	/// <summary>
	/// Instantiated only inside the joystickPrefab check in Awake. Awake then finds all three
	/// joystick objects by name, so the names given there matter.
	/// </summary>
	public GameObject joystickButtonPrefab;

    /// <summary>
    /// Also stored as GameGlobalInfo.JoystickPad1_Obj. Update switches it on and off with
    /// BattleManager's pause flag and reads its script to reset the idle timer.
    /// </summary>
    GameObject mJoystickLeft;//左摇杆  移动杆
    GameObject mJoystickLeftTemp;
    /// <summary>
    /// Its JoystickPad1 is reached again through GameGlobalInfo.m_JoystickPad2, and its object is
    /// deactivated at the end of Awake.
    /// </summary>
    GameObject mJoystickRight;//右摇杆  战斗摇杆
    GameObject mJoystickBtn;//右按钮
    /// <summary>
    /// Found by the name "PlayerStartPos" in Awake. Start moves it to the m_huguTransform position
    /// taken from the refresh table.
    /// </summary>
    GameObject mStartPosObj;
    /// <summary>
    /// JoystickPad1 on the left stick. Update reads its position to reset the idle timer and to
    /// start the guide sequence. Start calls SetPos2 on it.
    /// </summary>
    JoystickPad1 mJoystickLightScript;
    JoystickPad1 mJoystickRightScript;
    /// <summary>
    /// Kept from Awake; the scripts that other code uses are taken from the objects found by name,
    /// not from this field.
    /// </summary>
    JoystickButtons mJoystickBtnScript;

    /// <summary>
    /// Found by the name "ScreenUI" in Awake and deactivated again on every Update that is not cut
    /// short by the HP-adding wait.
    /// </summary>
    GameObject m_ScreenUI;

    /// <summary>
    /// Initialised in Start with the scene name. Each Update feeds it battle_time and checkBossHp,
    /// calls its Update, then spawns whatever it lists in m_notRefreshedNpcGroup and reads
    /// m_delayRefreshGroupList for the endless-wave UI.
    /// </summary>
    public BattleSceneNPCRefreshTable m_BattleSceneNPCRefreshTable = new BattleSceneNPCRefreshTable();
    /// <summary>
    /// Scratch spawn position, refilled for each NPC before AddEnemyNPC. Vector3 is a struct passed
    /// without ref, so each call gets its own copy.
    /// </summary>
    public Vector3 m_tmpPos = new Vector3();

    /// <summary>
    /// One slot per hero, using the same index as the player property list. A slot stays null when
    /// its prefab failed to load. ChangePlayer and the effect code index it by slot.
    /// </summary>
    GameObject[] m_PlayerGOArray = new GameObject[6];

    /// <summary>
    /// A value of -1 means no hero has been placed yet. ChangePlayer treats a negative value as
    /// slot 0 when copying the pose, and the -1 set at the end of Awake makes the first
    /// ChangePlayer(0) in Update run in full.
    /// </summary>
    int m_iLastSelectIndex;

	/// <summary>
	/// Singleton shared with other scenes. Awake calls Release on it before registering this
	/// scene's upgrade sound.
	/// </summary>
	public SoundEffectPoolMgr m_SoundEffectPoolMgr;
	/// <summary>
	/// Index returned by AddAudioSource for the upgrade sound. Update plays it at the hero both on
	/// a hero swap and on a level-up.
	/// </summary>
	public int	m_SoundEffectPoolIndex_PlayerUpgrade;
    /// <summary>
    /// Assigned in the Inspector; may be null. ChangePlayer activates it at the new hero (except
    /// for slot 1) and stops it. Update keeps it on the selected hero.
    /// </summary>
    public ParticleSystem m_SetAdvLvParticle;
    /// <summary>
    /// Played at the hero when the current avatar's level rises during battle, unless a swap effect
    /// already played in the same frame.
    /// </summary>
    public ParticleSystem m_PlayerLevelUpParticle;
    /// <summary>
    /// Played when the HP stored in m_fSetPosTime was below zero last frame and the selected hero's
    /// CurHP is now above zero.
    /// </summary>
    public ParticleSystem m_RenewParticle;
    /// <summary>
    /// Three entries indexed by hero slot. An entry is filled only for models with a known swap
    /// effect and is mirrored into GameGlobalInfo.PlayerSwapParticleArray. Update checks for null
    /// before each use.
    /// </summary>
    public ParticleSystem[] m_PlayerSwapParticleArray = new ParticleSystem[3];
    /// <summary>
    /// Entry i is played when the fighting panel's mUseItem equals i + 1. Every non-null entry
    /// follows the selected hero each frame.
    /// </summary>
    public ParticleSystem[] m_UseItemParticleArray = new ParticleSystem[3];

    GameObject m_UsedAvatarGO_vip;
    /// <summary>
    /// Holds the selected hero's CurHP as of the previous Update. Start seeds it and the end of
    /// Update refreshes it. Update compares it with zero to detect a hero coming back to life.
    /// </summary>
    float m_fSetPosTime = 0.0f;

    /// <summary>
    /// Baseline level of the avatar BattleManager.m_curPlayAvatarID, read in Awake. Update raises
    /// it when DataPool reports a higher level and treats that as a level-up.
    /// </summary>
    int m_iUsedAvatarLevel = 0;
    /// <summary>
    /// One-shot countdown. Start sets it to 1.0 and Update subtracts scaled deltaTime. The first
    /// time it drops below zero the scene-done callback runs, and the value is then parked at
    /// -10000 so the callback cannot run again.
    /// </summary>
    float m_fUsedAvatarChangeTime = 0.0f;

    /// <summary>
    /// Stays 0 until the battle ends without a pass, that is m_iPassBattle is 0 while BattleManager
    /// reports EndBattle. From then on it is 1, which forces timeScale to 0.3 and sets
    /// g_BattlePauseTime_hp on every later frame.
    /// </summary>
    int m_iBuyHeroCD_hp = 0;
    NetBase m_netBase;

    /// <summary>
    /// Avatar ID of the hero in each slot, or -1 for an empty slot. Start passes it to the fighting
    /// panel's SetAvartarsData.
    /// </summary>
    public int[] m_iSelectAvatarIDArray = new int[3];

    /// <summary>
    /// Seconds without stick or axis input after which LastUpdate hands movement to the hero's
    /// navigation agent. Awake resets it to 1.5, so any value set in the Inspector is replaced.
    /// </summary>
    public float m_fNoTouchJoyTimeMax = 1.5f;

    /// <summary>
    /// Set while BattleManager reports a game pause. On the first frame after the pause ends,
    /// Update calls RefreshSkill once and clears the flag.
    /// </summary>
    bool m_bIsPlayerModelChange = false;

    /// <summary>
    /// Runs before any Start of the objects loaded with the scene. So the globals written here
    /// (character, joystick scripts, enemy manager, pools) exist when Start methods read them.
    /// </summary>
    void Awake() {		
		// Time.timeScale keeps its value across scene loads, so a 0 or 0.3 left by an earlier
		// battle's Update is reset here.
		Time.timeScale = 1.0f;
		
		// sound effect
		m_SoundEffectPoolMgr = SoundEffectPoolMgr.GetInstance();
		// Release is called on the shared pool before this scene registers its upgrade sound
		// further down.
		m_SoundEffectPoolMgr.Release();

        // Set to 2 inside the loop before the table lookup, so the initial 1 is never the value
        // passed.
        int type = 1;
        // Number of heroes taking part. It is stored in g_PlayerAmount, which also bounds the
        // hiding loop in ChangePlayer.
        int allAvartarAmount = PlayerPropertyUpdate.Instance.m_playerPropLst.Count;
        GameGlobalInfo.g_PlayerAmount = allAvartarAmount;

        // All three slots start at -1 so that slots without a hero report no avatar ID to the
        // fighting panel.
        m_iSelectAvatarIDArray[0] = -1;
        m_iSelectAvatarIDArray[1] = -1;
        m_iSelectAvatarIDArray[2] = -1;
        // Index i is the hero slot used in m_PlayerGOArray, the swap particle arrays,
        // g_strModelNameArray, g_iIsLow, m_playerWingsName and the avatar ID array, so all of them
        // stay aligned by slot.
        for (int i = 0; i < allAvartarAmount; i++) {
            type = 2;
            // Skin resource name looked up in the AvatarAdvance table by the hero's avatar ID and
            // type 2. That name selects the prefab folder and the model branch below.
            strModelName = SheetManager.AvatarAdvance.FindByAvatarID_Lv(PlayerPropertyUpdate.Instance.m_playerPropLst[i].m_basicProp.ID, type).strSkinRes;

            // When this hero's entry in the gold-mode result is true, the suffix is appended. For
            // example a skin name ruifu becomes ruifu_gold, which loads a different prefab folder
            // and takes the matching _gold branch below.
            if (PlayerPropertyUpdate.Instance.CheckAvatarGoldMode()[i]) {
                strModelName = strModelName + "_gold";
            }

            // The single g_strModelName is overwritten on every pass, so it ends with the last
            // hero's name; the array keeps one name per slot.
            GameGlobalInfo.g_strModelName = strModelName;
            GameGlobalInfo.g_strModelNameArray[i] = strModelName;

			// Loads Resources/Player/<name>/PlayerControl. When nothing loads, the whole setup
			// block is skipped: the slot in m_PlayerGOArray stays null, but the avatar ID is still
			// recorded.
			Object currPlayer=Resources.Load("Player/" + strModelName + "/PlayerControl");
			GameObject currPlayerGO=null;
			
			if(currPlayer){
				currPlayerGO=(GameObject)Instantiate(currPlayer);	
				m_PlayerMoveController_ActionsFunc = currPlayerGO.GetComponent<PlayerMoveController_Actions>();
				// Every hero instance gets the same name, so a lookup by this name finds only one
				// of them.
				currPlayerGO.name="PlayerControl";

				m_PlayerMoveController_ActionsFunc.PlayerControlModelName = strModelName;

                // Legacy GameObject.active flag. All heroes start active here, and the first
                // ChangePlayer in Update hides every slot except the selected one.
                currPlayerGO.active = true;

                // These globals point at the last hero built until the first ChangePlayer call
                // reassigns them to the selected slot.
                GameGlobalInfo.character = currPlayerGO;
                GameGlobalInfo.character_topos = currPlayerGO.transform;
                PlayerMoveController_Actions tmpPlayerCtrl = m_PlayerMoveController_ActionsFunc;
                GameGlobalInfo.character_script = tmpPlayerCtrl;

                //////// particle ///////////
                ParticleSystem tmpPlayerSwapParticle = null;
                // Each model branch picks the swap-effect prefab. When the hero owns the money
                // weapon, it also turns on weapon child objects found by fixed bone paths. The
                // result of FindChild is used directly, so each path must exist in that prefab.
                if (strModelName == "kapo01") {
                    // The Resources path is matched exactly, including the space inside it.
                    tmpPlayerSwapParticle = Resources.Load("Art/Effect/Prefab/kapo_ transform_1", typeof(ParticleSystem)) as ParticleSystem;

                    ///////////////////////////////////////
                    //刀鞘显示
                    if (DataPool.Player.IsOwnMoneyWeapon(PlayerPropertyUpdate.Instance.m_playerPropLst[i].m_basicProp.ID)) {
                        // Path starts at the kapo01 child of the instantiated root, which is why
                        // the gold branch uses kapo01_gold as its first segment.
                        Transform Role_kapo_Scabbard = currPlayerGO.transform.FindChild("kapo01/Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Neck/Bip01 R Clavicle/Bip01 R UpperArm/Bip01 R Forearm/Bip01 R Hand/Bone14/eff_weapon01");
                        Role_kapo_Scabbard.active = true;
                    }
                }
                else if (strModelName == "kapo01_gold") {
                    // Gold skin uses the same swap effect as the plain skin; only the child root
                    // name in the bone path differs.
                    tmpPlayerSwapParticle = Resources.Load("Art/Effect/Prefab/kapo_ transform_1", typeof(ParticleSystem)) as ParticleSystem;

                    ///////////////////////////////////////
                    //刀鞘显示
                    if (DataPool.Player.IsOwnMoneyWeapon(PlayerPropertyUpdate.Instance.m_playerPropLst[i].m_basicProp.ID)) {
                        Transform Role_kapo_Scabbard_gold = currPlayerGO.transform.FindChild("kapo01_gold/Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Neck/Bip01 R Clavicle/Bip01 R UpperArm/Bip01 R Forearm/Bip01 R Hand/Bone14/eff_weapon01");
                        Role_kapo_Scabbard_gold.active = true;
                    }
                }
                else if (strModelName == "aluoyi") {
                    // The aluoyi effect path also contains a space before _transform_1 and must
                    // match the resource name exactly.
                    tmpPlayerSwapParticle = Resources.Load("Art/Effect/Prefab/aluoyi _transform_1", typeof(ParticleSystem)) as ParticleSystem;

                    ///////////////////////////////////////

                    if (DataPool.Player.IsOwnMoneyWeapon(PlayerPropertyUpdate.Instance.m_playerPropLst[i].m_basicProp.ID)) {
                        Transform Role_aluoyi_Scabbard = currPlayerGO.transform.FindChild("aluoyi/Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Neck/Bip01 R Clavicle/Bip01 R UpperArm/Bip01 R Forearm/Bip01 R Hand/Bone14/eff_weapon01");
                        Role_aluoyi_Scabbard.active = true;
                    }
                }
                else if (strModelName == "aluoyi_gold") {
                    // Same effect prefab as aluoyi; the bone path below starts at aluoyi_gold.
                    tmpPlayerSwapParticle = Resources.Load("Art/Effect/Prefab/aluoyi _transform_1", typeof(ParticleSystem)) as ParticleSystem;

                    ///////////////////////////////////////

                    if (DataPool.Player.IsOwnMoneyWeapon(PlayerPropertyUpdate.Instance.m_playerPropLst[i].m_basicProp.ID)) {
                        Transform Role_aluoyi_Scabbard_gold = currPlayerGO.transform.FindChild("aluoyi_gold/Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Neck/Bip01 R Clavicle/Bip01 R UpperArm/Bip01 R Forearm/Bip01 R Hand/Bone14/eff_weapon01");
                        Role_aluoyi_Scabbard_gold.active = true;
                    }
                }
                else if (strModelName == "ruifu") {
                    // ruifu and ruifu_gold share one swap effect and differ only in the child root
                    // of the bone path.
                    tmpPlayerSwapParticle = Resources.Load("Art/Effect/Prefab/ruifu_transform_1", typeof(ParticleSystem)) as ParticleSystem;

                    ///////////////////////////////////////

                    if (DataPool.Player.IsOwnMoneyWeapon(PlayerPropertyUpdate.Instance.m_playerPropLst[i].m_basicProp.ID)) {
                        Transform Role_ruifu_Scabbard = currPlayerGO.transform.FindChild("ruifu/Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Neck/Bip01 R Clavicle/Bip01 R UpperArm/Bip01 R Forearm/Bip01 R Hand/Bone14/eff_weapon01");
                        Role_ruifu_Scabbard.active = true;
                    }
                }
                else if (strModelName == "ruifu_gold") {
                    tmpPlayerSwapParticle = Resources.Load("Art/Effect/Prefab/ruifu_transform_1", typeof(ParticleSystem)) as ParticleSystem;

                    ///////////////////////////////////////

                    if (DataPool.Player.IsOwnMoneyWeapon(PlayerPropertyUpdate.Instance.m_playerPropLst[i].m_basicProp.ID)) {
                        Transform Role_ruifu_Scabbard_gold = currPlayerGO.transform.FindChild("ruifu_gold/Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Neck/Bip01 R Clavicle/Bip01 R UpperArm/Bip01 R Forearm/Bip01 R Hand/Bone14/eff_weapon01");
                        Role_ruifu_Scabbard_gold.active = true;
                    }
                }
                else if (strModelName == "aigeshi") {
                    // aigeshi turns on three children instead of one: one directly under the model
                    // root and two on bones.
                    tmpPlayerSwapParticle = Resources.Load("Art/Effect/Prefab/aigeshi_transform_1", typeof(ParticleSystem)) as ParticleSystem;

                    ///////////////////////////////////////

                    if (DataPool.Player.IsOwnMoneyWeapon(PlayerPropertyUpdate.Instance.m_playerPropLst[i].m_basicProp.ID)) {
                        Transform Role_aigeshi_dun = currPlayerGO.transform.FindChild("aigeshi/aigeshidun");
                        Role_aigeshi_dun.active = true;

                        // This child hangs directly off Spine1, so its path is shorter than the
                        // right-hand path used for eff_weapon02 below.
                        Transform Role_aigeshi_Scabbard = currPlayerGO.transform.FindChild("aigeshi/Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bone14/eff_weapon01");
                        Role_aigeshi_Scabbard.active = true;

                        Transform Role_aigeshi_dagger = currPlayerGO.transform.FindChild("aigeshi/Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Neck/Bip01 R Clavicle/Bip01 R UpperArm/Bip01 R Forearm/Bip01 R Hand/Bone15/eff_weapon02");
                        Role_aigeshi_dagger.active = true;
                    }
                }
                else if (strModelName == "aigeshi_gold") {
                    // Gold variant of the three-child setup, with every path rooted at
                    // aigeshi_gold.
                    tmpPlayerSwapParticle = Resources.Load("Art/Effect/Prefab/aigeshi_transform_1", typeof(ParticleSystem)) as ParticleSystem;

                    ///////////////////////////////////////

                    if (DataPool.Player.IsOwnMoneyWeapon(PlayerPropertyUpdate.Instance.m_playerPropLst[i].m_basicProp.ID)) {
                        Transform Role_aigeshi_dun_gold = currPlayerGO.transform.FindChild("aigeshi_gold/aigeshidun");
                        Role_aigeshi_dun_gold.active = true;

                        Transform Role_aigeshi_Scabbard_gold = currPlayerGO.transform.FindChild("aigeshi_gold/Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bone14/eff_weapon01");
                        Role_aigeshi_Scabbard_gold.active = true;

                        Transform Role_aigeshi_dagger_gold = currPlayerGO.transform.FindChild("aigeshi_gold/Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Neck/Bip01 R Clavicle/Bip01 R UpperArm/Bip01 R Forearm/Bip01 R Hand/Bone15/eff_weapon02");
                        Role_aigeshi_dagger_gold.active = true;
                    }
                }
                else if (strModelName == "zhanshuai") {
                    // zhanshuai turns on a single bone child, like the kapo, aluoyi and ruifu
                    // models.
                    tmpPlayerSwapParticle = Resources.Load("Art/Effect/Prefab/zhanshuai_transform_1", typeof(ParticleSystem)) as ParticleSystem;

                    ///////////////////////////////////////

                    if (DataPool.Player.IsOwnMoneyWeapon(PlayerPropertyUpdate.Instance.m_playerPropLst[i].m_basicProp.ID)) {
                        Transform Role_zhanshuai_BlackKnife = currPlayerGO.transform.FindChild("zhanshuai/Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Neck/Bip01 R Clavicle/Bip01 R UpperArm/Bip01 R Forearm/Bip01 R Hand/Bone14/eff_weapon01");
                        Role_zhanshuai_BlackKnife.active = true;
                    }
                }
                else if (strModelName == "zhanshuai_gold") {
                    tmpPlayerSwapParticle = Resources.Load("Art/Effect/Prefab/zhanshuai_transform_1", typeof(ParticleSystem)) as ParticleSystem;

                    ///////////////////////////////////////

                    if (DataPool.Player.IsOwnMoneyWeapon(PlayerPropertyUpdate.Instance.m_playerPropLst[i].m_basicProp.ID)) {
                        Transform Role_zhanshuai_BlackKnife_gold = currPlayerGO.transform.FindChild("zhanshuai_gold/Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Neck/Bip01 R Clavicle/Bip01 R UpperArm/Bip01 R Forearm/Bip01 R Hand/Bone14/eff_weapon01");
                        Role_zhanshuai_BlackKnife_gold.active = true;
                    }
                }

                // Only the model names matched above get a swap effect. Any other skin leaves this
                // slot null, and Update checks for null before moving or playing it.
                if (tmpPlayerSwapParticle != null) {
                    m_PlayerSwapParticleArray[i] = (ParticleSystem)Instantiate(tmpPlayerSwapParticle);
                    GameGlobalInfo.PlayerSwapParticleArray[i] = m_PlayerSwapParticleArray[i];
                }

                // Each slot starts at 0; it becomes 1 only through the guide-step-3 branch below.
                GameGlobalInfo.g_iIsLow[i] = 0;

                // In online PVP the controller's m_chibang is left as the prefab had it: it is
                // neither cleared nor created.
                if (!BattleManager.Instance.m_bPVPOnline) {
                    // Cleared first so that a hero with no wings name outside guide step 3 ends up
                    // with null.
                    tmpPlayerCtrl.m_chibang = null;

                    // A non-empty name in m_playerWingsName selects a prefab under
                    // Resources/PlayerChibang, which is instantiated and left active.
                    if (PlayerPropertyUpdate.Instance.m_playerWingsName[i] != string.Empty) {
                        Object chibangPrefab = Resources.Load("PlayerChibang/" + PlayerPropertyUpdate.Instance.m_playerWingsName[i]);
                        tmpPlayerCtrl.m_chibang = (GameObject)Instantiate(chibangPrefab);
                    }
                    else {
                        /////////
                        int guideState = (int)PlayerGuideControler.CheckCurrentLevelGuideStep();
                        // Only at guide step STEP_3 is a per-model fallback prefab created. It is
                        // kept inactive, and the slot is flagged in g_iIsLow.
                        if (PlayerGuideControler.CheckCurrentLevelGuideStep() == eGuideStep.STEP_3) {
                            // Each plain and _gold pair loads the same fallback prefab; ruifu and
                            // zhanshuai use their _04 variants, the others their _05 variants.
                            if (strModelName == "kapo01") {
                                Object chibangLowPrefab = Resources.Load("PlayerChibang/chibang_kapo_05");
                                tmpPlayerCtrl.m_chibang = (GameObject)Instantiate(chibangLowPrefab);
                                tmpPlayerCtrl.m_chibang.active = false;

                            }
                            else if (strModelName == "aluoyi") {
                                Object chibangLowPrefab = Resources.Load("PlayerChibang/chibang_aluoyi_05");
                                tmpPlayerCtrl.m_chibang = (GameObject)Instantiate(chibangLowPrefab);
                                tmpPlayerCtrl.m_chibang.active = false;
                            }
                            else if (strModelName == "ruifu") {
                                Object chibangLowPrefab = Resources.Load("PlayerChibang/chibang_ruifu_04");
                                tmpPlayerCtrl.m_chibang = (GameObject)Instantiate(chibangLowPrefab);
                                tmpPlayerCtrl.m_chibang.active = false;
                            }
                            else if (strModelName == "aigeshi") {
                                Object chibangLowPrefab = Resources.Load("PlayerChibang/chibang_aigeshi_05");
                                tmpPlayerCtrl.m_chibang = (GameObject)Instantiate(chibangLowPrefab);
                                tmpPlayerCtrl.m_chibang.active = false;
                            }
                            else if (strModelName == "zhanshuai") {
                                Object chibangLowPrefab = Resources.Load("PlayerChibang/chibang_zhanshuai_04");
                                tmpPlayerCtrl.m_chibang = (GameObject)Instantiate(chibangLowPrefab);
                                tmpPlayerCtrl.m_chibang.active = false;
                            }

                            else if (strModelName == "kapo01_gold") {
                                Object chibangLowPrefab = Resources.Load("PlayerChibang/chibang_kapo_05");
                                tmpPlayerCtrl.m_chibang = (GameObject)Instantiate(chibangLowPrefab);
                                tmpPlayerCtrl.m_chibang.active = false;

                            }
                            else if (strModelName == "aluoyi_gold") {
                                Object chibangLowPrefab = Resources.Load("PlayerChibang/chibang_aluoyi_05");
                                tmpPlayerCtrl.m_chibang = (GameObject)Instantiate(chibangLowPrefab);
                                tmpPlayerCtrl.m_chibang.active = false;
                            }
                            else if (strModelName == "ruifu_gold") {
                                Object chibangLowPrefab = Resources.Load("PlayerChibang/chibang_ruifu_04");
                                tmpPlayerCtrl.m_chibang = (GameObject)Instantiate(chibangLowPrefab);
                                tmpPlayerCtrl.m_chibang.active = false;
                            }
                            else if (strModelName == "aigeshi_gold") {
                                Object chibangLowPrefab = Resources.Load("PlayerChibang/chibang_aigeshi_05");
                                tmpPlayerCtrl.m_chibang = (GameObject)Instantiate(chibangLowPrefab);
                                tmpPlayerCtrl.m_chibang.active = false;
                            }
                            else if (strModelName == "zhanshuai_gold") {
                                Object chibangLowPrefab = Resources.Load("PlayerChibang/chibang_zhanshuai_04");
                                tmpPlayerCtrl.m_chibang = (GameObject)Instantiate(chibangLowPrefab);
                                tmpPlayerCtrl.m_chibang.active = false;
                            }
                            // Set after the chain for any model name in guide step 3, whether or
                            // not one of the branches matched.
                            GameGlobalInfo.g_iIsLow[i] = 1;
                        }
                    }
                }
			}

            // Stored even when null, so indexes stay aligned with the property list.
            m_PlayerGOArray[i] = currPlayerGO;

            // Recorded even when the prefab failed to load, so the panel still gets the ID for
            // this slot.
            m_iSelectAvatarIDArray[i] = PlayerPropertyUpdate.Instance.m_playerPropLst[i].m_basicProp.ID;
        }

        // Receives BattleManager's current avatar ID, which is an avatar ID, not a slot index.
        GameGlobalInfo.g_BattleAvatarSelectIndex = BattleManager.Instance.m_curPlayAvatarID;

        BattleManager.Instance.m_bEnterFightScene = true;

        // Both manager components are taken from the same object, and either may be null if that
        // component is absent.
        m_EnemyMgrObj = GameObject.Find("AEnemyMgr");
        if (m_EnemyMgrObj){
            m_EnemyMgrFunc = m_EnemyMgrObj.GetComponent<EnemyMgr>();
            m_EnemyMgr_Boss01Func = m_EnemyMgrObj.GetComponent<EnemyMgr_Boss01>();

            GameGlobalInfo.m_EnemyMgrObj = m_EnemyMgrObj;
            GameGlobalInfo.m_EnemyMgrFunc = m_EnemyMgrFunc;
            GameGlobalInfo.m_EnemyMgr_Boss01 = m_EnemyMgr_Boss01Func;
        }

        // These components must attach to an object.  
        ////////////////////////////////////////////////////                 
        GameObject tmpCamera = GameObject.Find("Main Camera");
        // The camera is found by the name "Main Camera". Its MyGUIGL, MyGUI_ProgressBar and
        // MotionBlur components are used without null checks, so they must be on it.
        if (tmpCamera) {
            MyGUIGL tmpGUIGL = tmpCamera.GetComponent<MyGUIGL>();
            tmpGUIGL.Init("MyGUI/NU_V01_zi1", "MyGUI/NU_V01_zi1.pui", 200);

            MyGUI_ProgressBar tmpBar = tmpCamera.GetComponent<MyGUI_ProgressBar>();
            tmpBar.Init("MyGUI/MyGUIBarTexture", "MyGUI/NU_V01_xuetiao5.pui", 300);

            MotionBlur tmpMotionBlur = tmpCamera.GetComponent<MotionBlur>();
            // Motion blur starts disabled. It is stored in GameGlobalInfo so other code can enable
            // it later.
            tmpMotionBlur.enabled = false;

            MobileBloom tmpMobileBloom = tmpCamera.GetComponent<MobileBloom>();
			
			////////////////////////////////////      
			
			GameGlobalInfo.m_MyGUIGL = tmpGUIGL;  
			GameGlobalInfo.m_MyGUI_ProgressBar = tmpBar;  	
			GameGlobalInfo.m_MotionBlur = tmpMotionBlur; 
        }
        
        ////////////////////////////////////////////////////   
		if(joystickPrefab){
			// Both sticks come from the same prefab and are told apart only by these names, which
			// the GameObject.Find calls below depend on.
			mJoystickLeft = (GameObject)Instantiate(joystickPrefab) as GameObject;
			mJoystickLeft.name = "Joystick Left";
			mJoystickLightScript = mJoystickLeft.GetComponent<JoystickPad1>();
			
			mJoystickRight = (GameObject)Instantiate(joystickPrefab) as GameObject;
			mJoystickRight.name = "Joystick Right";
			mJoystickRightScript = mJoystickRight.GetComponent<JoystickPad1>();
			
			// The button object is created only when joystickPrefab is assigned, since this line
			// sits inside that check.
			mJoystickBtn = (GameObject)Instantiate(joystickButtonPrefab) as GameObject;
			mJoystickBtn.name = "Joystick Button";
			mJoystickBtnScript = mJoystickBtn.GetComponent<JoystickButtons>();
		}
		
		///////////////////////////////////        
		
		GameGlobalInfo.JoystickPad1_Obj = mJoystickLeft;
		// These globals are resolved by name rather than from the fields above, so objects with
		// these names must exist, whether created just now or already placed in the scene.
		GameGlobalInfo.m_JoystickPad1 = GameObject.Find("Joystick Left").GetComponent<JoystickPad1>();	
		GameGlobalInfo.m_JoystickPad2 = GameObject.Find("Joystick Right").GetComponent<JoystickPad1>();
		GameGlobalInfo.m_JoystickButtons = GameObject.Find("Joystick Button").GetComponent<JoystickButtons>();	

		// Component.active toggles the owning GameObject, so the right stick and the buttons start
		// hidden.
		GameGlobalInfo.m_JoystickPad2.active = false;
		GameGlobalInfo.m_JoystickButtons.active = false;
		
		///////////////////////////////         
		
		mStartPosObj = GameObject.Find("PlayerStartPos");
		
		
		// m_ScreenUI is stored here and deactivated by Update.
		m_ScreenUI = GameObject.Find("ScreenUI");
			
		// Snapshot of the current avatar's level, used as the baseline for level-up detection in
		// Update.
		m_iUsedAvatarLevel = (int)SingletonBehaviour<DataPool>.Instance.playerUnit.GetAvatar(BattleManager.Instance.m_curPlayAvatarID).Level;
		
		// Marker object found by name. LastUpdate places it on the hero and turns it toward the
		// target; a null result simply disables that logic.
		GameGlobalInfo.g_mJoystick = GameObject.Find("zhixiangjiantou");
		GameGlobalInfo.g_InitX			= 1;
		
		// The pool is fetched again and the upgrade sound is registered. The returned index is
		// kept for the Play calls in Update.
		m_SoundEffectPoolMgr = SoundEffectPoolMgr.GetInstance();
		m_SoundEffectPoolIndex_PlayerUpgrade = m_SoundEffectPoolMgr.AddAudioSource("Art/Sound/2/upgrade", 1, true);
		
        ////////////////////////////	

        Camera mainCamera = Camera.main;
        // May be absent; the heat-distortion switch below only runs when the component exists.
        HeatDistortion tmpHeatDistortion = mainCamera.GetComponent<HeatDistortion>();


        // The five changjing05 scenes get one fixed background colour, with components in Unity's
        // 0 to 1 range.
        if (GameGlobalInfo.m_scene1 == "changjing05_1" || GameGlobalInfo.m_scene1 == "changjing05_2" || GameGlobalInfo.m_scene1 == "changjing05_3" || GameGlobalInfo.m_scene1 == "changjing05_4" || GameGlobalInfo.m_scene1 == "changjing05_5") {
            Color tmpColor;
            tmpColor.r = 0.435f;
            tmpColor.g = 0.043f;
            tmpColor.b = 0.043f;
            tmpColor.a = 0.0196f;
            mainCamera.backgroundColor = tmpColor;
        }

        // changjing04_3 sets both the camera background and the fog. The fog works out to about
        // 0.125, 0.475 and 0.722, close to but not equal to the background values.
        if (GameGlobalInfo.m_scene1 == "changjing04_3") {
            Color tmpColor;
            tmpColor.r = 0.18f;
            tmpColor.g = 0.47f;
            tmpColor.b = 0.71f;
            tmpColor.a = 0.0196f;
            mainCamera.backgroundColor = tmpColor;

            tmpColor.r = 32.0f / 255.0f;
            // An int divided by 255.0f is a float division, so 121 / 255.0f gives about 0.475
            // rather than zero.
            tmpColor.g = 121 / 255.0f;
            tmpColor.b = 184 / 255.0f;
            tmpColor.a = 1.0f;
            RenderSettings.fogColor = tmpColor;
        }

        // For changjing04_4 the background and fog share RGB 169, 76, 25 over 255 (about 0.663,
        // 0.298, 0.098) and differ only in alpha.
        if (GameGlobalInfo.m_scene1 == "changjing04_4") {
            Color tmpColor;
            tmpColor.r = 169.0f / 255.0f;
            tmpColor.g = 76.0f / 255.0f;
            tmpColor.b = 25.0f / 255.0f;
            tmpColor.a = 0.0196f;
            mainCamera.backgroundColor = tmpColor;

            tmpColor.r = 169.0f / 255.0f;
            tmpColor.g = 76 / 255.0f;
            tmpColor.b = 25 / 255.0f;
            tmpColor.a = 1.0f;
            RenderSettings.fogColor = tmpColor;
        }

        // The listed scenes turn heat distortion on and all others turn it off. When the camera
        // has no such component its state is not touched.
        if (tmpHeatDistortion != null) {
            if (GameGlobalInfo.m_scene1 == "changjing01_2" || GameGlobalInfo.m_scene1 == "changjing01_3" 
                || GameGlobalInfo.m_scene1 == "changjing01_4"
                || GameGlobalInfo.m_scene1 == "changjing03_1" 
                || GameGlobalInfo.m_scene1 == "changjing03_2" 
                || GameGlobalInfo.m_scene1 == "changjing03_3" || GameGlobalInfo.m_scene1 == "changjing03_4"
                || GameGlobalInfo.m_scene1 == "changjing05_1" || GameGlobalInfo.m_scene1 == "changjing05_2" || GameGlobalInfo.m_scene1 == "changjing05_3" || GameGlobalInfo.m_scene1 == "changjing05_4" || GameGlobalInfo.m_scene1 == "changjing05_5") {
                tmpHeatDistortion.enabled = true;
            }
            else {
                tmpHeatDistortion.enabled = false;
            }
        }
        ///////////////////////////////

        //金币 0
        GameGlobalInfo.g_WupinPool[0] = new WupinPool();
        // Each pool is created with a prefab path under Art/wupin, 30 and true. A pool's index in
        // g_WupinPool is the slot through which other code reaches that pickup type.
        GameGlobalInfo.g_WupinPool[0].Init("Art/wupin/jinbi", 30, true);

        //变身精石 1
        GameGlobalInfo.g_WupinPool[1] = new WupinPool();
        GameGlobalInfo.g_WupinPool[1].Init("Art/wupin/bianshenjingshi", 30, true);

        //精盒 2
        GameGlobalInfo.g_WupinPool[2] = new WupinPool();
        GameGlobalInfo.g_WupinPool[2].Init("Art/wupin/jinghe", 30, true);

        // 3
        GameGlobalInfo.g_WupinPool[3] = new WupinPool();
        GameGlobalInfo.g_WupinPool[3].Init("Art/wupin/kaishoujingshi", 30, true);

        // 4
        GameGlobalInfo.g_WupinPool[4] = new WupinPool();
        GameGlobalInfo.g_WupinPool[4].Init("Art/wupin/shouyiinjingshi", 30, true);
        
        // 5
        GameGlobalInfo.g_WupinPool[5] = new WupinPool();
        GameGlobalInfo.g_WupinPool[5].Init("Art/wupin/wuqijingshi", 30, true);
        
        // 6
        GameGlobalInfo.g_WupinPool[6] = new WupinPool();
        GameGlobalInfo.g_WupinPool[6].Init("Art/wupin/zhuangbeisuipian", 30, true);

        // 7
        GameGlobalInfo.g_WupinPool[7] = new WupinPool();
        GameGlobalInfo.g_WupinPool[7].Init("Art/wupin/diaoluo_wuqi_8", 30, true);
        
        // 8
        GameGlobalInfo.g_WupinPool[8] = new WupinPool();
        GameGlobalInfo.g_WupinPool[8].Init("Art/wupin/diaoluo_fangju_9", 30, true);

		
        // 9
        GameGlobalInfo.g_WupinPool[9] = new WupinPool();
        GameGlobalInfo.g_WupinPool[9].Init("Art/wupin/diaoluo_xianglian_10", 30, true);

        // 10
        GameGlobalInfo.g_WupinPool[10] = new WupinPool();
        GameGlobalInfo.g_WupinPool[10].Init("Art/wupin/chibanghexin_11", 30, true);
				
        // 11
        GameGlobalInfo.g_WupinPool[11] = new WupinPool();
        GameGlobalInfo.g_WupinPool[11].Init("Art/wupin/chibanghexin_12", 30, true);
				
        // 12
        GameGlobalInfo.g_WupinPool[12] = new WupinPool();
        GameGlobalInfo.g_WupinPool[12].Init("Art/wupin/chibanghexin_13", 30, true);
				
        // 13
        GameGlobalInfo.g_WupinPool[13] = new WupinPool();
        GameGlobalInfo.g_WupinPool[13].Init("Art/wupin/chibanghexin_14", 30, true);

        // 14
        GameGlobalInfo.g_WupinPool[14] = new WupinPool();
        GameGlobalInfo.g_WupinPool[14].Init("Art/wupin/jinbi_xiao_tong", 30, true);

        // 15
        GameGlobalInfo.g_WupinPool[15] = new WupinPool();
        GameGlobalInfo.g_WupinPool[15].Init("Art/wupin/jinbi_da_tong", 30, true);

        // 16
        GameGlobalInfo.g_WupinPool[16] = new WupinPool();
        GameGlobalInfo.g_WupinPool[16].Init("Art/wupin/jinbi_xiao_yin", 30, true);

        // 17
        GameGlobalInfo.g_WupinPool[17] = new WupinPool();
        GameGlobalInfo.g_WupinPool[17].Init("Art/wupin/jinbi_da_yin", 30, true);

        // 18
        GameGlobalInfo.g_WupinPool[18] = new WupinPool();
        GameGlobalInfo.g_WupinPool[18].Init("Art/wupin/jinbi_xiao_jin", 30, true);

        // 19
        GameGlobalInfo.g_WupinPool[19] = new WupinPool();
        GameGlobalInfo.g_WupinPool[19].Init("Art/wupin/jinbi_da_jin", 30, true);

        // 20
        GameGlobalInfo.g_WupinPool[20] = new WupinPool();
        // Slots 20 and 21 are initialised with the same resource path.
        GameGlobalInfo.g_WupinPool[20].Init("Art/wupin/zuanshi_21", 30, true);

        // 21
        GameGlobalInfo.g_WupinPool[21] = new WupinPool();
        GameGlobalInfo.g_WupinPool[21].Init("Art/wupin/zuanshi_21", 30, true);
		

        // Bounds the per-frame pool update loop in Update, which visits only indices below this
        // value and skips null slots.
        GameGlobalInfo.g_WupinClassType = 21;



        // Overrides any Inspector value, so the idle threshold is always 1.5 seconds when Awake
        // finishes.
        m_fNoTouchJoyTimeMax = 1.5f;

        // Slot 0 is selected. m_iLastSelectIndex -1 makes the first ChangePlayer(0) in Update
        // count as a change and hide the other heroes.
        GameGlobalInfo.g_PlayerSelectIndex = 0;
        m_iLastSelectIndex = -1;

        // With 0, Update runs from the first frame; while it is 1, Update returns early until 3.5
        // seconds have passed.
        GameGlobalInfo.g_HpAdding = 0;
    }

    //测试用，买新角色功能
    public void BuyNewPlayer() {
        // Rebuilds the hero in slot 1 from the current property list, using the same steps as one
        // pass of Awake's loop, then resets the selection and switches to slot 0. Update calls it
        // when the fighting panel sets bRefreshAvartarsData. The list needs at least two entries.
        int allAvartarAmount = PlayerPropertyUpdate.Instance.m_playerPropLst.Count;
        GameGlobalInfo.g_PlayerAmount = allAvartarAmount;

        int type = 1;
        // The rebuilt slot is fixed at 1; the type value used for the lookup is again 2.
        int iNewIndex = 1;

        type = 2;
        // Unlike Awake, no _gold suffix is appended here, so a _gold branch below matches only
        // when the table itself returns such a name.
        strModelName = SheetManager.AvatarAdvance.FindByAvatarID_Lv(PlayerPropertyUpdate.Instance.m_playerPropLst[iNewIndex].m_basicProp.ID, type).strSkinRes;
        

        GameGlobalInfo.g_strModelName = strModelName;
        GameGlobalInfo.g_strModelNameArray[iNewIndex] = strModelName;

        // Same Resources path as in Awake. When loading fails, slot 1 is set to null below.
        Object currPlayer = Resources.Load("Player/" + strModelName + "/PlayerControl");
        GameObject currPlayerGO = null;

        if (currPlayer) {
            currPlayerGO = (GameObject)Instantiate(currPlayer);
            m_PlayerMoveController_ActionsFunc = currPlayerGO.GetComponent<PlayerMoveController_Actions>();
            currPlayerGO.name = "PlayerControl";

            m_PlayerMoveController_ActionsFunc.PlayerControlModelName = strModelName;

            currPlayerGO.active = true;

            // The character globals point at the rebuilt hero until ChangePlayer(0) at the end
            // reassigns them.
            GameGlobalInfo.character = currPlayerGO;
            GameGlobalInfo.character_topos = currPlayerGO.transform;
            PlayerMoveController_Actions tmpPlayerCtrl = m_PlayerMoveController_ActionsFunc;
            GameGlobalInfo.character_script = tmpPlayerCtrl;

            //////// particle ///////////
            ParticleSystem tmpPlayerSwapParticle = null;
            // Same per-model effect and weapon-child setup as in Awake, keyed on slot 1.
            if (strModelName == "kapo01") {
                tmpPlayerSwapParticle = Resources.Load("Art/Effect/Prefab/kapo_ transform_1", typeof(ParticleSystem)) as ParticleSystem;

                ///////////////////////////////////////
                //刀鞘显示
                if (DataPool.Player.IsOwnMoneyWeapon(PlayerPropertyUpdate.Instance.m_playerPropLst[iNewIndex].m_basicProp.ID)) {
                    Transform Role_kapo_Scabbard = currPlayerGO.transform.FindChild("kapo01/Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Neck/Bip01 R Clavicle/Bip01 R UpperArm/Bip01 R Forearm/Bip01 R Hand/Bone14/eff_weapon01");
                    Role_kapo_Scabbard.active = true;
                }
            }
            else if (strModelName == "kapo01_gold") {
                tmpPlayerSwapParticle = Resources.Load("Art/Effect/Prefab/kapo_ transform_1", typeof(ParticleSystem)) as ParticleSystem;

                ///////////////////////////////////////
                //刀鞘显示
                if (DataPool.Player.IsOwnMoneyWeapon(PlayerPropertyUpdate.Instance.m_playerPropLst[iNewIndex].m_basicProp.ID)) {
                    Transform Role_kapo_Scabbard_gold = currPlayerGO.transform.FindChild("kapo01_gold/Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Neck/Bip01 R Clavicle/Bip01 R UpperArm/Bip01 R Forearm/Bip01 R Hand/Bone14/eff_weapon01");
                    Role_kapo_Scabbard_gold.active = true;
                }
            }
            else if (strModelName == "aluoyi") {
                tmpPlayerSwapParticle = Resources.Load("Art/Effect/Prefab/aluoyi _transform_1", typeof(ParticleSystem)) as ParticleSystem;

                ///////////////////////////////////////

                if (DataPool.Player.IsOwnMoneyWeapon(PlayerPropertyUpdate.Instance.m_playerPropLst[iNewIndex].m_basicProp.ID)) {
                    Transform Role_aluoyi_Scabbard = currPlayerGO.transform.FindChild("aluoyi/Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Neck/Bip01 R Clavicle/Bip01 R UpperArm/Bip01 R Forearm/Bip01 R Hand/Bone14/eff_weapon01");
                    Role_aluoyi_Scabbard.active = true;
                }
            }
            else if (strModelName == "aluoyi_gold") {
                tmpPlayerSwapParticle = Resources.Load("Art/Effect/Prefab/aluoyi _transform_1", typeof(ParticleSystem)) as ParticleSystem;

                ///////////////////////////////////////

                if (DataPool.Player.IsOwnMoneyWeapon(PlayerPropertyUpdate.Instance.m_playerPropLst[iNewIndex].m_basicProp.ID)) {
                    Transform Role_aluoyi_Scabbard_gold = currPlayerGO.transform.FindChild("aluoyi_gold/Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Neck/Bip01 R Clavicle/Bip01 R UpperArm/Bip01 R Forearm/Bip01 R Hand/Bone14/eff_weapon01");
                    Role_aluoyi_Scabbard_gold.active = true;
                }
            }
            else if (strModelName == "ruifu") {
                tmpPlayerSwapParticle = Resources.Load("Art/Effect/Prefab/ruifu_transform_1", typeof(ParticleSystem)) as ParticleSystem;

                ///////////////////////////////////////

                if (DataPool.Player.IsOwnMoneyWeapon(PlayerPropertyUpdate.Instance.m_playerPropLst[iNewIndex].m_basicProp.ID)) {
                    Transform Role_ruifu_Scabbard = currPlayerGO.transform.FindChild("ruifu/Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Neck/Bip01 R Clavicle/Bip01 R UpperArm/Bip01 R Forearm/Bip01 R Hand/Bone14/eff_weapon01");
                    Role_ruifu_Scabbard.active = true;
                }
            }
            else if (strModelName == "ruifu_gold") {
                tmpPlayerSwapParticle = Resources.Load("Art/Effect/Prefab/ruifu_transform_1", typeof(ParticleSystem)) as ParticleSystem;

                ///////////////////////////////////////

                if (DataPool.Player.IsOwnMoneyWeapon(PlayerPropertyUpdate.Instance.m_playerPropLst[iNewIndex].m_basicProp.ID)) {
                    Transform Role_ruifu_Scabbard_gold = currPlayerGO.transform.FindChild("ruifu_gold/Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Neck/Bip01 R Clavicle/Bip01 R UpperArm/Bip01 R Forearm/Bip01 R Hand/Bone14/eff_weapon01");
                    Role_ruifu_Scabbard_gold.active = true;
                }
            }
            else if (strModelName == "aigeshi") {
                tmpPlayerSwapParticle = Resources.Load("Art/Effect/Prefab/aigeshi_transform_1", typeof(ParticleSystem)) as ParticleSystem;

                ///////////////////////////////////////

                if (DataPool.Player.IsOwnMoneyWeapon(PlayerPropertyUpdate.Instance.m_playerPropLst[iNewIndex].m_basicProp.ID)) {
                    Transform Role_aigeshi_dun = currPlayerGO.transform.FindChild("aigeshi/aigeshidun");
                    Role_aigeshi_dun.active = true;

                    Transform Role_aigeshi_Scabbard = currPlayerGO.transform.FindChild("aigeshi/Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bone14/eff_weapon01");
                    Role_aigeshi_Scabbard.active = true;

                    Transform Role_aigeshi_dagger = currPlayerGO.transform.FindChild("aigeshi/Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Neck/Bip01 R Clavicle/Bip01 R UpperArm/Bip01 R Forearm/Bip01 R Hand/Bone15/eff_weapon02");
                    Role_aigeshi_dagger.active = true;
                }
            }
            else if (strModelName == "aigeshi_gold") {
                tmpPlayerSwapParticle = Resources.Load("Art/Effect/Prefab/aigeshi_transform_1", typeof(ParticleSystem)) as ParticleSystem;

                ///////////////////////////////////////

                if (DataPool.Player.IsOwnMoneyWeapon(PlayerPropertyUpdate.Instance.m_playerPropLst[iNewIndex].m_basicProp.ID)) {
                    Transform Role_aigeshi_dun_gold = currPlayerGO.transform.FindChild("aigeshi_gold/aigeshidun");
                    Role_aigeshi_dun_gold.active = true;

                    Transform Role_aigeshi_Scabbard_gold = currPlayerGO.transform.FindChild("aigeshi_gold/Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bone14/eff_weapon01");
                    Role_aigeshi_Scabbard_gold.active = true;

                    Transform Role_aigeshi_dagger_gold = currPlayerGO.transform.FindChild("aigeshi_gold/Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Neck/Bip01 R Clavicle/Bip01 R UpperArm/Bip01 R Forearm/Bip01 R Hand/Bone15/eff_weapon02");
                    Role_aigeshi_dagger_gold.active = true;
                }
            }
            else if (strModelName == "zhanshuai") {
                tmpPlayerSwapParticle = Resources.Load("Art/Effect/Prefab/zhanshuai_transform_1", typeof(ParticleSystem)) as ParticleSystem;

                ///////////////////////////////////////

                if (DataPool.Player.IsOwnMoneyWeapon(PlayerPropertyUpdate.Instance.m_playerPropLst[iNewIndex].m_basicProp.ID)) {
                    Transform Role_zhanshuai_BlackKnife = currPlayerGO.transform.FindChild("zhanshuai/Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Neck/Bip01 R Clavicle/Bip01 R UpperArm/Bip01 R Forearm/Bip01 R Hand/Bone14/eff_weapon01");
                    Role_zhanshuai_BlackKnife.active = true;
                }
            }
            else if (strModelName == "zhanshuai_gold") {
                tmpPlayerSwapParticle = Resources.Load("Art/Effect/Prefab/zhanshuai_transform_1", typeof(ParticleSystem)) as ParticleSystem;

                ///////////////////////////////////////

                if (DataPool.Player.IsOwnMoneyWeapon(PlayerPropertyUpdate.Instance.m_playerPropLst[iNewIndex].m_basicProp.ID)) {
                    Transform Role_zhanshuai_BlackKnife_gold = currPlayerGO.transform.FindChild("zhanshuai_gold/Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Neck/Bip01 R Clavicle/Bip01 R UpperArm/Bip01 R Forearm/Bip01 R Hand/Bone14/eff_weapon01");
                    Role_zhanshuai_BlackKnife_gold.active = true;
                }
            }

            // Slot 1 gets a swap effect only for the model names matched above.
            if (tmpPlayerSwapParticle != null) {
                m_PlayerSwapParticleArray[iNewIndex] = (ParticleSystem)Instantiate(tmpPlayerSwapParticle);
                GameGlobalInfo.PlayerSwapParticleArray[iNewIndex] = m_PlayerSwapParticleArray[iNewIndex];
            }

            // Reset for slot 1; only the guide-step-3 branch sets it back to 1.
            GameGlobalInfo.g_iIsLow[iNewIndex] = 0;

            // Same m_chibang rules as in Awake: untouched in online PVP, a wings prefab when a
            // name is set, otherwise an inactive fallback at guide step 3.
            if (!BattleManager.Instance.m_bPVPOnline) {
                tmpPlayerCtrl.m_chibang = null;

                if (PlayerPropertyUpdate.Instance.m_playerWingsName[iNewIndex] != string.Empty) {
                    Object chibangPrefab = Resources.Load("PlayerChibang/" + PlayerPropertyUpdate.Instance.m_playerWingsName[iNewIndex]);
                    tmpPlayerCtrl.m_chibang = (GameObject)Instantiate(chibangPrefab);
                }
                else {
                    /////////
                    int guideState = (int)PlayerGuideControler.CheckCurrentLevelGuideStep();
                    // The fallback is chosen from the skin name, and the low flag is set for any
                    // name while in step 3.
                    if (PlayerGuideControler.CheckCurrentLevelGuideStep() == eGuideStep.STEP_3) {
                        if (strModelName == "kapo01") {
                            Object chibangLowPrefab = Resources.Load("PlayerChibang/chibang_kapo_05");
                            tmpPlayerCtrl.m_chibang = (GameObject)Instantiate(chibangLowPrefab);
                            tmpPlayerCtrl.m_chibang.active = false;

                        }
                        else if (strModelName == "aluoyi") {
                            Object chibangLowPrefab = Resources.Load("PlayerChibang/chibang_aluoyi_05");
                            tmpPlayerCtrl.m_chibang = (GameObject)Instantiate(chibangLowPrefab);
                            tmpPlayerCtrl.m_chibang.active = false;
                        }
                        else if (strModelName == "ruifu") {
                            Object chibangLowPrefab = Resources.Load("PlayerChibang/chibang_ruifu_04");
                            tmpPlayerCtrl.m_chibang = (GameObject)Instantiate(chibangLowPrefab);
                            tmpPlayerCtrl.m_chibang.active = false;
                        }
                        else if (strModelName == "aigeshi") {
                            Object chibangLowPrefab = Resources.Load("PlayerChibang/chibang_aigeshi_05");
                            tmpPlayerCtrl.m_chibang = (GameObject)Instantiate(chibangLowPrefab);
                            tmpPlayerCtrl.m_chibang.active = false;
                        }
                        else if (strModelName == "zhanshuai") {
                            Object chibangLowPrefab = Resources.Load("PlayerChibang/chibang_zhanshuai_04");
                            tmpPlayerCtrl.m_chibang = (GameObject)Instantiate(chibangLowPrefab);
                            tmpPlayerCtrl.m_chibang.active = false;
                        }

                        else if (strModelName == "kapo01_gold") {
                            Object chibangLowPrefab = Resources.Load("PlayerChibang/chibang_kapo_05");
                            tmpPlayerCtrl.m_chibang = (GameObject)Instantiate(chibangLowPrefab);
                            tmpPlayerCtrl.m_chibang.active = false;

                        }
                        else if (strModelName == "aluoyi_gold") {
                            Object chibangLowPrefab = Resources.Load("PlayerChibang/chibang_aluoyi_05");
                            tmpPlayerCtrl.m_chibang = (GameObject)Instantiate(chibangLowPrefab);
                            tmpPlayerCtrl.m_chibang.active = false;
                        }
                        else if (strModelName == "ruifu_gold") {
                            Object chibangLowPrefab = Resources.Load("PlayerChibang/chibang_ruifu_04");
                            tmpPlayerCtrl.m_chibang = (GameObject)Instantiate(chibangLowPrefab);
                            tmpPlayerCtrl.m_chibang.active = false;
                        }
                        else if (strModelName == "aigeshi_gold") {
                            Object chibangLowPrefab = Resources.Load("PlayerChibang/chibang_aigeshi_05");
                            tmpPlayerCtrl.m_chibang = (GameObject)Instantiate(chibangLowPrefab);
                            tmpPlayerCtrl.m_chibang.active = false;
                        }
                        else if (strModelName == "zhanshuai_gold") {
                            Object chibangLowPrefab = Resources.Load("PlayerChibang/chibang_zhanshuai_04");
                            tmpPlayerCtrl.m_chibang = (GameObject)Instantiate(chibangLowPrefab);
                            tmpPlayerCtrl.m_chibang.active = false;
                        }
                        GameGlobalInfo.g_iIsLow[iNewIndex] = 1;
                    }
                }
            }
        }

        // The slot now holds the new instance, or null when the prefab failed to load.
        m_PlayerGOArray[iNewIndex] = currPlayerGO;

        m_iSelectAvatarIDArray[iNewIndex] = PlayerPropertyUpdate.Instance.m_playerPropLst[iNewIndex].m_basicProp.ID;

        // Clears m_bSetToPlayerStartPos on the controller of the hero just built, which
        // m_PlayerMoveController_ActionsFunc points at here.
        m_PlayerMoveController_ActionsFunc.m_bSetToPlayerStartPos = false;

        // Resetting to -1 makes ChangePlayer(0) run even if slot 0 was already selected. The
        // negative value turns into 0, so slot 0 copies its own pose, and every other slot,
        // including the rebuilt one, is hidden.
        m_iLastSelectIndex = -1;
        ChangePlayer(0);
    }
	
	/// <summary>
	/// Runs after every Awake. It looks up the UI panels by name, initialises the refresh table and
	/// seeds the HP, timer and mode values that Update compares against.
	/// </summary>
	void Start () {
        GameObject fightingUIObj = GameObject.Find("Panel_Fighting");
        if (fightingUIObj != null) {
            // The fighting panel's component is stored only when the object exists, but Update and
            // ChangePlayer call it without checks, so the scene needs a Panel_Fighting object.
            UIpanel_Fighting tmpUIFighting = fightingUIObj.GetComponent<UIpanel_Fighting>();
            GameGlobalInfo.m_UIpanel_Fighting = tmpUIFighting;
        }

        GameGlobalInfo.pUIpanel_Fighting = fightingUIObj;

        GameObject guideUIObj = GameObject.Find("Panel_xinshouzhiyin");
        if (guideUIObj != null){
            UI_XinShouZhiYin tmpUIGuide = guideUIObj.GetComponent<UI_XinShouZhiYin>();
            GameGlobalInfo.m_UI_XinShouZhiYin1 = tmpUIGuide;
        }

		// The guide panel object is stored even when null, and is hidden right away when present.
		GameGlobalInfo.m_UI_XinShouZhiYin = guideUIObj;
		
		if(guideUIObj!=null)
			guideUIObj.active = false;

        GameGlobalInfo.g_PlayerSelectIndex = 0;

        // The refresh table is initialised with the current scene name and 2. Its m_dataIn is read
        // on the next line, so Init must come first.
        m_BattleSceneNPCRefreshTable.Init(GameGlobalInfo.m_scene1, 2);

        // The start-position object is moved to the table's m_huguTransform position.
        mStartPosObj.transform.position = m_BattleSceneNPCRefreshTable.m_dataIn.m_huguTransform;

        // Sets the left stick's position through SetPos2 with 0.25 and 0.25.
        mJoystickLightScript.SetPos2(0.25f, 0.25f);

        // Starts the one-second countdown to the scene-done callback in Update.
        m_fUsedAvatarChangeTime = 1.0f;
        
        // Seeds the previous-frame HP so the first Update compares against a real value.
        m_fSetPosTime = PlayerPropertyUpdate.Instance.m_playerPropLst[GameGlobalInfo.g_PlayerSelectIndex].m_basicProp.CurHP;

        m_iBuyHeroCD_hp = 0;

        GameGlobalInfo.g_BattlePauseTime_hp = 0;
        // g_CurPlayerProp gets the selected slot's HP before the first frame; Update refreshes it
        // and the other stats every frame.
        GameGlobalInfo.g_CurPlayerProp.CurHP = PlayerPropertyUpdate.Instance.m_playerPropLst[GameGlobalInfo.g_PlayerSelectIndex].m_basicProp.CurHP;

        // Weapon level is looked up by the current avatar ID, not by slot.
        GameGlobalInfo.g_MagicWand_Lv = DataPool.Player.GetNomalWeaponLevel(BattleManager.Instance.m_curPlayAvatarID);

        GameGlobalInfo.m_bEndless = false;

        // Endless and boss combat both set m_bEndless. That flag switches on the wave countdown UI
        // and the per-wave use-time in Update.
        if (BattleManager.Instance.Battle_type == BattleManager.CombatType.EndlessCombat
            || BattleManager.Instance.Battle_type == BattleManager.CombatType.BossCombat) {
            GameGlobalInfo.m_bEndless = true;
        }

        GameGlobalInfo.g_BattleZhiYin = 0;


        // Recomputes the selected hero's values once before the first frame, so the stats copied
        // by Update start from current data.
        PlayerPropertyUpdate.Instance.m_playerPropLst[GameGlobalInfo.g_PlayerSelectIndex].UpdateEveryFrame();


        // The panel receives the three avatar IDs, with -1 for empty slots.
        GameGlobalInfo.m_UIpanel_Fighting.SetAvartarsData(m_iSelectAvatarIDArray);

        // The idle timer starts at zero, so LastUpdate does not steer the hero during the first
        // 1.5 seconds.
        GameGlobalInfo.g_TimeFromLastInput = 0;
    }


    /// <summary>
    /// Each frame, in order: HP-adding wait, panel-requested rebuild, idle timer, one-shot
    /// scene-done call, guide states, refresh table and pools, NPC spawns, endless UI, hero stats
    /// and selection, time scale, swap effects, and then level, renew and item effects. The last
    /// assignment to Time.timeScale in a frame wins.
    /// </summary>
    void Update() {

        // While g_HpAdding is 1, the rest of Update is skipped until Time.time is 3.5 seconds past
        // g_HpAddingStartTime; for example, a start at 10.0 resumes on the first frame at 13.5 or
        // later. Time.time is scaled, so the wait does not advance at timeScale 0, and the last
        // scale set stays in force meanwhile.
        if (GameGlobalInfo.g_HpAdding == 1) {
            if (Time.time - GameGlobalInfo.g_HpAddingStartTime >= 3.5f) {
                GameGlobalInfo.g_HpAdding = 0;
            }
            else {
                return;
            }
        }       

        // The panel's flag triggers one rebuild and is then cleared, so BuyNewPlayer runs once per
        // request.
        if (GameGlobalInfo.m_UIpanel_Fighting.bRefreshAvartarsData) {
            BuyNewPlayer();
            GameGlobalInfo.m_UIpanel_Fighting.bRefreshAvartarsData = false;
        }

        // A non-zero stick position resets the idle timer, but only while the stick object is
        // active.
        if (GameGlobalInfo.JoystickPad1_Obj.active) {
            if (mJoystickLightScript.position.x != 0 || mJoystickLightScript.position.y != 0) {
                GameGlobalInfo.g_TimeFromLastInput = 0.0f;
            }
        }

        // Keyboard or gamepad axes also count as input.
        if (Input.GetAxis("Horizontal") != 0 || Input.GetAxis("Vertical") != 0) {
            GameGlobalInfo.g_TimeFromLastInput = 0.0f;
        }

        // The timer is incremented after any reset, so a frame with input ends at one frame's
        // delta (about 0.016 at 60 fps), not at zero.
        GameGlobalInfo.g_TimeFromLastInput += Time.deltaTime;
		
                // Scaled delta, so paused frames do not count toward the one-second delay.
                m_fUsedAvatarChangeTime -= Time.deltaTime;		
        
        // On the first frame below zero the value is just under zero, still above -999, so the
        // callback runs. Setting it to -10000 keeps every later frame under -999, even as the
        // subtraction continues.
        if(m_fUsedAvatarChangeTime < 0.0f){
            if (m_fUsedAvatarChangeTime > -999.0f)
            {
                BattleBGInterface.BG_Call_EnterBattleSceneDone();
            }
            m_fUsedAvatarChangeTime = -10000.0f;
		}
		
        // Battle state 1 clears the panel's button state each frame, and state 2 shows guide step
        // 1.
        if (BattleManager.Instance.m_iCurrBattleState == 1){
            GameGlobalInfo.pUIpanel_Fighting.GetComponent<UIpanel_Fighting>().ClearButtonState();
        }
		
        if (BattleManager.Instance.m_iCurrBattleState == 2)
        {
            GameGlobalInfo.pUIpanel_Fighting.GetComponent<UIpanel_Fighting>().SetBattleZhiYin(1);
        }

        // The first movement, by stick or W key, moves g_BattleZhiYin from 0 to 1. The value 1
        // hides guide 1. Spawning group 0 moves it on to 2, and spawning group 1 while it is 3
        // moves it to 4. Any value above 1 is passed to SetBattleZhiYin.
        if (mJoystickLightScript.position.x != 0 || mJoystickLightScript.position.y != 0 || Input.GetKey(KeyCode.W)) {
            if (GameGlobalInfo.g_BattleZhiYin == 0){
                GameGlobalInfo.g_BattleZhiYin = 1;
            }
        }

        if (GameGlobalInfo.g_BattleZhiYin == 1){
            GameGlobalInfo.pUIpanel_Fighting.GetComponent<UIpanel_Fighting>().HideBattleZhiYin(1);
        }

        if (GameGlobalInfo.g_BattleZhiYin > 1){
            GameGlobalInfo.pUIpanel_Fighting.GetComponent<UIpanel_Fighting>().SetBattleZhiYin(GameGlobalInfo.g_BattleZhiYin);
        }
		
		/////////////////////////
		m_ScreenUI.active = false;
		/////////////////////////

        m_fSceneTime += Time.deltaTime;
        // Battle time is fed in before the table's Update, so its refresh decisions use this
        // frame's time.
        m_BattleSceneNPCRefreshTable.m_dataIn.battle_time = m_fSceneTime;

        // Once a VIP enemy is known, its HP fraction is fed to the table before the table updates.
        if (m_VipNPCData != null) {
            m_BattleSceneNPCRefreshTable.m_dataIn.checkBossHp = m_VipNPCData.m_npcPropertyUpdate.m_props.HP / m_VipNPCData.m_maxhp;
            Debug.Log("Type:" + m_VipNPCData.m_type + ", %" + m_BattleSceneNPCRefreshTable.m_dataIn.checkBossHp);
        }

        // The groups read below are the ones present after this call; this method does not remove
        // entries from m_notRefreshedNpcGroup.
        m_BattleSceneNPCRefreshTable.Update();

        // Every non-null pickup pool below g_WupinClassType is updated once per frame.
        for (int k = 0; k < GameGlobalInfo.g_WupinClassType; k++) {
            if (GameGlobalInfo.g_WupinPool[k] != null) {
                GameGlobalInfo.g_WupinPool[k].UpdateWupin();
            }
        }
	
        // Spawns every NPC in each not-yet-refreshed group in this frame, then tunes speed, boss
        // flags, scale, weapon children and AI type by model name.
        if (m_BattleSceneNPCRefreshTable.m_notRefreshedNpcGroup.Count > 0) {
            for (int i = 0; i < m_BattleSceneNPCRefreshTable.m_notRefreshedNpcGroup.Count; i++)
            {
                for (int j = 0; j < m_BattleSceneNPCRefreshTable.m_notRefreshedNpcGroup[i].m_Npcs.Count; j++)
                {   
                    NpcData_Out tmpNpcData_Out = m_BattleSceneNPCRefreshTable.m_notRefreshedNpcGroup[i].m_Npcs[j];

				   // Random.value lies in [0, 1], so subtracting 0.5 spreads the spawn over the
				   // born area. For example, pos.x 10 with size.x 4 gives x between 8 and 12. The
				   // size's y component spreads z, and the height comes from the born position.
				   m_tmpPos.x = tmpNpcData_Out.m_NpcBornPos.x + tmpNpcData_Out.m_NpcBornSize.x * (Random.value - 0.5f);
                   m_tmpPos.z = tmpNpcData_Out.m_NpcBornPos.z + tmpNpcData_Out.m_NpcBornSize.y * (Random.value - 0.5f);                            
                   m_tmpPos.y = tmpNpcData_Out.m_NpcBornPos.y;
				
                   // Returns the EnemyData that the rest of this block configures. The walk and
                   // run ranges pass the x and z of the left-right vectors and the x and y of the
                   // front-back vectors.
                   EnemyData tmpEnemyData = GameGlobalInfo.m_EnemyMgrFunc.AddEnemyNPC(tmpNpcData_Out.m_strNpcModelName, m_BattleSceneNPCRefreshTable.m_notRefreshedNpcGroup[i].m_groudID, m_BattleSceneNPCRefreshTable.m_notRefreshedNpcGroup[i].m_Npcs[j].m_UID, m_BattleSceneNPCRefreshTable.m_notRefreshedNpcGroup[i].m_Npcs[j].m_id, m_tmpPos,
                                                    Quaternion.identity,
                                                    tmpNpcData_Out.m_NpcWalkLeftRightXYZ.x, tmpNpcData_Out.m_NpcWalkLeftRightXYZ.z, tmpNpcData_Out.m_NpcWalkFrontBackXYZ.x, tmpNpcData_Out.m_NpcWalkFrontBackXYZ.y, tmpNpcData_Out.m_NpcRunLeftRightXYZ.x, tmpNpcData_Out.m_NpcRunLeftRightXYZ.z, tmpNpcData_Out.m_NpcRunFrontBackXYZ.x, tmpNpcData_Out.m_NpcRunFrontBackXYZ.y, tmpNpcData_Out.m_iQuality, tmpNpcData_Out.fScale, 1.0f);
				
                    // Each spawned enemy gets its own property updater, initialised with its NPC
                    // id.
                    tmpEnemyData.m_npcPropertyUpdate = new NPCPropertyUpdate();
                    CDataIn_Init tmpDataIn_Init = new CDataIn_Init();
                    tmpDataIn_Init.NPCID = m_BattleSceneNPCRefreshTable.m_notRefreshedNpcGroup[i].m_Npcs[j].m_id;
                    CDataOut_Init tmpDataOut_Init;
                    tmpEnemyData.m_npcPropertyUpdate.Init(tmpDataIn_Init, out tmpDataOut_Init);	

                    // The default run speed of 2.5 is copied to the controller's run and max run
                    // speeds. The per-model overrides below change only the animation speed,
                    // except for manjiangkui, which also sets the controller to 7 with a max of 9.
                    tmpEnemyData.m_EnemyScript.m_ESAnimation.m_fRunSpeed = 2.5f;
                    tmpEnemyData.m_EnemyScript.m_ESCtrl.m_fRunSpeed = tmpEnemyData.m_EnemyScript.m_ESAnimation.m_fRunSpeed;
                    tmpEnemyData.m_EnemyScript.m_ESCtrl.m_fMaxRunSpeed = tmpEnemyData.m_EnemyScript.m_ESAnimation.m_fRunSpeed;

                    if (tmpNpcData_Out.m_strNpcModelName == "guyongbing") {
                        tmpEnemyData.m_EnemyScript.m_ESAnimation.m_fRunSpeed = 10;
                    }
                    else if (tmpNpcData_Out.m_strNpcModelName == "keren") {
                        tmpEnemyData.m_EnemyScript.m_ESAnimation.m_fRunSpeed = 8;    
				    }
                    else if (tmpNpcData_Out.m_strNpcModelName == "suyuntianjiangkui") {
                        tmpEnemyData.m_EnemyScript.m_ESAnimation.m_fRunSpeed = 5;    
				    }
                    else if (tmpNpcData_Out.m_strNpcModelName == "diyuquan") {
                        tmpEnemyData.m_EnemyScript.m_ESAnimation.m_fRunSpeed = 3;    
				    }
                    else if (tmpNpcData_Out.m_strNpcModelName == "jiqiren") {
                        tmpEnemyData.m_EnemyScript.m_ESAnimation.m_fRunSpeed = 8;    
				    }
                    else if (tmpNpcData_Out.m_strNpcModelName == "jiangwang") {
                        tmpEnemyData.m_EnemyScript.m_ESAnimation.m_fRunSpeed = 8;    
				    }
                    else if (tmpNpcData_Out.m_strNpcModelName == "liaojiangkui") {
                        tmpEnemyData.m_EnemyScript.m_ESAnimation.m_fRunSpeed = 3;    
				    }
                    else if (tmpNpcData_Out.m_strNpcModelName == "manjiangkui") {
                        tmpEnemyData.m_EnemyScript.m_ESAnimation.m_fRunSpeed = 7;    
                        tmpEnemyData.m_EnemyScript.m_ESCtrl.m_fRunSpeed = tmpEnemyData.m_EnemyScript.m_ESAnimation.m_fRunSpeed;
                        tmpEnemyData.m_EnemyScript.m_ESCtrl.m_fMaxRunSpeed = 9.0f;   
				    }
                    else if (tmpNpcData_Out.m_strNpcModelName == "wujianyao") {

                        tmpEnemyData.m_EnemyScript.m_ESAnimation.m_fRunSpeed = 9;    
                    }
			
                    // The boss models are keren, suyuntianjiangkui, liaojiangkui, manjiangkui,
                    // ziqijiangkui, jiangwang and wujianyao. Any of them triggers the boss warning
                    // at the end of this block.
                    tmpEnemyData.m_bIsBoss = false;
                    if (tmpNpcData_Out.m_strNpcModelName == "keren") {
                        tmpEnemyData.m_bIsBoss = true;
                    }
                    else if (tmpNpcData_Out.m_strNpcModelName == "suyuntianjiangkui") {
                        tmpEnemyData.m_bIsBoss = true;
                    }
                    else if (tmpNpcData_Out.m_strNpcModelName == "liaojiangkui") {
                        tmpEnemyData.m_bIsBoss = true;
                    }
                    else if (tmpNpcData_Out.m_strNpcModelName == "manjiangkui") {
                        tmpEnemyData.m_bIsBoss = true;
                    }
                    else if (tmpNpcData_Out.m_strNpcModelName == "ziqijiangkui") {
                        tmpEnemyData.m_bIsBoss = true;
                    }
                    else if (tmpNpcData_Out.m_strNpcModelName == "jiangwang") {
                        tmpEnemyData.m_bIsBoss = true;
                    }
                    else if (tmpNpcData_Out.m_strNpcModelName == "wujianyao") {
                        tmpEnemyData.m_bIsBoss = true;
                    }

                    // m_bIsKeRen is set for a subset of the bosses: keren, suyuntianjiangkui,
                    // jiangwang and wujianyao.
                    tmpEnemyData.m_bIsKeRen = false;
                    if (tmpNpcData_Out.m_strNpcModelName == "keren") {
                        tmpEnemyData.m_bIsKeRen = true;
                    }
                    else if (tmpNpcData_Out.m_strNpcModelName == "suyuntianjiangkui") {
                        tmpEnemyData.m_bIsKeRen = true;
                    }
                    else if (tmpNpcData_Out.m_strNpcModelName == "jiangwang") {
                        tmpEnemyData.m_bIsKeRen = true;
                    }
                    else if (tmpNpcData_Out.m_strNpcModelName == "wujianyao") {
                        tmpEnemyData.m_bIsKeRen = true;
                    }

                    // Spawning group 0 while the guide value is 1 advances it to 2, which
                    // SetBattleZhiYin then shows on later frames.
                    if (m_BattleSceneNPCRefreshTable.m_notRefreshedNpcGroup[i].m_groudID == 0 && GameGlobalInfo.g_BattleZhiYin == 1) {
                        GameGlobalInfo.g_BattleZhiYin = 2;
                    }

                    if (m_BattleSceneNPCRefreshTable.m_notRefreshedNpcGroup[i].m_groudID == 1 && GameGlobalInfo.g_BattleZhiYin == 3) {
                        GameGlobalInfo.g_BattleZhiYin = 4;
                    }

                    // Both branches set m_iOutAvatarType to 1. Size type 2 doubles the scale, and
                    // every other size type uses 1.0.
                    if (tmpNpcData_Out.m_iNpcSizeType == 2) 
                    {
                        tmpEnemyData.m_EnemyScript.m_ESCtrl.m_iOutAvatarType = 1;
                        tmpEnemyData.m_EnemyScript.m_ESCtrl.m_fNPCScale = 2.0f;
                    }
                    else {
                        tmpEnemyData.m_EnemyScript.m_ESCtrl.m_iOutAvatarType = 1;
                        tmpEnemyData.m_EnemyScript.m_ESCtrl.m_fNPCScale = 1.0f;
                    }

                    // Any enemy whose animation run speed is above 3 goes back to scale 1.0. For
                    // example, a size-type-2 enemy at the default 2.5 keeps 2.0, but guyongbing at
                    // 10 is reset to 1.0.
                    if (tmpEnemyData.m_EnemyScript.m_ESAnimation.m_fRunSpeed > 3.0f) {
                        tmpEnemyData.m_EnemyScript.m_ESCtrl.m_fNPCScale = 1.0f;
                    }

                    // The enemy whose m_type matches the table's checkBossId becomes the VIP whose
                    // HP fraction Update reports.
                    if (tmpEnemyData.m_type == m_BattleSceneNPCRefreshTable.m_dataIn.checkBossId) {
                        m_VipNPCData = tmpEnemyData;
                    }

				// manjiangkui, liaojiangkui, suyuntianjiangkui, wujianyao, jiangwang
                    if (tmpNpcData_Out.m_strNpcModelName == "manjiangkui") {
                        tmpEnemyData.m_EnemyScript.m_ESCtrl.m_iOutAvatarType = 101;

                        tmpEnemyData.m_EnemyScript.m_fSkill3Range = 2.33f;
                        tmpEnemyData.m_EnemyScript.m_fAttackRange = 1.73f;
                        tmpEnemyData.m_Obj_hadOfWeayon_p = tmpEnemyData.m_Object.transform.FindChild("Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Neck/wild_1");												
                        if (tmpEnemyData.m_Obj_hadOfWeayon_p != null) {
                            tmpEnemyData.m_Obj_hadOfWeayon_p.active = false;
                        }						
                        tmpEnemyData.m_Obj_hadOfWeayon2_p = null;
                    }
                    else if (tmpNpcData_Out.m_strNpcModelName == "liaojiangkui") {
                        tmpEnemyData.m_EnemyScript.m_ESCtrl.m_iOutAvatarType = 102;

                        tmpEnemyData.m_EnemyScript.m_fSkill3Range = 2.62f;
				        tmpEnemyData.m_EnemyScript.m_fAttackRange = 2.85f;  
				        tmpEnemyData.m_Obj_hadOfWeayon_p = tmpEnemyData.m_Object.transform.FindChild("Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Neck/Bip01 R Clavicle/Bip01 R UpperArm/Bip01 R Forearm/Bip01 R Hand/Bone_weapon/wild_1");
                        if (tmpEnemyData.m_Obj_hadOfWeayon_p != null) {
                            tmpEnemyData.m_Obj_hadOfWeayon_p.active = false;
                        }
                        tmpEnemyData.m_Obj_hadOfWeayon2_p = null;
                    }
                    else if (tmpNpcData_Out.m_strNpcModelName == "suyuntianjiangkui") {
                        tmpEnemyData.m_EnemyScript.m_ESCtrl.m_iOutAvatarType = 103;
                        tmpEnemyData.m_EnemyScript.m_fSkill3Range = 3.5f;

				        tmpEnemyData.m_EnemyScript.m_fAttackRange = 4.0f;  
				        tmpEnemyData.m_Obj_hadOfWeayon_p = tmpEnemyData.m_Object.transform.FindChild("Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Neck/Bip01 L Clavicle/Bip01 L UpperArm/Bip01 L Forearm/Bip01 L Hand/wild_1");
                        if (tmpEnemyData.m_Obj_hadOfWeayon_p != null) {
                            tmpEnemyData.m_Obj_hadOfWeayon_p.active = false;
                        }							  	
                        tmpEnemyData.m_Obj_hadOfWeayon2_p = tmpEnemyData.m_Object.transform.FindChild("Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Neck/Bip01 R Clavicle/Bip01 R UpperArm/Bip01 R Forearm/Bip01 R Hand/wild_2");
                        if (tmpEnemyData.m_Obj_hadOfWeayon2_p != null) {
                            tmpEnemyData.m_Obj_hadOfWeayon2_p.active = false;
                        }	
                    }
                    else if (tmpNpcData_Out.m_strNpcModelName == "wujianyao") {
                        tmpEnemyData.m_EnemyScript.m_ESCtrl.m_iOutAvatarType = 104;

                        tmpEnemyData.m_EnemyScript.m_fSkill3Range = 1.83f;
				        tmpEnemyData.m_EnemyScript.m_fAttackRange = 3.83f;  
				        tmpEnemyData.m_Obj_hadOfWeayon_p = tmpEnemyData.m_Object.transform.FindChild("Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Neck/wild_1");
                        if (tmpEnemyData.m_Obj_hadOfWeayon_p != null) {
                            tmpEnemyData.m_Obj_hadOfWeayon_p.active = false;
                        }							  		
                        tmpEnemyData.m_Obj_hadOfWeayon2_p = null;
                    }
                    else if (tmpNpcData_Out.m_strNpcModelName == "jiangwang") {
                        tmpEnemyData.m_EnemyScript.m_ESCtrl.m_iOutAvatarType = 105;

                        tmpEnemyData.m_EnemyScript.m_fSkill3Range = 2.25f;
				        tmpEnemyData.m_EnemyScript.m_fAttackRange = 4.66f;
				        tmpEnemyData.m_Obj_hadOfWeayon_p = tmpEnemyData.m_Object.transform.FindChild("Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Neck/Bip01 R Clavicle/Bip01 R UpperArm/Bip01 R Forearm/Bip01 R Hand/wuqi/wild_1");						
                        if (tmpEnemyData.m_Obj_hadOfWeayon_p != null) {
                            tmpEnemyData.m_Obj_hadOfWeayon_p.active = false;
                        }	
                        tmpEnemyData.m_Obj_hadOfWeayon2_p = tmpEnemyData.m_Object.transform.FindChild("Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Neck/wild_2");
                        if (tmpEnemyData.m_Obj_hadOfWeayon2_p != null) {
                            tmpEnemyData.m_Obj_hadOfWeayon2_p.active = false;
                        }	
                    }
                    // The AI's NpcId receives the final avatar type, which is 1 or one of 101 to
                    // 105.
                    tmpEnemyData.m_npcAI.out_npc.NpcId = tmpEnemyData.m_EnemyScript.m_ESCtrl.m_iOutAvatarType;

                    // Called once per boss spawned, so two bosses in one frame show the warning
                    // twice.
                    if (tmpEnemyData.m_bIsBoss) {						
                        GameGlobalInfo.m_UIpanel_Fighting.ShowBossWarning();
                    }
                }
            }
        }
		
        // In endless mode the score display receives BattleManager's help-player amount. When a
        // group is still delayed, the countdown shows its delay, the wave number (group id + 1, so
        // group 0 is wave 1) and the type ID from the first scene data entry.
        if (GameGlobalInfo.m_bEndless)
        {
            GameGlobalInfo.pUIpanel_Fighting.GetComponent<UIpanel_Fighting>().SetDefen(BattleManager.Instance.m_iHelpPlayerAmount);

            if (m_BattleSceneNPCRefreshTable.m_delayRefreshGroupList.Count > 0){
                GameGlobalInfo.m_UIpanel_Fighting.SetNextDaojishi(m_BattleSceneNPCRefreshTable.m_delayRefreshGroupList[0].m_delayNextTime,
                                                           m_BattleSceneNPCRefreshTable.m_delayRefreshGroupList[0].m_groudID + 1,
                                                           m_BattleSceneNPCRefreshTable.m_BattleSceneData[0].monsterRefreshTypeID);

                GameGlobalInfo.g_WaveOfEndless = m_BattleSceneNPCRefreshTable.m_delayRefreshGroupList[0].m_groudID + 1;
            }
            else if (BattleManager.Instance.Battle_type != BattleManager.CombatType.BossCombat) {
				GameGlobalInfo.m_UIpanel_Fighting.SetNextDaojishi(-1, 0, 0);
			}
		}

        // The selected hero's values are recomputed every frame before they are copied into
        // g_CurPlayerProp.
        PlayerPropertyUpdate.Instance.m_playerPropLst[GameGlobalInfo.g_PlayerSelectIndex].UpdateEveryFrame();
		
		/////////////////////////////////////////////////////	 
				
		int tmpSelID = GameGlobalInfo.g_PlayerSelectIndex;
		if (tmpSelID < 0 || tmpSelID > GameGlobalInfo.g_PlayerAmount){
			tmpSelID = 0;
		}
		// Called every frame; ChangePlayer returns without doing anything when the slot has not
		// changed.
		ChangePlayer(tmpSelID);		
      
        // Stats are read from g_PlayerSelectIndex, which ChangePlayer may have just updated. The
        // damage value is cleared every frame.
        GameGlobalInfo.g_CurPlayerProp.CurHP = PlayerPropertyUpdate.Instance.m_playerPropLst[GameGlobalInfo.g_PlayerSelectIndex].m_basicProp.CurHP;
        GameGlobalInfo.g_CurPlayerProp.FinalMaxHP = PlayerPropertyUpdate.Instance.m_playerPropLst[GameGlobalInfo.g_PlayerSelectIndex].m_basicProp.FinalMaxHP;
        GameGlobalInfo.g_CurPlayerProp.CurMP = PlayerPropertyUpdate.Instance.m_playerPropLst[GameGlobalInfo.g_PlayerSelectIndex].m_basicProp.CurMP;
        GameGlobalInfo.g_CurPlayerProp.FinalMaxMP = PlayerPropertyUpdate.Instance.m_playerPropLst[GameGlobalInfo.g_PlayerSelectIndex].m_basicProp.FinalMaxMP;
        GameGlobalInfo.g_CurPlayerProp.Charge = PlayerPropertyUpdate.Instance.m_playerPropLst[GameGlobalInfo.g_PlayerSelectIndex].m_basicProp.Charge;
        GameGlobalInfo.g_CurPlayerProp.m_fDamage = 0.0f;

        GameGlobalInfo.g_PlayerSelectIndex = tmpSelID;

        if (GameGlobalInfo.m_UIpanel_Fighting != null) {
            GameGlobalInfo.m_UIpanel_Fighting.SetPropValue(true);
        }
		
        // Any pause flag sets timeScale to 0. A guide pause uses 0.00001 instead, and mNeedPause
        // overrides both with 0.001; for example, a guide pause plus mNeedPause gives 0.001.
        // Without pause flags the scale is 1, although the end-of-battle steps below may still
        // change it.
        if (GameGlobalInfo.m_UIpanel_Fighting.isPause || GameGlobalInfo.m_UIpanel_Fighting.mNeedPause || GameGlobalInfo.m_UIpanel_Fighting.bGuidePause || GameGlobalInfo.m_UIpanel_Fighting.mBuySkillPause || GameGlobalInfo.m_UIpanel_Fighting.mBuyHeroPause || BattleManager.Instance._IsGamePause)
        {
            if (!GameGlobalInfo.m_UIpanel_Fighting.bGuidePause) {
                Time.timeScale = 0.0f;
            }
            else {
                Time.timeScale = 0.00001f;
            }
				
            if (GameGlobalInfo.m_UIpanel_Fighting.mNeedPause) {
                Time.timeScale = 0.001f;
            }
        }
        else
        {
            Time.timeScale = 1.0f;
        }

        // While BattleManager is paused, the fighting panel and stick are hidden and a skill
        // refresh is queued for the frame the pause ends.
        if (BattleManager.Instance._IsGamePause) {
            GameGlobalInfo.pUIpanel_Fighting.active = false;
            GameGlobalInfo.JoystickPad1_Obj.active = false;
            m_bIsPlayerModelChange = true;
        }
        else {
            GameGlobalInfo.pUIpanel_Fighting.active = true;
            GameGlobalInfo.JoystickPad1_Obj.active = true;

            if (m_bIsPlayerModelChange) {
                m_bIsPlayerModelChange = false;
                GameGlobalInfo.m_UIpanel_Fighting.RefreshSkill();
            }
        }

        // An unpassed battle that reaches EndBattle switches on the 0.3 slow motion below and
        // records the use time from the panel's fConsumeTime.
        if (BattleManager.Instance.m_iPassBattle == 0 && BattleManager.Instance.BG_GetCallFunctionType() == BattleManager.BG_FunctionType.EndBattle) {
            m_iBuyHeroCD_hp = 1;

            BattleManager.Instance.m_battleUseTime = (int)GameGlobalInfo.m_UIpanel_Fighting.fConsumeTime;

        }
		
        // In endless mode the use time is overwritten every frame with the current wave's time,
        // replacing the value above.
        if (GameGlobalInfo.m_bEndless) {
            BattleManager.Instance.m_battleUseTime = (int)GameGlobalInfo.m_UIpanel_Fighting.mCurBoConsumeTime;
        }

        // Once set, this runs on every later frame and overrides the pause result with 0.3, unless
        // a step below resets the scale in the same frame.
        if (m_iBuyHeroCD_hp == 1) {
            Time.timeScale = 0.3f;

            GameGlobalInfo.g_BattlePauseTime_hp = 1;

        }

        // The result menu restores full speed and hides the fighting panel and stick; since it
        // comes after the slow motion, it wins.
        if (BattleManager.Instance.BG_GetCallFunctionType() == BattleManager.BG_FunctionType.ShowBattleResultMenu) {
            Time.timeScale = 1.0f;
            GameGlobalInfo.pUIpanel_Fighting.active = false;
            GameGlobalInfo.JoystickPad1_Obj.active = false;
        }

        // A pass restores full speed once; moving the value to 2 stops this branch from running on
        // later frames.
        if (BattleManager.Instance.m_iPassBattle == 1) {
            Time.timeScale = 1.0f;

            BattleManager.Instance.m_iPassBattle = 2;
        }

        // mChangingHeroIndex is -1 when the panel has no swap request. The flag below stops the
        // level-up effect from playing in the same frame as a swap effect.
        bool isChangeUseSkillPS = false;
        int sendCurPlayerIndex = GameGlobalInfo.m_UIpanel_Fighting.mChangingHeroIndex;

        // A swap happens only when the requested slot differs from the current one. The effect is
        // placed at the previous hero's position, which the new hero has just copied when both
        // slots exist.
        if (sendCurPlayerIndex != -1 && GameGlobalInfo.g_PlayerSelectIndex != sendCurPlayerIndex) {
            ChangePlayer(sendCurPlayerIndex);
            GameGlobalInfo.m_UIpanel_Fighting.mChangingHeroIndex = -1;
            // particle
            if (m_PlayerSwapParticleArray[sendCurPlayerIndex] != null) {
                m_PlayerSwapParticleArray[sendCurPlayerIndex].active = true;
                m_PlayerSwapParticleArray[sendCurPlayerIndex].transform.position = m_PlayerGOArray[tmpSelID].transform.position;
                m_PlayerSwapParticleArray[sendCurPlayerIndex].Stop();
                m_PlayerSwapParticleArray[sendCurPlayerIndex].Play();
                m_SoundEffectPoolMgr.Play(m_SoundEffectPoolIndex_PlayerUpgrade, m_PlayerGOArray[tmpSelID].transform.position);
                isChangeUseSkillPS = true;
            }
        }

        if (m_PlayerSwapParticleArray[GameGlobalInfo.g_PlayerSelectIndex] != null) {
            // Keeps the active hero's swap effect (only some models have one) on that hero every frame,
            // whether or not a swap happened.
            m_PlayerSwapParticleArray[GameGlobalInfo.g_PlayerSelectIndex].transform.position = m_PlayerGOArray[GameGlobalInfo.g_PlayerSelectIndex].transform.position;
        }

        // Without a current avatar, the level, renew and item effects are skipped for this frame.
        if (SingletonBehaviour<DataPool>.Instance.playerUnit.GetAvatar(BattleManager.Instance.m_curPlayAvatarID) == null) {   
                return;
        }

        // A higher level updates the baseline. Only when no swap effect played this frame do the
        // effect, the sound, the base-property reset and the HP and MP refill happen.
        if (m_iUsedAvatarLevel < (int)SingletonBehaviour<DataPool>.Instance.playerUnit.GetAvatar(BattleManager.Instance.m_curPlayAvatarID).Level) {
            m_iUsedAvatarLevel = (int)SingletonBehaviour<DataPool>.Instance.playerUnit.GetAvatar(BattleManager.Instance.m_curPlayAvatarID).Level;

            //////////
            if (!isChangeUseSkillPS) {
                if (m_PlayerLevelUpParticle != null) {
                    m_PlayerLevelUpParticle.active = true;
                    m_PlayerLevelUpParticle.transform.position = m_PlayerGOArray[tmpSelID].transform.position;
                    m_PlayerLevelUpParticle.Stop();
                    m_PlayerLevelUpParticle.Play();
                    m_SoundEffectPoolMgr.Play(m_SoundEffectPoolIndex_PlayerUpgrade, m_PlayerGOArray[tmpSelID].transform.position);
                }

                CPlayerPropValues tmpPlayerPropValues = PlayerPropertyUpdate.Instance.m_playerPropLst[GameGlobalInfo.g_PlayerSelectIndex].m_basicProp;

                // Base properties are rebuilt for the battle index and combat type. HP and MP are
                // then set to the new maximums.
                FunctionCombat.InitAvatarBasProp(tmpPlayerPropValues, 
                    PlayerPropertyUpdate.Instance.m_battleIdx, 
                    BattleManager.Instance.Battle_type);

                tmpPlayerPropValues.CurHP = tmpPlayerPropValues.FinalMaxHP;
                tmpPlayerPropValues.CurMP = tmpPlayerPropValues.FinalMaxMP;
            }
        }

        // Plays when the stored HP was below zero and is now positive, and gives the controller a
        // 2-second m_RenewTime. For example, -1 followed by 500 triggers it, but 0 followed by 500
        // does not.
        if (m_fSetPosTime < 0 && PlayerPropertyUpdate.Instance.m_playerPropLst[GameGlobalInfo.g_PlayerSelectIndex].m_basicProp.CurHP > 0 && m_RenewParticle != null) {
            m_RenewParticle.active = true;
            m_RenewParticle.transform.position = m_PlayerGOArray[tmpSelID].transform.position;
            m_RenewParticle.Stop();
            m_RenewParticle.Play();
            GameGlobalInfo.character_script.m_RenewTime = 2.0f;
        }

        // The current HP is stored for the next frame's comparison.
        m_fSetPosTime = PlayerPropertyUpdate.Instance.m_playerPropLst[GameGlobalInfo.g_PlayerSelectIndex].m_basicProp.CurHP;

        // Assigned effects follow the selected hero every frame, whether or not they are playing.
        if (m_SetAdvLvParticle != null) {            
            this.m_SetAdvLvParticle.transform.position = m_PlayerGOArray[tmpSelID].transform.position;
        }
        if (m_PlayerLevelUpParticle != null) {
            m_PlayerLevelUpParticle.transform.position = m_PlayerGOArray[tmpSelID].transform.position;
        }
        if (m_RenewParticle != null) {
            m_RenewParticle.transform.position = m_PlayerGOArray[tmpSelID].transform.position;
        }

        // mUseItem values 1 to 3 select effects 0 to 2, and the request is consumed by resetting
        // it to 0. When the matching effect is null the value stays set.
        for (int i = 0; i < 3; i++){
            if (m_UseItemParticleArray[i] != null) {                 
                if (GameGlobalInfo.m_UIpanel_Fighting.mUseItem == i + 1) {
                    m_UseItemParticleArray[i].active = true;
                    m_UseItemParticleArray[i].Stop();
                    m_UseItemParticleArray[i].Play();
                    GameGlobalInfo.m_UIpanel_Fighting.mUseItem = 0;
                    m_UseItemParticleArray[i].transform.position = m_PlayerGOArray[tmpSelID].transform.position;
                }

                m_UseItemParticleArray[i].transform.position = m_PlayerGOArray[tmpSelID].transform.position;
            }
        }   
         
	}
	
	/// <summary>
	/// Runs after every Update of the frame, so LastUpdate sees the target distance and position
	/// gathered during this frame.
	/// </summary>
	void LateUpdate()
	{
        LastUpdate();
    }

    /// <summary>
    /// Shows a direction marker toward a target that is farther than 25 units and below the
    /// 100000000 sentinel. Once input has been idle long enough, it sends the navigation agent
    /// there. Whenever input is recent, the agent is turned off so manual control wins.
    /// </summary>
    void LastUpdate() {
        if (GameGlobalInfo.g_mJoystick!=null){

            if (GameGlobalInfo.TargetEnemyDist < 100000000.0f && GameGlobalInfo.TargetEnemyDist > 25.0f) {
                GameGlobalInfo.g_mJoystick.active = true;
                GameGlobalInfo.g_mJoystick.transform.position = GameGlobalInfo.character.transform.position;           
                GameGlobalInfo.g_mJoystick.transform.LookAt(GameGlobalInfo.TargetPosition);
                // Once idle time reaches m_fNoTouchJoyTimeMax, the agent is enabled and its
                // destination is refreshed every frame.
                if (GameGlobalInfo.g_TimeFromLastInput >= m_fNoTouchJoyTimeMax) {
                    if (!GameGlobalInfo.character_script.m_NavObj.enabled){
                        GameGlobalInfo.character_script.m_NavObj.enabled = true;
                    }
                    GameGlobalInfo.character_script.m_NavObj.destination = GameGlobalInfo.TargetPosition;

                }
            }
            else {
                // With no target in range, the marker hides and the agent is turned off.
                GameGlobalInfo.g_mJoystick.active = false;

                if (GameGlobalInfo.character_script.m_NavObj.enabled) {
                    GameGlobalInfo.character_script.m_NavObj.enabled = false;
                }
            }

            // Resets to the sentinel, so the marker shows only on frames where something writes a
            // new distance.
            GameGlobalInfo.TargetEnemyDist = 100000000.0f;
        }

        // For example, 0.4 seconds of idle time is below the 1.5 threshold, so the agent is
        // disabled.
        if (GameGlobalInfo.g_TimeFromLastInput < m_fNoTouchJoyTimeMax) {
            if (GameGlobalInfo.character_script.m_NavObj.enabled) {
                GameGlobalInfo.character_script.m_NavObj.enabled = false;
            }
        }
    }

    // ChangePlayer
    public bool ChangePlayer(int iIndex) {
        // Makes slot iIndex the active hero and returns true only when a switch happened; a
        // negative index returns false without changing anything.
        if (iIndex < 0) {
            return false;
        }
        // Reselecting the current slot returns false without doing anything, which is why Update
        // can call this every frame.
        if (iIndex != m_iLastSelectIndex) {
            // A negative previous index is treated as slot 0, so the first call copies slot 0's
            // pose to the target.
            if (m_iLastSelectIndex < 0) {
                m_iLastSelectIndex = 0;
            }
            // The new hero takes the previous hero's position and rotation, but only when both
            // slots hold an object.
            if (m_PlayerGOArray[iIndex] != null && m_PlayerGOArray[m_iLastSelectIndex] != null) {
                m_PlayerGOArray[iIndex].transform.position = m_PlayerGOArray[m_iLastSelectIndex].transform.position;
                m_PlayerGOArray[iIndex].transform.rotation = m_PlayerGOArray[m_iLastSelectIndex].transform.rotation;
            }
            
			// Only slots below g_PlayerAmount are visited. The target is activated and made the
			// global character, and every other existing hero is deactivated and HidePlayer is
			// called on it.
			for(int i=0; i<GameGlobalInfo.g_PlayerAmount; i++){
				if(i == iIndex){
					if(m_PlayerGOArray[i]!=null){
						m_PlayerGOArray[i].active = true;
						GameGlobalInfo.character = m_PlayerGOArray[i];
						GameGlobalInfo.character_topos = m_PlayerGOArray[i].transform;
						
						// At this point character_script still refers to the previous hero, so it
						// is that hero's sound that stops before the script is swapped on the next
						// line.
						if (GameGlobalInfo.character_script.m_NowPlaySound != null) {
							GameGlobalInfo.character_script.m_NowPlaySound.Stop();	
						}
						
						GameGlobalInfo.character_script = m_PlayerGOArray[i].GetComponent<PlayerMoveController_Actions>();

                        if (GameGlobalInfo.m_UIpanel_Fighting != null) {
                            GameGlobalInfo.m_UIpanel_Fighting.HeroAdvance();
                        }
					}
				}
				else{
					if(m_PlayerGOArray[i]!=null){
						m_PlayerGOArray[i].active = false;
						PlayerMoveController_Actions tmpPlayerPMC = m_PlayerGOArray[i].GetComponent<PlayerMoveController_Actions>();
						tmpPlayerPMC.HidePlayer();
					}
				}
			}
            // For any slot other than 1, the advance effect is activated at the new hero and
            // stopped; it is not played here.
            if (m_SetAdvLvParticle != null && iIndex != 1) {
                this.m_SetAdvLvParticle.active = true;
                this.m_SetAdvLvParticle.transform.position = m_PlayerGOArray[iIndex].transform.position;
                this.m_SetAdvLvParticle.Stop();
            }

            // The slot is recorded both locally and globally, and BattleManager receives the slot
            // index before the panel refreshes its hero info.
            m_iLastSelectIndex = iIndex;
            GameGlobalInfo.g_PlayerSelectIndex = iIndex;
            BattleManager.Instance.ChangeBattleAvatar(iIndex);
            GameGlobalInfo.m_UIpanel_Fighting.UpdateHeroInfo();
			return true;
		}
        return false;
    }
}
