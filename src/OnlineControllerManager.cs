/*
 * At start, control type 1 moves the on-screen gas and brake and shifts both rear-camera viewports
 * to a vertical offset of 0.39, keeping their size. It also shows the left and right buttons; with
 * any other setting, the layout is left unchanged.
 */
using UnityEngine;

public class OnlineControllerManager : MonoBehaviour {
	
	public GameObject gas;
	public GameObject brake;
	public GameObject rearLeftCamera;
	public GameObject rearRightCamera;
	public GameObject left;
	public GameObject right;

	void Start (){
		if (PreviewLabs.PlayerPrefs.HasKey("controlType") && PreviewLabs.PlayerPrefs.GetInt("controlType") == 1){
			gas.transform.position = new Vector3(0.92f, 0.29f, 0);
			brake.transform.position = new Vector3(0.92f, 0.07f, 0);
			rearLeftCamera.GetComponent<Camera>().rect = new Rect(0, 0.39f, rearLeftCamera.GetComponent<Camera>().rect.width, rearLeftCamera.GetComponent<Camera>().rect.height);
			rearRightCamera.GetComponent<Camera>().rect = new Rect(0.8f, 0.39f, rearRightCamera.GetComponent<Camera>().rect.width, rearRightCamera.GetComponent<Camera>().rect.height);
			left.SetActive(true);
			right.SetActive(true);
		}
	}
}
