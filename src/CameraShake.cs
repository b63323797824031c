/*
 * Each frame, sets the object's local position on a small circle around a fixed point, driven by
 * accumulated time.
 */
using UnityEngine;

public class CameraShake : MonoBehaviour
{
    private float index;
    private float offsetX = -92.0f;
    private float offsetY = 3.0f;
    private float offsetZ = 133.0f;
    private float amplitudeX = 0.05f;
    private float amplitudeY = 0.05f;
    private float omegaX = 1.0f;
    private float omegaY = 1.0f;

    public void Update()
    {
        index += Time.deltaTime;

        // With amplitude 0.05, x stays between -92.05 and -91.95, and one loop takes about 6.28
        // seconds.
        float x = amplitudeX * Mathf.Cos(omegaX * index) + offsetX;
        float y = amplitudeY * Mathf.Sin(omegaY * index) + offsetY;

        transform.localPosition = new Vector3(x, y, offsetZ);
    }
}
