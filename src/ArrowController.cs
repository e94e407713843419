using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The compass arrow: turns toward the nearest living animal of the current quest.
/// </summary>
public class ArrowController : MonoBehaviour
{
    private GameObject target;

    void Update()
    {
        if (target != null)
        {
            Vector3 direction = target.transform.position - transform.position;
            transform.rotation = Quaternion.Euler(0, Mathf.Atan2(direction.x, direction.z) * Mathf.Rad2Deg, 0);
        }
    }

    /// <summary>
    /// Hides the arrow when no living animal has one of the prey IDs.
    /// </summary>
    public void EnableHintArrow(List<int> preyIds)
    {
        target = null;
        float shortestDistance = float.MaxValue;
        foreach (string animalTag in new string[] { "Type1Animal", "Type2Animal", "Type3Animal" })
        {
            foreach (GameObject animal in GameObject.FindGameObjectsWithTag(animalTag))
            {
                NPCAnimalController controller = animal.GetComponent<NPCAnimalController>();
                float distance = Vector3.Distance(animal.transform.position, transform.position);
                if (preyIds.Contains(controller.preyID) && !controller.getDeathStatus() && distance < shortestDistance)
                {
                    shortestDistance = distance;
                    target = animal;
                }
            }
        }
        gameObject.SetActive(target != null);
        Update();
    }
}
