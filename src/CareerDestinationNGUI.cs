using UnityEngine;

public class CareerDestinationNGUI : MonoBehaviour {

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update ()
    {
	}

    /// <summary>
    /// This matches by name and needs a TrainingCenterManagerNGUI on the parent, or GetComponent
    /// returns null and the call throws.
    /// </summary>
    void OnTriggerEnter(Collider collider)
    {
        //When the truck driving connector enters the destination tirgger, do connection and display the job completed message
        if (collider.name == "Trailer Connection Point")
        {
            transform.parent.GetComponent<TrainingCenterManagerNGUI>().trailerDelivered();
            transform.parent.GetComponent<TrainingCenterManagerNGUI>().DisplayMessageWindow();
        }
	}
}
