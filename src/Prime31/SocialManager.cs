using UnityEngine;

namespace Prime31
{
	/// <summary>
	/// Twitter sign-in for the social buttons.
	/// </summary>
	public class SocialManager : MonoBehaviour
	{
		public bool TwitterIsLoggedIn()
		{
			return Twitter.isLoggedIn();
		}

		public void TwitterLogin()
		{
			Twitter.login();
		}
	}
}
