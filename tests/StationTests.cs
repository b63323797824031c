/*
 * Checks the roadside and dashboard components against the career save in PreviewLabs.PlayerPrefs.
 * Stations charge careerMoney and change fuel or ramps, while the dashboard widgets read a
 * FuelTank or the truck root and write fuel and distance back. Persistence tests keep the string
 * from the first Host.Fresh, pass it back later and read what was stored.
 */
using System;
using UnityEngine;
using Xunit;
using PlayerPrefs = PreviewLabs.PlayerPrefs;

/// <summary>Gas stations, toll stations and the dashboard.</summary>
public class StationTests {
	static FuelTank Tank(float fuel, float capacity) {
		FuelTank tank = new GameObject("FuelTank").AddComponent<FuelTank>();
		tank.currentFuel = fuel;
		tank.tankCapacity = capacity;
		return tank;
	}

	[Fact]
	public void GasStationRefillsForFiveHundredOrLeavesTheWindowOpen() {
		Host.Fresh();
		FuelTank tank = Tank(100, 700);
		GasStation station = Host.Build<GasStation>("Gas Station");
		Engine.Step(0.02f);
		// With 300 against a cost of 500 the refill is refused, so fuel stays at 100 and the
		// window remains open.
		PlayerPrefs.SetInt("careerMoney", 300);
		Host.Enter(station, "Player Truck");
		station.RefillButtonPressed();
		Assert.Equal(100, tank.currentFuel);
		Assert.True(station.refillWindow.activeSelf);
		// At 1200 the refill goes through: 1200 - 500 leaves 700, and the tank is filled to its
		// 700 capacity.
		PlayerPrefs.SetInt("careerMoney", 1200);
		station.RefillButtonPressed();
		Assert.Equal(700, tank.currentFuel);
		Assert.Equal(700, PlayerPrefs.GetInt("careerMoney"));
		Assert.Equal("Money: $700.00", station.moneyLabel.text);
		Assert.False(station.refillWindow.activeSelf);
	}

	[Fact]
	public void TollOpensTheEntranceAndTheExitOnlyOncePaid() {
		Host.Fresh();
		TollStationsController toll = Host.Build<TollStationsController>("Toll Stations");
		TollStationEntrance entrance = Host.Build<TollStationEntrance>("Entrance");
		TollStationExit exit = Host.Build<TollStationExit>("Exit");
		entrance.tollStationsController = exit.tollStationsController = toll;
		entrance.rampa.clip = new AnimationClip { name = "Ramp" };
		exit.rampa.clip = new AnimationClip { name = "Ramp" };
		toll.tollStationWindow.SetActive(false);
		Engine.Step(0.02f);
		PlayerPrefs.SetInt("careerMoney", 1000);

		// A Car at the entrance and the truck at the unpaid exit change nothing; only after the
		// Player Truck reaches the entrance does the window open.
		Host.Enter(entrance, "Car");
		Assert.False(toll.tollStationWindow.activeSelf);
		Host.Enter(exit, "Player Truck");
		Assert.False(exit.rampa.isPlaying);
		Host.Enter(entrance, "Player Truck");
		Assert.True(toll.tollStationWindow.activeSelf);
		// Paying takes 100, turning 1000 into 900, and raises the entrance ramp by playing its
		// clip forward.
		toll.PayTollButtonPressed();
		Assert.Equal(900, PlayerPrefs.GetInt("careerMoney"));
		Assert.Equal("Money: $900.00", toll.moneyLabel.text);
		Assert.True(entrance.rampa.isPlaying);
		Assert.Equal(1, entrance.rampa["Ramp"].speed);
		Assert.False(toll.tollStationWindow.activeSelf);

		Collider truck = Host.Enter(exit, "Player Truck");
		Assert.True(exit.rampa.isPlaying);
		Assert.Equal(1, exit.rampa["Ramp"].speed);
		// Leaving the exit plays the clip backwards from its end, and a second entry leaves it
		// lowering instead of raising it again.
		exit.SendMessage("OnTriggerExit", truck);
		Assert.Equal(-1, exit.rampa["Ramp"].speed);
		Assert.Equal(1, exit.rampa["Ramp"].time);
		Host.Enter(exit, "Player Truck");
		Assert.Equal(-1, exit.rampa["Ramp"].speed);
	}

