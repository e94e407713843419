using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Stealth charges: picked up as power-ups, spent by the stealth button.
/// </summary>
public class StealthManager : MonoBehaviour
{
    public Text lbl_stealthCount;

    void Start()
    {
        displayStealthLabelCount();
    }

    public void incrementStealthCount()
    {
        UserPrefs.stealthCounter++;
        UserPrefs.Save();
    }

    public void displayStealthLabelCount()
    {
        lbl_stealthCount.text = "Stealth: " + UserPrefs.stealthCounter;
    }

    /// <summary>
    /// Spends a charge to turn stealth on; a second press turns it off.
    /// </summary>
    public void stealthButtonClick()
    {
        if (Variables.isStealth)
        {
            Variables.isStealth = false;
        }
        else if (UserPrefs.stealthCounter > 0)
        {
            UserPrefs.stealthCounter--;
            UserPrefs.Save();
            Variables.isStealth = true;
            displayStealthLabelCount();
        }
    }
}
