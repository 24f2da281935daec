/*
 * Runs one wave for GameContext.currentLevel as a timed state machine. Regular mob groups spawn at
 * a level-scaled interval until waveDuration, and the boss spawns delayBeforeBoss seconds later.
 * Once monsterContainer has no children and delayAfterWave has passed, it may grant souls and
 * raises waveFinished. Groups and the boss are parented under monsterContainer, and that
 * container's child count is the only death check here. The HeroDied event halts the machine
 * through _stoped.
 */
using UnityEngine;

public class MobSpawner : MonoBehaviour {

	public GameObject[] mobs;
	public GameObject mobGroup;
	public GameObject[] bosses;
	public float waveDuration;
	public float delayAfterWave;
	public float delayBeforeBoss;
	public float startSpawnInterval;
	public float finalSpawnInterval;
	public int finalSpawnIntervalAtWave;
	public int maxMobPerGroup;
	public GameObject monsterContainer;
	public GameObject hero;

	private float _spawnInterval;
	private float _timer;
	private float _spawnTimer;

	private bool _waveFinished;
	private bool _bossSpawn;
	private bool _allMobsDied;
	private bool _stoped;
	private int _currentWave;
	private int _mobsSpawned;
	private MonsterStats _boss;

	private void Start(){
		_mobsSpawned = 0;
		_currentWave = GameContext.currentLevel;
		string wave = "WAVE " + (_currentWave + 1);
		EventsManager.Trigger("newwave", wave);
		
		_waveFinished = false;
		_timer = 0;
		// The interval moves linearly from startSpawnInterval to finalSpawnInterval and stays at
		// the final value from wave finalSpawnIntervalAtWave on. For example, with start 2, final
		// 0.5 and the final wave at 10, wave 4 gives 2 - 0.4 * 1.5 = 1.4 seconds.
		_spawnInterval = Mathf.Lerp(startSpawnInterval, finalSpawnInterval, Mathf.Min((float) _currentWave / finalSpawnIntervalAtWave, 1f));
		// Starting the spawn timer full makes the first group spawn on the first Update.
		_spawnTimer = _spawnInterval;

		print ("wave: " + wave);
		print ("spawnInterval: " + _spawnInterval);

		// After the hero dies, _stoped freezes the state machine and blocks both spawn methods,
		// while the health-bar lines at the top of Update keep running.
		EventsManager.Register("HeroDied", () => {
			_stoped = true;
			EventsManager.Trigger("hide_boss_health_bar");
		});
	}
	
	// Update is called once per frame
	private void Update () {
		// The boss health bar follows the boss this wave spawned while it lives.
		if (_boss != null) {
			EventsManager.Trigger("update_boss_health_bar", _boss.name, _boss.current_hp, _boss.max_hp);
		} else if (_waveFinished) {
			EventsManager.Trigger("hide_boss_health_bar");
		}
		if(_stoped) {
			return;
		}
		
		_timer += Time.deltaTime;
		_spawnTimer += Time.deltaTime;

		// Final step: it is reached only after the boss has spawned and the container has emptied.
		// delayAfterWave is counted from the moment the deaths were detected, because _timer was
		// reset to 0 then.
		if(_waveFinished && _allMobsDied && _timer >= delayAfterWave){
			// Souls are granted only when game.maxLevel is missing or below this wave. For
			// example, wave 12 gives 12 / 5 + 1 = 3 souls plus the truncated soul_drop stat.
			if(!PlayerPrefs.HasKey("game.maxLevel") || PlayerPrefs.GetInt("game.maxLevel") < _currentWave){
				int soul_amount = _currentWave / 5 + 1 + (int)hero.GetComponent<HeroAdvancedStats>().GetAdvancedStats("soul_drop");
				print ("reward souls: " + soul_amount);
				EventsManager.Trigger("SoulReward", soul_amount);
			}
			EventsManager.Trigger("waveFinished");	
			_stoped = true;
		} else {
			// Phases in order: regular groups until waveDuration, then a pause of delayBeforeBoss,
			// then the boss, then waiting for an empty container. The else-if chain advances at
			// most one phase per frame.
			if(!_bossSpawn && _timer >= waveDuration){
				print ("all mobs spawned");
				_bossSpawn = true;
			} else if (!_waveFinished && _bossSpawn && _timer >= waveDuration + delayBeforeBoss) {
					SpawnBoss();
					print ("waveFinished");
					_waveFinished = true;
			} else if (_waveFinished && !_allMobsDied && monsterContainer.transform.childCount == 0){
					_allMobsDied = true;
					_timer = 0;
			} else if (!_waveFinished && !_bossSpawn){
				if(_spawnTimer >= _spawnInterval){
					this.Spawn();
					// Subtracting rather than zeroing keeps any overshoot. Spawn also subtracts
					// the group's spawn duration, so a long group pushes the next one back.
					_spawnTimer -= _spawnInterval;
				}
			}
		}
	}

