/*
 * xUnit tests that play the career scripts through Host, Scene and Engine. Each test starts with
 * Host.Fresh, builds a manager, and drives it with trigger entries (Host.Enter) and with button
 * presses (Host.Press or the manager's own methods). It then checks the shown texts, the active
 * flags and the money kept under the PlayerPrefs key careerMoney. Depot and TrainingCentre give a
 * manager the rigidbody, renderer, destinations and trailers its code reads, and take one 0.02
 * engine step before returning. The PlayerPrefs alias picks the PreviewLabs class, where the
 * scripts keep money, colour and garage state.
 */
using System.Globalization;
using UnityEngine;
using Xunit;
using PlayerPrefs = PreviewLabs.PlayerPrefs;

/// <summary>The career depot, the European roads career and the training centre.</summary>
public class CareerTests {
	static CareerGameManager Depot() {
		CareerGameManager depot = Host.Build<CareerGameManager>("Career Game Manager");
		// The trailer gets a Rigidbody because a failed mission is checked through its isKinematic
		// flag.
		depot.trailer.AddComponent<Rigidbody>();
		depot.truckMaterial.AddComponent<Renderer>();
		// The spawn point (5, 0, 5) is where accepting a job, or failing one, must put the
		// trailer.
		depot.trailerSpawnPoint.position = new Vector3(5, 0, 5);
		depot.destinations = new[] { Scene.Part<CareerDestination>("Warehouse", depot).gameObject };
		// Starts hidden so the first test can see Accept! switch it on.
		depot.destinations[0].SetActive(false);
		depot.trailers = new[] { new GameObject("Container") };
		Engine.Step(0.02f);
		return depot;
	}

	[Fact]
	public void DepotOffersAJobToThePlayerTruckAndPaysEachDelivery() {
		Host.Fresh();
		CareerGameManager depot = Depot();
		// A Trailer entering gets no offer; only an object named Player Truck shows the job and
		// its Accept! button.
		Host.Enter(depot, "Trailer");
		Assert.DoesNotContain("Accept!", Host.Texts());
		Host.Enter(depot, "Player Truck");
		Assert.Contains("Destination: \nWarehouse", Host.Texts());
		Host.Press("Accept!");
		Assert.True(depot.onMission);
		Assert.True(depot.destinations[0].activeSelf);
		Assert.Equal(new Vector3(5, 0, 5), depot.trailer.transform.position);
		// Entering the destination with the connection point pays 1500 and closes the job, hiding
		// the trailer.
		Host.Enter(depot.destinations[0].transform, "Trailer Connection Point");
		Assert.Equal(1500, PlayerPrefs.GetInt("careerMoney"));
		Assert.Contains("Money: $1500", Host.Texts());
		Assert.Contains("Job Completed!", Host.Texts());
		Assert.False(depot.trailer.activeSelf);
		// A second entry pays again without a new Accept!: 1500 + 1500 = 3000.
		Host.Enter(depot.destinations[0].transform, "Trailer Connection Point");
		Assert.Equal(3000, PlayerPrefs.GetInt("careerMoney"));
	}

	[Fact]
	public void GarageIsBoughtOnlyWithFifteenThousandAndOnlyByBuy() {
		Host.Fresh();
		CareerGameManager depot = Depot();
		GarageEntryAndBuyPoint garage = Scene.Part<GarageEntryAndBuyPoint>("Garage", depot);
		PlayerPrefs.SetInt("careerMoney", 3000);
		Host.Enter(garage, "Player Truck");
		Assert.Contains("Property: Garage\nCost: $15.000", Host.Texts());
		// With 3000 against the 15000 price, Buy closes the offer without buying, so the doors are
		// still there after the next delivery.
		Host.Press("Buy");
		Assert.DoesNotContain("Buy", Host.Texts());
		PlayerPrefs.SetInt("careerMoney", 15000);
		Host.Enter(depot, "Player Truck");
		Host.Press("Accept!");
		Host.Enter(depot.destinations[0].transform, "Trailer Connection Point");
		Host.Press("Continue");
		// Delivery lifts 15000 to 16500, yet garageDoor1 stays active, so money alone does not buy
		// the garage.
		Assert.Equal(16500, PlayerPrefs.GetInt("careerMoney"));
		Assert.True(depot.garageDoor1.activeSelf);
		Host.Enter(garage, "Player Truck");
		// Buy spends 15000: 16500 - 15000 = 1500, and all three doors go.
		Host.Press("Buy");
		Assert.False(depot.garageDoor1.activeSelf || depot.garageDoor2.activeSelf || depot.garageDoor3.activeSelf);
		Assert.Equal(1500, PlayerPrefs.GetInt("careerMoney"));
		Assert.Contains("Money: $1500", Host.Texts());
	}

