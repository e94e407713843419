/*
 * Each frame checks only the first touch. It spawns the "Single Joystick" prefab where that touch
 * begins, and destroys an object tagged "Single Joystick" when the touch ends.
 */
using UnityEngine;
using System;
public class JoyStickInsantiate : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if (Input.touchCount > 0)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                // The touch's screen x and y are used directly as the spawn position, with z set
                // to 0.
                Instantiate(Resources.Load("Single Joystick"),new Vector3(Input.GetTouch(0).position.x,Input.GetTouch(0).position.y,0),Quaternion.identity);
            }
        }

        if (Input.touchCount > 0)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Ended)
            {
                GameObject go_joystick = GameObject.FindWithTag("Single Joystick");
                if (go_joystick != null)
                {
                    Destroy(go_joystick.gameObject);

                }
            }
        }
	}
}
