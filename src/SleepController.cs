using UnityEngine;

public class SleepController : MonoBehaviour
{
    // Game time of the player's last sleep.
    public static float timeStamp;
}
