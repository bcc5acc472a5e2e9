/*
 * A serializable inventory entry whose constructor copies each argument into its matching field;
 * LootableObject.AddItem uses it to clone an item with a new quantity.
 */
using UnityEngine;

[System.Serializable]
public class Item{

	public enum ItemType {Commodity , Weapon, Engine, Shield, Module, Custom};
	public int itemID;
	public string itemName;
	public GameObject linkedObject;
	public int linkedID;
	public int quantity;
	public int size;
	public int price;
	public int level;
	public string description;
	public ItemType itemType;
	public string customType;


	/// <summary>
	/// Arguments follow a different order from the field declarations: the type and custom type
	/// come before the description.
	/// </summary>
	public Item (int newID, string newName, GameObject newObject, int newlinkID,  int newQuantity,  int newSize,  int newPrice,  int newLevel, ItemType newType, string newCustomType, string newDesc)
	{
		itemID = newID;
		itemName = newName;
		linkedObject = newObject;
		linkedID = newlinkID;
		quantity = newQuantity;
		size = newSize;
		price = newPrice;
		level = newLevel;
		itemType = newType;
		customType = newCustomType;
		description = newDesc;
	}
}
