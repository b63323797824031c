using UnityEngine;

public class CareerDestination : MonoBehaviour {

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update ()
    {
	}

    /// <summary>
    /// This matches by name and needs a CareerGameManager on the parent, or GetComponent returns
    /// null and the call throws.
    /// </summary>
    void OnTriggerEnter(Collider collider)
    {
        //When the truck driving connector enters the destination tirgger, do connection and display the job completed message
        if (collider.name == "Trailer Connection Point")
        {
            transform.parent.GetComponent<CareerGameManager>().trailerDelivered();
            transform.parent.GetComponent<CareerGameManager>().displayMessage("Job Completed!", "Continue", false);
        }
	}
}