	private GameObject CreateMobGroup () {
		GameObject group = Instantiate (mobGroup, transform.position, transform.rotation) as GameObject;
		// The wave's first group is a single mob of kind _currentWave % 5. On waves where that
		// kind would be 4, and for every later group, a mixed group is built instead.
		if (_mobsSpawned > 0 || _currentWave % 5 == 4) {
			int direction = Random.Range (0, 2) * 2 - 1;
			// Group size is random in 1..maxMobPerGroup but capped at the number of groups spawned
			// so far plus one, so the second group has at most 2 mobs.
			int groupSize = Mathf.Min (_mobsSpawned + 1, Random.Range (1, maxMobPerGroup + 1));
			float[] total_delay = new float[2];
			total_delay [0] = total_delay [1] = 0;
			for (int i = 0; i < groupSize; ++i) {
				// Available kinds grow with the wave's place in its block of five and are capped
				// at 4. For example, wave 7 picks from indices 0 to 2.
				int mobKinds = Mathf.Min (_currentWave % 5 + 1, 4);
				int mobIndex = Random.Range (0, mobKinds);
				GameObject currentMob = Instantiate (mobs [mobIndex]) as GameObject;
				currentMob.transform.parent = group.transform;
				// Multiplying the prefab's x by direction puts the mob on that side, and the y
				// rotation is set to match that side.
				currentMob.transform.position = new Vector3 (currentMob.transform.position.x * direction, currentMob.transform.position.y, currentMob.transform.position.z);
				currentMob.transform.eulerAngles = new Vector3 (0, direction > 0 ? 0 : 180, 0);
				float delay = 0;
				// Delays accumulate per side, with index 0 for direction -1 and index 1 for +1.
				// The second mob waits 0-1 s more than the last mob on its side, later mobs wait
				// 1.5-3 s more, and the first mob waits none.
				if (i == 1)
					delay = total_delay [(direction + 1) / 2] + Random.Range (0, 1f);
				else if (i > 1)
					delay = total_delay [(direction + 1) / 2] + Random.Range (1.5f, 3f);
				total_delay [(direction + 1) / 2] = delay;
				currentMob.GetComponent<MonsterController> ().spawnDelay = delay;
				// Sides alternate, so consecutive mobs come from opposite sides.
				direction *= -1;
			}
		} else {
			GameObject mob = Instantiate (mobs [_currentWave % 5]) as GameObject;
			mob.transform.parent = group.transform;
			int direction = Random.Range (0, 2) *  2 - 1;
			mob.transform.position = new Vector3 (mob.transform.position.x * direction, mob.transform.position.y, mob.transform.position.z);
			mob.transform.eulerAngles = new Vector3 (0, direction > 0 ? 0 : 180, 0);
		}
		return group;
	}
	
	private void Spawn(){
		if (_stoped) {
			return;
		}
		GameObject group = CreateMobGroup();
		group.transform.parent = monsterContainer.transform;

		Transform tr = group.transform;
		int scaleSign = Random.Range(0, 2) * 2 - 1;
		// A random ±1 x scale mirrors the whole group.
		group.transform.localScale = new Vector3(tr.localScale.x * scaleSign, tr.localScale.y, tr.localScale.z); 

		float groupSpawnDuration = group.GetComponent<MobGroup>().GetSpawnDuration();
		_spawnTimer -= groupSpawnDuration;

		++_mobsSpawned;
	}
	
	private void SpawnBoss(){
		if (_stoped) {
			return;
		}
		// Bosses cycle by wave; for example, 3 bosses and wave 7 gives boss 1. Storing _boss here
		// drives the health-bar updates in Update until the boss object is destroyed.
		int bossNumber = _currentWave % bosses.Length;
		GameObject boss = Instantiate(bosses[bossNumber], transform.position, transform.rotation) as GameObject;
		boss.transform.parent = monsterContainer.transform;
		_boss = boss.GetComponentInChildren<MonsterStats>();

		Transform tr = boss.transform;
		int scaleSign = Random.Range(0, 2) * 2 - 1;
		boss.transform.localScale = new Vector3(tr.localScale.x * scaleSign, tr.localScale.y, tr.localScale.z); 
	}
}