	[Fact]
	public void ResprayNeedsTheMoneyAndTheColourComesBackOnTheNextStart() {
		string data = Host.Fresh();
		CareerGameManager depot = Depot();
		Host.Enter(Scene.Part<GarageTruckResprayPoint>("Respray", depot), "Player Truck");
		// Pressing the colour button moves to the next colour, so the label now reads Green.
		Host.Press("Color: Blue");
		Assert.Contains("Color: Green", Host.Texts());
		PlayerPrefs.SetInt("careerMoney", 2000);
		// At 2000 the respray is refused and the truck texture stays unset.
		Host.Press("Accept");
		Assert.Null(depot.truckMaterial.GetComponent<Renderer>().material.GetTexture("_MainTex"));
		PlayerPrefs.SetInt("careerMoney", 2500);
		// At 2500 it goes through and costs exactly that, leaving 0.
		Host.Press("Accept");
		Assert.Same(depot.greenTex, depot.truckMaterial.GetComponent<Renderer>().material.GetTexture("_MainTex"));
		Assert.Equal(0, PlayerPrefs.GetInt("careerMoney"));

		// Restarts with the value the first Fresh returned; the new depot must put the stored
		// green texture back on its own.
		Host.Fresh(data);
		depot = Depot();
		Assert.Same(depot.greenTex, depot.truckMaterial.GetComponent<Renderer>().material.GetTexture("_MainTex"));
	}

	[Fact]
	public void ABrokenHitchFailsTheMissionAndParksTheTrailer() {
		Host.Fresh();
		CareerGameManager depot = Depot();
		Host.Enter(depot, "Player Truck");
		Host.Press("Accept!");
		// A joint break on a controller added to the trailer fails the job: no pay, and the
		// trailer is hidden and made kinematic.
		depot.trailer.AddComponent<ColliderBreakController>().SendMessage("OnJointBreak", 25000f);
		Assert.Contains("Mission failed!\nCargo destroyed!", Host.Texts());
		Assert.False(depot.onMission);
		Assert.False(depot.trailer.activeSelf);
		Assert.True(depot.trailer.GetComponent<Rigidbody>().isKinematic);
		Assert.Equal(0, PlayerPrefs.GetInt("careerMoney"));
	}

