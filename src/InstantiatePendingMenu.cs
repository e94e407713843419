/*
 * Holds a menu that was requested while the quest description was alive, and shows it later.
 * ExperienceManager sets Unlock_menu and a Menu_Num code instead of spawning the menu itself.
 * instantiateUnlockMenu then clears the flag, and two seconds later instantiateMenu spawns the
 * prefab for that code and resets the code to -1.
 */
using UnityEngine;
using UnityEngine.UI;

public class InstantiatePendingMenu : MonoBehaviour
{
    private bool unlock_menu;
    private int menu_Num;

    #region encapsulation
    public bool Unlock_menu
    {
        get
        {
            return unlock_menu;
        }

        set
        {
            unlock_menu = value;
        }
    }

    public int Menu_Num
    {
        get
        {
            return menu_Num;
        }

        set
        {
            menu_Num = value;
        }
    }
    #endregion

    // Use this for initialization
    void Start()
    {
        // Start overwrites both fields, so values set through the properties before this object's
        // Start runs are lost.
        unlock_menu = false;
        menu_Num = -1;
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void instantiateUnlockMenu()
    {
        unlock_menu = false;
        Invoke("instantiateMenu", 2f);
    }

    /// <summary>
    /// Codes 2 and 3 match ExperienceManager's queued menus. Codes 0 and 1 also rewrite the unlock
    /// label. Code 4 shows a congratulations menu that is destroyed after five seconds. Code -1, or
    /// any other number, spawns nothing.
    /// </summary>
    private void instantiateMenu()
    {
        if (menu_Num == 0)
        {
            Instantiate(Resources.Load("uGUIMenus/LevelAnimalUnlock"));
            GameObject.FindWithTag("lbl_LevelAnimalUnlock").GetComponent<UnityEngine.UI.Text>().text = "Attack Power activated.\n Attack damage enhanced.";
        }
        else if (menu_Num == 1)
        {
            Instantiate(Resources.Load("uGUIMenus/LevelAnimalUnlock"));
            GameObject.FindWithTag("lbl_LevelAnimalUnlock").GetComponent<UnityEngine.UI.Text>().text = "Stealth Power +1.\n Use stealth to silently kill preys.";
        }
        else if (menu_Num == 2)
        {
            Instantiate(Resources.Load("uGUIMenus/LevelAnimalUnlock"));
        }
        else if (menu_Num == 3)
        {
            Instantiate(Resources.Load("uGUIMenus/LevelComplete"));
        }
        else if (menu_Num == 4)
        {
            GameObject go_Congratulations = (GameObject)Instantiate(Resources.Load("uGUIMenus/CongratulationsMenu"));
            Destroy(go_Congratulations, 5f);
        }

        // The code is reset so that a repeated call shows nothing until a new code is set.
        menu_Num = -1;
    }
}
