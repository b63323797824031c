/*
 * Exercises the camera, drag and coupling components. Each test builds bare GameObjects, advances
 * time with Engine.Step or Host.Frames, and compares transforms, forces and joint settings with
 * fixed expectations. Trailer and Hitch assemble the two halves of a coupling: a kinematic trailer
 * root with a child connection point, and a truck root with a child hitch. The hitch tests then
 * only have to send trigger messages.
 */
using UnityEngine;
using Xunit;

/// <summary>Cameras, aerodynamic drag, hitching and the tow connector.</summary>
public class VehicleTests {
	static void Near(Vector3 expected, Vector3 actual, float tolerance = 0.01f) {
		Assert.True(Vector3.Distance(expected, actual) < tolerance, "expected " + expected + " but was " + actual);
	}

	[Fact]
	public void SmoothFollowSettlesBehindAndAboveTheTargetAndSwingsRoundWhenItTurns() {
		Host.Fresh();
		CameraSmoothFollow follow = new GameObject("Camera").AddComponent<CameraSmoothFollow>();
		follow.target = new GameObject("Truck").transform;
		Host.Frames(10, 0.1f);
		// A target at the origin facing +z puts the settled camera 10 behind and 5 above, looking
		// down along (0, -5, 10).
		Near(new Vector3(0, 5, -10), follow.transform.position);
		Near(new Vector3(0, -5, 10).normalized, follow.transform.forward);
		follow.target.rotation = Quaternion.Euler(0, 90, 0);
		Engine.Step(0.1f);
		// One 0.1 s step after the 90° turn moves x only part of the way toward -10, so the camera
		// swings round instead of snapping.
		Assert.InRange(follow.transform.position.x, -9, -0.1f);
		Host.Frames(10, 0.1f);
		Near(new Vector3(-10, 5, 0), follow.transform.position);
	}

	[Fact]
	public void ShakeCirclesItsOffset() {
		Host.Fresh();
		CameraShake shake = new GameObject("Camera").AddComponent<CameraShake>();
		Host.Frames(1.5f);
		// The expected offset lies on a circle of radius 0.05 around the base local position, at
		// angle 1.5 for the 1.5 passed to Host.Frames.
		Near(new Vector3(-92 + 0.05f * Mathf.Cos(1.5f), 3 + 0.05f * Mathf.Sin(1.5f), 133), shake.transform.localPosition, 1e-4f);
	}

	[Fact]
	public void LookAtTurnsAndZoomsToTheScreenAndBack() {
		Host.Fresh();
		GameObject cab = new GameObject("Cab");
		cab.transform.rotation = Quaternion.Euler(0, 30, 0);
		DisplayLookAt look = new GameObject("Camera").AddComponent<DisplayLookAt>();
		Camera camera = look.gameObject.AddComponent<Camera>();
		look.transform.parent = cab.transform;
		look.targetZaslon = new GameObject("Screen").transform;
		look.targetZaslon.position = new Vector3(10, 0, 0);
		look.fovZaslon = 30;
		Engine.Step(0.5f);
		look.PoglejVZaslon();
		Host.Frames(15);
		// The screen sits at (10, 0, 0) and the camera at the origin, so looking at it means
		// facing +x.
		Near(new Vector3(1, 0, 0), look.transform.forward);
		Assert.Equal(30, camera.fieldOfView, 2);
		look.ResetirajPogled();
		Host.Frames(15);
		// Resetting returns the view to the cab's forward at 30° and the field of view to 60.
		Near(cab.transform.forward, look.transform.forward);
		Assert.Equal(60, camera.fieldOfView, 2);
	}

	[Fact]
	public void DragOpposesTheMotionAndIsZeroAtRest() {
		Host.Fresh();
		GameObject car = new GameObject("Car");
		Rigidbody body = car.AddComponent<Rigidbody>();
		body.mass = 1000;
		body.velocity = new Vector3(0, 0, 20);
		car.AddComponent<CarDynamics>();
		AerodynamicResistance drag = car.AddComponent<AerodynamicResistance>();
		Engine.Step(0.02f);
		Assert.Equal(133.8f, drag.dragForce, 1);
		// A force of 133.8 on 1000 kg for 0.02 s removes about 0.0027 from 20, hence the narrow
		// range.
		Assert.InRange(body.velocity.z, 19.99f, 19.9999f);
		body.velocity = Vector3.zero;
		Engine.Step(0.02f);
		Assert.Equal(0, drag.dragForce);
		Assert.Equal(Vector3.zero, body.velocity);
	}

	static Collider Trailer() {
		GameObject trailer = new GameObject("Trailer");
		trailer.AddComponent<Rigidbody>().isKinematic = true;
		Collider point = new GameObject("Trailer Connection Point").AddComponent<Collider>();
		point.transform.parent = trailer.transform;
		return point;
	}

