using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using System.Collections.Generic;

[System.Serializable]
public class AIPath {
	public List<AINode> path = new List<AINode>();
	public bool finished;
	
}
[ExecuteInEditMode]
public class AIPaths : MonoBehaviour {
	// public
	public List<AINode> allNodes = new List<AINode>();
	public float minDistance = 50;
	public bool recalculatePaths;
	public int loops;
	void Awake () {
		// always calculate paths for gameplay
		recalculatePaths = true;
	}
	// return a random node to wander to
	public AINode GetRandomNode () {
		// The integer overload of Random.Range excludes the maximum, so the index stays in range;
		// an empty list throws.
		return allNodes [ Random.Range (0, allNodes.Count)];
	}
	// removed debug values
	public void ResetAllDebugs () {
		foreach (AINode node in allNodes) {
			node.draw = false;
			node.gizCol = Color.cyan;
		}
	}
	/// <summary>
	/// Returns the node chain from the node closest to startPos to the node closest to targetPos,
	/// or null if no chain exists; throws if allNodes is empty because start is then null.
	/// </summary>
	public List<AINode> GetPath(Vector3 startPos, Vector3 targetPos, bool showDebug)
	{
		// use breadth search to find the first path of found nodes between start and end
		List<AIPath> paths = new List<AIPath>();
		// loops counts inner iterations across the search and is reset on each call.
		loops = 0;

		// reset debug values
		ResetAllDebugs();

		// get closest nodes based on position
		AINode start = GetClosestNode (startPos);
		AINode target = GetClosestNode (targetPos);

		// debug
		if (showDebug) {
			start.gizCol = Color.green;
			start.draw = true;
			target.gizCol = Color.red;
			target.draw = true;
		}

		// create first path with start node already added
		AIPath startPath = new AIPath ();
		startPath.path.Add (start);
		paths.Add (startPath);
		// while path not found
		do {
			// Paths are taken shortest first, so the first path that ends on the target has the
			// fewest nodes.
			loops++;
			// get first path in path list
			AIPath pathToCheck = paths [0];
			paths.RemoveAt (0);
			// get new paths based on end of path node
			List<AIPath> newPaths = new List<AIPath>();
			// gross loop detection
			bool loopDetected = false;
			// check every node in the connection list
			foreach (AINode node in pathToCheck.path[pathToCheck.path.Count - 1].nodes) {
				// create a new path to work on
				AIPath newPath = new AIPath();
				// check all nodes in current path we are checking
				foreach (AINode checkNode in pathToCheck.path) {
					loops++;
					// gross loop detection
					if (checkNode == node) {
						// Extensions that revisit a node already in the path are dropped, so the
						// search cannot cycle forever.
						loopDetected = true;
					}
					// add nodes to new path
					newPath.path.Add (checkNode);
				}
				// add new connection to new path
				newPath.path.Add (node);
				// if no loop detected, add new path to collection we have to check
				if (!loopDetected) {
					newPaths.Add (newPath);
				}
				// reset loop detection
				loopDetected = false;
			}
			// for every new path
			foreach (AIPath newPathDup in newPaths) {
				// check every other path created
				foreach (AIPath testPath in newPaths) {
					// When two new paths end on the same node id only the shorter survives; equal
					// lengths keep both.
					loops++;
					// paths ending in a missing node are dropped
					if (testPath.path [testPath.path.Count - 1] == null) {
						testPath.finished = true;
					} else if (newPathDup.path [newPathDup.path.Count - 1] == null) {
						newPathDup.finished = true;
					} else if (newPathDup.path [newPathDup.path.Count - 1].id == testPath.path [testPath.path.Count - 1].id) {
						// if this new path is longer, set it as complete
						if (newPathDup.path.Count > testPath.path.Count) {
							newPathDup.finished = true;
						} else if (testPath.path.Count > newPathDup.path.Count) {
							// if testpath is longer, set testpath as complete
							testPath.finished = true;
						}
					}
				}
			}
			// set new paths that arent completed back into the rotation
			foreach (AIPath newPath in newPaths) {
				loops++;
				// only add new paths
				if (!newPath.finished) {
					paths.Add (newPath);
				}
			}
			// sort paths leaving smallest paths from start to finish
			paths = paths.OrderBy (t => t.path.Count).ToList();
		} while (paths.Count > 0 && paths [0].path [paths[0].path.Count - 1] != target);
		// set first nodes to draw
		if (paths.Count > 0) {
			if (showDebug) {
				foreach (AINode pathNode in paths[0].path) {
					pathNode.draw = true;
				}
			}
		}
		// final check for path correctness
		if (paths.Count > 0 && paths [0].path.Count > 0) {
			return paths [0].path;
		}
		
		return null;
	}
	// debug method to list all nodes in id
	public string logNodes (List<AINode> inNodes) {
		string log = string.Empty;
		foreach (AINode node in inNodes) {
			log += node.id + ", ";
		}
		return log;
	}
	public AINode GetClosestNode (Vector3 inPos) {
		// set max value of a distance
		float minDist = 1000000;
		// variable to store the closest node
		AINode closestNode = null;
		// check every node
		foreach (AINode node in allNodes) {
			// seperate the x/z values to find straight line distance
			Vector2 thisPos = new Vector2 (inPos.x, inPos.z);
			Vector2 testPos = new Vector2 (node.transform.position.x, node.transform.position.z);
			// check distance
			float dist = Vector2.Distance (thisPos, testPos);
			// if distance less than the current minimum distance, set this node as the closest node
			if (dist < minDist) {
				// reset min value
				minDist = dist;
				// store this node
				closestNode = node;
			}
		}
		return closestNode;
	}
	void Update () {
		// recalculate all path nodes - expensive
		if (recalculatePaths) {
			// IDs start at 1 and follow the order FindGameObjectsWithTag returns, so they can
			// differ between rebuilds.
			int id = 0;
			// removed old sub nodes
			allNodes.RemoveRange (0, allNodes.Count);
			// get all node objects in scene
			GameObject[] nodes = GameObject.FindGameObjectsWithTag ("node");
			// check every node
			foreach (GameObject node in nodes) {
				// add node component to new collection
				allNodes.Add (node.GetComponent<AINode> ());
			}
			// remove sub connected nodes from old range
			foreach (AINode node in allNodes) {
				// removed old connections
				node.nodes.RemoveRange (0, node.nodes.Count);
				// increment new id counter
				id++;
				// reset id
				node.id = id;
			}
			// every node to reconnect
			foreach (AINode node in allNodes) {
				// set to dont draw debug
				node.draw = false;
				// whatever node we are using, check every other possible node to connect to
				foreach (AINode testNode in allNodes) {
					// if not the same node
					if (node.gameObject.transform.position != testNode.gameObject.transform.position) {
						// get distance between nodes, but segregate x/z positions
						float dist = Vector2.Distance (new Vector2 (node.gameObject.transform.position.x, node.gameObject.transform.position.z), new Vector2 (testNode.transform.position.x, testNode.transform.position.z));
						// if node is closer than minimum distance
						if (dist <= minDistance) {
							// raycast layerbounds used for obstacles
							RaycastHit hit = new RaycastHit ();
							// Only colliders on layer 15 block a link; other layers are ignored.
							LayerMask layerBounds = 1 << 15;
							// if node not blocked
							if (!Physics.Linecast (node.gameObject.transform.position, testNode.gameObject.transform.position, out hit, layerBounds)) {
								// add node to node connections
								node.nodes.Add (testNode);
							} else {
								Debug.DrawLine (node.gameObject.transform.position, hit.point, Color.red);
							}
						}
					}
				}
			}
			// complete disable recalculation
			recalculatePaths = false;
		}
	}
}
