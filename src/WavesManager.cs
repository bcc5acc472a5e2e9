/*
 * Serializable wave data. Each AISpawnShip places its prefab at a random location from its list
 * and gives the new ship its WaveManager. AISpawnShipWave groups these entries with the wave's
 * delay and kill settings.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class AISpawnShip{
	
	public GameObject shipPrefab;
	public int spawnCount;
	public float spawnDelay = 2;
	public float currentDelay;
	
	public List<GameObject> spawnLocations = new List<GameObject>();
	
	public void SpawnShip(WaveManager manager){
		if(CheckSpawnLocs()){
			GameObject go = Object.Instantiate(shipPrefab, GetLocation(), Quaternion.identity) as GameObject;
			Ship ship = go.GetComponent<Ship>();
			ship.waveManager = manager;
			spawnCount--;
		} else {
			Debug.LogWarning("No ship spawn locations set, check WaveManager!");
		}
	}
	
	public Vector3 GetLocation(){
		int rand = Random.Range(0, spawnLocations.Count);
		GameObject go = spawnLocations[rand];
		// Each location is used once, so three locations allow three spawns; after that SpawnShip
		// only logs a warning.
		spawnLocations.Remove(go);
		return go.transform.position;
	}
	
	public bool CheckSpawnLocs(){
		
		if(spawnLocations.Count == 0)return false;
		
		foreach(GameObject sp in spawnLocations){
			// A single null entry blocks every spawn.
			if(sp == null)return false;
		}
		return true;
	}
	
}

[System.Serializable]
public class AISpawnShipWave{
	
	public float waveDelay;
	public float currentWaveDelay;
	public int requiredKills;
	
	public List<AISpawnShip> ships = new List<AISpawnShip>();
}
