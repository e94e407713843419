/*
 * Fades a CanvasGroup in from almost transparent, then destroys the LevelComplete-tagged object
 * two seconds after it reaches full opacity.
 */
using UnityEngine;

public class LevelCompleteFade : MonoBehaviour
{
    private bool isVisible;
	// Use this for initialization
	void Start ()
    {
        gameObject.GetComponent<CanvasGroup>().alpha = 0.0780f;
        isVisible = false;
	}
	
	// Update is called once per frame
	void Update ()
    {
        if (gameObject.GetComponent<CanvasGroup>().alpha < 1)
        {
            // The step is proportional to alpha, so the fade grows exponentially at a rate of 2.5
            // per second. Starting from 0.078, it reaches 1 after about ln(12.8)/2.5 ≈ 1 second.
            gameObject.GetComponent<CanvasGroup>().alpha += gameObject.GetComponent<CanvasGroup>().alpha * Time.deltaTime * 2.50f;
        }
        else if(!isVisible)
        {
            isVisible = true;
            // isVisible ensures this Invoke is scheduled only once.
            Invoke("DestroyObject",2f);

        }
	}

    private void DestroyObject()
    {
        Destroy(GameObject.FindWithTag("LevelComplete"));

    }
}
