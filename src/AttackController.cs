/*
 * Turns a shared flag into one cage hit: LateUpdate consumes Variables.isAttackCage by enabling
 * the box trigger, entering a "Cage" collider spawns the spark, and leaving it disables the
 * trigger again.
 */
using UnityEngine;

public class AttackController : MonoBehaviour {
    private GameObject attackSpark;
    private BoxCollider boxCollider;
    // Use this for initialization
	void Start () {
        attackSpark = (GameObject)Resources.Load("Effects/AttackSpark");
        boxCollider = GetComponent<BoxCollider>();
        // Starts disarmed so no spark appears until the flag is set.
        boxCollider.enabled = false;
	}

	void LateUpdate () {
        if(Variables.isAttackCage){
            Variables.isAttackCage = false;
            boxCollider.enabled = true;
        }
	}

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Cage")){
            Instantiate(attackSpark, transform.position, attackSpark.transform.rotation);
        }
    }
    private void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Cage"))
        {
            boxCollider.enabled = false;
        }
    }


}
