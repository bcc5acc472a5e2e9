/*
 * Builds the ship fitting screen for the save slot and ship read from PlayerPrefs. It shows one
 * row at a time of item buttons for weapons, shields or either module slot, sorted by unlock level
 * and spread horizontally around the centre. FittingTreeButton instances call back into ShowInfo,
 * ResetHighlighted and the Equip methods. Equipping writes the choice to PlayerPrefs and rebuilds
 * that row so the equipped marker moves. Each Show method hides the other three rows, so at most
 * one row is listed at a time. Update slides the four category buttons out to their offsets, or
 * back to zero after Back before handing over to Fitting.GoToShipSwap.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class FittingTree : MonoBehaviour {
	// Database
	public GlobalObjects globalObjects;
	/// <summary>
	/// FittingTreeButton reads its item icons through this reference, as ShowInfo does.
	/// </summary>
	public DatabaseIcons icons;
	public Fitting fitting;

	/// <summary>
	/// Parent given to every spawned item button.
	/// </summary>
	public Transform parentdummy;

	// Button references
	public RectTransform buttonWeapons;
	public RectTransform buttonShields;
	public RectTransform buttonModules1;
	public RectTransform buttonModules2;

	// Offset positions
	public Vector2 offsetWeaps;
	public Vector2 offsetShields;
	public Vector2 offsetModules;
	public Vector2 offsetModule1;
	public Vector2 offsetModule2;

	// Button rect
	public RectTransform templateRect;

	// Lists
	private List<FittingTreeButton> buttonsWeaps = new List<FittingTreeButton>();
	private List<FittingTreeButton> buttonsShields = new List<FittingTreeButton>();
	private List<FittingTreeButton> buttonsModules1 = new List<FittingTreeButton>();
	private List<FittingTreeButton> buttonsModules2 = new List<FittingTreeButton>();

	// References
	public Text infoName;
	public Text infoDesc;
	public Text infoType;
	public Image infoIcon;
	public Image blackout;
	public Sprite defaultFittingIcon;
	public Sprite iconTick;

	// PlayerPrefs
	private int currentSlot;
	private int currentShip;
	/// <summary>
	/// Ship level; FittingTreeButton marks an item locked when the item's level is above this.
	/// </summary>
	public int level;
	/// <summary>
	/// Horizontal gap in anchored units between neighbouring item buttons.
	/// </summary>
	public float buttonOffset = 67f;

	public GameObject fittingButtonPrefab;

	// Currently equipped
	public int fittedWeap;
	public int fittedShield;
	public int fittedMod1;
	public int fittedMod2;

	// Currently displaying?
	private bool showingWeaps;
	private bool showingShields;
	private bool showingMods1;
	private bool showingMods2;

	// Text sizing
	public TextScalePopup textWeaps;
	public TextScalePopup textShield;
	public TextScalePopup textMod1;
	public TextScalePopup textMod2;

	// Wait for animations
	public float waitingDelay;
	public bool waitOn;

	// Use this for initialization
	void Start () {
		RestartTree();
	}

	public void Back () {
		// The fade lasts 0.3 s, the same as the delay set below, so the switch to the ship swap
		// happens as the fade ends.
		blackout.CrossFadeAlpha(0f, 0.3f, false);
		HideWeaps();
		HideShields();
		HideModules1();
		HideModules2();
		waitingDelay = 0.3f;
		waitOn = true;
	}

	public void EquipWeap (int id) {
		fittedWeap = id;
		PlayerPrefs.SetInt(currentSlot + "" + currentShip + "" + "EquippedWeapon", id);
		// Hiding first clears showingWeaps, so the following Show rebuilds the row with the new id
		// marked equipped while the old buttons slide away and destroy themselves.
		HideWeaps();
		ShowWeaps();
	}

	public void EquipShield (int id) {
		fittedShield = id;
		PlayerPrefs.SetInt(currentSlot + "" + currentShip + "" + "EquippedShield", id);
		HideShields();
		ShowShields();
	}

	public void EquipMod1 (int id) {
		fittedMod1 = id;
		PlayerPrefs.SetInt(currentSlot + "" + currentShip + "" + "EquippedModule1", id);
		HideModules1();
		ShowModules();
	}

	public void EquipMod2 (int id) {
		fittedMod2 = id;
		PlayerPrefs.SetInt(currentSlot + "" + currentShip + "" + "EquippedModule2", id);
		HideModules2();
		ShowModules2();
	}

	public void RestartTree () {
		// When a key has never been saved, the defaults are slot 0, ship 1, level 0 and item id 0.
		currentSlot = PlayerPrefs.GetInt("CurrentSlot", 0);
		// The ship key carries only the slot prefix, e.g. "0CurrentShip", while the keys below
		// carry slot then ship.
		currentShip = PlayerPrefs.GetInt(currentSlot + "CurrentShip", 1);
		level = PlayerPrefs.GetInt(currentSlot + "" + currentShip + "" + "Level", 0);
		fittedWeap = PlayerPrefs.GetInt(currentSlot + "" + currentShip + "" + "EquippedWeapon", 0);
		fittedShield = PlayerPrefs.GetInt(currentSlot + "" + currentShip + "" + "EquippedShield", 0);
		fittedMod1 = PlayerPrefs.GetInt(currentSlot + "" + currentShip + "" + "EquippedModule1", 0);
		fittedMod2 = PlayerPrefs.GetInt(currentSlot + "" + currentShip + "" + "EquippedModule2", 0);

		// Snaps the category buttons to the centre so Update slides them out again to their
		// offsets.
		buttonWeapons.anchoredPosition = Vector2.zero;
		buttonShields.anchoredPosition = Vector2.zero;
		buttonModules1.anchoredPosition = Vector2.zero;
		buttonModules2.anchoredPosition = Vector2.zero;

		// Clears any rows left from a previous visit and resets the info panel.
		HideWeaps();
		HideShields();
		HideModules1();
		HideModules2();
		DefaultInfo();
	}
	
	// Update is called once per frame
	void Update () {
		// Lerp by deltaTime times a rate moves a fixed fraction of the remaining distance each
		// frame, about 13% at 60 fps with rate 8, so positions ease in without quite landing.
		if (waitOn) {
			if (waitingDelay > 0f) {
				waitingDelay -= Time.deltaTime;
			} else {
				// Clearing waitOn before the call stops GoToShipSwap from being called again on
				// the next frame.
				waitOn = false;
				fitting.GoToShipSwap();
			}
			// While waiting, the buttons collapse to the centre at twice the rate they open with.
			buttonWeapons.anchoredPosition = Vector2.Lerp (buttonWeapons.anchoredPosition, Vector2.zero, Time.deltaTime * 8f);
			buttonShields.anchoredPosition = Vector2.Lerp (buttonShields.anchoredPosition, Vector2.zero, Time.deltaTime * 8f);
			buttonModules1.anchoredPosition = Vector2.Lerp (buttonModules1.anchoredPosition, Vector2.zero, Time.deltaTime * 8f);
			buttonModules2.anchoredPosition = Vector2.Lerp (buttonModules2.anchoredPosition, Vector2.zero, Time.deltaTime * 8f);
		} else {
			buttonWeapons.anchoredPosition = Vector2.Lerp (buttonWeapons.anchoredPosition, offsetWeaps, Time.deltaTime * 4f);
			buttonShields.anchoredPosition = Vector2.Lerp (buttonShields.anchoredPosition, offsetShields, Time.deltaTime * 4f);
			buttonModules1.anchoredPosition = Vector2.Lerp (buttonModules1.anchoredPosition, offsetModule1, Time.deltaTime * 4f);
			buttonModules2.anchoredPosition = Vector2.Lerp (buttonModules2.anchoredPosition, offsetModule2, Time.deltaTime * 4f);
		}
	}

	public void HideWeaps () {
		// End only starts each button's exit animation and the button destroys itself 0.3 s later,
		// so the list can be emptied at once.
		foreach (FittingTreeButton fitty in buttonsWeaps) {
			fitty.End();
		}
		textWeaps.ScaleDown();
		showingWeaps = false;
		buttonsWeaps.RemoveRange(0, buttonsWeaps.Count);
	}

	public void HideShields () {
		foreach (FittingTreeButton fitty in buttonsShields) {
			fitty.End();
		}
		textShield.ScaleDown();
		showingShields = false;
		buttonsShields.RemoveRange(0, buttonsShields.Count);
	}

	public void HideModules1 () {
		foreach (FittingTreeButton fitty in buttonsModules1) {
			fitty.End();
		}
		textMod1.ScaleDown();
		showingMods1 = false;
		buttonsModules1.RemoveRange(0, buttonsModules1.Count);
	}

	public void HideModules2 () {
		foreach (FittingTreeButton fitty in buttonsModules2) {
			fitty.End();
		}
		textMod2.ScaleDown();
		showingMods2 = false;
		buttonsModules2.RemoveRange(0, buttonsModules2.Count);
	}

	public void ShowWeaps () {
		// A second call while the row is open does nothing; the Hide method must run first to
		// rebuild it, as EquipWeap does.
		if (!showingWeaps) {
			List<Weapon> tempList = new List<Weapon>();
			GameObject newfittybutton;
			FittingTreeButton nbutton;
			int numButtons = 0;
			textWeaps.ScaleUp();
			showingWeaps = true;
			HideShields();
			HideModules1();
			HideModules2();

			// Only items whose shipId matches the current ship are listed.
			foreach (Weapon weap in globalObjects.databaseWeapons.weaponList.Values) {
				if (weap.shipId == currentShip) {
					tempList.Add(weap);
				}
			}
			numButtons = tempList.Count;

			// Integer division sets the first position: with the default offset of 67, three
			// buttons land at -67, 0 and 67, and four at -134, -67, 0 and 67.
			float firstTarget = (numButtons / 2) * -buttonOffset;
			Vector2 targetPos = new Vector2(firstTarget, 0f);

			for (int i = 0; i < numButtons; i++) {
				Weapon lowestItem = null;
				// Selection sort by unlock level. An item at level 11 or above is never picked, so
				// lowestItem stays null and the next line throws.
				int lowestUnlockLevel = 11;
				// Strict less-than keeps the first item met among equal levels, so ties follow the
				// dictionary's enumeration order.
				foreach (Weapon temp in tempList) {
					if (temp.level < lowestUnlockLevel) {
						lowestItem = temp;
						lowestUnlockLevel = temp.level;
					}
				}
				// Removing the pick lets the next pass find the next lowest, so the row runs from
				// lowest to highest level, left to right.
				tempList.Remove(lowestItem);
				
				// Spawned at the origin under parentdummy; SetButton then starts it at anchored
				// zero, so it slides out to targetPos.
				newfittybutton = Instantiate(fittingButtonPrefab, Vector3.zero, Quaternion.identity) as GameObject;
				nbutton = newfittybutton.GetComponent<FittingTreeButton>();
				newfittybutton.transform.SetParent(parentdummy);

				bool isEquipped = false;
				// When the equipped item is in the row, the info panel shows it with tooHigh
				// false, so its description appears.
				if (fittedWeap == lowestItem.weaponID) {
					isEquipped = true;
					ShowInfo ("Weapon", fittedWeap, 0, false);
				}

				nbutton.SetButton(targetPos, Vector2.zero, lowestItem.level, lowestItem.weaponID, isEquipped, this, "Weapon", templateRect);
				targetPos.x += buttonOffset;
				
				buttonsWeaps.Add (nbutton);
			}
		}
	}

	public void ShowShields () {
		if (!showingShields) {
			List<Shield> tempList = new List<Shield>();
			GameObject newfittybutton;
			FittingTreeButton nbutton;
			int numButtons = 0;
			// Same steps as ShowWeaps, except that DefaultInfo resets the panel, which keeps the
			// prompt unless the equipped shield is in the row.
			showingShields = true;
			textShield.ScaleUp();
			HideWeaps();
			HideModules1();
			HideModules2();
			DefaultInfo();

			foreach (Shield shield in globalObjects.databaseShields.shieldList.Values) {
				if (shield.shipId == currentShip) {
					tempList.Add(shield);
				}
			}
			numButtons = tempList.Count;

			float firstTarget = (numButtons / 2) * -buttonOffset;
			Vector2 targetPos = new Vector2(firstTarget, 0f);

			for (int i = 0; i < numButtons; i++) {
				Shield lowestItem = null;
				int lowestUnlockLevel = 11;
				foreach (Shield temp in tempList) {
					if (temp.level < lowestUnlockLevel) {
						lowestItem = temp;
						lowestUnlockLevel = temp.level;
					}
				}
				tempList.Remove(lowestItem);
				
				newfittybutton = Instantiate(fittingButtonPrefab, Vector3.zero, Quaternion.identity) as GameObject;
				nbutton = newfittybutton.GetComponent<FittingTreeButton>();
				newfittybutton.transform.SetParent(parentdummy);
				
				bool isEquipped = false;
				if (fittedShield == lowestItem.shieldID) {
					isEquipped = true;
					ShowInfo ("Shield", fittedShield, 0, false);
				}
				
				nbutton.SetButton(targetPos, Vector2.zero, lowestItem.level, lowestItem.shieldID, isEquipped, this, "Shield",templateRect);
				targetPos.x += buttonOffset;
				
				buttonsShields.Add (nbutton);
			}
		}
	}

	public void ShowModules () {
		if (!showingMods1) {
			List<Module> tempList = new List<Module>();
			GameObject newfittybutton;
			FittingTreeButton nbutton;
			int numButtons = 0;
			showingMods1 = true;
			textMod1.ScaleUp();
			HideWeaps();
			HideShields();
			HideModules2();
			DefaultInfo();

			// Both module slots list the same modules; only the fitted id compared and the type
			// string differ.
			foreach (Module module in globalObjects.databaseModules.moduleList.Values) {
				if (module.shipId == currentShip) {
					tempList.Add(module);
				}
			}
			numButtons = tempList.Count;

			float firstTarget = (numButtons / 2) * -buttonOffset;
			Vector2 targetPos = new Vector2(firstTarget, 0f);

			for (int i = 0; i < numButtons; i++) {
				Module lowestItem = null;
				int lowestUnlockLevel = 11;
				foreach (Module temp in tempList) {
					if (temp.level < lowestUnlockLevel) {
						lowestItem = temp;
						lowestUnlockLevel = temp.level;
					}
				}
				tempList.Remove(lowestItem);
				
				newfittybutton = Instantiate(fittingButtonPrefab, Vector3.zero, Quaternion.identity) as GameObject;
				nbutton = newfittybutton.GetComponent<FittingTreeButton>();
				newfittybutton.transform.SetParent(parentdummy);
				
				bool isEquipped = false;
				if (fittedMod1 == lowestItem.moduleID) {
					isEquipped = true;
					ShowInfo ("Module1", fittedMod1, 0, false);
				}
				
				// The "Module1" type string decides that FittingTreeButton.Pressed calls
				// EquipMod1.
				nbutton.SetButton(targetPos, Vector2.zero, lowestItem.level, lowestItem.moduleID, isEquipped, this, "Module1",templateRect);
				targetPos.x += buttonOffset;
				
				buttonsModules1.Add (nbutton);
			}
		}
	}

	public void ShowModules2 () {
		if (!showingMods2) {
			List<Module> tempList = new List<Module>();
			GameObject newfittybutton;
			FittingTreeButton nbutton;
			int numButtons = 0;
			showingMods2 = true;
			HideWeaps();
			textMod2.ScaleUp();
			HideShields();
			HideModules1();
			DefaultInfo();
			
			foreach (Module module in globalObjects.databaseModules.moduleList.Values) {
				if (module.shipId == currentShip) {
					tempList.Add(module);
				}
			}
			numButtons = tempList.Count;
			
			float firstTarget = (numButtons / 2) * -buttonOffset;
			Vector2 targetPos = new Vector2(firstTarget, 0f);
			
			for (int i = 0; i < numButtons; i++) {
				Module lowestItem = null;
				int lowestUnlockLevel = 11;
				foreach (Module temp in tempList) {
					if (temp.level < lowestUnlockLevel) {
						lowestItem = temp;
						lowestUnlockLevel = temp.level;
					}
				}
				tempList.Remove(lowestItem);
				
				newfittybutton = Instantiate(fittingButtonPrefab, Vector3.zero, Quaternion.identity) as GameObject;
				nbutton = newfittybutton.GetComponent<FittingTreeButton>();
				newfittybutton.transform.SetParent(parentdummy);
				
				bool isEquipped = false;
				if (fittedMod2 == lowestItem.moduleID) {
					isEquipped = true;
					ShowInfo ("Module2", fittedMod2, 0, false);
				}
				
				// "Module2" routes presses to EquipMod2 and keeps the second slot's saved choice
				// separate from the first.
				nbutton.SetButton(targetPos, Vector2.zero, lowestItem.level, lowestItem.moduleID, isEquipped, this, "Module2",templateRect);
				targetPos.x += buttonOffset;
				
				buttonsModules2.Add (nbutton);
			}
		}
	}

	/// <summary>
	/// A button calls this before highlighting itself, so at most one button in the open rows stays
	/// highlighted; SetColour redraws each button as normal, locked or equipped.
	/// </summary>
	public void ResetHighlighted () {
		foreach (FittingTreeButton fitty in buttonsWeaps) {
			fitty.isHighlighted = false;
			fitty.SetColour();
		}
		foreach (FittingTreeButton fitty in buttonsShields) {
			fitty.isHighlighted = false;
			fitty.SetColour();
		}
		foreach (FittingTreeButton fitty in buttonsModules1) {
			fitty.isHighlighted = false;
			fitty.SetColour();
		}
		foreach (FittingTreeButton fitty in buttonsModules2) {
			fitty.isHighlighted = false;
			fitty.SetColour();
		}
	}

	/// <summary>
	/// When tooHigh is true the item is still locked: the panel shows its unlock level in place of its
	/// description and a black icon.
	/// </summary>
	public void ShowInfo (string type, int id, int level, bool tooHigh) {
		if (tooHigh) {
			// Module slot types are shown with a space; other type strings are shown as given.
			if (type == "Module1") {
				infoType.text = "Module 1";
			} else if (type == "Module2") {
				infoType.text = "Module 2";
			} else {
				infoType.text = type;
			}
			infoName.text = GetName(type, id);
			// The level argument is read only here; callers showing an unlocked item pass 0.
			infoDesc.text = "Unlocks at level " + level;
			infoIcon.sprite = icons.GetIcon(type, id);
			// A black tint hides the locked item's icon, matching the locked button.
			infoIcon.color = Color.black;
		} else {
			if (type == "Module1") {
				infoType.text = "Module 1";
			} else if (type == "Module2") {
				infoType.text = "Module 2";
			} else {
				infoType.text = type;
			}
			infoName.text = GetName(type, id);
			infoDesc.text = GetInfo(type, id);
			infoIcon.sprite = icons.GetIcon(type, id);
			infoIcon.color = Color.white;
		}
	}

	/// <summary>
	/// Prompt shown when no item is selected or when the opened row holds no equipped item.
	/// </summary>
	public void DefaultInfo () {
		infoType.text = "Fitting";
		infoName.text = string.Empty;
		infoDesc.text = "Select a ship system to modify it.";
		infoIcon.sprite = defaultFittingIcon;
		infoIcon.color = Color.white;
	}

	/// <summary>
	/// Looks up the id in the database for the type; an unrecognised type string returns an empty
	/// string.
	/// </summary>
	private string GetInfo (string type, int id) {
		if (type == "Weapon") {
			return globalObjects.databaseWeapons.GetWeapon(id).weaponDesc;
		} else if (type == "Shield") {
			return globalObjects.databaseShields.GetShield(id).shieldDesc;
		} else if (type == "Module1" || type == "Module2") {
			return globalObjects.databaseModules.GetModule(id).abilityDescription;
		}
		return string.Empty;
	}
	/// <summary>
	/// Routes types the same way as GetInfo but returns the display name.
	/// </summary>
	private string GetName (string type, int id) {
		if (type == "Weapon") {
			return globalObjects.databaseWeapons.GetWeapon(id).weaponName;
		} else if (type == "Shield") {
			return globalObjects.databaseShields.GetShield(id).shieldName;
		} else if (type == "Module1" || type == "Module2") {
			return globalObjects.databaseModules.GetModule(id).moduleName;
		}
		return string.Empty;
	}
}
