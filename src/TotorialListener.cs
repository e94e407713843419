/*
 * Shows a timed challenge before a level and applies the player's choice. Start writes the target
 * time. OnClick, chosen by the button's GameObject name, destroys the tagged Tutorial object and
 * resumes GAMEPLAY with a click sound. It also records in Constants.ChallengeState whether the
 * challenge was accepted.
 */
using UnityEngine;
using UnityEngine.UI;

public class TotorialListener : MonoBehaviour {

	public Text challengeText;
	// Use this for initialization
	void Start () {
		// Episode and level are 1-based, hence the -1 indices; a level allowed 90 s shows a target
		// of 70.
		string targetTime = (Constants.timePerLevel[UserPrefs.currentEpisode-1,UserPrefs.currentLevel-1] - 20.0f).ToString();
		challengeText.GetComponent<Text>().text = "Complete this levele in " + targetTime + " seconds without any fault to earn bonus points.";
	}

	// Update is called once per frame
	void Update () {
	
	}

	void OnClick() {
		if(this.name.Equals("CloseBtn"))
		{
			Destroy(GameObject.FindWithTag("Tutorial"));
			Resources.UnloadUnusedAssets();
			SingeltonBase <GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.GAMEPLAY);
			Constants.ChallengeState = false;
		}
		else if (this.name.Equals("AcceptBtn"))
		{
			// Accepting takes the same 20 s off the level timer that Start subtracted for the
			// displayed target.
			SingeltonBase <GameManager>.Instance.AddTime(-20.0f);
			Constants.ChallengeState = true;
			Destroy(GameObject.FindWithTag("Tutorial"));
			Resources.UnloadUnusedAssets();
			SingeltonBase <GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.GAMEPLAY);
		}
		else if (this.name.Equals("RejectBtn"))
		{
			Debug.LogError("Challenge Rejected");
			Destroy(GameObject.FindWithTag("Tutorial"));
			Resources.UnloadUnusedAssets();
			SingeltonBase <GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.GAMEPLAY);
			Constants.ChallengeState = false;
		}
	}
}
