using UnityEngine;

/// <summary>
/// An animal the player hunts. preyID is the ID that quests count, spawnID the one SpawnManager
/// respawns it by.
/// </summary>
public class NPCAnimalController : MonoBehaviour
{
    public int preyID;
    public int spawnID;
    public int health = 50;
    public int playerAttackDamage = 25;

    private bool isDead;

    /// <summary>
    /// Loses the player's attack damage, doubled under the attack buff; at zero health the animal
    /// dies once and is reported to the quests and to the respawn queue.
    /// </summary>
    public void getHit(int attackType, int hitDirection)
    {
        if (isDead)
        {
            return;
        }
        health -= Variables.isAttackBuff ? playerAttackDamage * 2 : playerAttackDamage;
        if (health <= 0)
        {
            isDead = true;
            GameObject manager = GameObject.FindWithTag("Manager");
            manager.GetComponent<QuestManager>().updateQuest(preyID);

            PreyBO prey = new PreyBO();
            prey.animalID = spawnID;
            prey.animalPosition = transform.position;
            prey.animalRotation = transform.rotation;
            manager.GetComponent<SpawnManager>().saveAnimalTransform(prey);
        }
    }

    public bool getDeathStatus()
    {
        return isDead;
    }

    public void bodyBeingEaten()
    {
        Destroy(gameObject);
        GameObject.FindWithTag("radar").GetComponent<RadarNew>().setSearchFlag();
    }
}
