/*
 * Detects trucks entering and leaving the toll booth trigger, shows or hides the payment window
 * through the controller, and animates the entrance barrier when the controller asks.
 */
using UnityEngine;

public class TollStationEntrance : MonoBehaviour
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
        // Only objects whose name contains "Truck" react; any other collider is ignored.
        if (col.gameObject.name.Contains("Truck"))
        {
            tollStationsController.DisplayTollStationWindow();
            // Registers this entrance so the controller's later OpenRamp and CloseRamp calls reach
            // this barrier.
            tollStationsController.entrance = this;
        }
    }

    void OnTriggerExit(Collider col)
    {
        if (col.gameObject.name.Contains("Truck"))
        {
            tollStationsController.CloseTollStationWindow();
        }
    }

    public void OpenRamp()
    {
        rampa[rampa.clip.name].speed = 1;
        rampa.Play();
    }

    public void CloseRamp()
    {
        // Closing reuses the opening clip, starting it at time 1 with speed -1 so it plays
        // backwards.
        rampa[rampa.clip.name].time = 1;
        rampa[rampa.clip.name].speed = -1;
        rampa.Play();
    }
}
