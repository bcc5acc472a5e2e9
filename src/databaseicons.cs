/*
 * Returns the icon sprite for a slot type and index, using defaultIcon for unknown types, ids past
 * the end of a list or empty list entries.
 */
using UnityEngine;
using System.Collections.Generic;

public class DatabaseIcons : MonoBehaviour
{
	public Sprite defaultIcon;
	public List<Sprite> shieldIcons = new List<Sprite>();
	public List<Sprite> weaponIcons = new List<Sprite>();
	public List<Sprite> moduleIcons = new List<Sprite>();
	
	public Sprite GetIcon(string type, int id){
		if(type == "Weapon"){
			// The length check runs first, so the indexer is never reached for an id beyond the
			// list. Both module slot types share moduleIcons.
			if(weaponIcons.Count-1 >= id && weaponIcons[id] != null){
				return weaponIcons[id];
			}
		}else if(type == "Shield"){
			if(shieldIcons.Count-1 >= id && shieldIcons[id] != null){
				return shieldIcons[id];
			}
		}else if(type == "Module1" || type == "Module2"){
			if(moduleIcons.Count-1 >= id && moduleIcons[id] != null){
				return moduleIcons[id];
			}
		}
		return defaultIcon;
	}
}
