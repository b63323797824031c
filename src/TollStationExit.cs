/*
 * Reports trucks entering and leaving the exit trigger to the controller, which decides from the
 * payment flag whether this exit barrier opens or closes.
 */
using UnityEngine;

public class TollStationExit : MonoBehaviour
{
    public TollStationsController tollStationsController = null;
    public Animation rampa;

    void Start()
    {
        
    }

    void Update()
    {

    }

    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.name.Contains("Truck"))
        {
            // Assigned before calling, because OpenExit does nothing while exit is null.
            tollStationsController.exit = this;
            tollStationsController.OpenExit();
        }
    }

    void OnTriggerExit(Collider col)
    {
        if (col.gameObject.name.Contains("Truck"))
        {
            // Reassigned on leaving too, so CloseExit acts on this barrier even if another exit
            // registered in between.
            tollStationsController.exit = this;
            tollStationsController.CloseExit();
        }
    }

    public void OpenRamp()
    {
        rampa[rampa.clip.name].speed = 1;
        rampa.Play();
    }

    public void CloseRamp()
    {
        // Reverse playback from time 1, matching the entrance barrier.
        rampa[rampa.clip.name].time = 1;
        rampa[rampa.clip.name].speed = -1;
        rampa.Play();
    }
}
