/*
 * Spawns a nightly wave of enemies between two configurable day phases. It tracks live, dead and
 * settlement-attacking actors in lists, and reuses deactivated wolves, chupacabras and bone
 * remains from stacks instead of instantiating new ones. Enemies report back through the
 * ICharacterManager methods: OnActorDeath moves an actor to the dead list, and RecycleActor leaves
 * bones at the actor's position and returns it to a pool. Changes to the attacking list are
 * broadcast through the static OnEnemiesListUpdate event. Awake sets the single instance that
 * GetInstance returns.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public delegate void GameObjectListUpdate(List<GameObject> updatedList);
public class EnemyManager : MonoBehaviour, ICharacterManager {
	public  static event GameObjectListUpdate OnEnemiesListUpdate;
	private void OnEnable(){
		DayNightController.OnDayPhaseChange += OnDayPhaseChange;
	}
	
	private void OnDisable() {
		DayNightController.OnDayPhaseChange -= OnDayPhaseChange;
	}

	private void OnDestroy(){
		DayNightController.OnDayPhaseChange -= OnDayPhaseChange;
	}

	public void OnDayPhaseChange( DayPhase newPhase){
		if (newPhase == DayPhase.Dawn) {
			// At dawn every unskinned corpse is recycled. Iterating backward and removing each
			// entry before RecycleActor keeps the indices valid while the list shrinks.
			for (int i = deadActorsList.Count -1; i >= 0; i --){
				GameObject go = deadActorsList[i];
				deadActorsList.RemoveAt(i);
				RecycleActor(go);
			}
		} else if (newPhase == DayPhase.Dusk) {
			// At dusk all bone remains are hidden and pushed back to the bone pool.
			for (int i = bonesList.Count -1; i >= 0; i --){
				GameObject go = bonesList[i];
				go.SetActive(false);
				recycledBonesStack.Push(go);
				bonesList.RemoveAt(i);
			}
		}

		// Checked after the cleanup above, so when spawning starts at dusk the bones are cleared
		// before the first enemy appears.
		if (newPhase == startSpawning) {
			Debug.Log ("start spawning monsters");
			StartSpawning ();
		}else if (newPhase == stopSpawning) {
			Debug.Log ("stop spawning monsters");
			StopSpawning ();
		}

		
	}
	
	void Awake () {
		// The instance that runs Awake last becomes the one GetInstance returns.
		mInstance = this;
		attackingEnemies = new List<GameObject>();
		liveActorsList = new List<GameObject> ();
		deadActorsList = new List<GameObject> ();
		bonesList = new List<GameObject> ();
		recycledWolfStack = new Stack<GameObject>();
		recycledChupacabraStack = new Stack<GameObject>();
		recycledBonesStack = new Stack<GameObject>();
	}

	public static EnemyManager GetInstance(){
		return mInstance;
	}

	void Start () {
	
	}

	private void StartSpawning() {
		Debug.Log ("spawning monsters");
		StartCoroutine (generateMonsters ());
	}

	private void StopSpawning() {
		// Stops every coroutine on this component, including a wave still waiting between spawns.
		StopAllCoroutines ();
	}


	IEnumerator generateMonsters() {
		int days = SaveLoadUtility.GetInstance ().GetCurrentSaveSlot ().gameDays;
		int numberOfMonstersToSpawn = 1;
		// Every sixth day, including day 0, brings a single spider.
		if ( days % 6 == 0 ) {
			spawnTonight = EnemyType.Spider;
			numberOfMonstersToSpawn = 1;
		} else {
			int maxMonsters = days > 15 ? 15 : days;
			int minMonsters = 1;
			// The int Range excludes its upper bound, so the count is 1 to min(days, 15). On day
			// 4, for example, it is 1 to 4 wolves.
			numberOfMonstersToSpawn = Random.Range (minMonsters, maxMonsters + 1);
			if (numberOfMonstersToSpawn > 5) {
				spawnTonight = EnemyType.Chupacabra;
				// Large rolls become fewer chupacabras by integer division: 6 to 9 gives 1, 10 to
				// 14 gives 2, and 15 gives 3.
				numberOfMonstersToSpawn /= 5;
			} else {
				spawnTonight = EnemyType.Wolf;
			}
		}
		Debug.Log ("spawning "+numberOfMonstersToSpawn +" "+spawnTonight);
		if (spawnTonight == EnemyType.Spider) {
			mBattleAudio.PlaySpiderAnnouncementSound();
		} else if ( spawnTonight == EnemyType.Chupacabra){
			mBattleAudio.PlayChupacabraAnnouncement();
		} else {
			mBattleAudio.PlayWolfAnnouncement();
		}

		Debug.Log ("spawing " + numberOfMonstersToSpawn + " monster");

		// Each enemy appears after its own delay of 1 to 1.5 seconds, so a wave of n enemies
		// spreads over roughly n to 1.5n seconds.
		for (int i = 0; i < numberOfMonstersToSpawn; i ++) {
			float randomValue = Random.Range( minSpawnDelay, maxSpawnDelay);
			Debug.Log (  "attempting to spawn monster in "+randomValue + " seconds");
			yield return new WaitForSeconds( randomValue);
			spawn ();
		}
		Debug.Log("stop spawning coroutine");
	}

	void spawn() {
		AIInterface ai;
		switch (spawnTonight){
		case EnemyType.Wolf:
			// A pooled wolf is simply reactivated; RecycleActor already moved it back to
			// spawnPoint.
			if (recycledWolfStack.Count > 0){
				GameObject go = recycledWolfStack.Pop();
				go.SetActive(true);
				ai = go.GetComponent<AIInterface>();
				liveActorsList.Add(go);
			} else {
				GameObject go = Instantiate( wolf, spawnPoint.position,Quaternion.identity);
				ai = go.GetComponent<AIInterface>();
				liveActorsList.Add(go);
			}
			break;
		case EnemyType.Chupacabra:
			if (recycledChupacabraStack.Count > 0){
				GameObject go = recycledChupacabraStack.Pop();
				go.SetActive(true);
				ai = go.GetComponent<AIInterface>();
				liveActorsList.Add(go);
			} else {
				GameObject go = Instantiate( chupacabra, spawnPoint.position,Quaternion.identity);
				ai = go.GetComponent<AIInterface>();
				liveActorsList.Add(go);
			}
			break;
		case EnemyType.Spider:
			// Spiders are always instantiated, since RecycleActor pushes only wolves and
			// chupacabras to a pool.
			GameObject g = Instantiate( spider, spawnPoint.position,Quaternion.identity);
			ai = g.GetComponent<AIInterface>();
			liveActorsList.Add(g);
			break;
		default:
			ai = null;
			break;
		}

	
		if (ai == null) {
			Debug.LogError("no ai interface found on isntantiated object");
		} else {
			// Each enemy is confined between leftEdge and spawnPoint on the x axis, the same
			// bounds GetLeftMostXPoint and GetRightMostXPoint report.
			ai.OnSpawn(this,Hunger.WellFed,false, leftEdge.position.x, spawnPoint.position.x);
		}
	}

	public void ShowMessage (MessageNames type){
		MessagesUI.GetInstance ().ShowMessage (type);
	}

	public GameObject GetPlayerPosition(){
		return GameController.GetInstance ().GetPlayerPosition ();
	}
	
	public void OnActorDeath(GameObject dead){
		
		if (liveActorsList.Contains (dead)) {
			liveActorsList.Remove (dead);
		}
		
		// Dead bodies wait here to be skinned or recycled at dawn.
		deadActorsList.Add (dead);
		
		if (attackingEnemies.Contains (dead)) {
			attackingEnemies.Remove( dead);
			if ( OnEnemiesListUpdate != null){
				OnEnemiesListUpdate(attackingEnemies);
			}
		}

		// Victory plays whenever no attackers remain, including when the dead actor was not in the
		// attacking list.
		if (attackingEnemies.Count == 0) {
			mBattleAudio.BattleVictory();
		}
	}

	public void RecycleActor (GameObject dead){
		if (liveActorsList.Contains (dead)) {
			liveActorsList.Remove( dead);
		}
		if (deadActorsList.Contains (dead)) {
			deadActorsList.Remove (dead);
		}

		// Bones are taken from the pool or instantiated, and left where the actor stood.
		GameObject bone;
		if (recycledBonesStack.Count > 0) {
			bone = recycledBonesStack.Pop();
			bone.transform.position = dead.transform.position;
			bone.SetActive(true);
		} else {
			bone = Instantiate(bonesPrefab, dead.transform.position, Quaternion.identity);
		}
		bonesList.Add(bone);

		dead.transform.position = spawnPoint.position;
		dead.SetActive (false);
		// The pool is chosen by spawnTonight, the current night's type, not by the actor itself;
		// spiders go to no pool and just stay inactive.
		switch (spawnTonight) {
		case EnemyType.Wolf:
			recycledWolfStack.Push (dead);
			break;
		case EnemyType.Chupacabra:
			recycledChupacabraStack.Push( dead);
			break;
		}
		// Listeners are notified even when the attacking list did not change.
		if ( OnEnemiesListUpdate != null){
			OnEnemiesListUpdate(attackingEnemies);
		}
	}
	
	public bool CanSkinBeast (){
		if (deadActorsList.Count > 0){
			return true;
		} else {
			return false;
		}
	}
	
	/// <summary>
	/// Index 0 holds the earliest death, since OnActorDeath appends.
	/// </summary>
	public GameObject RemoveAndGetOldestBeastToSkin() {
		if ( deadActorsList.Count > 0 ) {
			GameObject toSkin = deadActorsList[ 0];
			deadActorsList.RemoveAt( 0);
			return toSkin;
		}
		return null;
	}

	public List<AI> GetAllWorkers(){
		return null;
	}
	
	public void OnEnemyEnteredSettlement(GameObject eAI){
		// Ignores repeat entries, so each enemy is listed and announced once.
		if (!attackingEnemies.Contains (eAI)) {
			attackingEnemies.Add(eAI);
			if ( OnEnemiesListUpdate != null){
				OnEnemiesListUpdate(attackingEnemies);
			}
		}
	}
	
	public void OnEnemyExitSettlement(GameObject eAI){
		if (attackingEnemies.Contains (eAI)) {
			attackingEnemies.Remove(eAI);
			if (attackingEnemies.Count == 0){
				// sounds victory horns
				mBattleAudio.BattleVictory();
			}
			if ( OnEnemiesListUpdate != null){
				OnEnemiesListUpdate(attackingEnemies);
			}
		}
	}

	public void CanAttack(){
	}

	public void CannotAttack(){
	}

	public void ResetActions(){
	}

	public void TaskStarted(CharacterState action, float time, AI ai){
	}

	public void TaskFinished(CharacterState state, AI ai){
	}

	public float GetLeftMostXPoint(){
		return leftEdge.position.x;
	}

	public float GetRightMostXPoint(){
		return spawnPoint.position.x;
	}
	
	private static EnemyManager mInstance;
	public Transform spawnPoint;
	public GameObject wolf;
	public GameObject chupacabra;
	public GameObject spider;
	public GameObject bonesPrefab;
	public Transform leftEdge;
	public EnemyType spawnTonight;

	public List<GameObject> attackingEnemies;
	public List<GameObject> liveActorsList;
	public List<GameObject> deadActorsList;
	
	public Stack<GameObject> recycledWolfStack;
	public Stack<GameObject> recycledChupacabraStack;
	public Stack<GameObject> recycledBonesStack;
	public List<GameObject> bonesList;

	/// <summary>
	/// Bounds, in seconds, for the wait before each spawn in generateMonsters.
	/// </summary>
	private float minSpawnDelay = 1f;
	private float maxSpawnDelay = 1.5f;

	public DayPhase startSpawning;
	public DayPhase stopSpawning;

    public BattleAudio mBattleAudio;
   
}
