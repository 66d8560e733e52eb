/*
 * Serializable record of an item type, two triples of floats, a loot item, item type and count
 * arrays, a Length and an object.
 */
using UnityEngine;
using System;

[System.Serializable]
public class Build{
public ItemType it;
public float x,y,z;
public float a,b,c;
public LootItem lootM;
public ItemType[] typeM;
public int[] countM;
public int Length;
public GameObject G_O;
}
