/*
 * Toggles the saved sound or music flag for the clicked button and saves it. It then sends
 * GameManager the matching mute or unmute state, and any other button name is ignored.
 */
using UnityEngine;

/// <summary>
/// The settings' sound and music buttons, handed over by OnClickHandlerScript.
/// </summary>
public class SubMenusListener
{
    public void myOnClick(GameObject obj)
    {
        if (obj.name.Equals("btn_Sound"))
        {
            UserPrefs.isSound = !UserPrefs.isSound;
            UserPrefs.Save();
            GameManager.Instance.ChangeState(UserPrefs.isSound ? GameManager.SoundState.UNMUTESOUND : GameManager.SoundState.MUTESOUND);
        }
        else if (obj.name.Equals("btn_Music"))
        {
            UserPrefs.isMusic = !UserPrefs.isMusic;
            UserPrefs.Save();
            GameManager.Instance.ChangeState(UserPrefs.isMusic ? GameManager.SoundState.UNMUTEMUSIC : GameManager.SoundState.MUTEMUSIC);
        }
    }
}
