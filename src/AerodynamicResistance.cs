using UnityEngine;

/// <summary>
/// Attach to a vehicle to simulate aerodynamic drag. FixedUpdate.
/// </summary>
public class AerodynamicResistance : MonoBehaviour
{

    private Rigidbody body;//the car's body
	public float Cx = 0.3f;//the car's aerodynamic coefficient
	public float Area = 1.858f;//the car's frontal area in meters^2
	public float dragForce;

    private CarDynamics cardynamics;


    void Start()
    {
        body = GetComponent<Rigidbody>();//this is the car's rigidbody
        cardynamics = GetComponent<CarDynamics>();
    }

	void FixedUpdate()
	{
        // Under about 0.03 m/s, normalized would be unstable, so the drag is zeroed.
        if (body.velocity.sqrMagnitude <= 0.001f)
        {
            dragForce = 0;
        }
        else
        {
            // Drag = ½·Cx·A·ρ·v². With the defaults, ρ = 1.2 and v = 20 m/s: 0.5·0.3·1.858·1.2·400
            // ≈ 133.8 N.
            dragForce = 0.5f * Cx * Area * cardynamics.airDensity * body.velocity.sqrMagnitude;
        }

        // Applied opposite the velocity, so it slows the body without turning it.
        body.AddForce(-dragForce * body.velocity.normalized);
	}

}
