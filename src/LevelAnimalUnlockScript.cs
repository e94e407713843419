/*
 * Fills the unlock menu's label with the animal named by Variables.unlockedAnimal, then clears
 * Variables.animalUnlock so the text is set only once per unlock. The button handler destroys the
 * object tagged LevelAnimalUnlock.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelAnimalUnlockScript : MonoBehaviour
{
    public GameObject lbl_Desc;
	// Use this for initialization
	void Start () {
        if (Variables.animalUnlock)
        {
                string unlockText = "You have unlocked ";
                // Codes 0 to 3 each add a name. Any other code leaves the label reading "You have
                // unlocked " with nothing after it.
                if (Variables.unlockedAnimal == 0)
                {
                    unlockText += "Saber-tooth";
                }
                else if (Variables.unlockedAnimal == 1)
                {
                    unlockText += "Rhino";
                }
                else if (Variables.unlockedAnimal == 2)
                {
                    unlockText += "Lion";
                }
			else if (Variables.unlockedAnimal == 3)
			{
				unlockText += "Elephant";
			}

                lbl_Desc.GetComponent<UnityEngine.UI.Text>().text = unlockText;
                Variables.animalUnlock = false;
        }
	}

	public void BtnOnClick()
	{
		Destroy(GameObject.FindWithTag("LevelAnimalUnlock"));
	}
}
