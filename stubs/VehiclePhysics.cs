// Stand-ins for the vehicle physics plug-in: plain components that hold the settings the scripts
// read and write, with no driving simulated.
using UnityEngine;

public class MyPhysicMaterial {
	public PhysicMaterial physicMaterial;
	public CarDynamics.SurfaceType surfaceType;
}

public class CarDynamics : MonoBehaviour {
	public enum SurfaceType { track, grass, sand, offroad, oil }

	public float airDensity = 1.2f;
	public Transform centerOfMass;
	public MyPhysicMaterial[] physicMaterials;
}

public class FuelTank : MonoBehaviour {
	public float currentFuel;
	public float tankCapacity;
}

public class MobileCarController : MonoBehaviour {
	/// <summary>A touch control and the screen texture that draws it.</summary>
	[System.Serializable]
	public class TouchButton {
		public GUITexture texture;
	}

	public bool handbrakeEngaged;
	public TouchButton throttleButton = new TouchButton();
	public TouchButton brakeButton = new TouchButton();
	public TouchButton leftButton = new TouchButton();
	public TouchButton rightButton = new TouchButton();
}

public class Wheel : MonoBehaviour {
	public GameObject model;
}

[System.Serializable]
public class Axle {
	public Wheel leftWheel;
	public Wheel rightWheel;
}

public class Axles : MonoBehaviour {
	public Axle frontAxle = new Axle();
	public Axle rearAxle = new Axle();
}

public class Setup : MonoBehaviour {
	public string filePath;
	/// <summary>Leaves the car as it is.</summary>
	public void LoadSetup() {}
}

public class Drivetrain : MonoBehaviour {}
public class AxisCarController : MonoBehaviour {}
public class MouseCarController : MonoBehaviour {}
public class SoundController : MonoBehaviour {}
