/*
 * Drives one animal or fish bot each frame while the game is in play. It wanders with random turns
 * and state changes, turns hostile or flees after taking damage near its spawn point, chases and
 * hits the player, and is removed when too far from the player or after death. Update is the hub:
 * it reads the GameController singleton for the player's position, calls ChangeState for
 * animations, and calls Death once health reaches zero. GetHit is the only way damage comes in.
 * After death, isAlive is false and every later frame goes to DelayedDestroy.
 */
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class AnimalBotController : MonoBehaviour{
	public bool isAlive = true, moveback;
	public bool pickLootIntoInventory = true;
	public ItemType lootType = ItemType.Meat;
	public Renderer meshRenderer;
	public Material[] materials;
	public int materialNumber;
	public bool isRandomMaterial;

	public Transform spine;
	public float distToFollow = 60f, distToAttack = 5f, moveSpeed = 1f;
	public BotState state;
	public BotType type;
	public GameObject lootPrefab;
	public int healthCurrent, healthMax = 10, damage = 1;
	private float attackTimer;
	public float attackTime = 1f;
	private bool canAttack = true;
	public GameObject attackingPlace;
	/// <summary>
	/// The state's underlying integer divided by 2 as a float, so a value of 3 gives 1.5 rather
	/// than 1.
	/// </summary>
	private float _speedAnimParam { get { return (int)state / 2f; }

	}
	public BotAggressiveness isAggressive = BotAggressiveness.Calm;
	/// <summary>
	/// Seconds DelayedDestroy counts down, one frame's time per call, before the object is
	/// destroyed.
	/// </summary>
	private float _deadTimer = 10f;

	/// <summary>
	/// _runSpeed is copied from moveSpeed in Update and scaled by 4.5 in Run or 2.5 in Walk.
	/// _turnSpeed is a yaw rate in degrees per second; it is 0 until the bot first enters Run.
	/// </summary>
	private float _runSpeed, _turnSpeed;

	public Animation _animator;

	/// <summary>
	/// Last facing computed toward the player or at a border contact; the chase and flee branches
	/// derive their yaw from it.
	/// </summary>
	private Quaternion _tq;
	public GameController gameController;
	private Transform _playerTrf;
	public bool hasSound;
	private AudioSource sound;
	public AudioClip soundAttack, soundGetHit, soundDeath;

	public SpawnAnimalBot parentSpawnPoint;
	public float aggressiveDistanceFromSP = 70;
	public float currentDistance, currentDistanceFromSP;
	/// <summary>
	/// True while inside a botBorder trigger; set and cleared only by the trigger handlers.
	/// </summary>
	private bool water;
	/// <summary>
	/// wtmr holds the seconds left of a border turn, during which random state changes are skipped.
	/// time2death is the seconds inside a border before removal starts.
	/// </summary>
	public float wtmr,time2death=4;
	public float farDistance=120;
	/// <summary>
	/// tmr only grows, so once it passes 1 a random state roll happens every frame that wtmr is 0.
	/// </summary>
	public float tmr;
	/// <summary>
	/// materialNumber must index into materials unless isRandomMaterial picks it. Sound is enabled
	/// only when both the attack and death clips are set, so a hit clip alone never plays.
	/// </summary>
	void Awake(){

		if(meshRenderer != null && materials.Length > 0){

			if(isRandomMaterial){
				materialNumber = Random.Range(0, materials.Length);
			}

			meshRenderer.material = materials[materialNumber];
		}

		if(spine == null){
			spine = transform.Find("Spine");
		}

		// With no GameController in the scene the lookup is null and the next line throws; the
		// catch logs it and Awake still sets health and sound.
		try{
			gameController = FindObjectOfType<GameController>();
			_playerTrf = gameController.pltr;
		}
		catch (System.Exception e){
			Debug.LogError("AnimalBotController -> gameController or playerTrf is not set" + "\n" + e.Message);
		}
		healthCurrent = healthMax;
		sound = GetComponent<AudioSource>();

		if(soundAttack != null && soundDeath != null){
			hasSound = true;
		}
	}

	/// <summary>
	/// Each enable resets the bot to Walk. Fish skip the animation call.
	/// </summary>
	void OnEnable(){
		state = BotState.Walk;


		if(type != BotType.Fish){
			_animator.CrossFade("walk");
		}
	}

	/// <summary>
	/// Only Run picks a new turn rate, so Idle, Walk and Attack keep whatever rate was in effect.
	/// Update moves the bot only in Run and Walk.
	/// </summary>
	void ChangeState(BotState newState){
		state = newState;
		if(state == BotState.Idle){
			_animator.CrossFade("idle");
		}
		else if(state == BotState.Run){
			// Plays "run" where the animation has a run state, else "walk".
			foreach(AnimationState animState in _animator){
				if(animState.name == "run"){
					_animator.CrossFade("run");
					break;
				}
				else{
					_animator.CrossFade("walk");
				}
			}

			// A roll of 30, for example, adds 30 degrees of yaw per second for as long as the bot
			// stays in Run or Walk.
			_turnSpeed = Random.Range(-65f, 65f);
		}
		else if(state == BotState.Walk){
			_animator.CrossFade("walk");
		}
		else if(state == BotState.Attack){
			_animator.CrossFade("attack");
		}
	}

	void Update(){
		// Nothing runs outside OnPlay, so the death and border timers pause too.
		if(GameController.Instance.playerData.gameState == GameStates.OnPlay){
			if(isAlive){
				if(healthCurrent > 0){
if(parentSpawnPoint){
					currentDistanceFromSP = Vector3.Distance(parentSpawnPoint.transform.position, transform.position);
}
					// Only a damaged bot changes mood. Inside aggressiveDistanceFromSP, Calm
					// becomes Aggressive and Weak becomes Flee; outside it, Aggressive reverts to
					// Calm. Without a parentSpawnPoint, currentDistanceFromSP keeps its last value
					// (0 at first), so the bot counts as near.
					if(healthCurrent < healthMax){
						if(currentDistanceFromSP < aggressiveDistanceFromSP){
							if(isAggressive == BotAggressiveness.Calm){
								isAggressive = BotAggressiveness.Aggressive;
							}
							else if(isAggressive == BotAggressiveness.Weak)
								isAggressive = BotAggressiveness.Flee;
						}
						else if(isAggressive == BotAggressiveness.Aggressive)
							isAggressive = BotAggressiveness.Calm;
					}

					// moveback moves the bot backward without turning it. With moveSpeed 1,
					// running covers 4.5 units per second and walking 2.5.
					if(state == BotState.Run){
						transform.rotation = Quaternion.Euler(new Vector3(0, transform.rotation.eulerAngles.y + _turnSpeed * Time.deltaTime, 0));
						if(!moveback){
							transform.position += transform.forward * _runSpeed * 4.5f * Time.deltaTime;
						}
						else{
							transform.position -= transform.forward * _runSpeed * 4.5f * Time.deltaTime;
						}
					}
					else if(state == BotState.Walk){
						transform.rotation = Quaternion.Euler(new Vector3(0, transform.rotation.eulerAngles.y + _turnSpeed * Time.deltaTime, 0));
						if(!moveback){
							transform.position += transform.forward * _runSpeed * 2.5f * Time.deltaTime;
						}
						else{
							transform.position -= transform.forward * _runSpeed * 2.5f * Time.deltaTime;
						}
					}

wtmr-=Time.deltaTime;
						if(wtmr<=0){
						wtmr=0;}
						// After 4 s inside a border, DelayedDestroy is called each frame, so
						// removal follows once _deadTimer also runs out.
						if(water){
							if(time2death>0)
							time2death-=Time.deltaTime;
							else{
							DelayedDestroy();
							}
						}
					// Each roll of 0 to 79 gives a 1-in-80 chance each of Idle, Run and Walk; the
					// other 77 values keep the state.
					if(wtmr==0){
				
						tmr+=Time.deltaTime;
						if(tmr>1){
						int s=Random.Range(0, 80);
						if(s==0){
							ChangeState(BotState.Idle);
						}
						else if(s == 1){
							ChangeState(BotState.Run);
						}
						else if(s == 2){
							ChangeState(BotState.Walk);
						}
						}

		// Destroy takes effect at the end of the frame, so the chase code below still runs this
		// frame.
		if(gameObject.tag=="Animal"){
		currentDistance=Vector3.Distance(GameController.Instance.pltr.position,transform.position);
		if(currentDistance>farDistance){
		// Removed from both the spawn point's list and the shared SpawnAnimalBot.Bots, so spawners
		// stop counting it.
		if(parentSpawnPoint!=null)parentSpawnPoint.bots.Remove(gameObject);
		if(SpawnAnimalBot.Bots.Contains(gameObject)){SpawnAnimalBot.Bots.Remove(gameObject);}
		Destroy(gameObject);
		}
						// Chase only while the bot is Aggressive, within distToFollow, still near
						// its own spawn point, and more than 1.5 units from the player.
						if(currentDistance < distToFollow && isAggressive == BotAggressiveness.Aggressive &&
						           currentDistanceFromSP < aggressiveDistanceFromSP && currentDistance > 1.5f){

							_runSpeed = moveSpeed;
							transform.rotation = Quaternion.Euler(new Vector3(0, _tq.eulerAngles.y, 0));
							transform.rotation = Quaternion.LookRotation(GameController.Instance.pltr.position  - transform.position);
							_tq = transform.rotation;

							if(!moveback){
								transform.rotation = Quaternion.Euler(new Vector3(0, _tq.eulerAngles.y, 0));
							}
							else{
								// With moveback the bot moves along -forward, so facing away still
								// carries it toward the player.
								transform.rotation = Quaternion.Euler(new Vector3(0, _tq.eulerAngles.y + 180, 0));
							}

							// After a hit, attackTimer counts down attackTime before canAttack
							// turns true again.
							if(!canAttack){
								if(attackTimer <= 0){
									attackTimer = attackTime;
									canAttack = true;
								}
								else{
									attackTimer -= Time.deltaTime;
								}
							} 
							else{
								// Range is measured from attackingPlace, not the bot's centre, so
								// it must be assigned. With damage 1 the roll is Random.Range(0,
								// 2), so a hit can deal 0.
								if(Vector3.Distance(GameController.Instance.pltr.position, attackingPlace.transform.position) < distToAttack){
									// Damage is an int from damage/2 up to damage.
									gameController.playerData.ChangeHealth(-Random.Range(damage / 2, damage + 1));
									PlaySound(soundAttack);
									ChangeState(BotState.Attack);
									canAttack = false;
									// Update does not move the bot in the Attack state, which it
									// leaves only through the random roll.
									attackTimer = attackTime;
								}
							}

							// With distToAttack 5, the bot stops moving once it is closer than
							// 4.25 units.
							if(currentDistance < distToAttack * .85f)
								_runSpeed = 0;
							else
								_runSpeed = moveSpeed;
						}
						else if(currentDistance < distToFollow && isAggressive == BotAggressiveness.Flee){
							transform.rotation = Quaternion.Euler(new Vector3(0, _tq.eulerAngles.y, 0));
							transform.rotation = Quaternion.LookRotation(GameController.Instance.pltr.position - transform.position);
							_tq = transform.rotation;
							transform.rotation = Quaternion.Euler(new Vector3(0, _tq.eulerAngles.y + 180, 0));
							_runSpeed = moveSpeed;
						}
						else{
							_runSpeed = moveSpeed;
						}
						}
						// Only an object named exactly BotFish uses the 180-unit despawn range.
						if(gameObject.name =="BotFish"){
		currentDistance=Vector3.Distance(GameController.Instance.pltr.position,transform.position);
		if(currentDistance>180){
		if(parentSpawnPoint!=null)
		{
		 parentSpawnPoint.bots.Remove(gameObject);
		}
		Destroy(gameObject);
		}
						_runSpeed = moveSpeed;

					}}





				}
				else{
					// Death sets isAlive false, so it runs once and later frames go to
					// DelayedDestroy.
					Death();
				}
			}
			else{
				DelayedDestroy();
			}
		}
	}

	void PlaySound(AudioClip clip){
		if(hasSound && clip != null){
			// A null clip plays nothing. The clip is reassigned only when its name differs.
			if(sound.clip == null || sound.clip.name != clip.name){
				sound.clip = clip;
			}

			sound.Play();
		}
	}

	/// <summary>
	/// type indexes counterKilled, so every BotType value must fall within that array. Fish are
	/// destroyed at once without XP, the kill counter or sound, and need a parentSpawnPoint. Other
	/// bots turn kinematic, play "death" if they have it, and wait in DelayedDestroy.
	/// </summary>
	void Death(){
		isAlive = false;
		state = BotState.Death;
		gameController.playerData.counterKilled[(int)type]++;

		if(pickLootIntoInventory){
			GameController.Instance.LootTheItem(lootType);
			GameController.Instance.LootTheItem(ItemType.AnimalSkin);
		}
		else if(lootPrefab != null){
			Instantiate(lootPrefab, transform.position, transform.rotation);
		}

		if(type == BotType.Fish){
			parentSpawnPoint.bots.Remove(gameObject);
			Destroy(gameObject);
			return;
		}

		GetComponent<Rigidbody>().isKinematic = true;

		foreach(AnimationState animState in _animator){
			if(animState.name == "death")
				_animator.CrossFade("death");
		}
		GameController.Instance.PlayerXPAdd(50);
		GameController.Instance.AddBotCounter();
		PlaySound(soundDeath);
	}

	/// <summary>
	/// A bot with 3 health hit for 5 ends at 0, and the next Update calls Death. A negative dmg
	/// heals, up to healthMax.
	/// </summary>
	public void GetHit(int dmg){
		healthCurrent -= dmg;
		healthCurrent = Mathf.Clamp(healthCurrent, 0, healthMax);
		PlaySound(soundGetHit);
	}

	/// <summary>
	/// Called every frame. Destruction comes after _deadTimer's 10 s has elapsed across those
	/// calls.
	/// </summary>
	void DelayedDestroy(){
		GetComponent<Collider>().isTrigger = true;
		_deadTimer -= Time.deltaTime;
		if(_deadTimer < 0){
if(parentSpawnPoint!=null){
				parentSpawnPoint.bots.Remove(gameObject);}
			if(SpawnAnimalBot.Bots.Contains(gameObject))
				SpawnAnimalBot.Bots.Remove(gameObject);
			Destroy(gameObject);
		}
	}
	/// <summary>
	/// Ignores the player, dead bots and bots on the botfish layer. A border contact zeroes the
	/// turn rate, flips the yaw by 180 so the bot heads back out, and blocks random state changes
	/// for 3 s.
	/// </summary>
	void OnTriggerEnter(Collider col){
		if(col.tag!="Player"&&healthCurrent>0&&gameObject.layer!=LayerMask.NameToLayer("botfish")){
		if(col.tag=="botBorder"){
				time2death=4; water=true;
		wtmr=3;
		_turnSpeed=0;
		_tq = transform.rotation;
		transform.rotation = Quaternion.Euler(new Vector3(0, _tq.eulerAngles.y + 180, 0));
		Debug.Log("Enter In "+col.gameObject.name);
		}
		}
	}
	/// <summary>
	/// Leaving the border stops the death countdown and re-arms it at 4 s.
	/// </summary>
	void OnTriggerExit(Collider col){
		if(col.tag!="Player"&&healthCurrent>0&&gameObject.layer!=LayerMask.NameToLayer("botfish")){
		if(col.tag=="botBorder"){
				time2death=4; water=false;}
		}
	}
	/// <summary>
	/// Sets only isAlive; false sends Update to DelayedDestroy.
	/// </summary>
	public void SetActive(bool on){
		isAlive = on;
	}
}