	[Fact]
	public void FuelDisplayShowsTheSavedFuelAndSavesItEveryThirtySeconds() {
		string data = Host.Fresh();
		PlayerPrefs.SetFloat("euTruckFuel", 450);
		// The tank holds 700 but the label shows the saved 450, so the display reads the save, not
		// the tank.
		FuelTank tank = Tank(700, 700);
		DisplayCurrentFuel display = new GameObject("Fuel Label").AddComponent<DisplayCurrentFuel>();
		UILabel label = display.gameObject.AddComponent<UILabel>();
		Engine.Step(0.5f);
		Assert.Equal("450.0 l", label.text);
		tank.currentFuel = 300;
		// After Host.Frames(20) the save still holds 450; ten more reach the thirty seconds named
		// by the test, and the reload shows 300 was written.
		Host.Frames(20);
		Assert.Equal(450, PlayerPrefs.GetFloat("euTruckFuel"));
		Host.Frames(10);
		Host.Fresh(data);
		Assert.Equal(300, PlayerPrefs.GetFloat("euTruckFuel"));
	}

	[Fact]
	public void FuelGaugeShowsTheTanksFill() {
		Host.Fresh();
		Tank(30, 120);
		UISlider slider = new GameObject("Fuel Gauge").AddComponent<UISlider>();
		slider.gameObject.AddComponent<GetCurrentFuel>();
		// 30 of 120 litres gives a slider fill of 0.25.
		Engine.Step(0.02f);
		Assert.Equal(0.25f, slider.value);
	}

	[Fact]
	public void DistanceCountsKilometresTheRootMovesAndSavesThem() {
		string data = Host.Fresh();
		GameObject truck = new GameObject("Truck");
		GameObject dashboard = new GameObject("Distance Label");
		dashboard.transform.parent = truck.transform;
		UILabel label = dashboard.AddComponent<UILabel>();
		dashboard.AddComponent<DistanceTraveled>();
		Engine.Step(0.02f);
		// The label sits on a child, but the root's 1500-unit move is what is counted, shown as
		// 1.5 km.
		truck.transform.position = new Vector3(0, 0, 1500);
		Engine.Step(0.02f);
		Assert.Equal("1.5 km", label.text);
		Host.Frames(30);
		Host.Fresh(data);
		Assert.Equal(1.5f, PlayerPrefs.GetFloat("distanceTravelled"), 3);
	}

	[Fact]
	public void ClockShowsTheTimeOfDay() {
		Host.Fresh();
		UILabel label = new GameObject("Clock").AddComponent<UILabel>();
		label.gameObject.AddComponent<CurrentTime>();
		// Both the time before and after the step are accepted, so a minute changing during the
		// step doesn't fail the test.
		string before = DateTime.Now.ToShortTimeString();
		Engine.Step(0.02f);
		Assert.Contains(label.text, new[] { before, DateTime.Now.ToShortTimeString() });
	}

	[Fact]
	public void HandBrakeTogglesTheBrakeTheLeverAndTheWarning() {
		Host.Fresh();
		Application.LoadLevel("LevelEditor");
		MobileCarController truck = new GameObject("Truck 1 With 3D Display(Clone)").AddComponent<MobileCarController>();
		HandBrake3D lever = Host.Build<HandBrake3D>("Hand Brake");
		TweenRotation tween = lever.gameObject.AddComponent<TweenRotation>();
		Engine.Step(0.02f);
		// The first press engages the brake, runs the lever tween in reverse and hides the
		// warning; the second releases it and shows the warning.
		lever.HandBrake();
		Assert.True(truck.handbrakeEngaged);
		Assert.Equal(-1, tween.direction);
		Assert.False(lever.warningLabel.activeSelf);
		lever.HandBrake();
		Assert.False(truck.handbrakeEngaged);
		Assert.True(lever.warningLabel.activeSelf);
	}
}
