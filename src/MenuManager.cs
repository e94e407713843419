/*
 * Creates a new copy of the StartMenu prefab from Resources on every StartMenu call.
 */
using UnityEngine;

public class MenuManager : SingeltonBase<MenuManager>
{
    public void StartMenu()
    {
        Instantiate(Resources.Load("uGUIMenus/StartMenu"));
    }
}
