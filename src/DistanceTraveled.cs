/*
 * Adds up how far the root object moves, shows the total in kilometres on the attached UILabel,
 * and keeps it in PreviewLabs.PlayerPrefs by loading it at start and saving it every 30 seconds.
 */
using UnityEngine;

public class DistanceTraveled : MonoBehaviour
{
	public float distanceTraveled;
	
	public Vector3 lastPosition;
	
	public UILabel distanceLabel;
	
	
	void Start ()
	{
		//Check if the saved distance exists, if not set it to default
		if(!PreviewLabs.PlayerPrefs.HasKey("distanceTravelled")) 
		{
			PreviewLabs.PlayerPrefs.SetFloat("distanceTravelled", 0);
			PreviewLabs.PlayerPrefs.Flush();
		}
		else
			distanceTraveled = PreviewLabs.PlayerPrefs.GetFloat("distanceTravelled");
		
		distanceLabel = this.gameObject.GetComponent<UILabel>();
		
		lastPosition = transform.root.position;
		
		//Save the distance traveled every 30 seconds
		InvokeRepeating("SaveDistanceTravelled", 0.0f, 30.0f);
	}
	
	void Update ()
	{
		// The per-frame move is divided by 1000 for the km label, so a 5-unit move adds 0.005.
		distanceTraveled += Vector3.Distance(transform.root.position, lastPosition) / 1000;
		
		distanceLabel.text = distanceTraveled.ToString("F1") + " km";
		
		lastPosition = transform.root.position;
	}
	
	void SaveDistanceTravelled()
	{
		PreviewLabs.PlayerPrefs.SetFloat("distanceTravelled", distanceTraveled);
		PreviewLabs.PlayerPrefs.Flush();
	}
}
