/*
 * Turns claw contacts into hits during the player's two attack animations. Callers enable the
 * claw's sphere trigger and trail through the public methods. OnTriggerEnter then reads the parent
 * animator's IsAttack2 and IsAttack1 bools. On a tagged animal it disables the collider, spawns
 * blood and calls getHit. An IsAttack2 hit also charges the attack bar and points active support
 * animals at the target, while an IsAttack1 slash asks the Manager's HealthManager for an instant
 * death.
 */
using UnityEngine;

public class ClawAttackController : MonoBehaviour
{
    public GameObject claw;
    private EventHandler eventHandler;
    private PlayerAnimationController playerAnimationController;
    private SphereCollider clawCollider;
    private TrailRenderer clawTrails;
    private GameObject bloodEffect;

    private void Awake()
    {
        playerAnimationController = GetComponentInParent<PlayerAnimationController>();
        clawCollider = claw.GetComponent<SphereCollider>();
        clawTrails = claw.GetComponent<TrailRenderer>();
        // Claw begins inert; only enableCollider and enableTrails turn it on.
        disableCollider();
        disableTrails();
    }

    private void Start()
    {
        eventHandler = GameObject.FindWithTag("Manager").GetComponent<EventHandler>();
        bloodEffect = (GameObject)Resources.Load("BloodSplat");
    }

    /// <summary>
    /// Both branches switch the collider off on a match, so a swing lands at most one hit until
    /// enableCollider is called again; IsAttack2 wins when both animator bools are true.
    /// </summary>
    private void OnTriggerEnter(Collider obj)
    {
        // Attack hits
        if (playerAnimationController.animAccess.GetBool("IsAttack2") == true && !(obj.isTrigger)){
            // Stays null when no animal tag matches, and setSupportAttackTarget is still called
            // with it.
            GameObject enemy = null;
            if (obj.CompareTag("Type1Animal"))
            {
                disableCollider();
                Instantiate(bloodEffect, obj.transform.position, Quaternion.identity);
                obj.GetComponent<Type1NPCAnimalController>().getHit(0, 0);
                eventHandler.chargeAttackBar();
                enemy = obj.gameObject;
            }
            else if (obj.CompareTag("Type2Animal"))
            {
                disableCollider();
                Instantiate(bloodEffect, obj.transform.position, Quaternion.identity);
                obj.GetComponent<Type2NPCAnimalController>().getHit(0, 0);
                eventHandler.chargeAttackBar();
                enemy = obj.gameObject;
            }
            else if (obj.CompareTag("Type3Animal"))
            {
                disableCollider();
                // Logs the tutorial design event only on a Type3 hit while
                // Constants.AttackFirstTime is false, then sets it.
                if (!Constants.AttackFirstTime)
                {
                    GAManager.Instance.LogDesignEvent("Tutorial::Quest1::AttackRatFirstTime");
                    Constants.AttackFirstTime = true;
                }
                Instantiate(bloodEffect, obj.transform.position, Quaternion.identity);
                obj.GetComponent<Type3NPCAnimalController>().getHit(0, 0);
                eventHandler.chargeAttackBar();
                enemy = obj.gameObject;
            }
            // Attack for support animals
            setSupportAttackTarget(enemy);
        }
        // Slash hits
        else if (playerAnimationController.animAccess.GetBool("IsAttack1") == true)
        {
            // Unlike the IsAttack2 branch, slashes do not skip trigger colliders, do not charge
            // the bar and do not retarget support animals.
            if (obj.CompareTag("Type1Animal"))
            {
                disableCollider();
                Instantiate(bloodEffect, obj.transform.position, Quaternion.identity);
                GameObject.FindWithTag("Manager").GetComponent<HealthManager>().instantEnemyDeath(obj.gameObject);
                obj.GetComponent<Type1NPCAnimalController>().getHit(0, 0);
            }
            else if (obj.CompareTag("Type2Animal"))
            {
                disableCollider();
                Instantiate(bloodEffect, obj.transform.position, Quaternion.identity);
                GameObject.FindWithTag("Manager").GetComponent<HealthManager>().instantEnemyDeath(obj.gameObject);
                obj.GetComponent<Type2NPCAnimalController>().getHit(0, 0);
            }
            else if (obj.CompareTag("Type3Animal"))
            {
                disableCollider();
                Instantiate(bloodEffect, obj.transform.position, Quaternion.identity);
                GameObject.FindWithTag("Manager").GetComponent<HealthManager>().instantEnemyDeath(obj.gameObject);
                obj.GetComponent<Type3NPCAnimalController>().getHit(0, 0);
            }
        }
    }

    /// <summary>
    /// Each enabled support slot looks up its tagged player object on every call and passes it the
    /// same target.
    /// </summary>
    private void setSupportAttackTarget(GameObject enemy){
        if (UserPrefs.supportAnimal1)
        {
            GameObject.FindWithTag("SupportPlayer1").GetComponent<SupportController>().setAttackTarget(enemy);
        }
        if (UserPrefs.supportAnimal2)
        {
            GameObject.FindWithTag("SupportPlayer2").GetComponent<SupportController>().setAttackTarget(enemy);
        }
    }

    public void enableTrails(){
        clawTrails.enabled = true;
    }

    public void disableTrails()
    {
        clawTrails.enabled = false;
    }

    public void enableCollider(){
        // Trigger mode is set before enabling so contacts arrive as OnTriggerEnter.
        clawCollider.isTrigger = true;
        clawCollider.enabled = true;
    }

    public void disableCollider(){
        // Reverse order of enableCollider: off first, then solid.
        clawCollider.enabled = false;
        clawCollider.isTrigger = false;
    }
}
