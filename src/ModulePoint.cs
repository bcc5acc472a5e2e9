/*
 * A ship slot that holds a fitted module, built by copying a template from the owning ship's
 * module database.
 */
using UnityEngine;

[System.Serializable]
public class ModulePoint
{
    public Ship ship;
    public Module fittedModule;
    public int modulePointID;

    public float currentCooldown;

    public void FitModule(int newModId )
    {
        // newModId is used directly as a list index, so it must be in range.
        Module mod = ship.databaseModules.moduleList[newModId];

        // The copy gives this slot its own instance, so changing fittedModule leaves the database
        // entry untouched.
        fittedModule = new Module(mod.moduleID, mod.shipId, mod.level, mod.moduleName, 
                mod.modifierAcceleration, mod.modifierSpeed, mod.modifierProjHullDamage, 
                mod.modifierProjShieldDamage, mod.modifierFireDelay, mod.modifierProjspeed, 
                mod.modifierShieldHealth, mod.modifierShieldChargeRate, 
                mod.modifierShieldChargeDelay, mod.modifierHullHealth,
                mod.hasAbility, mod.abilityDescription, mod.abilityCooldown );

    }
}
