/*
 * Tracks whether the current truck has paid, charging the saved career money and driving both
 * barriers. The trigger scripts assign entrance and exit, and the paid flag gates closing the
 * entrance and opening and closing the exit.
 */
using UnityEngine;

public class TollStationsController : MonoBehaviour
{
    public GameObject tollStationWindow = null;
    public TollStationEntrance entrance = null;
    public TollStationExit exit = null;
    public UILabel moneyLabel = null;
    bool hasPaidTheToll = false;

    void Start()
    {
        hasPaidTheToll = false;
    }

    void Update()
    {

    }

    public void PayTollButtonPressed()
    {
        entrance.OpenRamp();
        // The window closes before the flag is set, so this call leaves the ramp open; it closes
        // when the truck leaves the entrance trigger.
        CloseTollStationWindow();
        // Deducts 100, for example 500 becomes 400, then Flush saves it.
        PreviewLabs.PlayerPrefs.SetInt("careerMoney", PreviewLabs.PlayerPrefs.GetInt("careerMoney") - 100);
        PreviewLabs.PlayerPrefs.Flush();
        moneyLabel.text = string.Format("Money: {0:C}", PreviewLabs.PlayerPrefs.GetInt("careerMoney"));
        hasPaidTheToll = true;
    }

    public void DisplayTollStationWindow()
    {
        tollStationWindow.SetActive(true);
    }

    public void CloseTollStationWindow()
    {
        tollStationWindow.SetActive(false);
        if (hasPaidTheToll == true)
            entrance.CloseRamp();
    }

    public void OpenExit()
    {
        if (exit != null && hasPaidTheToll == true)
            exit.OpenRamp();
    }

    public void CloseExit()
    {
        if (exit != null && hasPaidTheToll == true)
        {
            exit.CloseRamp();
            // Clearing the flag makes the next truck pay again before an exit opens.
            hasPaidTheToll = false;
        }
    }
}