	static T Hitch<T>(string truckName) where T : Component, new() {
		GameObject truck = new GameObject(truckName);
		truck.AddComponent<Rigidbody>();
		T hitch = new GameObject("Hitch").AddComponent<T>();
		hitch.transform.parent = truck.transform;
		Engine.Step(0.02f);
		return hitch;
	}

	[Fact]
	public void HitchJoinsTheTrailerOnceWithTheJointSettingsOfTheTruck() {
		Host.Fresh();
		UITexture icon = new GameObject("Truck And Trailer Icon").AddComponent<UITexture>();
		TrailerConnectionController hitch = Hitch<TrailerConnectionController>("Truck 1");
		Collider point = Trailer();
		// A Trailer Wheel collider makes no joint. Entering twice with the connection point still
		// leaves a single joint, bound to the trailer root's body.
		hitch.SendMessage("OnTriggerEnter", Host.Enter(hitch, "Trailer Wheel"));
		Assert.Null(hitch.transform.root.GetComponent<CharacterJoint>());
		hitch.SendMessage("OnTriggerEnter", point);
		hitch.SendMessage("OnTriggerEnter", point);
		CharacterJoint joint = hitch.transform.root.GetComponent<CharacterJoint>();
		Assert.Single(hitch.transform.root.GetComponentsInChildren<CharacterJoint>());
		Assert.Same(point.transform.root.GetComponent<Rigidbody>(), joint.connectedBody);
		Assert.False(joint.connectedBody.isKinematic);
		Assert.Equal(new Vector3(0.01157027f, 1.408473f, -1.504915f), joint.anchor);
		Assert.Equal(new[] { -5f, 5f, 110f, 0f }, new[] { joint.lowTwistLimit.limit, joint.highTwistLimit.limit, joint.swing1Limit.limit, joint.swing2Limit.limit });
		Assert.Equal(25000, joint.breakForce);
		Assert.Equal(250000, joint.breakTorque);
		Assert.Equal(7, icon.depth);

		// A truck root named Truck 2 gets a different anchor from Truck 1, so the anchor follows
		// the root's name.
		Host.Fresh();
		hitch = Hitch<TrailerConnectionController>("Truck 2");
		hitch.SendMessage("OnTriggerEnter", Trailer());
		Assert.Equal(new Vector3(0, 0.74f, -5), hitch.transform.root.GetComponent<CharacterJoint>().anchor);
	}

	[Fact]
	public void OnlineHitchHoldsMoreAndSetsTheConnectedAnchor() {
		Host.Fresh();
		TrailerConnectionMP hitch = Hitch<TrailerConnectionMP>("MP US Truck(Clone)");
		hitch.SendMessage("OnTriggerEnter", Trailer());
		hitch.SendMessage("OnTriggerEnter", Trailer());
		CharacterJoint joint = hitch.transform.root.GetComponent<CharacterJoint>();
		Assert.Single(hitch.transform.root.GetComponentsInChildren<CharacterJoint>());
		// Compared with the offline hitch the break force is far higher, and the two anchor
		// vectors appear in swapped roles.
		Assert.Equal(1500000, joint.breakForce);
		Assert.Equal(new Vector3(0, 0.74f, -5), joint.anchor);
		Assert.Equal(new Vector3(0.01157027f, 1.408473f, -1.504915f), joint.connectedAnchor);
		Assert.Equal(110, joint.swing1Limit.limit);
	}

	[Fact]
	public void TowConnectorKeepsTheTruckBodyAndConnectsThenLetsGo() {
		Host.Fresh();
		GameObject towed = new GameObject("Towed");
		Rigidbody rb = towed.AddComponent<Rigidbody>();
		rb.isKinematic = true;
		FixedJoint fixedJoint = towed.AddComponent<FixedJoint>();
		TestConnector connector = towed.AddComponent<TestConnector>();
		connector.towConnectionPoint = new GameObject("Tow Point").transform;
		connector.towConnectionPoint.position = new Vector3(1, 2, 3);
		connector.towConnectionPoint.rotation = Quaternion.Euler(0, 45, 0);
		Engine.Step(0.02f);
		GameObject truck = new GameObject("Truck 1");
		Collider bumper = new GameObject("Bumper").AddComponent<Collider>();
		Rigidbody truckBody = bumper.gameObject.AddComponent<Rigidbody>();
		bumper.transform.parent = truck.transform;
		connector.SendMessage("OnTriggerEnter", bumper);
		// The body picked up is the one on the bumper itself; the Truck 1 root carries none.
		Assert.Same(truckBody, connector.truckRb);

		connector.connect();
		Near(new Vector3(1, 2, 3), towed.transform.position);
		Assert.Equal(45, towed.transform.eulerAngles.y, 3);
		// The body stays kinematic 0.1 s after connecting but not after 0.25 s. By then the fixed
		// joint and the towed object itself are destroyed, which Unity's == reports as null.
		Engine.Step(0.1f);
		Assert.True(rb.isKinematic);
		Engine.Step(0.15f);
		Assert.False(rb.isKinematic);
		Assert.True(fixedJoint == null);
		Assert.True(towed == null);
	}
}
