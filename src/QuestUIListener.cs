/*
 * Drives the quest HUD and its matching quest-detail panel. Start finds the ReferenceScript and
 * ExperienceManager through tags and fills the sprite keys. It hides the second, third and special
 * rows, writes the quest number and reward, then calls setUIComponents to show the objectives for
 * ExperienceManager.currentQuest. Each objective row is an Image whose CanvasGroup alpha shows or
 * hides it, with a progress label on the HUD and a task sentence on the detail panel. The public
 * per-animal counters are read by setUIComponents and zeroed by setCountsToDefaults.
 * BlinkQuestPanel starts a five-second pulse of this object's CanvasGroup, run by LateUpdate and
 * three Invoke callbacks.
 */
using UnityEngine;
using UnityEngine.UI;

public class QuestUIListener : MonoBehaviour {
	
	/// <summary>
	/// HUD rows: each image's CanvasGroup, cached in Start, shows or hides the row, each lbl_ shows
	/// progress as count / 1, and lbl_reward shows XP and coins.
	/// </summary>
	public Image image_1;
	public Image image_2;
	public Image image_3;
	public Text lbl_1;
	public Text lbl_2;
	public Text lbl_3;
	public Text lbl_reward;
	
	
	/// <summary>
	/// The same three rows on the quest-detail panel; here the labels hold a task sentence instead
	/// of a counter.
	/// </summary>
	public Image qdimage_1;
	public Image qdimage_2;
	public Image qdimage_3;
	public Text qdlbl_1;
	public Text qdlbl_2;
	public Text qdlbl_3;
	public Text qdlbl_reward;
	
	
	/// <summary>
	/// Its Animator's goHide bool moves the detail panel in or out; see ShowDescriptionPanel and
	/// HideDescriptionPanel.
	/// </summary>
	public GameObject questDetail;
	
	public GameObject panel_nextQuest;
	public Text lbl_nextQuest;
	public Text lbl_questNumber;
	
	
	public Text lbl_specialQuest;
	/// <summary>
	/// Set to alpha 0 in Start, and nothing in this class raises it again.
	/// </summary>
	public CanvasGroup panel_specialQuest;
	
	
	public GameObject qdpanel_nextQuest;
	public Text qdlbl_nextQuest;
	public Text qdlbl_questNumber;
	public Text qdlbl_specialQuest;
	public CanvasGroup qdpanel_specialQuest;
	
	
	/// <summary>
	/// Cached in Start from the row images; setUIComponents changes their alpha to show one or two
	/// objectives.
	/// </summary>
	CanvasGroup panel_1;
	CanvasGroup panel_2;
	CanvasGroup panel_3;
	
	
	CanvasGroup qdpanel_1;
	CanvasGroup qdpanel_2;
	CanvasGroup qdpanel_3;
	
	
	/// <summary>
	/// Sprite keys passed to references.GetSprite. They are filled by getspritetextures, which must
	/// run before setUIComponents.
	/// </summary>
	string lion;
	string lioness;
	string bear;
	string buffalo;
	string zebra;
	string rhino;
	string elephant;
	string fox;
	string wildcat;
	string deer;
	string snake;
	string wolf;
	string stag;
	string sheep;
	string goat;
	string hare;
	string rat;
	string deadDeer;
	string compsognathus;
	string diplodocus;
	string parasaurolophus;
	string sabertooth;
	string stegosaurus;
	string velociraptor;
	
	
	
