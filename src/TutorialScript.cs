using UnityEngine;

/// <summary>
/// The tutorial's steps, one shown at a time.
/// </summary>
public class TutorialScript : MonoBehaviour
{
    public static TutorialScript instance;
    public GameObject[] steps;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        NextTut();
    }

    /// <summary>
    /// Shows the step for UserPrefs.tutorialLevel and hides the others.
    /// </summary>
    public void NextTut()
    {
        for (int i = 0; i < steps.Length; i++)
        {
            steps[i].SetActive(i == UserPrefs.tutorialLevel);
        }
    }
}
