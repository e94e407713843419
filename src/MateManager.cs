/*
 * Hides the mate lock icon whenever setLockIconFalse is called.
 */
using UnityEngine;

public class MateManager : MonoBehaviour
{
    public GameObject mateLockIcon;

    public void setLockIconFalse()
    {
        mateLockIcon.SetActive(false);
    }
}