	/*Animal Counter Variables*/
	public int ratCount = 0;
	/// <summary>
	/// Progress counters shown as count / 1. setUIComponents displays only the ones the current
	/// quest uses, and setCountsToDefaults zeroes them for the next quest.
	/// </summary>
	public int hareCount = 0;
	public int compsognathusCount = 0;
	public int diplodocusCount = 0;
	public int parasaurolophusCount = 0;
	public int sabertoothCount = 0;
	public int stegosaurusCount = 0;
	public int velociraptorCount = 0;
	public int anacondaCount = 0;
	public int wildCatCount = 0;
	public int foxCount = 0;
	public int deerCount = 0;
	public int wolfCount = 0;
	public int stagCount = 0;
	public int sheepCount = 0;
	public int goatCount = 0;
	public int lionCount = 0;
	public int lionessCount = 0;
	public int bearCount = 0;
	public int zebraCount = 0;
	public int buffaloCount = 0;
	public int rhinoCount = 0;
	public int elephantCount = 0;
	public int mightyBearCount = 0;
	public int mightyDinoCount = 0;
	public int carrionCount = 0;
	public int beehiveCount = 0;
	

	
	/// <summary>
	/// isBlink requests the pulse, stopBlink marks that the 5 s stop timer is already scheduled,
	/// and fadeHealth marks that a dim-and-restore cycle is in progress.
	/// </summary>
	bool isBlink;
	bool fadeHealth = false;
	bool stopBlink = false;
	
	private string home;
	private string drink;
	ReferenceScript references;
	
	
	/// <summary>
	/// True while the detail panel is shown; Show and HideDescriptionPanel keep it in step with the
	/// Animator.
	/// </summary>
	bool isQuestDescriptionAlive;
	public bool IsQuestDescriptionAlive {
		get {
			return this.isQuestDescriptionAlive;
		}
		set {
			isQuestDescriptionAlive = value;
		}
	}
	
	
	// Use this for initialization
	void Start () {
					

		// Needed before setUIComponents, because every case there calls references.GetSprite.
		references = GameObject.FindWithTag ("Referrer").GetComponent<ReferenceScript> ();

		isBlink = false;
		fadeHealth = false;
		stopBlink = false;
		isQuestDescriptionAlive = false;
		
		getspritetextures ();
		
		// Runs before ExperienceManager.currentQuest is read below for the quest number, the
		// reward and the objective rows.
		GameObject.FindWithTag ("Manager").GetComponent<ExperienceManager> ().loadQuest ();
		
		
		panel_1 = image_1.GetComponent<CanvasGroup>();
		panel_2 = image_2.GetComponent<CanvasGroup>();
		panel_3 = image_3.GetComponent<CanvasGroup>();
		
		// Only row 1 starts visible. setUIComponents raises row 2 for two-objective quests, and no
		// case raises row 3.
		panel_2.alpha = 0;
		panel_3.alpha = 0;
		panel_specialQuest.alpha = 0;
		
		qdpanel_1 = qdimage_1.GetComponent<CanvasGroup>();
		qdpanel_2 = qdimage_2.GetComponent<CanvasGroup>();
		qdpanel_3 = qdimage_3.GetComponent<CanvasGroup>();
		
		qdpanel_2.alpha = 0;
		qdpanel_3.alpha = 0;
		qdpanel_specialQuest.alpha = 0;
		
		// currentQuest is zero-based, so index 0 shows "Quest: 1 / " followed by
		// Constants.totalQuests.
		int quest = ExperienceManager.currentQuest + 1;
		
		lbl_questNumber.GetComponent<Text>().text = "Quest: " + quest + " / " + Constants.totalQuests;
		qdlbl_questNumber.GetComponent<Text>().text = "Quest: " + quest + " / " + Constants.totalQuests;
		
		// XP is 10 per quest number and coins are 25 per quest number, so currentQuest 2 gives 30
		// XP and 25 + 50 = 75 coins. setCountsToDefaults repeats these formulas, so both places
		// must change together.
		int xp = 10 * (ExperienceManager.currentQuest + 1);
		
		lbl_reward.GetComponent<Text>().text = "Reward:  " + xp + " XP \nCoins:  " + (25 + (25 * ExperienceManager.currentQuest)) + " coins";
		qdlbl_reward.GetComponent<Text>().text = "Reward:  " + xp + " XP \nCoins:  " + (25 + (25 * ExperienceManager.currentQuest)) + " coins";
		
		setUIComponents ();
	
	}
	
