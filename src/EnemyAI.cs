/*
 * Drives one enemy as a state machine. Each CharacterState indexes an action object in the actions
 * array, and ChangeState exits the current action before starting the next one with an optional
 * target. When an action finishes, OnStateExit picks the follow-up state from the one that ended.
 * Trigger contacts, damage, dawn and external commands can interrupt this cycle at any time.
 * OnSpawn supplies the ICharacterManager that receives death, message and task notices, and it
 * creates the target list, so it must run after Awake and before any trigger or state exit.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class EnemyAI : MonoBehaviour, AIInterface {
	/// <summary>
	/// Sized to the number of CharacterState names and indexed by the cast enum value, so every
	/// state value must lie between zero and that count minus one. States not filled in Awake hold
	/// null here.
	/// </summary>
	public IAction[] actions = new IAction[Enum.GetNames(typeof(CharacterState)).Length];
	public bool CanBeKnockedBack = true;

	private void OnEnable(){
		DayNightController.OnDayPhaseChange += OnDayPhaseChange;
	}

	private void OnDisable() {
		DayNightController.OnDayPhaseChange -= OnDayPhaseChange;
	}

	private void OnDestroy(){
		DayNightController.OnDayPhaseChange -= OnDayPhaseChange;
		// Runs the current action's OnExit on destruction, the same cleanup ChangeState performs
		// when leaving a state.
		actions [(int)currentState].OnExit();
	}

	public void OnDayPhaseChange( DayPhase newPhase){
		if (!IsAlive()){
			return;
		}
		
		// Dawn sends each enabled, living enemy into Escape; when that action ends, OnStateExit
		// hands the enemy back to the manager for recycling.
		if (newPhase == DayPhase.Dawn) {
			ChangeState (CharacterState.Escape, null);
		}
	}

	private void Awake () {
		mCharacter = GetComponent<Character>(); 
		mResources = GetComponent<CharacterResources>();
		mItems = GetComponent<CharacterItems>();
		mAudio = GetComponent<CharacterAudio>();

		actions[(int)CharacterState.CraftObject] = new ActionCraftObject();
		actions[(int)CharacterState.CollectWood] = new ActionCollectWood();
		actions[(int)CharacterState.ConstructBuilding] = new ActionConstructBuilding();
		actions[(int)CharacterState.DepostResources] = new ActionDepositResources();
		actions[(int)CharacterState.Escape] = new ActionEscape();
		actions[(int)CharacterState.Attack] = new ActionAttack();
		actions[(int)CharacterState.GotoPoint] = new ActionWalkToPoint();
		actions[(int)CharacterState.Patrol] = new ActionPatrol();
		// Guard and Patrol get separate ActionPatrol instances, so each of the two states has its
		// own object.
		actions[(int)CharacterState.Guard] = new ActionPatrol();
		actions[(int)CharacterState.Idle] = new ActionIdle();
		actions[(int)CharacterState.StandingHello] = new ActionSayHello();
		actions[(int)CharacterState.Sleep] = new ActionSleep();
		actions[(int)CharacterState.Steal] = new ActionSteal();
		actions[(int)CharacterState.Talk] = new ActionTalk();
		actions[(int)CharacterState.WorkInFarm] = new ActionWorkInFarm();
		actions[(int)CharacterState.WakeUp] = new ActionWakeUp();
		actions[(int)CharacterState.TakeDamage] = new ActionTakeHit();
		actions[(int)CharacterState.Dead] = new ActionDeath();
		actions[(int)CharacterState.Raid] = new ActionRaid();
		actions[(int)CharacterState.WorkInIronMine] = new ActionWorkInIronMine ();
		actions[(int)CharacterState.WorkInCoalMine] = new ActionWorkInCoalMine();
		actions[(int)CharacterState.Celebrate] = new ActionCelebrate();
		actions[(int)CharacterState.WorkInPasture] = new ActionWorkInPasture();
		actions[(int)CharacterState.WorkInTannery] = new ActionWorkInTannery();
		actions[(int)CharacterState.WorkInSmelter] = new ActionWorkInSmelter();
		actions[(int)CharacterState.GotoExplore] = new ActionGotoExplore();
		actions[ (int)CharacterState.CollectTreasure] = new ActionCollectTreasure();
		actions[ (int)CharacterState.SearchPile] = new ActionSearchPile();
		actions[ (int)CharacterState.AreaAttack] = new ActionAreaAttack();
		actions[ (int)CharacterState.Scared] = new ActionScared();
		actions[ (int)CharacterState.Heal] = new ActionHeal();
		actions[ (int)CharacterState.Revive] = new ActionRevive();
		actions [(int)CharacterState.ReadScript] = new ActionReadScript();
		actions [(int)CharacterState.OpenTempleGate] = new ActionOpenTempleGate();
		actions [(int)CharacterState.ProduceSunStone] = new ActionProduceSunStone();
	}

	public void OnSpawn (ICharacterManager manager,Hunger status,bool isInDungeon, float leftMaxX, float rightMaxX) {
		// Also resets per-life data (targets, health, the one-shot area attack flag), since a
		// pooled object can be spawned again.
		eye.SetActive(true);
		mTargets = new List<GameObject>();
		myManager = manager;
		spawnPos = transform.position;
		mCharacter.SetLeftMostXPoint (leftMaxX);
		mCharacter.SetRightMostXPoint (rightMaxX);
		mCharacter.ResetHealth ();
		hasUsedAreaAttack = false;
		// In a dungeon the enemy is flipped and idles with no target; elsewhere it walks toward
		// the bonfire building.
		if (isInDungeon) {
			mCharacter.ForceFlip(true);
			// State is assigned directly instead of through ChangeState, so no OnExit runs for
			// whatever state a reused object was left in.
			currentState = CharacterState.Idle;
			actions [(int)currentState].OnStart(null, mCharacter, mItems, mResources, mAudio, this);
		} else {
			currentState = CharacterState.GotoPoint;
			GameObject bonfire = BuildingsManager.GetInstance().GetBuilding(Building.Bonfire).gameObject;
			actions[(int)currentState].OnStart(bonfire, mCharacter, mItems, mResources, mAudio, this);
		}
	}
	
	public void TakeDamage(int damage){
		if (!IsAlive()) {
			return;
		}
		// An enemy in AreaAttack takes no damage at all, not even a sound.
		if (currentState == CharacterState.AreaAttack) {
			return;
		}
		mAudio.PlayHitSound ();
		int armor = mCharacter.GetBaseArmor();
		// Armor is subtracted and the result clamped at zero: damage 10 against armor 3 deals 7,
		// damage 2 against armor 5 deals 0.
		int finalDamage = Mathf.Max(damage - armor, 0);
		mCharacter.ReduceHealth(finalDamage);
		
		// Reaching zero or below switches to Dead, which makes IsAlive false and blocks further
		// damage and commands.
		if (mCharacter.GetHealth() <= 0){
			ChangeState(CharacterState.Dead, null);
		} else {
			// A surviving hit interrupts the current action only when knockback is allowed, and never
			// an escape.
			if (CanBeKnockedBack && currentState != CharacterState.Escape){
				ChangeState(CharacterState.TakeDamage, null);
			}
		}
	}

	public void ProcessStarted(CharacterState state, float processDuration){
		myManager.TaskStarted(state, processDuration, null);
	}

	public void ProcessEnded(CharacterState state){
	}

	public List<GameObject> GetAllTargets(){
		return mTargets;
	}

	public bool IsAlive(){
		return currentState != CharacterState.Dead;
	}

	private void ChangeState( CharacterState newState, GameObject target){
		Debug.Log ("change state to "+newState);
		// Order matters: the old action exits while currentState still names it, then the new
		// action starts with the enemy's components and this AI.
		actions[(int)currentState].OnExit();
		currentState = newState;
		actions[(int)currentState].OnStart(target,mCharacter,mItems,mResources, mAudio,this);
	}

	/// <summary>
	/// Chooses the follow-up once the current action ends; states without a case here leave the
	/// enemy in its finished state.
	/// </summary>
	public void OnStateExit(){
		Debug.Log ("enemy state exit");
		switch (currentState){
		case CharacterState.Dead:
			Debug.Log("monster killed");
			// Death hides the eye, bumps the save slot's kill counter for this enemy type (spiders
			// also post an achievement), then tells the manager, which adds the body to its dead
			// list.
			eye.SetActive(false);
			switch( myType){
				case EnemyType.Wolf:
					SaveLoadUtility.GetInstance().GetCurrentSaveSlot().wolvesKilled ++;
					break;
				case EnemyType.Chupacabra:
					SaveLoadUtility.GetInstance().GetCurrentSaveSlot().chupacabraKilled ++;
					break;
				case EnemyType.Spider:
					SaveLoadUtility.GetInstance().GetCurrentSaveSlot().spidersKilled ++;
					GameCenter.GetInstance().PostAchievement("Fighter", 100, 1);
					break;
			}
			myManager.ShowMessage(MessageNames.MonsterKilledByVillagers);
			myManager.OnActorDeath(gameObject);
			break;
		case CharacterState.GotoPoint:
			// A finished walk turns into Guard, targeting the object the manager returns as the
			// player position.
			ChangeState(CharacterState.Guard, myManager.GetPlayerPosition());
			break;
		case CharacterState.Attack:
		case CharacterState.AreaAttack:
			if (CanAttack()) {
				// Below half health the enemy may switch to its area attack, once per spawn if
				// CanUseAreaAttack is set. Max health uses integer division: with max 25 the
				// threshold is 12, so health 11 qualifies and 12 does not.
				if (mCharacter.GetHealth() < ( mCharacter.GetMaxHealth()/2)) {
					if ( CanUseAreaAttack && !hasUsedAreaAttack){
						hasUsedAreaAttack = true;
						// mTargets[0] is the oldest target still listed after CanAttack pruned the
						// inactive ones.
						ChangeState (CharacterState.AreaAttack, mTargets [0]);
					} else {
						ChangeState (CharacterState.Attack, mTargets [0]);
					}
				} else {
					ChangeState (CharacterState.Attack, mTargets [0]);
				}
			} else {
				ChangeState(CharacterState.Guard,myManager.GetPlayerPosition());
			}
			break;
		case CharacterState.TakeDamage:
			if (CanAttack()) {
				ChangeState (CharacterState.Attack, mTargets [0]);
			} else {
				ChangeState(CharacterState.Guard,myManager.GetPlayerPosition());
			}
			break;
		case CharacterState.Escape:
			// A completed escape sends the enemy back to the manager's pool without a death or
			// kill count.
			OnSafeEscape();
			break;
		}
	}

	private void OnSafeEscape(){
		Debug.Log ("escaped successfully");
		EnemyManager.GetInstance().RecycleActor(this.gameObject);
	}
	
	private void OnTriggerEnter(Collider other){
		// Fleeing or dead enemies ignore new contacts.
		if (currentState == CharacterState.Escape || currentState ==  CharacterState.Dead) {
			return;
		}
		Debug.Log ("trigger eneterd object name: " + other.gameObject.name + ", tag: " + other.tag);
		AI ai = other.GetComponent<AI>();
		PlayerStateManager player = other.GetComponent<PlayerStateManager> ();
		// Any object with an AI or PlayerStateManager becomes a target, and the enemy attacks it
		// at once, even mid-attack. It is appended, so later attacks from OnStateExit go to the
		// oldest target first.
		if (ai != null|| player != null){
			mTargets.Add(other.gameObject);
			Debug.Log ("monster is attacking character");
			ChangeState(CharacterState.Attack, other.gameObject);
		}
	}
	
	private void OnTriggerExit(Collider other){
		// Remove drops only the first matching entry.
		if (mTargets.Contains(other.gameObject)){
			mTargets.Remove (other.gameObject);
		}
	}

	private bool CanAttack(){
		if ( mTargets == null) {
			return false;
		}
		
		if (mTargets.Count < 1) {
			return false;
		}
		
		// Walks backward so RemoveAt does not shift entries not yet checked; deactivated targets
		// are dropped for good.
		for (int i = mTargets.Count - 1; i >= 0; i --) {
			if (!mTargets[i].activeSelf){
				mTargets.RemoveAt(i);
			}
		}
		
		if (mTargets.Count < 1) {
			return false;
		}
		
		if (!mTargets [0].activeSelf) {
			return false;
		}
		
		// The first target must expose AIInterface and report itself alive; otherwise the caller
		// falls back to Guard.
		AIInterface aiInterface = mTargets [0].GetComponent<AIInterface> ();
		if (aiInterface  == null){
			return false;
		}
		
		return aiInterface.IsAlive ();
	}

	public Resource GetLoot(){
		mAudio.PlayLootSound ();
		// Range with int bounds gives 0 to 99, so rolls 41 to 99 (59 in 100) yield commonLoot and
		// 0 to 40 (41 in 100) yield rareLoot.
		int roll = UnityEngine.Random.Range (0, 100);
		if (roll > 40){
			return commonLoot;
		} else {
			return rareLoot;
		}
	}


	public void ReceiveCommand(CharacterState action, GameObject go){
		// Commands to a dead enemy are ignored, so Dead is never left through this path.
		if (!IsAlive()) {
			return;
		}
		ChangeState(action, go);
	}

	public int GetHealth(){
		return mCharacter.GetHealth();
	}

	public int GetMaxHealth(){
		return mCharacter.GetMaxHealth();
	}

	public void ResetHealth(){
		mCharacter.ResetHealth();
	}

	public void AddHealth( int i){
		mCharacter.AddHealth(i);
	}

	public void OnIdle(){

	}
	
	private Character mCharacter;
	private CharacterResources mResources;
	private CharacterItems mItems;
	private CharacterAudio mAudio; 
	private ICharacterManager myManager;
	public Vector3 spawnPos;
	public List<GameObject> mTargets;
	public CharacterState currentState;

	public Resource commonLoot;
	public Resource rareLoot;

	public bool CanUseAreaAttack;
	/// <summary>
	/// Cleared in OnSpawn, so the area attack can be used at most once per life.
	/// </summary>
	bool hasUsedAreaAttack;
	public EnemyType myType;
	/// <summary>
	/// Shown on spawn and hidden on death.
	/// </summary>
	public GameObject eye;
}