	[Fact]
	public void EuropeanRoadsShowTheMoneyFromTheStartAndRunTheDepotsJobs() {
		Host.Fresh();
		EuropeanRoadsCareerGameManager career = Host.Build<EuropeanRoadsCareerGameManager>("Career Game Manager");
		career.trailer.AddComponent<Rigidbody>();
		career.truckMaterial.AddComponent<Renderer>();
		career.trailerSpawnPoint.position = new Vector3(5, 0, 5);
		career.destinations = new[] { Scene.Part<EuropeanRoadsCareerDestination>("Port", career).gameObject };
		career.trailers = new[] { new GameObject("Container") };
		Engine.Step(0.02f);
		Assert.Contains("Money: $0", Host.Texts());
		Host.Enter(career, "Player Truck");
		Host.Press("Accept!");
		// The trailer is moved off the spawn point so the later check shows that a failed job puts
		// it back at (5, 0, 5).
		career.trailer.transform.position = Vector3.zero;
		// Here the break controller sits on the truck, not the trailer, and still fails the
		// mission.
		career.truck.AddComponent<ColliderBreakController>().SendMessage("OnJointBreak", 25000f);
		Assert.Contains("Mission failed!\nCargo destroyed!", Host.Texts());
		Assert.False(career.onMission || career.trailer.activeSelf);
		Assert.True(career.trailer.GetComponent<Rigidbody>().isKinematic);
		Assert.Equal(new Vector3(5, 0, 5), career.trailer.transform.position);
		Host.Press("Continue");
		Host.Enter(career, "Player Truck");
		Host.Press("Accept!");
		Host.Enter(career.destinations[0].transform, "Trailer Connection Point");
		Assert.Contains("Money: $1500", Host.Texts());
		Assert.Contains("Job Completed!", Host.Texts());

		GarageEntryAndBuyPoint garage = Scene.Part<GarageEntryAndBuyPoint>("Garage", career);
		Host.Enter(garage, "Player Truck");
		Assert.Contains("Property: Garage\nCost: $15.000", Host.Texts());
		Host.Press("Buy");
		Assert.Equal(1500, PlayerPrefs.GetInt("careerMoney"));
		PlayerPrefs.SetInt("careerMoney", 16500);
		Host.Enter(garage, "Player Truck");
		// OnTriggerExit with a null collider must hide the Buy button again.
		garage.SendMessage("OnTriggerExit", (Collider)null);
		Assert.DoesNotContain("Buy", Host.Texts());
		Host.Enter(garage, "Player Truck");
		Host.Press("Buy");
		// Buying at 16500 sets careerGarageDemo and leaves 16500 - 15000 = 1500.
		Assert.True(PlayerPrefs.GetBool("careerGarageDemo"));
		Assert.Contains("Money: $1500", Host.Texts());

		GarageTruckResprayPoint respray = Scene.Part<GarageTruckResprayPoint>("Respray", career);
		Host.Enter(respray, "Player Truck");
		respray.SendMessage("OnTriggerExit", (Collider)null);
		Assert.DoesNotContain("Accept", Host.Texts());
		Host.Enter(respray, "Player Truck");
		Host.Press("Color: Blue");
		PlayerPrefs.SetInt("careerMoney", 2500);
		Host.Press("Accept");
		Assert.Same(career.greenTex, career.truckMaterial.GetComponent<Renderer>().material.GetTexture("_MainTex"));
		// Green is stored as colour 1 after paying 2500.
		Assert.Equal(1, PlayerPrefs.GetInt("truckColor"));
		Assert.Equal(0, PlayerPrefs.GetInt("careerMoney"));
	}

	static TrainingCenterManagerNGUI TrainingCentre(string truckName = "Truck 1") {
		TrainingCenterManagerNGUI centre = Host.Build<TrainingCenterManagerNGUI>("Training Center Manager NGUI");
		// The truck name is a parameter because the respray window depends on it, as
		// TruckTwoGetsNoResprayWindow checks.
		centre.truck.name = truckName;
		centre.trailer.AddComponent<Rigidbody>();
		centre.truckMaterial.AddComponent<Renderer>();
		centre.destinations = new[] { Scene.Part<CareerDestinationNGUI>("Harbour", centre).gameObject };
		centre.trailers = new[] { new GameObject("Container") };
		// Hidden first so the test can see it appear once the jobs run out.
		centre.noMoreJobsLabel.SetActive(false);
		Engine.Step(0.02f);
		return centre;
	}