	/// <summary>
	/// Maps each sprite field to its resource key. Some keys differ from the field name: hare uses
	/// rabbit, rat uses mouse and wildcat uses cat.
	/// </summary>
	private void getspritetextures(){
		lion = "lion";
		lioness = "lioness";
		bear = "bear";
		buffalo = "buffalo";
		zebra = "zebra";
		rhino = "Rhino";
		elephant = "elephant";
		fox = "fox";
		wildcat = "cat";
		deer = "deer";
		snake = "snake";
		wolf = "wolf";
		goat = "goat";
		stag = "stag";
		hare = "rabbit";
		rat = "mouse";
		sheep = "sheep";
		diplodocus = "diplodocus";
		parasaurolophus = "parasaurolophus";
		sabertooth = "sabertooth";
		stegosaurus = "stegosaurus";
		velociraptor = "velociraptor";
		compsognathus = "compsognathus";
		deadDeer = "dead-deer";
		home = "home";
		drink = "drink";
	}
	
	
	/// <summary>
	/// While isBlink is set, the first frame schedules StopBlinking in 5 s. Each time fadeHealth is
	/// clear, the panel dims to 0.5 alpha and a 0.5 s timer starts the restore. That gives a pulse
	/// of about one second: dim at 0, full at 0.5, ready to dim again at 1.0.
	/// </summary>
	void LateUpdate(){
		if (isBlink == true) {
			if (stopBlink == false){
				Invoke("StopBlinking",5);
				stopBlink = true;
			}
			if (fadeHealth == false){
				GetComponent<CanvasGroup>().alpha = 0.5f;
				fadeHealth=true;
				Invoke("ResetFadeHealth",0.5f);
			}
		}		
	}
	
	
	/// <summary>
	/// Restores full alpha, then waits another 0.5 s before the next dim is allowed, so the dim and
	/// bright phases last the same time.
	/// </summary>
	void ResetFadeHealth() {
		GetComponent<CanvasGroup>().alpha = 1.0f;
		Invoke("SetFadeHealth",0.5f);
	}
	
	
	void SetFadeHealth() {
		fadeHealth = false;
	}
	
	
	
	
	
	/// <summary>
	/// Ends the pulse and re-arms stopBlink, so a later BlinkQuestPanel gets a fresh 5 s window. A
	/// ResetFadeHealth that is already scheduled still runs, so alpha ends at 1.
	/// </summary>
	void StopBlinking(){
		isBlink = false;
		stopBlink = false;
	}
	
