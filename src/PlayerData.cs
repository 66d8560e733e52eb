using System;

using UnityEngine;

/// <summary>
/// The player's state: health, experience, inventory and kills.
/// </summary>
[Serializable]
public class PlayerData {
	public GameStates gameState = GameStates.OnPlay;
	public int health = 100, healthMax = 100, xp, botCounter;
	/// <summary>
	/// Item counts, indexed by ItemType.
	/// </summary>
	public int[] inventory = new int[Enum.GetValues(typeof(ItemType)).Length];
	/// <summary>
	/// Kills, indexed by BotType.
	/// </summary>
	public int[] counterKilled = new int[Enum.GetValues(typeof(BotType)).Length];

	public void ChangeHealth(int delta){
		health = Mathf.Clamp(health + delta, 0, healthMax);
	}
}
