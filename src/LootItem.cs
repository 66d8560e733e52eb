using UnityEngine;

/// <summary>
/// Marks a loot prefab.
/// </summary>
public class LootItem : MonoBehaviour{
}
