/*
 * Routes a button click to Twitter actions based on the name of the GameObject this component sits
 * on. The Twitter button either opens the tweet popup or starts a login through the object tagged
 * SocialManager. The post and cancel buttons forward to the SocialManagerLocalize on the object
 * tagged TweetField. After the popup opens, or after a post or cancel, sound and music are unmuted
 * only when the matching UserPrefs flag is set.
 */
using System;
using UnityEngine;
using UnityEngine.UI;


namespace Prime31
{
	public class SocialManagerListener : MonoBehaviour
	{
        /// <summary>
        /// A name that matches none of the three strings falls through every branch and does
        /// nothing.
        /// </summary>
        public void BtnOnClick()
        {
            if (name.Equals("btn_Twitter"))
            {
                GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);

                SocialManager socialManager;
                // Requires an active object tagged SocialManager that carries a SocialManager
                // component.
                socialManager = GameObject.FindWithTag("SocialManager").GetComponent<SocialManager>();

                if (socialManager.TwitterIsLoggedIn())
                {
                    GameObject tweetpopup = GameObject.FindWithTag("TweetPopup");
                    // Repeated clicks open no second popup while an object tagged TweetPopup is
                    // already present.
                    if (tweetpopup == null)
                    {
                        Instantiate(Resources.Load("uGUIMenus/TweetPopup"));
                    }
                    if (UserPrefs.isSound)
                    {
                        GameManager.Instance.ChangeState(GameManager.SoundState.UNMUTESOUND);
                    }
                    if (UserPrefs.isMusic)
                    {
                        GameManager.Instance.ChangeState(GameManager.SoundState.UNMUTEMUSIC);
                    }
                }
                else
                {
                    socialManager.TwitterLogin();
                }
            }
            else if (name.Equals("btnPostTweet"))
            {
                SocialManagerLocalize socialManagerLocalize = GameObject.FindWithTag("TweetField").GetComponent<SocialManagerLocalize>();
                socialManagerLocalize.postTweet();

                 // Here the click sound is requested after sound and music are restored, whereas
                 // the Twitter branch requests it first.
                 if (UserPrefs.isSound)
                {
                    GameManager.Instance.ChangeState(GameManager.SoundState.UNMUTESOUND);
                }
                if (UserPrefs.isMusic)
                {
                    GameManager.Instance.ChangeState(GameManager.SoundState.UNMUTEMUSIC);
                }
                GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);									
            }
            else if (name.Equals("btnCancelTweet"))
            {
                Debug.LogError(Constants.tweetText);
                SocialManagerLocalize socialManagerLocalize = GameObject.FindWithTag("TweetField").GetComponent<SocialManagerLocalize>();
                socialManagerLocalize.hideTwitterDialogue();
                if (UserPrefs.isSound)
                {
                    GameManager.Instance.ChangeState(GameManager.SoundState.UNMUTESOUND);
                }
                if (UserPrefs.isMusic)
                {
                    GameManager.Instance.ChangeState(GameManager.SoundState.UNMUTEMUSIC);
                }
                GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);

            }
         

        }
        void Start()
        {
           
        }
    }
}
