/*
 * Checks the bots' expected behaviour: spawn points refilling their lists, wandering with matching
 * clip and speed, reactions to hits, attacking, fleeing, death and loot, the border, culling of
 * far bots, waking without a controller, the health bar and the swimming fish. Each test takes
 * objects from the scene and moves, hurts or retags them. It then advances time with Engine.Step
 * or Run and asserts on health, position, facing, animation, sound, PlayerData tallies and the
 * spawn lists.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// Tests of AnimalBotController, SpawnAnimalBot, BotHPBar and botfish.
/// </summary>
public class AnimalTests : SceneTest{
	/// <summary>
	/// The bot is destroyed and off both spawn lists.
	/// </summary>
	static void Gone(AnimalBotController bot){
		// A destroyed object compares equal to null, yet its fields, such as gameObject and
		// parentSpawnPoint, can still be read below.
		Assert.True(bot == null);
		Assert.DoesNotContain(bot.gameObject, SpawnAnimalBot.Bots);
		Assert.DoesNotContain(bot.gameObject, bot.parentSpawnPoint.bots);
	}

	[Fact]
	public void SpawnPointFillsAndRefills(){
		SpawnAnimalBot spawn = Bot().parentSpawnPoint;
		// 5 is the deer spawn's maxBots; the global 8 adds the fish spawn's 3.
		Assert.Equal(5, spawn.bots.Count);
		Assert.Equal(8, SpawnAnimalBot.Bots.Count);
		GameObject bot = spawn.bots[0];
		// Spawned copies are active and carry the prefab's name, without the (Clone) suffix that
		// Instantiate gives.
		Assert.True(bot.activeSelf && bot.name == "Deer");
		// Only the list entry goes, not the object; the next Update sees 4 bots and makes one
		// more.
		spawn.bots.Remove(bot);
		Engine.Step(0.02f);
		Assert.Equal(5, spawn.bots.Count);
		Assert.DoesNotContain(bot, spawn.bots);
	}

	[Fact]
	public void BotWandersWithMatchingAnimationAndSpeed(){
		AnimalBotController bot = Bot();
		HashSet<BotState> seen = new HashSet<BotState>();
		bool turned = false;
		// Runs until Idle, Walk and Run have all been seen, for at most 1000 frames.
		for(int i = 0; i < 1000 && seen.Count < 3; i++){
			BotState state = bot.state;
			Vector3 from = bot.transform.position;
			float yaw = Yaw(bot);
			Engine.Step(0.02f);
			// Wraps the yaw change into -180 to 180: a turn from 359 to 1 gives (1 - 359 + 540) %
			// 360 - 180 = 2.
			float turn = (Yaw(bot) - yaw + 540) % 360 - 180;
			Assert.InRange(turn, -1.3f, 1.3f);
			turned |= turn != 0;
			if(i > 0){
				// The expected step is forward times 0, 2.5 or 4.5 units a second, chosen by the
				// state before the frame, times 0.02: 0.05 when walking. The first frame is
				// skipped.
				Near(from + bot.transform.forward * new[] { 0, 2.5f, 4.5f }[(int)state] * 0.02f, bot.transform.position);
			}
			// The first 49 frames must all be Walk.
			if(i < 49){
				Assert.Equal(BotState.Walk, bot.state);
			}
			Assert.True(bot._animator.IsPlaying(new[] { "idle", "walk", "run" }[(int)bot.state]));
			seen.Add(bot.state);
		}
		Assert.True(seen.Count == 3 && turned);
	}

	[Fact]
	public void HurtBotLosesHealthAndChangesMood(){
		AnimalBotController bot = Bot(), weak = Bot("AnimalSpawn", 1);
		// Health starts at 10, so a hit of 3 leaves 7.
		bot.GetHit(3);
		Assert.Equal(7, bot.healthCurrent);
		Assert.True(bot.GetComponent<AudioSource>().isPlaying);
		Assert.Same(bot.soundGetHit, bot.GetComponent<AudioSource>().clip);
		bot.soundGetHit = null;
		// A negative hit heals, and 7 + 5 is held at the maximum of 10; with soundGetHit null, the
		// hit must still go through.
		bot.GetHit(-5);
		Assert.Equal(10, bot.healthCurrent);
		weak.isAggressive = BotAggressiveness.Weak;
		weak.GetHit(1);
		bot.GetHit(1);
		Engine.Step(0.02f);
		// After one frame a hurt Weak bot flees, and a hurt default bot turns Aggressive.
		Assert.Equal(BotAggressiveness.Flee, weak.isAggressive);
		Assert.Equal(BotAggressiveness.Aggressive, bot.isAggressive);
		// 75 units behind its spawn point, the aggressive bot calms again.
		bot.transform.position = bot.parentSpawnPoint.transform.position + new Vector3(0, 0, -75);
		Engine.Step(0.02f);
		Assert.Equal(BotAggressiveness.Calm, bot.isAggressive);
	}

	[Fact]
	public void AggressiveBotFacesStopsAndHitsEveryAttackTime(){
		AnimalBotController bot = Bot();
		PlayerData data = gc.playerData;
		bot.isAggressive = BotAggressiveness.Aggressive;
		// 4 units in front of the player along z, so facing the player means forward is (0, 0,
		// -1).
		bot.transform.position = new Vector3(0, 1, 4);
		Engine.Step(0.02f);
		// The first hit lands in the first frame, taking health from 100 to between 90 and 95.
		Assert.InRange(data.health, 90, 95);
		Near(new Vector3(0, 0, -1), bot.transform.forward);
		Assert.True(bot._animator.IsPlaying("attack"));
		Assert.Same(bot.soundAttack, bot.GetComponent<AudioSource>().clip);
		int health = data.health;
		Vector3 at = bot.transform.position;
		// No second hit and no movement within 0.9 s, but another hit by 1.1 s.
		Run(0.9f);
		Assert.Equal(health, data.health);
		Assert.Equal(at, bot.transform.position);
		Run(0.2f);
		Assert.True(data.health < health);
		health = data.health;
		// Even at damage 1, further hits land over 5 s.
		bot.damage = 1;
		Run(5);
		Assert.True(data.health < health);
	}

	[Fact]
	public void FleeingBotTurnsItsBackAndRuns(){
		AnimalBotController bot = Bot();
		bot.isAggressive = BotAggressiveness.Flee;
		// Facing away from the player at the origin means forward (0, 0, 1); within 0.1 s the bot
		// must pass z 10.1.
		bot.transform.position = new Vector3(0, 1, 10);
		Run(0.1f);
		Near(new Vector3(0, 0, 1), bot.transform.forward);
		Assert.True(bot.transform.position.z > 10.1f);
	}

	[Fact]
	public void DeathCountsLootsAndRemovesTheBody(){
		AnimalBotController bot = Bot(), other = Bot("AnimalSpawn", 1), fish = Bot("FishSpawn");
		PlayerData data = gc.playerData;
		// Health is clamped at 0.
		bot.GetHit(100);
		Assert.Equal(0, bot.healthCurrent);
		Engine.Step(0.02f);
		// Indexed by BotType and ItemType: one animal kill, one meat and one skin.
		Assert.Equal(new[] { 1, 0 }, data.counterKilled);
		Assert.Equal(new[] { 1, 1 }, data.inventory);
		Assert.True(data.xp == 50 && data.botCounter == 1 && bot.GetComponent<Rigidbody>().isKinematic);
		Assert.True(bot._animator.IsPlaying("death"));
		Assert.Same(bot.soundDeath, bot.GetComponent<AudioSource>().clip);
		// With pickLootIntoInventory off, the expected kill instantiates lootPrefab at the bot's
		// position, named Meat(Clone), instead of filling the inventory.
		other.pickLootIntoInventory = false;
		other.lootPrefab = new GameObject("Meat");
		other.GetHit(100);
		fish.GetHit(100);
		// At 9.9 s the body is a trigger and still listed, the fish is gone, and xp totals 100
		// over three kills; by 10.1 s the body is gone.
		Run(9.9f);
		Assert.True(bot.GetComponent<Collider>().isTrigger);
		Assert.Contains(bot.gameObject, SpawnAnimalBot.Bots);
		Assert.Equal(other.transform.position, GameObject.Find("Meat(Clone)").transform.position);
		Assert.Equal(new[] { 2, 1 }, data.counterKilled);
		Assert.True(fish == null && data.xp == 100);
		Run(0.2f);
		Gone(bot);
	}

	[Fact]
	public void BorderTurnsBotsBackAndDestroysThoseLeftInside(){
		AnimalBotController bot = Bot(), dead = Bot("AnimalSpawn", 1), fish = Bot("FishSpawn");
		// Created active with no parent; the botBorder tag is what the bots' OnTriggerEnter is
		// expected to react to.
		Collider border = new GameObject("Border").AddComponent<Collider>();
		border.tag = "botBorder";
		// Speed 0 keeps the bot in place, so only the border changes its yaw.
		bot.moveSpeed = 0;
		Run(1.2f);
		float yaw = Yaw(bot), fishYaw = Yaw(fish), deadYaw = Yaw(dead);
		BotState state = bot.state;
		dead.GetHit(100);
		dead.gameObject.SendMessage("OnTriggerEnter", border);
		fish.gameObject.SendMessage("OnTriggerEnter", border);
		// Only the living deer turns about, by 180 degrees; the dead bot and the fish keep their
		// yaw.
		bot.gameObject.SendMessage("OnTriggerEnter", border);
		Assert.Equal(fishYaw, Yaw(fish), 3);
		Assert.Equal(deadYaw, Yaw(dead), 3);
		Assert.Equal((yaw + 180) % 360, Yaw(bot), 2);
		yaw = Yaw(bot);
		// For 2.9 s after turning, the state and yaw hold.
		Run(2.9f);
		Assert.Equal(state, bot.state);
		Assert.Equal(yaw, Yaw(bot), 3);
		bot.gameObject.SendMessage("OnTriggerExit", border);
		// After leaving the border, the trigger is cleared within 4.1 s. Inside the border, the
		// bot stays a trigger and alive at 4.1 s, and is destroyed 10 s later.
		Run(4.1f);
		Assert.False(bot.GetComponent<Collider>().isTrigger);
		bot.gameObject.SendMessage("OnTriggerEnter", border);
		Run(4.1f);
		Assert.True(bot.GetComponent<Collider>().isTrigger && bot.isAlive);
		Run(10f);
		Gone(bot);
	}

	[Fact]
	public void FarBotsAreCulled(){
		AnimalBotController bot = Bot(), fish = Bot("FishSpawn");
		// A deer at z 125 is culled in one frame and a fish at 175 is not; moved to 185, the fish
		// goes within 0.04 s.
		bot.transform.position = new Vector3(0, 1, 125);
		fish.transform.position = new Vector3(0, 1, 175);
		Engine.Step(0.02f);
		Gone(bot);
		Assert.True(fish);
		fish.transform.position = new Vector3(0, 1, 185);
		Run(0.04f);
		Gone(fish);
	}

	[Fact]
	public void BotWakesWithFullHealthWithoutGameController(){
		GameObject prefab = Find<SpawnAnimalBot>("AnimalSpawn").botPrefab;
		Object.Destroy(GameObject.Find("GameController"));
		// The copy of the inactive prefab is inactive, so its Awake runs only inside the SetActive
		// captured by Output, after the controller is destroyed.
		GameObject bot = Object.Instantiate(prefab, Vector3.zero, Quaternion.identity);
		Assert.Contains("gameController or playerTrf is not set", Output(() => bot.SetActive(true)));
		Assert.Equal(10, bot.GetComponent<AnimalBotController>().healthCurrent);
	}

	[Fact]
	public void HPBarShowsHealthAndFacesTheCamera(){
		AnimalBotController bot = Bot();
		BotHPBar bar = bot.GetComponentInChildren<BotHPBar>();
		// 4 off 10 leaves 6: red scale 0.6, white 0.4.
		bot.GetHit(4);
		Camera.main.transform.rotation = Quaternion.Euler(new Vector3(10, 30, 0));
		Engine.Step(0.02f);
		Assert.Same(bot, bar.bot);
		// Instantiate remapped redBar to the copy's own Red child, not the prefab's.
		Assert.Same(bar.transform.Find("Red"), bar.redBar);
		Assert.Equal(0.6f, bar.redBar.localScale.x, 3);
		Assert.Equal(0.4f, bar.whiteBar.localScale.x, 3);
		Near(Camera.main.transform.forward, bar.transform.forward);
	}

	[Fact]
	public void FishSwimsAndTurnsOncePerTripOut(){
		botfish fish = Find<botfish>("Fish");
		// The first frame runs Start; speed 3 then gives 0.06 per 0.02 s frame.
		Engine.Step(0.02f);
		Vector3 from = fish.transform.position;
		Engine.Step(0.02f);
		Near(from + fish.transform.forward * 0.06f, fish.transform.position);
		for(int trip = 0; trip < 2; trip++){
			// 51 units out along z from the spawnpoint must give one turn of 159.9 to 179.1
			// degrees and no further turn the next frame; returning to the spawnpoint readies the
			// next trip.
			fish.transform.position = fish.spawnpoint.position + new Vector3(0, 0, 51);
			float yaw = Yaw(fish);
			Engine.Step(0.02f);
			Assert.InRange((Yaw(fish) - yaw + 360) % 360, 159.9f, 179.1f);
			yaw = Yaw(fish);
			Engine.Step(0.02f);
			Assert.Equal(yaw, Yaw(fish), 3);
			fish.transform.position = fish.spawnpoint.position;
			Engine.Step(0.02f);
		}
	}
}
