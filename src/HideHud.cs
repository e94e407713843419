using UnityEngine;

public class HideHud : MonoBehaviour {

	// Use this for initialization
	void Start () {
	   
    }
	
	// Update is called once per frame
	void Update () {
	         
    }

    /// <summary>
    /// Throws if no active object has the Hud tag; once hidden, FindWithTag cannot find it again.
    /// </summary>
    private void hidehud()
    {
        GameObject.FindWithTag("Hud").gameObject.SetActive(false);
    }
}
