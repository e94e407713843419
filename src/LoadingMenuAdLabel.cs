using UnityEngine;

public class LoadingMenuAdLabel : MonoBehaviour
{
    public UnityEngine.UI.Text AdText;
    public GameObject labelBG;
	// Use this for initialization
	void Start ()
    {
        // Paying users get the label hidden and its text emptied; everyone else sees the notice.
        if (UserPrefs.isIgnoreAds)
        {
            labelBG.SetActive(false);
            AdText.text = string.Empty;
            return;
        }
        labelBG.SetActive(true);
        AdText.text = "Any Purchase will remove ads";

	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}
}