	/// <summary>
	/// For ExperienceManager.currentQuest, shows the row 1 sprite, a HUD progress label (the
	/// matching counter over 1) and a detail sentence. Quests 6, 12, 15, 17, 18 and 19 also show
	/// row 2. Cases that don't set row 2's alpha keep whatever the previous call left, and an index
	/// with no case changes nothing.
	/// </summary>
	public void setUIComponents() {		
		switch (ExperienceManager.currentQuest) {
		// The first quest also opens the detail panel through ShowDescriptionPanel.
		case 0:
			panel_2.alpha = 0;
			qdpanel_2.alpha = 0;
			ShowDescriptionPanel();
			
			image_1.sprite = references.GetSprite (home);
			lbl_1.GetComponent<Text>().text = foxCount + " / 1";
			
			qdimage_1.sprite = references.GetSprite (home);
			qdlbl_1.GetComponent<Text>().text = "Go near the cubs";
			break;
		
		case 1:
			image_1.sprite = references.GetSprite (home);
			lbl_1.GetComponent<Text>().text = hareCount + " / 1";
			
			qdimage_1.sprite = references.GetSprite (home);
			qdlbl_1.GetComponent<Text>().text = "Go near the meat";
			break;
			
		case 2:
			image_1.sprite = references.GetSprite (drink);
			lbl_1.GetComponent<Text>().text = goatCount + " / 1";
			
			qdimage_1.sprite = references.GetSprite (drink);
			qdlbl_1.GetComponent<Text>().text = "Drink the Water";
			break;
		
		case 3:
			image_1.sprite = references.GetSprite (deer);
			lbl_1.GetComponent<Text>().text = deerCount + " / 1";
			
			qdimage_1.sprite = references.GetSprite (deer);
			qdlbl_1.GetComponent<Text>().text = "Hunt a Deer";
			break;
			
		case 4:
			image_1.sprite = references.GetSprite (wolf);
			lbl_1.GetComponent<Text>().text = wolfCount + " / 1";
			
			panel_2.alpha = 0;
			qdpanel_2.alpha = 0;
			
			qdimage_1.sprite = references.GetSprite (wolf);
			qdlbl_1.GetComponent<Text>().text = "Kill one Wolf";
			break;
			
		case 5:
			image_1.sprite = references.GetSprite (sheep);
			lbl_1.GetComponent<Text>().text = sheepCount + " / 1";
			
			qdimage_1.sprite = references.GetSprite (sheep);
			qdlbl_1.GetComponent<Text>().text = "Kill one Sheep";
			break;
			
		case 6:
			image_1.sprite = references.GetSprite (hare);
			lbl_1.GetComponent<Text>().text = hareCount + " / 1";
			panel_2.alpha = 1;
			image_2.sprite = references.GetSprite (buffalo);
			lbl_2.GetComponent<Text>().text = buffaloCount + " / 1";
			
			qdimage_1.sprite = references.GetSprite (hare);
			qdlbl_1.GetComponent<Text>().text = "Hunt a Hare";
			qdpanel_2.alpha = 1;
			qdimage_2.sprite = references.GetSprite (buffalo);
			qdlbl_2.GetComponent<Text>().text = "Kill a Buffalo";
			break;
			
		// Progress for this quest comes from carrionCount.
		case 7:
			image_1.sprite = references.GetSprite (deadDeer);
			lbl_1.GetComponent<Text>().text = carrionCount + " / 1";
			
			panel_2.alpha = 0;
			qdpanel_2.alpha = 0;
			
			qdimage_1.sprite = references.GetSprite (deadDeer);
			qdlbl_1.GetComponent<Text>().text = "Find and Eat Dead Deer";
			break;
			
		case 8:
			image_1.sprite = references.GetSprite (goat);
			lbl_1.GetComponent<Text>().text = goatCount + " / 1";
			
			qdimage_1.sprite = references.GetSprite (goat);
			qdlbl_1.GetComponent<Text>().text = "Kill one Goat";
			break;
			
		// Progress comes from mightyBearCount, not bearCount.
		case 9:
			image_1.sprite = references.GetSprite (bear);
			lbl_1.GetComponent<Text>().text = mightyBearCount + " / 1";
			
			qdimage_1.sprite = references.GetSprite (bear);
			qdlbl_1.GetComponent<Text>().text = "Find and kill huge Bear";
			break;
			
		case 10:
			image_1.sprite = references.GetSprite (wolf);
			lbl_1.GetComponent<Text>().text = wolfCount + " / 1";
			
			qdimage_1.sprite = references.GetSprite (wolf);
			qdlbl_1.GetComponent<Text>().text = "Hunt For Wolf";
			break;
			
		case 11:
			image_1.sprite = references.GetSprite (lion);
			lbl_1.GetComponent<Text>().text = lionCount + " / 1";
			
			qdimage_1.sprite = references.GetSprite (lion);
			qdlbl_1.GetComponent<Text>().text = "Hunt for Lion";
			break;
		
		case 12:
			image_1.sprite = references.GetSprite (deer);
			lbl_1.GetComponent<Text>().text = deerCount + " / 1";
			panel_2.alpha = 1;
			image_2.sprite = references.GetSprite (stag);
			lbl_2.GetComponent<Text>().text = stagCount + " / 1";
			
			qdimage_1.sprite = references.GetSprite (deer);
			qdlbl_1.GetComponent<Text>().text = "Hunt a Deer";
			
			qdpanel_2.alpha = 1;
			qdimage_2.sprite = references.GetSprite (stag);
			qdlbl_2.GetComponent<Text>().text = "Kill a Stag";
			break;
			
		case 13:
			image_1.sprite = references.GetSprite (elephant);
			lbl_1.GetComponent<Text>().text = elephantCount + " / 1";
			panel_2.alpha = 0;
			
			qdimage_1.sprite = references.GetSprite (elephant);
			qdlbl_1.GetComponent<Text>().text = "Kill an Elephant";
			qdpanel_2.alpha = 0;
			
			break;
			
		// Progress comes from mightyDinoCount, shown with the velociraptor sprite.
		case 14:
			image_1.sprite = references.GetSprite (velociraptor);
			lbl_1.GetComponent<Text>().text = mightyDinoCount + " / 1";
			
			qdimage_1.sprite = references.GetSprite (velociraptor);
			qdlbl_1.GetComponent<Text>().text = "Find and kill Dinosaur";
			break;
			
		// From here on, each case also sets row 1 to full alpha explicitly.
		case 15:
			panel_1.alpha = 1;
			image_1.sprite = references.GetSprite (wolf);
			lbl_1.GetComponent<Text>().text = wolfCount + " / 1";
			panel_2.alpha = 1;
			image_2.sprite = references.GetSprite (sheep);
			lbl_2.GetComponent<Text>().text = sheepCount + " / 1";
			
			qdpanel_1.alpha = 1;
			qdimage_1.sprite = references.GetSprite (wolf);
			qdlbl_1.GetComponent<Text>().text = "kill Wolf";
			qdpanel_2.alpha = 1;
			qdimage_2.sprite = references.GetSprite (sheep);
			qdlbl_2.GetComponent<Text>().text = "Hunt a Sheep";
			break;
			
		case 16:
			panel_1.alpha = 1;
			image_1.sprite = references.GetSprite (rhino);
			lbl_1.GetComponent<Text>().text = rhinoCount + " / 1";
			panel_2.alpha = 0;
			
			qdpanel_1.alpha = 1;
			qdimage_1.sprite = references.GetSprite (rhino);
			qdlbl_1.GetComponent<Text>().text = "Kill a Rhino";
			qdpanel_2.alpha = 0;
			break;
			
		case 17:
			panel_1.alpha = 1;
			image_1.sprite = references.GetSprite (buffalo);
			lbl_1.GetComponent<Text>().text = buffaloCount + " / 1";
			panel_2.alpha = 1;
			image_2.sprite = references.GetSprite (goat);
			lbl_2.GetComponent<Text>().text = goatCount + " / 1";
			
			qdpanel_1.alpha = 1;
			qdimage_1.sprite = references.GetSprite (buffalo);
			qdlbl_1.GetComponent<Text>().text = "Kill a Buffalo";
			qdpanel_2.alpha = 1;
			qdimage_2.sprite = references.GetSprite (goat);
			qdlbl_2.GetComponent<Text>().text = "Hunt a Goat";
			break;
			
		case 18:
			panel_1.alpha = 1;
			image_1.sprite = references.GetSprite (fox);
			lbl_1.GetComponent<Text>().text = foxCount + " / 1";
			panel_2.alpha = 1;
			image_2.sprite = references.GetSprite (stag);
			lbl_2.GetComponent<Text>().text = stagCount + " / 1";
			
			qdpanel_1.alpha = 1;
			qdimage_1.sprite = references.GetSprite (fox);
			qdlbl_1.GetComponent<Text>().text = "Kill a Fox";
			qdpanel_2.alpha = 1;
			qdimage_2.sprite = references.GetSprite (stag);
			qdlbl_2.GetComponent<Text>().text = "Hunt a Stag";
			break;
			
		case 19:
			panel_1.alpha = 1;
			image_1.sprite = references.GetSprite (lion);
			lbl_1.GetComponent<Text>().text = lionCount + " / 1";
			panel_2.alpha = 1;
			image_2.sprite = references.GetSprite (elephant);
			lbl_2.GetComponent<Text>().text = elephantCount + " / 1";
			
			qdpanel_1.alpha = 1;
			qdimage_1.sprite = references.GetSprite (lion);
			qdlbl_1.GetComponent<Text>().text = "Kill Lion";
			qdpanel_2.alpha = 1;
			qdimage_2.sprite = references.GetSprite (elephant);
			qdlbl_2.GetComponent<Text>().text = "Hunt an Elephant";
			break;
		}
	}
	
	
	/// <summary>
	/// Clearing goHide lets the Animator bring the panel into view.
	/// </summary>
	public void ShowDescriptionPanel() {
		questDetail.GetComponent<Animator> ().SetBool ("goHide", false);
		isQuestDescriptionAlive = true;
	}
	
