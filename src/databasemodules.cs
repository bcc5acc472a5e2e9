/*
 * Builds the module table in Awake, keyed by ID. GetModule returns a new Module with every field
 * copied from the stored entry, so changes to a fitted module never reach the table. The arguments
 * are, in order: module ID, ship ID, level, name, ten modifier values, the ability flag, the
 * ability description and the ability cooldown.
 */
using UnityEngine;
using System.Collections.Generic;

public class DatabaseModules : MonoBehaviour
{
	public GlobalObjects globalObjects;
	public Dictionary<int,Module> moduleList = new Dictionary<int, Module>();

	void Awake(){
		globalObjects = this.GetComponent<GlobalObjects>();

		//Blank
		moduleList [0] = new Module (0,1,0,"None",0.0f,0.0f,0.0f,0.0f,0.0f,0.0f,0.0f,0.0f,0.0f,0.0f,false,"none", 1.0f);
		//Shield Boost
		moduleList [1] = new Module (1,1,0,"Shield Boost",0.0f,0.0f,0.0f,0.0f,0.0f,0.0f,0.0f,0.0f,0.0f,0.0f,false,"shieldBoost", 40.0f);
		//AI Hack
		moduleList [2] = new Module (2,1,3,"AI Hack",0.1f,0.1f,0.10f,0.1f,0.1f,0.1f,0.1f,0.1f,0.1f,0.1f,true,string.Empty, 0.0f);
		//Pulse Wave
		moduleList [3] = new Module (3,1,6,"Pulse Wave",0.0f,0.0f,0.0f,0.0f,0.05f,0.0f,0.0f,0.0f,0.0f,0.0f,true,string.Empty, 0.0f);
		
		//Engine Boost
		moduleList [4] = new Module (4,1,9,"Engine Boost",0.0f,0.0f,0.0f,0.0f,0.05f,0.0f,0.0f,0.0f,0.0f,0.0f,true,"engineBoost", 15.0f);
	}
	
	public Module GetModule(int id){
		Module tempModule = moduleList [id];
		
		// A missing id throws from the dictionary indexer before any copy is made. The copy passes
		// the fields in the same order as the constructor calls in Awake.
		return new Module (tempModule.moduleID, tempModule.shipId, tempModule.level, tempModule.moduleName, tempModule.modifierAcceleration, tempModule.modifierSpeed, tempModule.modifierProjHullDamage, tempModule.modifierProjShieldDamage, tempModule.modifierFireDelay, tempModule.modifierProjspeed, tempModule.modifierShieldHealth, tempModule.modifierShieldChargeRate, tempModule.modifierShieldChargeDelay, tempModule.modifierHullHealth, tempModule.hasAbility, tempModule.abilityDescription, tempModule.abilityCooldown);
	}
}
