using UnityEngine;

/// <summary>
/// While this effect lives, the player's attacks do double damage.
/// </summary>
public class AttackBuffEffectController : MonoBehaviour
{
    public float buffTime = 20f;

    private float buffStartTime;

    void Awake()
    {
        Variables.isAttackBuff = true;
        buffStartTime = Time.time;
    }

    void Update()
    {
        if (Time.time - buffStartTime >= buffTime)
        {
            Variables.isAttackBuff = false;
            Destroy(gameObject);
        }
    }

    public void resetAttackBuffTimer()
    {
        buffStartTime = Time.time;
    }
}
