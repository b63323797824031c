/*
 * Builds the driving setup for a networked truck at start. It wires wheels into axles, adds
 * drivetrain, dynamics, aerodynamic and setup components, and loads a setup file. This happens
 * only for copies not owned locally.
 */
using UnityEngine;

public class Player : MonoBehaviour {
	public GameObject truckMain;
	public Transform centerOfMass;
	public PhysicMaterial[] physicsMaterials;
	public MyPhysicMaterial[] mp;
	public Wheel[] wheels;
	public GameObject[] wheelGO;
	public GameObject[] wheelModel;
	
	private void Start() 
	{
		// A locally owned copy disables this script and adds nothing.
		if(GetComponent<NetworkView>().isMine == true)
		{
			enabled = false;
		}
		else
		{
			// Add all components to this truck and setup data
			Axles ax = truckMain.AddComponent<Axles>();
			ax.frontAxle.leftWheel = wheels[0];
			ax.frontAxle.rightWheel = wheels[1];
			ax.rearAxle.leftWheel = wheels[2];
			ax.rearAxle.rightWheel = wheels[3];
			
			truckMain.AddComponent<Drivetrain>();
			
			CarDynamics cd = truckMain.AddComponent<CarDynamics>();
			cd.centerOfMass = centerOfMass;
			// Exactly five entries are built, so physicsMaterials needs at least five. Each
			// material's lowercased name must match a SurfaceType member, or Enum.Parse throws.
			cd.physicMaterials = new MyPhysicMaterial[5];
			for (int i = 0; i < cd.physicMaterials.Length; i++)
			{
				cd.physicMaterials[i] = new MyPhysicMaterial();
				cd.physicMaterials[i].physicMaterial = physicsMaterials[i];
				cd.physicMaterials[i].surfaceType = (CarDynamics.SurfaceType)System.Enum.Parse(typeof(CarDynamics.SurfaceType), physicsMaterials[i].name.ToLower());
			}
			
			Setup st = truckMain.AddComponent<Setup>();
			st.filePath = "Assets/Multiplayer/Car Setups/multiplayerTruck.txt";
			st.LoadSetup();
			truckMain.AddComponent<AerodynamicResistance>();
			// wheelGO and wheelModel need four entries. The new Wheel components replace the
			// inspector wheels assigned to the axles above, in the order front left, front right,
			// rear left, rear right.
			for (int t = 0; t < 4; t++)
			{
				Wheel w = wheelGO[t].AddComponent<Wheel>();
				w.model = wheelModel[t];
				if(t==0)
					ax.frontAxle.leftWheel = w;
				if(t==1)
					ax.frontAxle.rightWheel = w;
				if(t==2)
					ax.rearAxle.leftWheel = w;
				if(t==3)
					ax.rearAxle.rightWheel = w;
			}
		}
	}
	
	private void Update()
	{
	}
}
