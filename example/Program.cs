using System;
using UnityEngine;
using UnityStandardAssets.Characters.FirstPerson;
using nyUG2232BWH707VXsDi6085WT;

/// <summary>
/// Starts the game without Unity: builds the scene from the game's classes as Unity would load
/// it, then runs its frames. Usage: [game seconds, 60 by default] [random seed].
/// </summary>
public static class Program{
	public static void Main(string[] args){
		// int.Parse throws on a non-numeric argument; a seed makes Random.Range repeat between
		// runs, and with it the spawn offsets and rotations.
		int seconds = args.Length > 0 ? int.Parse(args[0]) : 60;
		if(args.Length > 1){
			UnityEngine.Random.InitState(int.Parse(args[1]));
		}
		Build();
		// Instance is set by GameController's Awake, which runs when Build activates the
		// controller object, so it can only be read after Build.
		PlayerData data = GameController.Instance.playerData;
		// GameObject.Find sees only objects active in the hierarchy; Build has activated Rain by
		// this point.
		Rain rain = GameObject.Find("Rain").GetComponent<Rain>();
		// 50 frames of 0.02 s make one game second, so the default 60 s is 3000 frames.
		for(int frame = 1; frame <= seconds * 50; frame++){
			Engine.Step(0.02f);
			// Every 500 frames is every 10 s: frame 1500 prints as 30 s, and the default run
			// prints six lines.
			if(frame % 500 == 0){
				Console.WriteLine(frame / 50 + " s: health " + data.health + ", xp " + data.xp + ", meat " + data.inventory[(int)ItemType.Meat]
					+ ", skins " + data.inventory[(int)ItemType.AnimalSkin] + ", kills " + string.Join("/", data.counterKilled)
					+ ", bots " + SpawnAnimalBot.Bots.Count + ", rain " + rain.on + ", under water " + rain.underwater.isUnder);
			}
		}
	}

