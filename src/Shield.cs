/*
 * Holds a ship's shield stats and runs its per-frame recharge, hit flash and power-off/power-on
 * scaling on the owner's shield mesh. SetCollider must run before ChargeShields, because it caches
 * the start scale, collider and renderer that the animations use. Hit restarts the recharge delay,
 * then either flashes the shield or marks it for restart when it is empty. ChargeShields counts
 * the delay down, recharges toward owner.GetShieldHealth(), powers the shield off at zero and
 * powers it back on after a restart.
 */
using UnityEngine;

[System.Serializable]
public class Shield {

	public float shieldHealth = 50f;
    public float maxShieldHealth = 50f;
	public float chargeRate = 0.1f;
	public float chargeDelay = 3f;
	/// <summary>
	/// Seconds left before recharging resumes; ChargeShields counts this down to 0.
	/// </summary>
	public float currentDelay;
	private bool powerOn = false;
	private bool powerOff = false;
	private Collider shieldCollider;
	private Renderer shieldRenderer;
    public int shieldID;
    public int itemID;
    public string shieldName;
    public string shieldDesc;

    public int shipId;
    public int level;

	public Ship owner;
	public float shieldFlashCurrent;
	public Color shieldstartColor;
	/// <summary>
	/// Stays true until ShieldFlash reads the material's original colour once.
	/// </summary>
	private bool setStartColor = true;

	private Vector3 startScale;
	/// <summary>
	/// While true, ChargeShields skips its power-off and restart checks. Hit, ShieldFlash and
	/// recharging from zero set it to false.
	/// </summary>
	private bool idle = true;
	private bool flashing = false;

	/// <summary>
	/// Set when a hit lands on an empty shield, so the shield powers back on once its health rises
	/// above zero.
	/// </summary>
	private bool waitForRestart = false;

    /// <summary>
    /// startScale, the collider and the renderer stay unset until SetCollider runs.
    /// </summary>
    public Shield(int nshieldid, int nshipid, int nlevel, string newShieldName, string newshieldDesc, float newMaxShieldHealth, float newShieldHealth, float newChargeRate, float newChargeDelay, float newCurrentDelay, Ship newOwner)
    {
        shieldID = nshieldid;
        shipId = nshipid;
        level = nlevel;
        shieldName = newShieldName;
        shieldDesc = newshieldDesc;

        maxShieldHealth = newMaxShieldHealth;
        shieldHealth = newShieldHealth;
        chargeRate = newChargeRate;
        chargeDelay = newChargeDelay;
        currentDelay = newCurrentDelay;
        owner = newOwner;
    }

	public void SetCollider()
	{
		//wait a couple frames until shield mesh is active, and then assign renderer and collider
		startScale = owner.shieldMesh.transform.localScale;
		shieldCollider = owner.shieldMesh.GetComponent<Collider>();
		shieldRenderer = owner.shieldMesh.GetComponent<Renderer>();
	}

	public void ChargeShields() //called only if !shield.offline
	{
		if(powerOn)
		{
			// Each frame closes 3*deltaTime of the remaining gap, which is about 5% at 60 fps, so
			// the growth eases in.
			owner.shieldMesh.transform.localScale = Vector3.Lerp(owner.shieldMesh.transform.localScale, startScale, Time.deltaTime * 3f);
			shieldRenderer.enabled = true;
			// Power-on finishes within 10% of the start scale. For example, a start x of 2
			// finishes above 1.8.
			if(owner.shieldMesh.transform.localScale.x > startScale.x - (startScale.x * 0.1f))
			{
				owner.shieldMesh.transform.localScale = startScale;
				shieldRenderer.enabled = false;
				powerOn = false;
			}
		}
		if(powerOff)
		{
			owner.shieldMesh.transform.localScale = Vector3.Lerp(owner.shieldMesh.transform.localScale, Vector3.zero, Time.deltaTime * 3f);
			shieldRenderer.enabled = true;
			if(owner.shieldMesh.transform.localScale.x < (startScale.x * 0.1f))
			{
				owner.shieldMesh.transform.localScale = Vector3.zero;
				powerOff = false;
			}
		}
		// The flash countdown waits until any power animation has ended.
		if(flashing && !powerOff && !powerOn)
		{
			if(shieldFlashCurrent > 0f)
			{
				shieldFlashCurrent -= Time.deltaTime;
			}
			else if(shieldFlashCurrent <= 0f)
			{
				shieldFlashCurrent = 0f;
				shieldRenderer.enabled = false;
				flashing = false;
			}
		}
		// The else ties recharging to the delay having reached 0.
		if(currentDelay > 0f)
		{
			currentDelay -= Time.deltaTime;
			if(currentDelay <= 0f)
			{
				currentDelay = 0f;
			}
		}
		else if(shieldHealth < owner.GetShieldHealth())
		{
			// Recharging from empty sets idle to false, so the restart check below can run.
			if(shieldHealth <= 0f)
			{
				idle = false;
			}
			// Each call adds a fixed amount that is not scaled by deltaTime.
			shieldHealth += owner.GetShieldChargeRate();
			owner.shieldOfflinePopup = false;
		}

		if(shieldHealth < 0f)
		{
			shieldHealth = 0f;
		}

		// Example: with a max of 50, health 49.5 and a rate of 1, health reaches 50.5 and is
		// clamped back to 50.
		if(shieldHealth > owner.GetShieldHealth())
		{
			shieldHealth = owner.GetShieldHealth();
		}
		
		
		// Skipped while animating or idle, so each power change fires once before idle is set
		// again.
		if(owner.shieldMesh != null && !powerOn && !powerOff && !idle)
		{	
			if(shieldHealth <= 0)
			{	
				shieldCollider.enabled = false;
				PowerOff();
				
				if(owner.playerOwned)
				{
					owner.globalObjects.playerControls.playerScript.PopupText(
						"Shield Offline!", Color.red, Vector3.zero, owner.gameObject);
				}
			
				idle = true;

			}
			else if(waitForRestart)
			{
				PowerOn();
				waitForRestart = false;
				idle = true;
				shieldCollider.enabled = true;
			}

		}
	}

	private void PowerOff()
	{
		powerOff = true;
		// Starting from full scale lets the shrink animation begin at the start size.
		owner.shieldMesh.transform.localScale = startScale;
	}

	private void PowerOn()
	{
		// Starting from zero lets the grow animation scale up to startScale.
		owner.shieldMesh.transform.localScale = Vector3.zero;
		powerOn = true;
	}

	public void Hit()
	{
		// Every hit restarts the full delay, so steady fire keeps the shield from recharging.
		currentDelay = owner.GetShieldChargeDelay();
		idle = false;
		if(shieldHealth > 0)
		{
			ShieldFlash(Color.black);
		}
		else
		{
			waitForRestart = true;
		}
	}

	public void ShieldFlash(Color inColor)
	{
		idle = false;
		if(owner.shieldMesh != null)
		{
			if(shieldRenderer == null)
			{
				shieldRenderer = owner.shieldMesh.GetComponent<Renderer>();
			}
			if(setStartColor)
			{
				shieldstartColor = shieldRenderer.material.GetColor("_ShieldColour");
				setStartColor = false;
			}
			// Black stands for the original colour, so a black flash cannot be requested.
			if(inColor == Color.black)
			{
				inColor = shieldstartColor;
			}
			shieldRenderer.material.SetColor("_ShieldColour",inColor);
			shieldRenderer.enabled = true;
			flashing = true;
			// The flash lasts 0.2 seconds and is counted down in ChargeShields.
			shieldFlashCurrent = 0.2f;
		}
	}
}
