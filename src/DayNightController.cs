using UnityEngine;

/// <summary>
/// Holds the day phase, starting at Day; only Day and Night are set here.
/// </summary>
public class DayNightController : MonoBehaviour
{
    public enum DayPhase { Dawn, Day, Dusk, Night }

    public DayPhase currentPhase = DayPhase.Day;

    public void SetDay()
    {
        currentPhase = DayPhase.Day;
    }

    public void SetNight()
    {
        currentPhase = DayPhase.Night;
    }
}
