using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps maxBots copies of its bot prefab alive around itself. A bot taken off bots is replaced.
/// </summary>
public class SpawnAnimalBot : MonoBehaviour{
	/// <summary>
	/// Every spawn point's bots; destroyed ones are dropped.
	/// </summary>
	public static List<GameObject> Bots = new List<GameObject>();
	public List<GameObject> bots = new List<GameObject>();
	public GameObject botPrefab;
	public int maxBots = 5;
	public float spawnRadius = 10;

	void Update(){
		Bots.RemoveAll(b => b == null);
		while(bots.Count < maxBots){
			Vector3 offset = new Vector3(Random.Range(-spawnRadius, spawnRadius), 0, Random.Range(-spawnRadius, spawnRadius));
			GameObject bot = Instantiate(botPrefab, transform.position + offset, Quaternion.Euler(new Vector3(0, Random.Range(0f, 360f), 0)));
			bot.name = botPrefab.name;
			bot.GetComponent<AnimalBotController>().parentSpawnPoint = this;
			bot.SetActive(true);
			bots.Add(bot);
			Bots.Add(bot);
		}
	}
}
