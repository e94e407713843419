using UnityEngine;

namespace Prime31
{
	/// <summary>
	/// The tweet popup's field: posts Constants.tweetText or closes the popup.
	/// </summary>
	public class SocialManagerLocalize : MonoBehaviour
	{
		public void postTweet()
		{
			Twitter.postStatus(Constants.tweetText);
			hideTwitterDialogue();
		}

		public void hideTwitterDialogue()
		{
			Destroy(GameObject.FindWithTag("TweetPopup"));
		}
	}
}
