/*
 * Each physics step, a companion with an attack target chases it at run speed and hits it once
 * within attackReach. With no target, it walks toward the player only while farther away than
 * followDistance. Its speeds come from AttributeManager, and the player is found by tag, both in
 * Start.
 */
using UnityEngine;

/// <summary>
/// A companion: follows the player, running while the player runs, or runs to the target it is
/// given and hits it once.
/// </summary>
public class SupportController : MonoBehaviour
{
    public float followDistance = 2f;
    public float attackReach = 1.5f;

    private float walkSpeed;
    private float runSpeed;
    private bool isRun;
    private GameObject attackTarget;
    private GameObject player;

    void Start()
    {
        AttributeBO attributes = new AttributeManager().setAttributes(gameObject);
        walkSpeed = attributes.walkSpeed;
        runSpeed = attributes.runSpeed;
        player = GameObject.FindWithTag("Player");
    }

    void FixedUpdate()
    {
        if (attackTarget != null)
        {
            moveTowards(attackTarget.transform.position, runSpeed);
            if (Vector3.Distance(transform.position, attackTarget.transform.position) <= attackReach)
            {
                attackTarget.GetComponent<NPCAnimalController>().getHit(0, 0);
                // The target is cleared after one hit, so another setAttackTarget is needed to hit
                // again; a target destroyed in the meantime compares equal to null, which ends the
                // chase.
                attackTarget = null;
            }
        }
        else if (Vector3.Distance(transform.position, player.transform.position) > followDistance)
        {
            moveTowards(player.transform.position, isRun ? runSpeed : walkSpeed);
        }
    }

    private void moveTowards(Vector3 destination, float speed)
    {
        // Moves a fixed distance along the direction each step: at speed 5 and a delta of 0.02
        // that is 0.1 units, which overshoots a destination nearer than that.
        transform.position = transform.position + (destination - transform.position).normalized * speed * Time.deltaTime;
    }

    public void setRun(bool run)
    {
        isRun = run;
    }

    public void setAttackTarget(GameObject target)
    {
        attackTarget = target;
    }
}
