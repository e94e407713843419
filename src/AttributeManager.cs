/*
 * Gives an animal object its movement speeds. setAttributes creates a new AttributeBO and sets its
 * walkSpeed and runSpeed from the first animal word found in the object's name.
 */
using UnityEngine;

public class AttributeManager : MonoBehaviour
{

    public AttributeManager()
    {
        
    }

    /// <summary>
    /// The tests run from top to bottom and stop at the first match, so their order settles names
    /// that hold two words. For example, "WolfDeer" gets Wolf's 1.7 and 5.5, because the Wolf test
    /// comes before the Deer test. string.Contains is an ordinal, case-sensitive search, so
    /// "BrownBear" matches but "bear" does not. A name that matches no test gets the AttributeBO
    /// back with the speeds its own initialisation gives.
    /// </summary>
    public AttributeBO setAttributes(GameObject obj)
    {

        // A fresh object is built on every call, so two callers never share or overwrite each
        // other's speeds.
        AttributeBO ab = new AttributeBO();

            if (obj.name.Contains("Velociraptor"))
            {
                ab.walkSpeed = 0.7f;
                ab.runSpeed = 1.15f;

            }

            else if (obj.name.Contains("Lion"))
            {
                ab.walkSpeed = 1.6f;
                ab.runSpeed = 4.5f;
            }

            else if (obj.name.Contains("Bear"))
            {
                ab.walkSpeed = 1.2f;
                ab.runSpeed = 3.5f;
            }


            else if (obj.name.Contains("Elephant"))
            {
                ab.walkSpeed = 1.0f;
                ab.runSpeed = 4.5f;
            }


            else if (obj.name.Contains("Rhino"))
            {
                ab.walkSpeed = 1.0f;
                ab.runSpeed = 6.0f;
            }


            else if (obj.name.Contains("Fox"))
            {
                ab.walkSpeed = 1.6f;
                ab.runSpeed = 5.5f;
            }

            else if (obj.name.Contains("Buffalo"))
            {
                ab.walkSpeed = 1.1f;
                ab.runSpeed = 3.5f;
            }


            else if (obj.name.Contains("Wolf"))
            {
                ab.walkSpeed = 1.7f;
                ab.runSpeed = 5.5f;
            }



            /** Npc's **/


            else if (obj.name.Contains("Deer"))
            {
                // From here to the end, every run speed is below 1, against 1.15 and higher above.
                ab.walkSpeed = 0.5f;
                ab.runSpeed = 0.7f;
            }


            else if (obj.name.Contains("Stag"))
            {
                ab.walkSpeed = 0.55f;
                ab.runSpeed = 0.75f;
            }



            else if (obj.name.Contains("Goat"))
            {
                ab.walkSpeed = 0.45f;
                ab.runSpeed = 0.65f;
            }


            else if (obj.name.Contains("Sheep"))
            {
                ab.walkSpeed = 0.45f;
                ab.runSpeed = 0.65f;
            }

            else if (obj.name.Contains("Hare"))
            {
      
                ab.walkSpeed = 0.3f;
                ab.runSpeed = 0.4f;

            }

            else if (obj.name.Contains("Zebra"))
            {
                ab.walkSpeed = 0.6f;
                ab.runSpeed = 0.8f;
            }
        return ab;
    }
}
