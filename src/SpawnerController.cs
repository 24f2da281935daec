/*
 * Plays the scripted wave for GameContext.currentLevel from infos.json in streaming assets. It
 * loads the waves array, builds a sorted list of distinct spawn times, and each frame spawns the
 * monsters whose time has come at the left or right spawner, with stats from the JSON. When the
 * list is empty, it waits for Monsters_container to have no children and raises waveFinished.
 * _state moves through notstarted, loaded, spawning, wait and finished.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using SimpleJSON;

public class SpawnerController : MonoBehaviour {
	public GameObject[] monsters;

	private GameObject _container;
	private GameObject _leftSpawner;
	private GameObject _rightSpawner;
	private JSONNode _infos;
	private int _currentWave = -1;
	private float _wave_time;
	private string _state = "notstarted";
	private List<float> _spawnTime = new List<float>();

	private void Start () {
		_container = GameObject.Find("Monsters_container");
		_leftSpawner = transform.Find("LeftSpawner").gameObject;
		_rightSpawner = transform.Find("RightSpawner").gameObject;
		_state = "notstarted";
		GetWavesInfos();
	}
	
	// Update is called once per frame
	private void Update () {
		if (_state == "notstarted") {
			return;
		}
		// The wave starts on the first frame after loading has finished, whether the file was read
		// directly or through the coroutine.
		if (_state == "loaded") {
			StartWave();
		}
		if (_state == "wait" && _container.transform.childCount == 0) {
			EventsManager.Trigger("waveFinished");
			_state = "finished";
		}
		_wave_time += Time.deltaTime;
		// Each time is shifted by the wave's delta_time and must be strictly passed. The while
		// loop lets a slow frame spawn several time slots at once.
		while (_spawnTime.Count > 0 && _wave_time > (_spawnTime[0] + _infos[_currentWave]["delta_time"].AsFloat)) {
			for (int i = 0; i < _infos[_currentWave]["monsters"].Count; ++i) {
				JSONNode entity = _infos[_currentWave]["monsters"][i];
				// Exact float comparison matches because both values are parsed from the same JSON
				// time fields.
				if (entity["time"].AsFloat == _spawnTime[0]) {
					SpawnMonster(entity);
				}
			}
			_spawnTime.RemoveAt(0);
			if (_spawnTime.Count <= 0) {
				_state = "wait";
			}
		}
	}

	private void SpawnMonster(JSONNode entity) {
		// An entry whose name matches no prefab falls back to the first prefab.
		GameObject monster = monsters[0];
		foreach (GameObject m in monsters) {
			if (m.name == entity["name"].Value) {
				monster = m;
				break ;
			}
		}
		GameObject t;
		// Any position other than "left" spawns at the right spawner.
		if (entity["position"].Value == "left") {
			t = Instantiate(monster, _leftSpawner.transform.position, _leftSpawner.transform.rotation) as GameObject;
		} else {
			t = Instantiate(monster, _rightSpawner.transform.position, _rightSpawner.transform.rotation) as GameObject;
		}
		// FromJson runs after Instantiate, so it overwrites the level-scaled stats only for the
		// fields present in the entry.
		t.GetComponent<MonsterStats>().FromJson(entity["stats"]);
		t.transform.parent = _container.transform;
	}

	private void StartWave() {
		_currentWave = GameContext.currentLevel;
		_state = "spawning";
		string waveName = _infos[_currentWave]["name"];
		EventsManager.Trigger("newwave", waveName);
		_spawnTime.Clear();
		_wave_time = 0;
		// Insertion sort without duplicates; for example, times 3, 1, 3, 2 give [3], [1, 3], [1,
		// 3], then [1, 2, 3].
		for (int i = 0; i < _infos[_currentWave]["monsters"].Count; ++i) {
			JSONNode entity = _infos[_currentWave]["monsters"][i];
			int j = 0;
			bool found = false;
			foreach (float elt in _spawnTime) {
				if (elt > entity["time"].AsFloat) {
					// Breaking right after the insert is required, because enumerating the list
					// again after changing it would throw.
					_spawnTime.Insert(j, entity["time"].AsFloat);
					found = true;
					break ;
				} else if (elt == entity["time"].AsFloat) {
					found = true;
					break ;
				}
				++j;
			}
			if (!found) {
				_spawnTime.Add(entity["time"].AsFloat);
			}
		}
	}
	
	private void GetWavesInfos() {
		string filepath = Path.Combine(Application.streamingAssetsPath, "infos.json");
		
		// A path containing a URL scheme cannot be read with File, so it is fetched through WWW in
		// a coroutine instead.
		if(filepath.Contains("://")) {
			StartCoroutine("DownloadInfos", filepath);
		} else {
			InfosToJSON(File.ReadAllText(filepath));
		}
	}
	
	void InfosToJSON(string text) {
		_infos = JSON.Parse(text)["waves"];
		_state = "loaded";
	}
	
	private IEnumerator DownloadInfos(string path) {
		WWW www = new WWW(path);
		yield return www;
		InfosToJSON(www.text);
	}
}
