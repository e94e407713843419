using UnityEngine;

/// <summary>
/// Forwards clicks on obj to SubMenusListener.
/// </summary>
public class OnClickHandlerScript : MonoBehaviour {


	SubMenusListener sml = new SubMenusListener ();
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void OnClick(GameObject obj){
		
		sml.myOnClick (obj);
	}
}
