/*
 * Rearranges the driving controls at scene start when the saved setting "controlType" is 1;
 * otherwise the scene's own layout is left unchanged.
 */
using UnityEngine;

public class ControllerManager : MonoBehaviour 
{
	public GameObject gas;
	public GameObject brake;
	public GameObject rearLeftCamera;
	public GameObject rearRightCamera;
	public GameObject left;
	public GameObject right;
		// Use this for initialization
		void Start () 
		{
					if (PreviewLabs.PlayerPrefs.HasKey ("controlType") == true && (PreviewLabs.PlayerPrefs.GetInt ("controlType") == 1)) 
					{
							gas.transform.position = new Vector3 (0.92f, 0.29f, 0.0f);
							brake.transform.position = new Vector3 (0.92f, 0.07f, 0.0f);
			        		// Camera.rect is in normalized viewport units. Only x and y change
			        		// here, to 0.0 and 0.8 at height 0.39. Width and height are read back
			        		// so the view size is kept.
			        		rearLeftCamera.GetComponent<Camera>().rect = new Rect(0.0f, 0.39f, rearLeftCamera.GetComponent<Camera>().rect.width, rearLeftCamera.GetComponent<Camera>().rect.height);
					        rearRightCamera.GetComponent<Camera>().rect = new Rect(0.8f, 0.39f, rearRightCamera.GetComponent<Camera>().rect.width, rearRightCamera.GetComponent<Camera>().rect.height);
							left.SetActive (true);
							right.SetActive (true);
					}
		}
}
