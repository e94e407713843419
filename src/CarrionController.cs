using UnityEngine;

/// <summary>
/// A carcass for the quest "Find and Eat Dead Deer", whose prey ID is 18.
/// </summary>
public class CarrionController : MonoBehaviour
{
    public void bodyBeingEaten()
    {
        GameObject.FindWithTag("Manager").GetComponent<QuestManager>().updateQuest(18);
        Destroy(gameObject);
        GameObject.FindWithTag("radar").GetComponent<RadarNew>().setSearchFlag();
    }
}