	/// <summary>
	/// After hiding, calls instantiateUnlockMenu on the object tagged QuestDescription. That object
	/// must exist, or the GetComponent call on the null result throws.
	/// </summary>
	public void HideDescriptionPanel() {
		questDetail.GetComponent<Animator> ().SetBool ("goHide", true);
		isQuestDescriptionAlive = false;
		GameObject.FindGameObjectWithTag ("QuestDescription").GetComponent<InstantiatePendingMenu> ().instantiateUnlockMenu ();
	}
	
	/// <summary>
	/// Has no effect while a pulse is running, so repeated calls don't extend the 5 s window.
	/// </summary>
	public void BlinkQuestPanel(){
		if (isBlink == false){
			isBlink = true;
		} 
	}
	
	/// <summary>
	/// Prepares for the quest now in ExperienceManager.currentQuest. It rewrites the reward and
	/// quest-number labels with the same formulas as Start, zeroes the counters and clears
	/// Constants.isDiggingDone. It does not refresh the objective rows; setUIComponents does that.
	/// </summary>
	public void setCountsToDefaults(){
		
		int xp = 10 * (ExperienceManager.currentQuest + 1);	
		lbl_reward.GetComponent<Text>().text = "Reward:  " + xp + " XP \nCoins:  " + (25 + (25 * ExperienceManager.currentQuest)) + " coins";
		qdlbl_reward.GetComponent<Text>().text = "Reward:  " + xp + " XP \nCoins:  " + (25 + (25 * ExperienceManager.currentQuest)) + " coins";
		
		
		int quest = ExperienceManager.currentQuest + 1;
		
		lbl_questNumber.GetComponent<Text>().text = "Quest: " + quest + " / " + Constants.totalQuests;
		qdlbl_questNumber.GetComponent<Text>().text = "Quest: " + quest + " / " + Constants.totalQuests;

		// Resets every counter except anacondaCount, which is absent from this list.
		ratCount = 0;
		hareCount = 0;
		compsognathusCount = 0;
		diplodocusCount = 0;
		parasaurolophusCount = 0;
		sabertoothCount = 0;
		stegosaurusCount = 0;
		velociraptorCount = 0;
		wildCatCount = 0;
		foxCount = 0;
		deerCount = 0;
		wolfCount = 0;
		stagCount = 0;
		sheepCount = 0;
		goatCount = 0;
		lionCount = 0;
		bearCount = 0;
		zebraCount = 0;
		buffaloCount = 0;
		mightyBearCount = 0;
		mightyDinoCount = 0;
		carrionCount = 0;
		beehiveCount = 0;
		lionessCount = 0;
		rhinoCount = 0;
		elephantCount = 0;
		
		Constants.isDiggingDone  = false;
		
		Invoke("ResetText", 5);
	}
	
	void ResetText(){
	}
	
	
	
	
}
