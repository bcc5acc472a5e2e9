using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class AINode : MonoBehaviour {
	// public variables
	public enum NodeType {NODE_AI, NODE_SPAWN, NODE_ATTACK, NODE_DEFEND};
	public NodeType nodeType;
	public List<AINode> nodes = new List<AINode>();
	public bool draw;
	public int id;
	public bool specialActive;
	public WaveManager waveManager;
	// debug colour
	public Color gizCol = Color.cyan;
	// attack target list
	public List<GameObject> attackTargets = new List<GameObject>();
	// is node usable for AI
	public bool nodeActive = true;
	// SPAWN VARIABLES
	public List<AISpawnShip> spawnShips = new List<AISpawnShip>();
	/// <summary>
	/// Runs every frame; only spawn nodes with specialActive set count down and spawn, so other
	/// node types never spawn ships.
	/// </summary>
	void Update () {
		// only spawn nodes spawn ships
		if (nodeType == NodeType.NODE_SPAWN) {
			// if is special node, spawn child ships from ai wave controller
			if (specialActive) {
				if (spawnShips.Count > 0) {
					foreach (AISpawnShip spawningShip in spawnShips) {
						if (spawningShip.spawnCount > 0) {
							if (spawningShip.currentDelay <= 0) {
								Spawn (spawningShip);
								// A ship only spawns once its delay reaches zero or below, then
								// the delay restarts from spawnDelay; entries with spawnCount zero
								// are skipped.
								spawningShip.spawnCount--;
								spawningShip.currentDelay = spawningShip.spawnDelay;
							} else {
								spawningShip.currentDelay -= Time.deltaTime;
							}
						}
					}
				}
			}
		}
	}
	// used by wave controller to spawn ship based on internal information
	public void Spawn (AISpawnShip spawningShip) {
		GameObject newShip = Instantiate (spawningShip.shipPrefab, transform.position, transform.rotation) as GameObject;
		Ship ship = newShip.GetComponent<Ship> ();
		ship.spawnNode = this;
		// The stored ID is the index of this entry in spawnShips, so ChildShipDied can find the
		// same entry again; reordering the list breaks that link.
		for (int i = 0; i < spawnShips.Count; i++) {
			if (spawnShips [i] == spawningShip) {
				ship.spawnNodeShipID = i;
			}
		}
	}
	// used by spawned ships to report their death to the wave manager
	public void ChildShipDied (int id) {
		if (waveManager != null) {
			// Clearing the delay lets the next ship of this entry spawn on the next frame instead
			// of waiting out spawnDelay.
			spawnShips [id].currentDelay = 0;
			waveManager.ShipDied();
		}
	}
	// gets usable target for trap AI
	public GameObject GetTarget () {
		
		// remove targets that don't exist
		attackTargets.RemoveAll (target => target == null);
		// return first remaining target, or deactivate node if none are left
		if (attackTargets.Count > 0) {
			return attackTargets [0];
		} else {
			// With no live targets left the node marks itself unusable and callers get null.
			nodeActive = false;
			return null;
		}
	}
	void OnDrawGizmos () {
		// draws debug lines between nodes
		foreach (AINode node in nodes) {
			if (node != null) {
				// set node line colour
				Gizmos.color = gizCol;
				Gizmos.DrawLine (transform.position, node.transform.position);
			}
		}
		// debug node
		if (draw) {
			Gizmos.DrawSphere (transform.position, 4);
		}
	}
}
