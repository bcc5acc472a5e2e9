/*
 * Maps a ship ID and level to a reward value: for ship IDs 0, 1 and 2, every level from 2 through
 * 10 gives 1, and any other ID or level gives 0. Each lookup is logged.
 */
using UnityEngine;

public class ItemRewards
{
	public int GetReward (int shipID, int level)
	{
		Debug.Log("Finding reward for shipID:" + shipID + " level:" + level);
		// Example: shipID 1 with level 1 falls to the inner default and returns 0, while level 7
		// returns 1.
		switch (shipID)
		{
			case 0: //hauler
				switch(level)
				{
					case 2: return 1;
					case 3: return 1;
					case 4: return 1;
					case 5: return 1;
					case 6: return 1;
					case 7: return 1;
					case 8: return 1;
					case 9: return 1;
					case 10: return 1;
					default: return 0; 
				}
			case 1://shuttle
				switch(level)
				{
					case 2: return 1;
					case 3: return 1;
					case 4: return 1;
					case 5: return 1;
					case 6: return 1;
					case 7: return 1;
					case 8: return 1;
					case 9: return 1;
					case 10: return 1;
					default: return 0; 
				}
			case 2: //fighter
				switch(level)
				{
					case 2: return 1;
					case 3: return 1;
					case 4: return 1;
					case 5: return 1;
					case 6: return 1;
					case 7: return 1;
					case 8: return 1;
					case 9: return 1;
					case 10: return 1;
					default: return 0; 
				}
			default: return 0;
		}
	}
}
