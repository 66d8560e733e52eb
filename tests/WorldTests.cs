/*
 * Checks the boat, the rain, the UI buttons and the brake zone in the example scene. Each test
 * finds objects by name, triggers their handlers directly with SendMessage or by setting fields
 * and input axes, steps the engine in 0.02 s frames, and asserts the resulting state.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
using UnityStandardAssets.Characters.FirstPerson;
using Xunit;
using nyUG2232BWH707VXsDi6085WT;
using Yd6245YtK518swqWs3048MiNi;

/// <summary>
/// Tests of the boat, the weather and the UI.
/// </summary>
public class WorldTests : SceneTest{
	/// <summary>
	/// Boards by sending the player's collider to the boat's trigger handler, so no physics contact
	/// is needed.
	/// </summary>
	Boat Board(){
		Boat boat = Find<Boat>("Boat");
		boat.gameObject.SendMessage("OnTriggerEnter", player.GetComponent<Collider>());
		return boat;
	}

	[Fact]
	public void PlayerBoardsTheBoat(){
		Boat boat = Find<Boat>("Boat");
		boat.transform.rotation = Quaternion.Euler(new Vector3(0, 40, 0));
		// A collider other than the player's must not board.
		boat.gameObject.SendMessage("OnTriggerEnter", Find<Collider>("Car"));
		Assert.False(boat.inBoat);
		Board();
		Assert.True(boat.inBoat);
		Assert.False(player.GetComponent<AudioSource>().enabled || player.GetComponent<Rigidbody>().useGravity);
		Assert.False(player.GetComponent<FirstPersonController>().m_UseHeadBob);
		Assert.Equal(new Vector3(1, 1, 1), boat.btn.transform.localScale);
		Assert.Same(boat.gameObject, boat.btn.GetComponent<BoatBtn>().boat);
		// The player takes the boat's 40 degree yaw, checked to three decimals.
		Assert.Equal(40, Yaw(player), 3);
		boat.transform.position = new Vector3(3, 2, 1);
		Engine.Step(0.02f);
		// One step later the player sits 0.3 above the boat's new position.
		Assert.Equal(new Vector3(3, 2.3f, 1), player.position);
	}

	[Fact]
	public void InputBeyondTheDeadZoneSteersTheBoat(){
		Rigidbody rb = Board().GetComponent<Rigidbody>();
		CrossPlatformInputManager.SetAxis("Vertical", 0.3f);
		CrossPlatformInputManager.SetAxis("Horizontal", -0.3f);
		Engine.Step(0.02f);
		// An axis of 0.3 is inside the dead zone, so velocity and angular velocity both stay zero.
		Assert.Equal(Vector3.zero, rb.velocity + rb.angularVelocity);
		CrossPlatformInputManager.SetAxis("Vertical", 1);
		CrossPlatformInputManager.SetAxis("Horizontal", -1);
		Engine.Step(0.02f);
		CrossPlatformInputManager.SetAxis("Vertical", 0);
		CrossPlatformInputManager.SetAxis("Horizontal", 0);
		// Full input gives a forward speed of 4 and, with Horizontal at -1, an angular velocity of
		// -1 about the boat's up axis.
		Near(rb.transform.forward * 4, rb.velocity);
		Near(rb.transform.up * -1, rb.angularVelocity);
	}

	[Fact]
	public void SkipBoatLetsThePlayerOutForFiveSeconds(){
		BoatBtn btn = Find<BoatBtn>("BOATBTN");
		AudioSource steps = player.GetComponent<AudioSource>();
		steps.enabled = false;
		// With nobody aboard, skipping leaves the footstep audio off.
		btn.SkipBoat();
		Assert.False(steps.enabled);
		Boat boat = Board();
		btn.SkipBoat();
		Assert.False(boat.inBoat);
		Assert.True(steps.enabled && player.GetComponent<Rigidbody>().useGravity && player.GetComponent<FirstPersonController>().m_UseHeadBob);
		Assert.Equal(Vector3.zero, btn.transform.localScale);
		// At 4.9 s the boat still refuses the player; past 5 s it takes them again.
		Run(4.9f);
		Assert.False(Board().inBoat);
		Run(0.2f);
		Assert.True(Board().inBoat);
	}

	[Fact]
	public void RainFollowsTheCameraHidesUnderWaterAndPauses(){
		Rain rain = Find<Rain>("Rain");
		rain.GetComponent<RandomRain>().timer = 1000;
		player.position = new Vector3(7, 1, 9);
		Engine.Step(0.02f);
		// With the player at (7, 1, 9) the showers sit at (7, 195, 9).
		Assert.Equal(new Vector3(7, 195, 9), rain.prain.transform.position);
		Assert.True(rain.aus.volume == 1 && rain.prain.isPlaying && rain.prain2.isPlaying && rain.prain2.enableEmission);
		// At y -5 the player is under water, so both particle systems stop and the first is
		// deactivated.
		player.position = new Vector3(7, -5, 9);
		Engine.Step(0.02f);
		Assert.False(rain.prain.gameObject.activeSelf || rain.prain.isPlaying || rain.prain2.isPlaying || rain.prain2.enableEmission);
		player.position = new Vector3(7, 1, 9);
		Engine.Step(0.02f);
		Assert.True(rain.prain.gameObject.activeInHierarchy && rain.prain2.isPlaying);
		rain.timer = 0.05f;
		Run(0.04f);
		Assert.False(rain.on || rain.prain.enableEmission || rain.prain2.enableEmission || rain.aus.volume > 0);
		float pause = rain.timer;
		Assert.InRange(pause, 30, 179);
		// Stopping just before the pause ends and then running one more second confirms the shower
		// restarts within that window.
		Run(pause - 0.5f);
		Assert.False(rain.on);
		Run(1);
		Assert.True(rain.on && rain.prain.enableEmission && rain.aus.volume == 1);
	}

	[Fact]
	public void RandomRainFlipsShowersAndPauses(){
		Rain rain = Find<Rain>("Rain");
		RandomRain random = rain.GetComponent<RandomRain>();
		// One expiry of the random timer turns rain off and draws a pause of 60 to 240 s; the next
		// turns it on and draws 20 to 60 s.
		random.timer = 0.01f;
		Run(0.04f);
		Assert.False(rain.on || rain.prain.enableEmission || rain.prain2.enableEmission);
		Assert.InRange(random.timer, 60, 240);
		random.timer = 0.01f;
		Engine.Step(0.02f);
		Assert.True(rain.on);
		Assert.InRange(random.timer, 20, 60);
	}

	[Fact]
	public void RainDropFallsAndIsDestroyedBelowMinusFive(){
		RainP drop = Find<RainP>("RainDrop");
		Engine.Step(0.02f);
		// One 0.02 s step leaves the drop at y 19.92.
		Assert.Equal(19.92f, drop.transform.position.y, 4);
		drop.transform.position = new Vector3(0, -4.9f, 0);
		Engine.Step(0.02f);
		// At -4.9 the drop survives one step and is destroyed on the next; Unity's overloaded
		// equality makes the destroyed object equal null.
		Assert.True(drop);
		Engine.Step(0.02f);
		Assert.True(drop == null);
	}

	[Fact]
	public void YoutubeButtonFollowsTheFlagAndOpensTheAddress(){
		GameObject button = GameObject.Find("YoutubeButton");
		KcYYxxq1232U522U293tfQlp.Youtube = false;
		Assert.False(button.activeSelf);
		button.SetActive(true);
		// While the flag is false the button undoes its own activation at once.
		Assert.False(button.activeSelf);
		KcYYxxq1232U522U293tfQlp.Youtube = true;
		Assert.True(button.activeSelf);
		Assert.Contains(MK3080GCY564aPQqTvC1727i.Struct.youtube, Output(button.GetComponent<YoutubeButton>().OpenUrlYouTube));
		Object.Destroy(button);
		KcYYxxq1232U522U293tfQlp.Youtube = false;
		// Once destroyed, the button no longer reacts, so clearing the flag leaves it as it was.
		Assert.True(button.activeSelf);
	}

	[Fact]
	public void ShowHideShowsButtonsWhileAnyMenuIsOpen(){
		ShowHide showHide = Find<ShowHide>("ShowHide");
		GameObject menu = showHide.menu[0], other = new GameObject("Other");
		GameObject[] buttons = { showHide.btn1, showHide.btnN[0] };
		other.SetActive(false);
		// Null entries in menu and btnN, and a null btn2, must be tolerated.
		showHide.menu = new[] { menu, null, other };
		showHide.btn2 = null;
		showHide.btnN = new[] { buttons[1], null };
		Engine.Step(0.02f);
		Assert.DoesNotContain(buttons, b => b.activeSelf);
		menu.SetActive(true);
		other.SetActive(true);
		menu.SetActive(false);
		// These asserts follow SetActive with no frame step, so the buttons react at once.
		Assert.All(buttons, b => Assert.True(b.activeSelf));
		other.SetActive(false);
		Assert.DoesNotContain(buttons, b => b.activeSelf);
	}

	[Fact]
	public void BreakZoneFlagsCarsByTheZonesTag(){
		Car car = Find<Car>("Car");
		GameObject zone = GameObject.Find("BreakZone");
		// The player entering the zone changes nothing on the car.
		zone.SendMessage("OnTriggerEnter", player.GetComponent<Collider>());
		zone.SendMessage("OnTriggerEnter", car.GetComponent<Collider>());
		Assert.True(car.inBrakeZone && !car.inPlayerZone);
		zone.SendMessage("OnTriggerExit", car.GetComponent<Collider>());
		// The zone's tag decides which flag the car gets: the default gives the brake flag, tank
		// the player flag.
		zone.tag = "tank";
		zone.SendMessage("OnTriggerEnter", car.GetComponent<Collider>());
		Assert.True(car.inPlayerZone && !car.inBrakeZone);
		zone.SendMessage("OnTriggerExit", car.GetComponent<Collider>());
		Assert.False(car.inPlayerZone);
	}
}
