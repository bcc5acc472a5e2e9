/*
 * Serializable loot entry holding an item ID, a quantity range and a probability.
 */
using UnityEngine;

[System.Serializable]
public class LootItem {

	public int itemId;
	public Vector2 quantityMinMax;
	public float probability;

	public LootItem()
	{

	}
}
