/*
 * One item button in a fitting row. SetButton places and colours it. The first press highlights it
 * and shows its details, and a second press equips it through FittingTree. End slides it back and
 * destroys it.
 */
using UnityEngine;
using UnityEngine.UI;

public class FittingTreeButton : MonoBehaviour {

	public Vector2 targetPos;
	public RectTransform reckt;
	public Vector2 endPos;
	/// <summary>
	/// Seconds between End and destruction.
	/// </summary>
	private float endTimer = 0.3f;
	private bool ending;
	private float moveSpeed = 10f;

	public Image picture;
	public Image icon;

	// Computer stuffs
	public bool isHighlighted;
	public Color Cnormal;
	public Color Cequipped;
	public Color Chigh;

	public int level;
	public int itemId;
	public bool equipped;
	public bool tooHigh;
	public string type = string.Empty;
	private FittingTree fittingTree;

	// Use this for initialization
	void Start () {
	
	}

	public void SetButton (Vector2 tpos, Vector2 epos, int lvl, int id, bool equip, FittingTree ftree, string typ, RectTransform template) {
		targetPos = tpos;
		reckt.anchoredPosition = epos;
		reckt.localScale = template.localScale;
		endPos = epos;
		level = lvl;
		itemId = id;
		equipped = equip;
		fittingTree = ftree;
		type = typ;

		// Locked when the item's level is above the ship level, e.g. item level 5 with ship level
		// 3; a locked item can be highlighted but not equipped.
		if (level > fittingTree.level) {
			tooHigh = true;
			picture.color = Chigh;
			icon.color = Color.black;
		}

		if (equipped) {
			picture.color = Cequipped;
		}

		icon.sprite = fittingTree.icons.GetIcon(type, itemId);
	}

	public void Pressed () {
		// Checked before the highlight step below, so the press that highlights a button cannot
		// also equip it.
		if (isHighlighted && equipped == false && !tooHigh) {
			if (type == "Weapon") {
				fittingTree.EquipWeap(itemId);
			}
			if (type == "Shield") {
				fittingTree.EquipShield(itemId);
			}
			if (type == "Module1") {
				fittingTree.EquipMod1(itemId);
			}
			if (type == "Module2") {
				fittingTree.EquipMod2(itemId);
			}
		}

		if (!isHighlighted) {
			fittingTree.ResetHighlighted();
			isHighlighted = true;
			SetColour();
			fittingTree.ShowInfo(type, itemId, level, tooHigh);
		}
	}

	public void SetColour () {
		// Rebuilds the look in order: normal, then locked, then equipped, then highlighted on top;
		// a highlighted button that can still be equipped shows the tick icon.
		icon.sprite = fittingTree.icons.GetIcon(type, itemId);
		picture.color = Cnormal;
		if (level > fittingTree.level) {
			picture.color = Chigh;
			icon.color = Color.black;
		}
		
		if (equipped) {
			picture.color = Cequipped;
		}

		if (isHighlighted) {
			if (!tooHigh && !equipped) {
				icon.sprite = fittingTree.iconTick;
			}
			picture.color = Color.white;
		}
	} 

	// Update is called once per frame
	void Update () {
		// Eases toward targetPos every frame; End switches the target to endPos and doubles the
		// speed.
		reckt.anchoredPosition = Vector2.Lerp (reckt.anchoredPosition, targetPos, Time.deltaTime * moveSpeed);
		if (ending) {
			endTimer -= Time.deltaTime;
			if (endTimer <= 0f) {
				Destroy(gameObject);
			}
		}
	}

	public void End () {
		targetPos = endPos;
		ending = true;
		moveSpeed = 20f;
	}
}
