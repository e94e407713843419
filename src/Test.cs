/*
 * Computes a factor that falls linearly from 1 to 0 over timeToReduceSpeed seconds from the first
 * Update, evaluated each physics step while isLerp is set.
 */
using UnityEngine;


public class Test : MonoBehaviour {

    float lerpStartingTime;
    bool isLerp;
    bool check;
    float timeToReduceSpeed = 6f;

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        
        if (!check)
        {
            check = true;
            lerpStartingTime = Time.time;
        }

	}

    void FixedUpdate()
    {
        if (isLerp)
        {
            float valueLerped = lerpCalculate();

        }
    }

    /// <summary>
    /// At 3 of 6 seconds it is 0.5; from 6 seconds on it returns 1.
    /// </summary>
    float lerpCalculate()
    {
        float timeSinceStarted = Time.time - lerpStartingTime;

        float percentageComplete = timeSinceStarted / timeToReduceSpeed;

        float lerpValue = Mathf.Lerp(1f, 0f, percentageComplete);

        if (percentageComplete >= 1)
        {
            lerpValue = 1;
        }

        return lerpValue;
    }
}