	[Fact]
	public void TrainingCentreOffersCappedJobsAndPaysTheOfferOnDelivery() {
		Host.Fresh();
		TrainingCenterManagerNGUI centre = TrainingCentre();
		Host.Enter(centre, "Player Truck");
		Assert.True(centre.jobSelectionWindow.activeSelf);
		Assert.StartsWith("Cargo to deliver: a trailer full of ", centre.cargoToDeliverLabel.text);
		Assert.Equal("Job description: deliver the trailer from park spot to the Harbour", centre.jobDescriptionLabel.text);
		centre.NextJob();
		centre.NextJob();
		// After two NextJob calls the offer shown must lie between 1525 and 2049.
		int offer = Scene.Money(centre.moneyOfferLabel.text);
		Assert.InRange(offer, 1525, 2049);
		Assert.False(centre.noMoreJobsLabel.activeSelf);
		// Three more calls, five in all, run out of jobs: the no-more-jobs label shows and the
		// next-job button hides, and the last offer shown is kept for the payment check.
		centre.NextJob();
		centre.NextJob();
		centre.NextJob();
		Assert.True(centre.noMoreJobsLabel.activeSelf);
		Assert.False(centre.nextJobButton.activeSelf);
		offer = Scene.Money(centre.moneyOfferLabel.text);

		centre.AcceptJob();
		Assert.Equal("Current destination: Harbour", centre.currentDestinationLabel.text);
		Assert.True(centre.trailer.activeSelf);
		Host.Enter(centre.destinations[0].transform, "Trailer Connection Point");
		// The delivery pays exactly the accepted offer.
		Assert.Equal(offer, PlayerPrefs.GetInt("careerMoney"));
		// Uses en-US currency format: an offer of 1600 must read "$1,600.00 has been transfered to
		// your bank account."
		Assert.Equal(string.Format(new CultureInfo("en-US"), "{0:C} has been transfered to your bank account.", offer), centre.transferedMoneyLabel.text);
		Assert.True(centre.nextJobButton.activeSelf);
	}

	[Fact]
	public void TrainingCentreTrailerDestroyedGarageAndRespray() {
		Host.Fresh();
		TrainingCenterManagerNGUI centre = TrainingCentre();
		Host.Enter(centre, "Player Truck");
		centre.AcceptJob();
		// The NGUI break controller with force 1 is enough to fail the job and open the destroyed
		// window.
		centre.trailer.AddComponent<ColliderBreakControllerNGUI>().SendMessage("OnJointBreak", 1f);
		Assert.True(centre.trailerDestroyedWindow.activeSelf);
		Assert.False(centre.onMission);

		PlayerPrefs.SetInt("careerMoney", 40000);
		Scene.Part<GarageBuyPointNGUI>("Garage", centre).SendMessage("OnTriggerEnter", (Collider)null);
		// With 40000 the purchase only closes the window, and door 1 stays.
		centre.BuyGarage();
		Assert.False(centre.garageBuyWindow.activeSelf);
		Assert.True(centre.garageDoor1.activeSelf);
		PlayerPrefs.SetInt("careerMoney", 60000);
		// With 60000 it goes through at 50000, leaving 10000 and hiding door 1 and the buy
		// indicator.
		centre.BuyGarage();
		Assert.Equal(10000, PlayerPrefs.GetInt("careerMoney"));
		Assert.False(centre.garageDoor1.activeSelf || centre.garageBuyIndicator.activeSelf);

		centre.resprayWindow.SetActive(false);
		Scene.Part<GarageTruckResprayPointNGUI>("Respray", centre).SendMessage("OnTriggerEnter", (Collider)null);
		Assert.True(centre.resprayWindow.activeSelf);
		// One colour press selects green, and the respray costs 3500 here: 10000 - 3500 = 6500.
		centre.ResprayColorButtonPressed();
		centre.ResprayButtonPressed();
		Assert.Equal(6500, PlayerPrefs.GetInt("careerMoney"));
		Assert.Same(centre.greenTex, centre.truckMaterial.GetComponent<Renderer>().material.GetTexture("_MainTex"));
	}

	[Fact]
	public void TruckTwoGetsNoResprayWindow() {
		Host.Fresh();
		TrainingCenterManagerNGUI centre = TrainingCentre("Truck 2");
		centre.resprayWindow.SetActive(false);
		// For a truck named Truck 2 the call leaves the window hidden.
		centre.DisplayResprayWindow();
		Assert.False(centre.resprayWindow.activeSelf);
	}
}
