using UnityEngine;

/// <summary>
/// Holds the player's transform and data; bots report their kills and loot here.
/// </summary>
public class GameController : MonoBehaviour{
	public static GameController Instance;
	public Transform pltr;
	public PlayerData playerData = new PlayerData();

	void Awake(){
		Instance = this;
	}

	public void LootTheItem(ItemType type){
		playerData.inventory[(int)type]++;
	}

	public void PlayerXPAdd(int xp){
		playerData.xp += xp;
	}

	public void AddBotCounter(){
		playerData.botCounter++;
	}
}
