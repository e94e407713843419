using UnityEngine;

public class HealthManager : MonoBehaviour
{
    /// <summary>
    /// Drops the animal's health to zero, so the getHit that follows kills it.
    /// </summary>
    public void instantEnemyDeath(GameObject enemy)
    {
        enemy.GetComponent<NPCAnimalController>().health = 0;
    }
}
