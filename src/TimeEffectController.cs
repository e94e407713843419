/*
 * Toggles Unity's global time scale between 0.3 slow motion and normal speed.
 */
using UnityEngine;

public class TimeEffectController : MonoBehaviour {

    public void setSlowMotion()
    {
        Time.timeScale = 0.3f;
    }

    public void resetSlowMotion()
    {
        Time.timeScale = 1f;
    }
}
