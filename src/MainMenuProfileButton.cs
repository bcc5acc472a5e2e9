/*
 * Labels a menu button with the profile name saved under slot number + "ProfileName", showing
 * "Empty" when none is stored. A click stores the slot as "CurrentSlot", except for an empty slot,
 * which only logs.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenuProfileButton : MonoBehaviour
{
	public int slotNum;
	public bool emptyProfile;
	public Text buttonLabel;
	public MainMenu mainMenu;
	// Use this for initialization
	void Start ()
	{
		Refresh();
	}

	public void Refresh(){
		string tempName = LoadName(slotNum);
		// "none" is the default returned for a missing key, so any stored name equal to it also
		// reads as empty.
		if(tempName == "none"){
			emptyProfile = true;
			buttonLabel.text = "Empty";
		}else{
			emptyProfile = false;
			buttonLabel.text = tempName;
		}
	}

	public void OnClick(){
		if(emptyProfile){
			Debug.Log ("starting new profile in slot"+slotNum);
		}else{
			PlayerPrefs.SetInt("CurrentSlot",slotNum);
		}
	}
	
	public string LoadName(int slot){
		return PlayerPrefs.GetString(slot+"ProfileName", "none");
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
}