	/// <summary>
	/// Builds the scene. Each object is made inactive, its fields are set, then it is activated,
	/// so that Awake sees them. Prefabs stay inactive.
	/// </summary>
	public static void Build(){
		// Made inactive with no parent, so none of its scripts wake until SetActive below.
		GameObject player = Make("FPSController", 0, 1, 0, null, typeof(Rigidbody), typeof(Collider), typeof(AudioSource), typeof(FirstPersonController));
		player.tag = "Player";
		// Local y 0.8 under a player standing at y 1 puts the camera at world y 1.8; it is active
		// itself but stays asleep until its parent is activated.
		GameObject cam = Make("MainCamera", 0, 0.8f, 0, player.transform, typeof(Camera), typeof(UnderwaterCamera));
		cam.tag = "MainCamera";
		// Activation recurses into the camera child, calling Awake and OnEnable on both objects'
		// scripts.
		player.SetActive(true);
		GameObject gc = Make("GameController", 0, 0, 0, null, typeof(GameController));
		// The player's transform is in place before the controller wakes and registers itself as
		// Instance.
		gc.GetComponent<GameController>().pltr = player.transform;
		gc.SetActive(true);

		// The deer prefab is never activated; its copies inherit its fields and children.
		GameObject animal = Make("Deer", 0, 0, 0, null, typeof(Animation), typeof(Rigidbody), typeof(Collider), typeof(AnimalBotController));
		animal.tag = "Animal";
		AnimalBotController bot = animal.GetComponent<AnimalBotController>();
		bot._animator = animal.GetComponent<Animation>();
		// Clip names follow BotState order, Idle through Death, so a state's index picks its clip.
		foreach(string clip in new[] { "idle", "walk", "run", "attack", "death" }){
			bot._animator.AddClip(new AnimationClip(), clip);
		}
		// A child of the inactive prefab; Instantiate remaps this field, like redBar and whiteBar
		// below, to each copy's own child.
		bot.attackingPlace = Make("AttackingPlace", 0, 0, 1, animal.transform);
		bot.soundAttack = new AudioClip { name = "attack" };
		bot.soundGetHit = new AudioClip { name = "hit" };
		bot.soundDeath = new AudioClip { name = "death" };
		bot.damage = 10;
		BotHPBar bar = Make("BotHPBar", 0, 2, 0, animal.transform, typeof(BotHPBar), typeof(Renderer)).GetComponent<BotHPBar>();
		bar.redBar = Make("Red", 0, 0, 0, bar.transform).transform;
		bar.whiteBar = Make("White", 0, 0, 0, bar.transform).transform;
		// Five deer plus the fish spawn's three make eight entries in SpawnAnimalBot.Bots once
		// both spawn points have run Update.
		Spawn("AnimalSpawn", 20, 0, 20, animal, 5);

		GameObject fish = Make("BotFish", 0, 0, 0, null, typeof(Animation), typeof(Rigidbody), typeof(Collider), typeof(AnimalBotController));
		fish.layer = LayerMask.NameToLayer("botfish");
		fish.GetComponent<AnimalBotController>().type = BotType.Fish;
		// The fish prefab gets no clips, so CrossFade on its copies leaves nothing playing.
		fish.GetComponent<AnimalBotController>()._animator = fish.GetComponent<Animation>();
		Transform fishSpawn = Spawn("FishSpawn", -40, -5, 0, fish, 3);
		// A separate swimmer, not a spawned bot; the tests expect speed 3 to move it 0.06 per 0.02
		// s frame.
		botfish swimmer = Make("Fish", -40, -5, 0, null, typeof(botfish)).GetComponent<botfish>();
		swimmer.spawnpoint = fishSpawn;
		swimmer.speed = 3;
		swimmer.gameObject.SetActive(true);

		GameObject btn = Make("BOATBTN", 0, 0, 0, null, typeof(BoatBtn));
		// The scale is set while the button is still inactive, before its scripts wake.
		btn.transform.localScale = Vector3.zero;
		btn.SetActive(true);
		GameObject boat = Make("Boat", 10, 0, -10, null, typeof(Rigidbody), typeof(Collider), typeof(Boat));
		boat.GetComponent<Collider>().isTrigger = true;
		boat.GetComponent<Boat>().speed = 200;
		boat.GetComponent<Boat>().speedRot = 50;
		boat.SetActive(true);

		Rain rain = Make("Rain", 0, 195, 0, null, typeof(AudioSource), typeof(Rain), typeof(RandomRain)).GetComponent<Rain>();
		rain.trCamera = cam.transform;
		rain.prain = Make("RainParticles", 0, 0, 0, rain.transform, typeof(ParticleSystem)).GetComponent<ParticleSystem>();
		// The second particle system is a child of the first, so both follow the rain object.
		rain.prain2 = Make("RainParticles2", 0, 0, 0, rain.prain.transform, typeof(ParticleSystem)).GetComponent<ParticleSystem>();
		rain.aus = rain.GetComponent<AudioSource>();
		rain.gameObject.SetActive(true);
		Make("RainDrop", 0, 20, 0, null, typeof(RainP)).SetActive(true);

		Make("Car", 50, 0, 0, null, typeof(Collider), typeof(Car)).SetActive(true);
		Make("BreakZone", 50, 0, 10, null, typeof(Collider), typeof(breakzone)).SetActive(true);
		Make("YoutubeButton", 0, 0, 0, null, typeof(YoutubeButton)).SetActive(true);
		ShowHide showHide = Make("ShowHide", 0, 0, 0, null, typeof(ShowHide)).GetComponent<ShowHide>();
		// The menu and button objects are roots made by Make and never activated, so they start
		// hidden and GameObject.Find cannot see them.
		showHide.menu = new[] { Make("Menu", 0, 0, 0, null) };
		showHide.btn1 = Make("Btn1", 0, 0, 0, null);
		showHide.btn2 = Make("Btn2", 0, 0, 0, null);
		showHide.btnN = new[] { Make("Btn3", 0, 0, 0, null) };
		showHide.gameObject.SetActive(true);
	}

	/// <summary>
	/// An object with components of the given types; inactive unless it has a parent.
	/// </summary>
	static GameObject Make(string name, float x, float y, float z, Transform parent, params Type[] components){
		// A new GameObject starts active, and its constructor adds it to the scene list.
		GameObject obj = new GameObject(name);
		// Roots go inactive before any component is added, so AddComponent wakes nothing. A child
		// keeps activeSelf true and wakes with its parent; under an already active parent, its
		// components would wake as they are added.
		obj.SetActive(parent != null);
		// SetParent keeps the world position, so the position is set afterwards, as local to the
		// parent.
		obj.transform.SetParent(parent);
		obj.transform.localPosition = new Vector3(x, y, z);
		foreach(Type type in components){
			obj.AddComponent(type);
		}
		return obj;
	}

	/// <summary>
	/// Makes an active spawn point whose bots appear in its Update during the next Engine.Step. It
	/// returns the transform so the swimmer can use it as its spawnpoint.
	/// </summary>
	static Transform Spawn(string name, float x, float y, float z, GameObject prefab, int maxBots){
		SpawnAnimalBot spawn = Make(name, x, y, z, null, typeof(SpawnAnimalBot)).GetComponent<SpawnAnimalBot>();
		spawn.botPrefab = prefab;
		spawn.maxBots = maxBots;
		spawn.gameObject.SetActive(true);
		return spawn.transform;
	}
}
