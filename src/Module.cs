/*
 * Plain data holder for one module: its id, the ship and level it belongs to, its name, ten stat
 * modifiers and an optional ability with a description and cooldown. The constructor copies every
 * argument into the matching field, which lets callers clone an existing module field by field.
 */
using UnityEngine;

public class Module {

    public int moduleID;
    public string moduleName;

    public float modifierAcceleration;
    public float modifierSpeed;
    public float modifierProjHullDamage;
    public float modifierProjShieldDamage;
    public float modifierFireDelay;
    public float modifierProjspeed;
    public float modifierShieldHealth;
    public float modifierShieldChargeRate;
    public float modifierShieldChargeDelay;
    public float modifierHullHealth;

    //ability description for information display
    public string abilityDescription = string.Empty;

    public bool hasAbility = false;
    public float abilityCooldown;

    public int shipId;
    public int level;

    /// <summary>
    /// The arguments come in this order: ids and level, then the name, then the ten modifiers from
    /// acceleration through hull health, then the ability flag, its description and its cooldown.
    /// </summary>
    public Module(int modID, int nshipid, int nlevel, string tmodn, float tAccel,
        float tSpeed, float tHD, float tSD, float tFD, float tPS, float tSH,
        float tCR, float tCD, float tHH, bool hasAbil, string abilDesc, float abilCool )
    {
        moduleID = modID;
        shipId = nshipid;
        level = nlevel;

        moduleName = tmodn;
        modifierAcceleration = tAccel;
        modifierSpeed = tSpeed;
        modifierProjHullDamage = tHD;
        modifierProjShieldDamage = tSD;
        modifierFireDelay = tFD;
        modifierProjspeed = tPS;
        modifierShieldHealth = tSH;
        modifierShieldChargeRate = tCR;
        modifierShieldChargeDelay = tCD;
        modifierHullHealth = tHH;

        hasAbility = hasAbil;
        abilityDescription = abilDesc;
        abilityCooldown = abilCool;
    }
}
