/*
 * Builds the engine table in Awake, keyed by ID. GetEngine hands out a new Engine copied from the
 * stored entry, so callers never hold the table's own instance.
 */
using UnityEngine;
using System.Collections.Generic;

public class DatabaseEngines : MonoBehaviour
{
	public GlobalObjects globalObjects;
	public Dictionary<int,Engine> engineList = new Dictionary<int, Engine>();

	void Awake(){
		globalObjects = this.GetComponent<GlobalObjects>();

		engineList [0] = new Engine (0, "Shade Engine", 30.0f, 120.0f, 200.0f);
		engineList [1] = new Engine (1, "FireFly Engine", 50.0f, 70.0f, 200.0f);
		engineList [2] = new Engine (2, "Vanguard Engine", 25.0f, 50.0f, 200.0f);
	}

	public Engine GetEngine(int id){
		// An unknown id throws KeyNotFoundException from the dictionary indexer.
		Engine tempEngine = engineList [id];

		return new Engine (tempEngine.engineID, tempEngine.engineName, tempEngine.maxVelocity, tempEngine.maxAcceleration, tempEngine.rotationSpeed);
	}
}
