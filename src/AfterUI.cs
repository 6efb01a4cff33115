/*
 * Runs the end-of-run screen of a level. EndGame picks one of four flows: a continue offer paid in
 * coins, a continue offer paid by watching an ad, the plain game-over menu, or a win banner. It
 * sets flags that Update reads each frame to slide this object from y -2910 up to 0 and later out
 * to 2910. One shared countdown timer links the continue offer and the win banner to the menu that
 * follows, and SelectPanelsToDisplay fills that menu with randomly chosen side panels. Button
 * handlers spend or award coins through Main and PlayerPrefs, revive the player after a continue,
 * or leave the scene behind a loading popup. Most UI is reached with GameObject.Find by name, so
 * scene objects must carry exactly these names.
 */
using UnityEngine;
using UnityEngine.UI;

public class AfterUI : MonoBehaviour
{
	public GameObject optionsScreen;
	public GameObject characterSelectScreen;
	/// <summary>
	/// Indexes of characters whose "Unlockedhead_&lt;index&gt;" pref is not 1. It is rebuilt by
	/// UpdateLockedCharacters and read by the trial, buy and prize code.
	/// </summary>
	System.Collections.Generic.List<int> lockedCharacters;
	int numCharacters;
	int nextCharacter;
	
	/// <summary>
	/// Flags that Update reads as a small state machine: display starts a slide in, and hide marks
	/// that the slide in has finished and the countdown or slide out is running.
	/// </summary>
	private bool displayLevelFinishedPanel;
	private bool hideLevelFinishedPanel;
	private bool displayContinuePanel;
	private bool hideContinuePanel;
	private bool displayEndGamePanels;
	private bool won;
	/// <summary>
	/// Coin price of the next continue. Continue doubles it after each purchase while it is under
	/// 600, so it goes 30, 60, 120, 240, 480, 960 and then stays at 960.
	/// </summary>
	int continueCost = 30;
	/// <summary>
	/// True once the free gift's wait has run out and the gift can be claimed. FreeGift clears it
	/// again when the gift is claimed.
	/// </summary>
	private bool freeGift;
	
	public string freeGiftText;
	public string freeGiftInText;
	
	public GameObject loadingPopUp;
	public GameObject freeGiftPopUp;
	
	public Texture2D shareTexture;
	
	/// <summary>
	/// Set from outside; while false, EndGame never offers a continue and a loss goes straight to
	/// the game-over menu.
	/// </summary>
	private bool pastFirstStage;
	public bool PastFirstStage {
		get {
			return pastFirstStage;
		}
		set {
			pastFirstStage = value;
		}
	}
	
	/// <summary>
	/// Shared by two flows: the continue countdown (5 s, or 60 s while an ad is playing) and the
	/// pause before the win banner slides out (0.5 s, set by SetUpWin).
	/// </summary>
	float timer = 5.0f;
	
	/// <summary>
	/// Set by SetupFreeGift; while true, Update refreshes the gift text and countdown every frame.
	/// </summary>
	private bool displayGiftPanel;
	
	private bool rated = false;
	
	FinishLineCollision _finishLine;
	
	/// <summary>
	/// Both sprites are replaced in Awake by the AdManager's sprites. The button's current sprite
	/// is later compared by reference to these two fields to tell which kind of continue is on
	/// offer.
	/// </summary>
	public Sprite coinsToContinue;
	public Sprite adsToContinue;
	public bool isAdToContinue;
	
	/// <summary>
	/// Cleared by AdClosedToContinue, so the ad-paid continue is offered at most once for as long
	/// as this component lives.
	/// </summary>
	public bool watchAdLastTry = true;
	
	// Use this for initialization
	void Awake ()
	{
		// Caches the finish line, which LevelSelectButton later checks, and overrides any
		// inspector-assigned continue sprites with the AdManager's. These lookups run in Awake so
		// the values are ready before any EndGame call.
		_finishLine = GameObject.Find("FinishLine").GetComponent<FinishLineCollision>();
		coinsToContinue = GameObject.Find("AdManager").GetComponent<AdManager>().coinsToContinue;
		adsToContinue = GameObject.Find("AdManager").GetComponent<AdManager>().adToContinue;
	}
	void Start ()
	{
		// Builds the locked list before any end-of-run panel might need it.
		pastFirstStage = false;
		UpdateLockedCharacters ();
		optionsScreen.GetComponent<LoadTextOptions> ().SetFont ();
	}
	
	/// <summary>
	/// Chooses the end-of-run flow; the order of the checks matters. Example with continueCost 30:
	/// a loss after the first stage with 45 coins shows the coin continue. With 20 coins and
	/// watchAdLastTry still true it shows the ad continue. With 20 coins after the ad was used, or
	/// with pastFirstStage false, it shows the game-over menu. A win shows the banner.
	/// </summary>
	public void EndGame (bool result)
	{
		won = result;
		
		// Turns on the full-screen overlay; both continue paths turn it off again.
		GameObject.Find ("Panel").GetComponent<Image> ().enabled = true;
		
		// The button sprite is set before SetUpContinue because SetUpContinue reads it to decide
		// whether to show the cost text.
		if (PlayerPrefs.GetInt ("CoinCount") >= continueCost && !won && pastFirstStage) {
			GameObject.Find ("ContinueButton").GetComponent<Image> ().sprite = coinsToContinue;
			SetUpContinue (true);
			displayContinuePanel = true;
			hideContinuePanel = false;
		} else if (PlayerPrefs.GetInt("CoinCount") < continueCost && !won && pastFirstStage && watchAdLastTry) {
			GameObject.Find ("ContinueButton").GetComponent<Image> ().sprite = adsToContinue;
			SetUpContinue (true);
			displayContinuePanel = true;
			hideContinuePanel = false;
		} else if (!won) {
			SelectPanelsToDisplay (true);
			displayEndGamePanels = true;
		} else {
			SetUpWin (won);
			displayLevelFinishedPanel = true;
			hideLevelFinishedPanel = false;
		}
	}
	
	// Update is called once per frame
	void Update () {
		
		// The gift text is rewritten every frame. While the gift is not yet claimable,
		// CheckTimeDifference also updates the countdown and flips freeGift once the wait has
		// passed.
		if (displayGiftPanel) {
			if (freeGift) {
				GameObject.Find ("FreeGiftText").GetComponent<Text> ().text = freeGiftText;
			} else {
				CheckTimeDifference ();
				GameObject.Find ("FreeGiftText").GetComponent<Text> ().text = freeGiftInText;
			}
		}
		
		// The death animation is restarted on every frame of this slide.
		if (displayEndGamePanels) {
			if (!won) {
				PlayDeathAnimation ();
			}
			
			Vector2 endGamePanelmoveTowards = new Vector2 (0, 0);
			Vector2 endGamePanelcurrentPosition = transform.localPosition;
			// Each frame moves the panel by 13 × deltaTime of the remaining gap, which eases it
			// in. At 60 fps that is about 21.7% per frame, so the first step from -2910 is about
			// 630 units. The slide stops once the gap is under 1/13 of a unit (the scaled y
			// between -1 and 1).
			Vector2 endGamePaneldirection = (endGamePanelmoveTowards - new Vector2 (endGamePanelcurrentPosition.x, endGamePanelcurrentPosition.y)) * 13f;
			
			if (endGamePaneldirection.y > -1 && endGamePaneldirection.y < 1) {
				displayEndGamePanels = false;
				// Returning here skips the rest of Update for this frame.
				return;
			} else {
				transform.localPosition += new Vector3 (endGamePaneldirection.x, endGamePaneldirection.y, 0) * Time.deltaTime;
			}
		}
		
		if (displayContinuePanel) {
			if (!hideContinuePanel) {
				Vector2 continuePanelmoveTowards = new Vector2 (0, 0);
				Vector2 continuePanelcurrentPosition = transform.localPosition;
				Vector2 continuePaneldirection = (continuePanelmoveTowards - new Vector2 (continuePanelcurrentPosition.x, continuePanelcurrentPosition.y)) * 13f;
				// Once the panel has arrived, the countdown phase starts on the next frame.
				if (continuePaneldirection.y > -1 && continuePaneldirection.y < 1) {
					hideContinuePanel = true;
				} else {
					transform.localPosition += new Vector3 (continuePaneldirection.x, continuePaneldirection.y, 0) * Time.deltaTime;
				}
			} else if(hideContinuePanel){
				// Counts down from 5 seconds, or from whatever Continue or DontContinueButton last
				// set.
				timer -= Time.deltaTime;
				
				if(timer > 0.0f)
				{
					// The ceiling is shown, so 4.2 s left displays "5" and 0.3 s displays "1".
					GameObject.Find ("TimerText").GetComponent<Text>().text = "" + (Mathf.CeilToInt(timer));
				}
				else if(timer <= 0.0f)
				{
					// After the countdown runs out, the death animation is started again on each
					// frame while the panel slides up and away.
					PlayDeathAnimation ();
					
					GameObject.Find ("TimerText").GetComponent<Text>().text = "0";
				
					// Target y 2910 is the mirror of the -2910 start position, so the panel leaves
					// through the opposite side.
					Vector2 moveTowards = new Vector2 (0, 2910);
					Vector2 currentPosition = transform.localPosition;
					Vector2 direction = (moveTowards - new Vector2 (currentPosition.x, currentPosition.y)) * 13f;
				
					// Once off screen, the continue widgets are hidden and the game-over menu is
					// started. The menu resets the position to -2910 and slides in from there.
					if (direction.y > -1 && direction.y < 1) {
						SetUpContinue (false);
						displayContinuePanel = false;
						SelectPanelsToDisplay (true);
						displayEndGamePanels = true;
						return;
					} else {
						transform.localPosition += new Vector3 (direction.x, direction.y, 0) * Time.deltaTime;
					}
				}
			}
		}
		
		// Win flow: slide in, wait out the 0.5 s that SetUpWin put in timer, slide out, then show
		// the game-over menu.
		if (displayLevelFinishedPanel) {
			if (!hideLevelFinishedPanel) {
				Vector2 beginningPositionMoveTowards = new Vector2 (0, 0);
				Vector2 beginningPositionCurrentPosition = transform.localPosition;
				Vector2 beginningPositionDirection = (beginningPositionMoveTowards - new Vector2 (beginningPositionCurrentPosition.x, beginningPositionCurrentPosition.y)) * 13f;
				if (beginningPositionDirection.y > -1 && beginningPositionDirection.y < 1) {
					hideLevelFinishedPanel = true;
				} else {
					transform.localPosition += new Vector3 (beginningPositionDirection.x, beginningPositionDirection.y, 0) * Time.deltaTime;
				}
		
			} else if (hideLevelFinishedPanel) {
				// No countdown text is shown here, unlike the continue flow.
				timer -= Time.deltaTime;
				
				if(timer <= 0.0f)
				{
					Vector2 endPositionMoveTowards = new Vector2 (0, 2910);
					Vector2 endPositionCurrentPosition = transform.localPosition;
					Vector2 endPositionDirection = (endPositionMoveTowards - new Vector2 (endPositionCurrentPosition.x, endPositionCurrentPosition.y)) * 13f;
				
					// Reached once, when the slide out completes, because
					// displayLevelFinishedPanel is cleared in the same step.
					if (endPositionDirection.y > -1 && endPositionDirection.y < 1) {
						SetUpWin (false);
						displayLevelFinishedPanel = false;
						SelectPanelsToDisplay (true);
						displayEndGamePanels = true;
						// The rate popup is created after every finished level for as long as the
						// "Rated" pref is not 1; this branch is the only code that sets it.
						if (PlayerPrefs.GetInt ("Rated") != 1) {
							CreateRateMePopUp ();
							if (rated) {
								PlayerPrefs.SetInt ("Rated", 1);
							}
						}
					} else {
						transform.localPosition += new Vector3 (endPositionDirection.x, endPositionDirection.y, 0) * Time.deltaTime;
					}
				}
			}
		}
	}
	
	void PlayDeathAnimation()
	{
		GameObject.Find ("DeathAnimation").GetComponent<Animator> ().Play ("DeathAnimation");
	}
	
	void PlayCratesAnimation()
	{
		GameObject.Find ("CratesAnimation").GetComponent<Animator>().Play ("CratesAnimation");
	}
	
	Vector2 AnimateTowards(Vector2 target, Vector2 position, float speed)
	{
		Vector2 direction = (target - new Vector2 (position.x, position.y)) * speed;
		return direction;
	}
	
	/// <summary>
	/// Saves the current local time in six separate int prefs. It also draws a new random wait of
	/// 0–4 hours, 0–59 minutes and 0–59 seconds, because the int Range overload excludes its upper
	/// bound.
	/// </summary>
	void SetTimeDifference()
	{
		PlayerPrefs.SetInt ("YearTimeLastFreeGift", System.DateTime.Now.Year);
		PlayerPrefs.SetInt ("MonthTimeLastFreeGift", System.DateTime.Now.Month);
		PlayerPrefs.SetInt ("DayTimeLastFreeGift", System.DateTime.Now.Day);
		PlayerPrefs.SetInt ("HoursTimeLastFreeGift", System.DateTime.Now.Hour);
		PlayerPrefs.SetInt ("MinutesTimeLastFreeGift", System.DateTime.Now.Minute);
		PlayerPrefs.SetInt ("SecondsTimeLastFreeGift", System.DateTime.Now.Second);
		
		PlayerPrefs.SetInt ("HoursWaitTimeFreeGift", Random.Range(0, 5));
		PlayerPrefs.SetInt ("MinutesWaitTimeFreeGift", Random.Range(0, 60));
		PlayerPrefs.SetInt ("SecondsWaitTimeFreeGift", Random.Range(0, 60));
	}
	
	/// <summary>
	/// Adds the saved wait to the saved time and compares the result with now. If the result is
	/// due, the gift becomes claimable and the panel is rebuilt. Otherwise the remaining time is
	/// written to "TimeText" as H:MM:SS.
	/// </summary>
	void CheckTimeDifference()
	{
		int savedYear = PlayerPrefs.GetInt ("YearTimeLastFreeGift");
		int savedMonth = PlayerPrefs.GetInt ("MonthTimeLastFreeGift");
		int savedDay = PlayerPrefs.GetInt ("DayTimeLastFreeGift");
		int savedHours = PlayerPrefs.GetInt ("HoursTimeLastFreeGift");
		int savedMinutes = PlayerPrefs.GetInt ("MinutesTimeLastFreeGift");
		int savedSeconds = PlayerPrefs.GetInt ("SecondsTimeLastFreeGift");
		
		int WaitHours = PlayerPrefs.GetInt ("HoursWaitTimeFreeGift");
		int WaitMinutes = PlayerPrefs.GetInt ("MinutesWaitTimeFreeGift");
		int WaitSeconds = PlayerPrefs.GetInt ("SecondsWaitTimeFreeGift");
		
		// The stored fields must form a valid date for this constructor. SetupFreeGift seeds them
		// on first use.
		System.DateTime prevtime = new System.DateTime(savedYear, savedMonth, savedDay, savedHours, savedMinutes, savedSeconds);
		
		prevtime = prevtime.AddHours(WaitHours);
		prevtime = prevtime.AddMinutes(WaitMinutes);
		prevtime = prevtime.AddSeconds(WaitSeconds);
		
		if (prevtime.Year == 0) 
		{
			prevtime = System.DateTime.Now;
		}
		
		// CompareTo is ≤ 0 when the due time is now or already past.
		int result = prevtime.CompareTo(System.DateTime.Now);
			
		// The !freeGift check keeps this from rebuilding the panel again once the gift is already
		// claimable.
		if(result <= 0 && !freeGift)
		{
			freeGift = true;
			SetupFreeGift(freeGift);
		}
		else
		{
			// Example: 2 h 5 min 7 s left gives "2:" then "05:" then "07", so the display reads
			// "2:05:07". Only the Hours component is used, which is enough because the wait is
			// under 5 hours.
			System.TimeSpan timeSpan = prevtime.Subtract(System.DateTime.Now);
			GameObject.Find ("TimeText").GetComponent<Text>().text = timeSpan.Hours + ":";
			
			if(timeSpan.Minutes > 9){
				GameObject.Find ("TimeText").GetComponent<Text>().text += "" + timeSpan.Minutes + ":";
			}else{
				GameObject.Find ("TimeText").GetComponent<Text>().text += "0"+timeSpan.Minutes + ":";
			}
			
			if(timeSpan.Seconds > 9){
				GameObject.Find ("TimeText").GetComponent<Text>().text +=  "" + timeSpan.Seconds + "";
			}else{
				GameObject.Find ("TimeText").GetComponent<Text>().text +=  "0" + timeSpan.Seconds + "";
			}
		}
	}
	
	/// <summary>
	/// Resets the slide start to -2910 and sets the 0.5 s pause the level-finished branch of Update
	/// waits out. It also shows or hides the win panel.
	/// </summary>
	void SetUpWin(bool active)
	{
		GameObject.Find ("Confetti").GetComponent<ParticleSystem>().enableEmission = true;
			GameObject.Find ("Confetti").GetComponent<ParticleSystem>().Play();
		
		transform.localPosition = new Vector2 (0, -2910);
		timer = 0.5f;
			
		GameObject.Find("WinPanel").GetComponent<CanvasGroup> ().blocksRaycasts = active;
		// Convert.ToInt32 maps true to alpha 1 and false to alpha 0.
		GameObject.Find("WinPanel").GetComponent<CanvasGroup> ().alpha = System.Convert.ToInt32 (active);
	}
	
	/// <summary>
	/// Shows or hides every piece of the continue offer and resets the slide start to -2910. It is
	/// called with true from EndGame and with false when the offer ends.
	/// </summary>
	void SetUpContinue (bool active)
	{
		transform.localPosition = new Vector2 (0, -2910);
			
		GameObject.Find ("Continue").GetComponent<Image> ().enabled = active;
		GameObject.Find ("ContinueButton").GetComponent<Image> ().enabled = active;
		GameObject.Find ("TimerPanel").GetComponent<Image> ().enabled = active;
		GameObject.Find ("ContinueButton").GetComponent<Button> ().enabled = active;
		
		// A reference comparison against the cached coin sprite. Only the coin continue shows a
		// price; the ad continue shows an empty cost text.
		if (GameObject.Find("ContinueButton").GetComponent<Image>().sprite == coinsToContinue) {
			GameObject.Find("ContinueCostText").GetComponent<Text>().text = "" + continueCost;
		} else {
			GameObject.Find("ContinueCostText").GetComponent<Text>().text = "";
		}
		
		GameObject.Find ("DontContinueButton").GetComponent<Image> ().enabled = active;
		GameObject.Find ("DontContinueButton").GetComponent<Button> ().enabled = active;
		
		// Includes the TimerText under "Continue", so hiding the offer also hides the countdown.
		Text[] texts = GameObject.Find ("Continue").GetComponentsInChildren<Text> ();
		
		foreach (Text text in texts) {
			text.enabled = active;
		}
	}
	
	/// <summary>
	/// Shows or hides the fixed menu buttons and then fills the side area at random. The random
	/// side panels are drawn again on every call, including calls that hide.
	/// </summary>
	void SelectPanelsToDisplay(bool active)
	{
		// Resets the slide start, so Update's end-game branch always slides the menu in from the
		// bottom.
		transform.localPosition = new Vector2 (0, -2910);
			
		GameObject.Find ("ReplayButton").GetComponent<Image> ().enabled = active;
		GameObject.Find ("ReplayButton").GetComponent<Button> ().enabled = active;
		
		GameObject.Find ("LevelSelectButton").GetComponent<Image> ().enabled = active;
		GameObject.Find ("LevelSelectButton").GetComponent<Button> ().enabled = active;
		
		GameObject.Find ("OptionsButton").GetComponent<Image> ().enabled = active;
		GameObject.Find ("OptionsButton").GetComponent<Button> ().enabled = active;
		
		GameObject.Find ("HomeButton").GetComponent<Image> ().enabled = active;
		GameObject.Find ("HomeButton").GetComponent<Button> ().enabled = active;
		
		GameObject.Find ("ShareButton").GetComponent<Image> ().enabled = active;
		GameObject.Find ("ShareButton").GetComponent<Button> ().enabled = active;
		
		GameObject.Find ("CharacterSelectButton").GetComponent<Image> ().enabled = active;
		GameObject.Find ("CharacterSelectButton").GetComponent<Button> ().enabled = active;
		
		// During a character trial the menu always shows the trial-buy panel instead of the random
		// side panels.
		if (PlayerPrefs.GetInt ("UsingTrial") != 1) {
			// i is reused across draws. A first draw of 0, with any character locked, offers a
			// character: a second 50/50 draw picks trial or buy. A first draw of 1, or no locked
			// characters, falls to a fresh 0–2 draw.
			int i = Random.Range (0, 2);
			if (i == 0 && lockedCharacters.Count > 0) {
				i = Random.Range (0, 2);
				if (i == 0) {
					SetupTrialCharacter (active);
				} else {
					SetupBuyCharacter (active);
				}
			} else {
				// Example: a draw of 1 shows one random side panel plus remove-ads when ads are
				// on; 2 shows two random side panels, which may be the same one; 0 shows all
				// three.
				i = Random.Range (0, 3);
				if (i == 1) {
					SetupSmallPanel (Random.Range (0, 3), active);
					if (PlayerPrefs.GetInt ("AdsRemoved") == 0) {
						SetupSmallPanel (3, active);
					}
				} else if (i == 2) {
					// Loops i times, which here is always 2.
					for (int j = 0; j < i; j++) {
						SetupSmallPanel (Random.Range (0, 3), active);
					}
				} else {
					for (int j = 0; j < 3; j++) {
						SetupSmallPanel (j, active);
					}
				}
			}
		} else {
			SetupTrialBuyPanel (active);
		}
	}
	
	/// <summary>
	/// Maps 0–2 to the free gift, earn coins and prize panels, and 3 to remove-ads. Any other value
	/// does nothing.
	/// </summary>
	void SetupSmallPanel(int i, bool active)
	{
		switch(i)
		{
		case 0:
			SetupFreeGift (active);
			break;
		case 1:
			SetupEarnCoins(active);
			break;
		case 2:
			SetupWinPrize (active);
			break;
		case 3:
			SetUpRemoveAds(active);
			break;
		}
	}
	
	/// <summary>
	/// Shows or hides the free gift panel in one of two states. When the gift is claimable it shows
	/// the claim button. Otherwise it shows a countdown and an image, and the button is off.
	/// </summary>
	public void SetupFreeGift(bool active)
	{
		// A missing pref reads as 0, so this seeds the saved time on first use. The wait prefs
		// also read 0 then, so the first gift is due at once and becomes claimable on the next
		// CheckTimeDifference.
		if (PlayerPrefs.GetInt ("YearTimeLastFreeGift") == 0) 
		{
			PlayerPrefs.SetInt ("YearTimeLastFreeGift", System.DateTime.Now.Year);
			PlayerPrefs.SetInt ("MonthTimeLastFreeGift", System.DateTime.Now.Month);
			PlayerPrefs.SetInt ("DayTimeLastFreeGift", System.DateTime.Now.Day);
			PlayerPrefs.SetInt ("HoursTimeLastFreeGift", System.DateTime.Now.Hour);
			PlayerPrefs.SetInt ("MinutesTimeLastFreeGift", System.DateTime.Now.Minute);
			PlayerPrefs.SetInt ("SecondsTimeLastFreeGift", System.DateTime.Now.Second);
		}
		
		// This also starts or stops Update's per-frame refresh of the gift text.
		displayGiftPanel = active;
		GameObject freeGiftPanel = GameObject.Find ("FreeGift");
			
		freeGiftPanel.GetComponent<Image> ().enabled = active;
		GameObject.Find("FreeGiftText").GetComponent<Text>().enabled = active;
		
		if (freeGift) {
			freeGiftPanel.GetComponent<Image> ().enabled = active;
			GameObject.Find ("FreeGiftButton").GetComponent<Button> ().enabled = active;
			GameObject.Find ("FreeGiftButton").GetComponent<Image> ().enabled = active;
			GameObject.Find("FreeGiftText").GetComponent<Text>().text = freeGiftText;
			GameObject.Find("TimeText").GetComponent<Text>().text = "";
			GameObject.Find("TimeText").GetComponent<Text>().enabled = false;
			GameObject.Find("FreeGiftImage").GetComponent<Image>().enabled = false;
		} else {
			// When the gift is not yet claimable, Update's calls to CheckTimeDifference fill this
			// TimeText with the countdown.
			GameObject.Find("TimeText").GetComponent<Text>().enabled = active;
			GameObject.Find("FreeGiftText").GetComponent<Text>().text = freeGiftInText;
			GameObject.Find("FreeGiftImage").GetComponent<Image>().enabled = active;
			GameObject.Find ("FreeGiftButton").GetComponent<Button> ().enabled = false;
			GameObject.Find ("FreeGiftButton").GetComponent<Image> ().enabled = false;
		}
	}
	
	/// <summary>
	/// Toggles the earn-coins panel, its first child button and text, and then every Image under
	/// it, the panel's own Image included. AdClosed calls it with false after an ad reward.
	/// </summary>
	public void SetupEarnCoins(bool active)
	{
		GameObject earnCoinsPanel = GameObject.Find ("EarnCoins");
		earnCoinsPanel.GetComponent<Image> ().enabled = active;
		earnCoinsPanel.GetComponentInChildren<Button> ().enabled = active;
		earnCoinsPanel.GetComponentInChildren<Text>().enabled = active;
		
		Image[] images = earnCoinsPanel.GetComponentsInChildren<Image> ();
		for (int i = 0; i < images.Length; i++) {
			images [i].enabled = active;
		}
	}
	
	/// <summary>
	/// The prize panel is shown only when the player has at least 100 coins, the cost that
	/// WinAPrize deducts. Otherwise it is hidden and its place goes to remove-ads when ads are on.
	/// </summary>
	public void SetupWinPrize(bool active)
	{
		if (PlayerPrefs.GetInt ("CoinCount") > 99) {
			GameObject winAPrizePanel = GameObject.Find ("WinAPrize");
			winAPrizePanel.GetComponent<Image> ().enabled = active;
			winAPrizePanel.GetComponentInChildren<Button> ().enabled = active;
			winAPrizePanel.GetComponentInChildren<Text>().enabled = active;
		
			Image[] images = winAPrizePanel.GetComponentsInChildren<Image> ();
			for (int i = 0; i < images.Length; i++) {
				images [i].enabled = active;
			}
		} else {
			GameObject winAPrizePanel = GameObject.Find ("WinAPrize");
			winAPrizePanel.GetComponent<Image> ().enabled = false;
			winAPrizePanel.GetComponentInChildren<Button> ().enabled = false;
			winAPrizePanel.GetComponentInChildren<Text>().enabled = false;
		
			Image[] images = winAPrizePanel.GetComponentsInChildren<Image> ();
			for (int i = 0; i < images.Length; i++) {
				images [i].enabled = false;
			}
			if (PlayerPrefs.GetInt("AdsRemoved") == 0){	
				SetupSmallPanel(3, active);
			}
		}
	}
	
	/// <summary>
	/// Toggles the remove-ads panel and its first child's button and label. It then moves the panel
	/// onto the first side slot whose panel Image is off, checking free gift, earn coins and prize
	/// in that order.
	/// </summary>
	public void SetUpRemoveAds(bool active)
	{
		GameObject freeGiftPanel = GameObject.Find("FreeGift");
		GameObject earnCoinsPanel = GameObject.Find ("EarnCoins");
		GameObject winAPrizePanel = GameObject.Find ("WinAPrize");
		GameObject removeAdsPanel = GameObject.Find ("RemoveAds");
		
		removeAdsPanel.GetComponent<Image> ().enabled = active;
		
		// Relies on the child order: child 0 is the button, and that button's child 0 is its
		// label.
		removeAdsPanel.transform.GetChild(0).GetComponent<Image>().enabled = active;
		removeAdsPanel.transform.GetChild(0).GetComponent<Button>().enabled = active;
		
		removeAdsPanel.transform.GetChild(0).transform.GetChild(0).GetComponent<Text>().enabled = active;
		
		// The result depends on which panels were switched on earlier in the same
		// SelectPanelsToDisplay call. If all three are on, the panel keeps its position.
		if(!freeGiftPanel.GetComponent<Image>().enabled)
		{
			removeAdsPanel.transform.position = freeGiftPanel.transform.position;
		}else if(!earnCoinsPanel.GetComponent<Image>().enabled)
		{
			removeAdsPanel.transform.position = earnCoinsPanel.transform.position;
		}else if(!winAPrizePanel.GetComponent<Image>().enabled)
		{
			removeAdsPanel.transform.position = winAPrizePanel.transform.position;
		}
		
	}
	
	/// <summary>
	/// Fills the trial slots with distinct random locked characters. Three or more locked gives all
	/// three slots, two locked gives the outer slots, and one locked gives the middle slot. With
	/// none locked nothing is shown.
	/// </summary>
	public void SetupTrialCharacter (bool active)
	{
		GameObject characterTrialPanel = GameObject.Find ("CharacterTrial");
		System.Collections.Generic.List<int> uniqueNumbers = new System.Collections.Generic.List<int>();
		
		if(lockedCharacters.Count > 2)
		{
			characterTrialPanel.GetComponent<Image> ().enabled = active;
			
			uniqueNumbers = GetUniqueNumbers(3);
			
			// Each character's sprite is copied from a scene object named by its index as a
			// string. TrialCharacter later parses that sprite's name back to an int, so sprite
			// names must be the index digits.
			GameObject.Find ("trialCharacterOne").GetComponent<Image> ().sprite = GameObject.Find ("" + uniqueNumbers[0]).GetComponent<Image> ().sprite;
			GameObject.Find ("trialCharacterTwo").GetComponent<Image> ().sprite = GameObject.Find ("" + uniqueNumbers[1]).GetComponent<Image> ().sprite;
			GameObject.Find ("trialCharacterThree").GetComponent<Image> ().sprite = GameObject.Find ("" + uniqueNumbers[2]).GetComponent<Image>().sprite;
			GameObject.Find ("trialCharacterOne").GetComponent<Image> ().enabled = active;
			GameObject.Find ("trialCharacterTwo").GetComponent<Image> ().enabled = active;
			GameObject.Find ("trialCharacterThree").GetComponent<Image> ().enabled = active;
			GameObject.Find ("trialButtonOne").GetComponent<Image> ().enabled = active;
			GameObject.Find ("trialButtonOne").GetComponent<Button>().enabled = active;
				
			GameObject.Find ("trialButtonTwo").GetComponent<Image> ().enabled = active;
			GameObject.Find ("trialButtonTwo").GetComponent<Button>().enabled = active;
			
			GameObject.Find ("trialButtonThree").GetComponent<Image> ().enabled = active;
			GameObject.Find ("trialButtonThree").GetComponent<Button>().enabled = active;
			
		}else if(lockedCharacters.Count > 1)
		{
			characterTrialPanel.GetComponent<Image> ().enabled = active;
			
			// GetUniqueNumbers needs howMany no larger than the locked count, which each branch
			// guarantees.
			uniqueNumbers = GetUniqueNumbers(2);
			
			GameObject.Find ("trialCharacterOne").GetComponent<Image> ().sprite = GameObject.Find ("" + uniqueNumbers[0]).GetComponent<Image> ().sprite;
			GameObject.Find ("trialCharacterThree").GetComponent<Image> ().sprite = GameObject.Find ("" + uniqueNumbers[1]).GetComponent<Image>().sprite;
			GameObject.Find ("trialCharacterOne").GetComponent<Image> ().enabled = active;
			GameObject.Find ("trialCharacterThree").GetComponent<Image> ().enabled = active;
			GameObject.Find ("trialButtonOne").GetComponent<Image> ().enabled = active;
			GameObject.Find ("trialButtonOne").GetComponent<Button>().enabled = active;
			
			GameObject.Find ("trialButtonThree").GetComponent<Image> ().enabled = active;
			GameObject.Find ("trialButtonThree").GetComponent<Button>().enabled = active;
		}else if(lockedCharacters.Count > 0)
		{
			characterTrialPanel.GetComponent<Image> ().enabled = active;
			
			uniqueNumbers = GetUniqueNumbers(1);
			
			GameObject.Find ("trialCharacterTwo").GetComponent<Image> ().sprite = GameObject.Find ("" + uniqueNumbers[0]).GetComponent<Image>().sprite;
			GameObject.Find ("trialCharacterTwo").GetComponent<Image> ().enabled = active;
			GameObject.Find ("trialButtonTwo").GetComponent<Image> ().enabled = active;
			GameObject.Find ("trialButtonTwo").GetComponent<Button>().enabled = active;
		}
	}
	
	/// <summary>
	/// Shows one random locked character for purchase with its description and price. The list must
	/// not be empty; SelectPanelsToDisplay only calls this when it has entries.
	/// </summary>
	public void SetupBuyCharacter(bool active)
	{
		// The chosen index is not kept. It is recovered below by parsing the copied sprite's name,
		// so that name must be a plain integer.
		GameObject.Find ("BuyCharacterImage").GetComponent<Image>().sprite = GameObject.Find(""+lockedCharacters[Random.Range(0, lockedCharacters.Count)]).GetComponent<Image>().sprite;
		GameObject buyCharacterPanel = GameObject.Find("BuyCharacter");
		buyCharacterPanel.GetComponent<Image>().enabled = active;
		buyCharacterPanel.GetComponentInChildren<Button>().enabled = active;
		buyCharacterPanel.GetComponentInChildren<Text>().enabled = active;
		
		//Find the character
		int i = int.Parse (GameObject.Find("BuyCharacterImage").GetComponent<Image>().sprite.name);
		//Then based off the value get the correct description from the array
		buyCharacterPanel.GetComponentInChildren<Text>().text = GameObject.Find("Canvas").GetComponent<LoadTextCharacterDescriptions>().CharacaterDescriptions[i];
		
		Image[] images = buyCharacterPanel.GetComponentsInChildren<Image> ();
		for (int j = 0; j < images.Length; j++) {
			images [j].enabled = active;
		}
		
		GameObject.Find("PriceText").GetComponent<Text>().enabled = active;
		
		// Price strings are read from "Character<index>Price" prefs, which this class does not
		// write.
		GameObject.Find("PriceText").GetComponent<Text>().text = PlayerPrefs.GetString ("Character" + i + "Price");
	}
	
	/// <summary>
	/// Claims the gift: the claim plays a sound and starts a new random wait. The panel returns to
	/// countdown mode, the reward popup opens, and coins are awarded and saved.
	/// </summary>
	public void FreeGift()
	{
		SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent("Button Pressed", "Free Gift", "Clicked");
		
		GameObject.Find ("AudioManager").GetComponent<AudioManager> ().PlayButtonPressSound ();
		
		// Cleared before SetTimeDifference so that Update goes back to checking the new wait.
		freeGift = false;
		SetTimeDifference ();
		
		GameObject freeGiftPanel = GameObject.Find ("FreeGift");
			
		freeGiftPanel.GetComponent<Image> ().enabled = true;
		GameObject.Find("FreeGiftText").GetComponent<Text>().text = freeGiftInText;
		
		Text[] texts = freeGiftPanel.GetComponentsInChildren<Text> ();
		for (int i = 0; i < texts.Length; i++) {
			texts [i].enabled = true;
		}
	
		GameObject.Find("FreeGiftButton").GetComponent<Image>().enabled = false;
		GameObject.Find("FreeGiftButton").GetComponent<Button>().enabled = false;
		
		GameObject.Find("FreeGiftImage").GetComponent<Image>().enabled = true;
		
		freeGiftPopUp.SetActive (true);
		freeGiftPopUp.GetComponent<CanvasGroup> ().alpha = 1;
		freeGiftPopUp.GetComponent<CanvasGroup> ().blocksRaycasts = true;
		freeGiftPopUp.GetComponent<CanvasGroup> ().interactable = true;
		
		// The int overload excludes the upper bound, so the reward is 20 to 120 coins.
		int giftCoins = Random.Range (20, 121);
		GameObject.Find("FreeGiftTextOne").GetComponent<Text>().text = "" + giftCoins;
		GameObject.Find("FreeGiftTextTwo").GetComponent<Text>().text = "" + giftCoins;
		
		// Main's count is updated first and then written to the pref, keeping the two equal.
		GameObject.Find("Main").GetComponent<Main>().CoinCount += giftCoins;
		
		PlayerPrefs.SetInt("CoinCount", GameObject.Find("Main").GetComponent<Main>().CoinCount);
		
		GameObject.Find("FreeGiftPopUpImage").GetComponent<Animator>().Play ("FreeGiftAnimation");
		
		GameObject.Find ("Confetti").GetComponent<ParticleSystem>().enableEmission = true;
		GameObject.Find ("Confetti").GetComponent<ParticleSystem>().Play();
		
		GameObject.Find ("AudioManager").GetComponent<AudioManager> ().PlayFinishLevelSound ();
	}
	
	/// <summary>
	/// Starts a trial of the character on the button's parent image. The trial lasts three lives
	/// and the current character is saved so ReplayButton can restore it.
	/// </summary>
	public void TrialCharacter(Button btn)
	{
		SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent("Button Pressed", "Character Trial", "Clicked");
		
		// Parses the parent image's sprite name as the character index, so it throws if that name
		// is not an integer.
		int i = int.Parse (btn.transform.parent.GetComponent<Image> ().sprite.name);
		
		// This read has to come before "SelectedCharacter" is overwritten on the next lines.
		PlayerPrefs.SetInt ("PreviousCharacter", GetCurrentCharacterIndex());
		PlayerPrefs.SetInt ("UsingTrial", 1);
		PlayerPrefs.SetInt ("TrialLivesRemaining", 3);
		PlayerPrefs.SetInt ("SelectedCharacter", i);
		
		GameObject.Find ("AudioManager").GetComponent<AudioManager> ().StopAllSounds ();
		GameObject.Find ("AudioManager").GetComponent<AudioManager> ().PlayButtonPressSound ();
		GameObject.Find ("AudioManager").GetComponent<AudioManager> ().PlayGameMusic();
		GameObject.Find ("AudioManager").GetComponent<AudioManager> ().ChangeScene ();

		loadingPopUp.SetActive(true);
		loadingPopUp.GetComponent<CanvasGroup> ().alpha = 1;
		loadingPopUp.GetComponent<CanvasGroup> ().blocksRaycasts = true;
				
		Application.LoadLevelAsync ("LevelSelect");
	}
	
	/// <summary>
	/// Shows or hides the trial-buy panel through its CanvasGroup. It fills in the description,
	/// image and price for the character in use, which during a trial is the trial character.
	/// </summary>
	public void SetupTrialBuyPanel(bool active)
	{
		GameObject trialBuyPanel = GameObject.Find ("TrialBuy");
		
		trialBuyPanel.GetComponent<CanvasGroup> ().alpha = System.Convert.ToInt32 (active);
		trialBuyPanel.GetComponent<CanvasGroup> ().interactable = active;
		trialBuyPanel.GetComponent<CanvasGroup> ().blocksRaycasts = active;
		
		GameObject.Find ("TrialBuyText").GetComponent<Text> ().text = GameObject.Find ("Canvas").GetComponent<LoadTextCharacterDescriptions> ().CharacterTrialDescription (GetCurrentCharacterIndex ());
		GameObject.Find ("TrialBuyCharacterImage").GetComponent<Image> ().sprite = GameObject.Find ("" + GetCurrentCharacterIndex ()).GetComponent<Image> ().sprite;
		
		GameObject.Find("TrialPriceText").GetComponent<Text>().text = PlayerPrefs.GetString("Character" + GetCurrentCharacterIndex () + "Price");
	}
	
	/// <summary>
	/// Starts an in-app purchase for the character on the button's parent image. The purchase runs
	/// only when that character is not unlocked yet and the IAP manager reports it is initialised.
	/// </summary>
	public void BuyCharacter(Button button)
	{
		GameObject.Find ("AudioManager").GetComponent<AudioManager> ().PlayButtonPressSound ();
		
		SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent("Character Bought", "In Game", "Bought");
		
		int i = int.Parse (button.transform.parent.GetComponent<Image> ().sprite.name);
		
		if (PlayerPrefs.GetInt ("Unlockedhead_" + button.transform.parent.GetComponent<Image> ().sprite.name) == 0)
		{
			if(GameObject.Find ("IAPManager").GetComponent<IAPManager> ().IsInited ())	
			{
				// These flags are set just before the purchase request.
				PlayerPrefs.SetInt ("BoughtInGame", 1);
				GameObject.Find ("IAPManager").GetComponent<IAPManager> ().BuyCharacter(i);
				PlayerPrefs.SetInt ("CharacterChosen", 1);
			}
		}
	}
	
	/// <summary>
	/// Spends 100 coins on a prize draw. It opens the prize popup with the coin sprite as the
	/// default and then lets ChoosePrize swap in a character sprite.
	/// </summary>
	public void WinAPrize()
	{
		SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent("Button Pressed", "Win a Prize", "Clicked");
			
		GameObject.Find("Main").GetComponent<Main>().CoinCount -= 100;
		PlayerPrefs.SetInt ("CoinCount", GameObject.Find("Main").GetComponent<Main>().CoinCount);
		
		GameObject.Find("AudioManager").GetComponent<AudioManager>().PlayButtonPressSound();
		
		transform.GetComponent<WinAPrizePopUp>().ShowHideWinPrize(true);
		
		// Set before ChoosePrize, which overrides it only when a character is won.
		transform.GetComponent<WinAPrizePopUp>().prizeSprite = transform.GetComponent<WinAPrizePopUp>().coinSprite;
		
		string prize = ChoosePrize();
		
		GameObject.Find("PrizeText").GetComponent<Text>().text = prize;
		GameObject.Find("PrizeText2").GetComponent<Text>().text = prize;
		
		PlayCratesAnimation();
	}
	
	/// <summary>
	/// Returns the coin amount as text, or an empty string when a character is won. The draw is 0
	/// to 99. With HasWonCharacter set, 0–9 is a character if any are locked, 10–54 gives 25, 55–89
	/// gives 50, 90–92 gives 150, 94–97 gives 175, and 93, 98 and 99 give 100. Without it, the
	/// character band is 0–24, and 25–54 gives 25. With no locked characters, the low band falls
	/// through to the later checks.
	/// </summary>
	string ChoosePrize()
	{
		string prize = string.Empty;
		
		int draw = Random.Range(0, 100);
		// The raw draw is saved so code outside this class can read which band was hit.
		PlayerPrefs.SetInt ("PrizeWon", draw);
		
		if (PlayerPrefs.GetInt ("HasWonCharacter") == 1) {
			if (draw >= 0 && draw < 10 && lockedCharacters.Count > 0) {
				int i = Random.Range(0, lockedCharacters.Count);
				
				transform.GetComponent<WinAPrizePopUp>().prizeSprite = GameObject.Find("" + lockedCharacters[i]).GetComponent<Image>().sprite;
				prize = "";
			} else if(draw >= 10 && draw < 55){
				prize = "25";
			} else if(draw >= 55 && draw < 90){
				prize = "50";
			} else if(draw >= 90 && draw < 93){
				prize = "150";
			} else if(draw >= 94 && draw < 98){
				prize = "175";
			} else{
				prize = "100";
			}
		}
		else {
			if (draw >= 0 && draw < 25 && lockedCharacters.Count > 0) {
				int i = Random.Range(0, lockedCharacters.Count);
				
				transform.GetComponent<WinAPrizePopUp>().prizeSprite = GameObject.Find("" + lockedCharacters[i]).GetComponent<Image>().sprite;
				prize = "";
			} else if(draw >= 10 && draw < 55){
				prize = "25";
			} else if(draw >= 55 && draw < 90){
				prize = "50";
			} else if(draw >= 90 && draw < 93){
				prize = "150";
			} else if(draw >= 94 && draw < 98){
				prize = "175";
			} else{
				prize = "100";
			}	
		}

		return prize;
	}
	
	/// <summary>
	/// Starts the remove-ads purchase only when ads are still on and the IAP manager is ready.
	/// </summary>
	public void RemoveAds()
	{
		if (PlayerPrefs.GetInt ("AdsRemoved") == 0) {
			if(GameObject.Find("IAPManager").GetComponent<IAPManager> ().IsInited ())	
			{
				GameObject.Find ("IAPManager").GetComponent<IAPManager> ().BuyRemoveAds ();
			}
		}
	}
	
	/// <summary>
	/// Marks that a video ad is playing, then shows the loading popup and requests the ad. AdFailed
	/// or an ad-closed handler clears the mark.
	/// </summary>
	public void WatchAd()
	{	
		PlayerPrefs.SetInt ("WatchingVideoAd", 1);
		
		GameObject.Find("AudioManager").GetComponent<AudioManager>().PlayButtonPressSound();
					
		CreateAndShowAd();
		
		SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent("Button Pressed", "Watch Ad", "Clicked");
	}
		
	/// <summary>
	/// Handles the continue button. The coin sprite pays in coins and revives at once; the ad
	/// sprite starts an ad, and AdClosedToContinue does the revival later.
	/// </summary>
	public void Continue()
	{
		if(GameObject.Find("ContinueButton").GetComponent<Image>().sprite == coinsToContinue)
		{
			// Only Main's count changes here; this handler does not write the "CoinCount" pref.
			GameObject.Find ("Main").GetComponent<Main> ().CoinCount -= continueCost;

			//Get rid of red screen
			GameObject.Find ("Panel").GetComponent<Image> ().enabled = false;
		
			// The countdown is refilled for the next continue offer in this run.
			timer = 5.0f;
		
			SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent("Button Pressed", "Continue Running", "Clicked");
		
			if (continueCost < 600) {
				continueCost *= 2;
			}
		
			// Hides the offer and the menu, and clears both slide flags so Update stops moving
			// this panel.
			SetUpContinue (false);
			displayContinuePanel = false;
		
			SelectPanelsToDisplay (false);
			displayEndGamePanels = false;
			
			// The object the player hit loses its collider at once so it cannot kill again, and is
			// destroyed a second later.
			if (GameObject.Find ("HitEnemy") != null) {
				GameObject.Find ("HitEnemy").GetComponent<Collider2D> ().enabled = false;
				Destroy (GameObject.Find ("HitEnemy"), 1f);
			}
			
			Main main = GameObject.Find ("Main").GetComponent<Main> ();
			PlayerBehaviour pb = GameObject.Find ("Player").GetComponent<PlayerBehaviour> ();
			GameObject inmate = GameObject.Find ("inmate");
			GameObject ball = GameObject.Find ("ball");
			GameObject platforms = GameObject.Find ("Platforms");
			GameObject levelObjects = GameObject.Find ("LevelObjects");
	
			// The revival undoes the death state: physics and colliders back on, jump counters
			// cleared, and positions reset to Main's last safe values.
			pb.alive = true;

			inmate.GetComponent<Rigidbody2D> ().isKinematic = false;
			ball.GetComponent<Rigidbody2D> ().isKinematic = false;
	
			inmate.GetComponent<CircleCollider2D> ().enabled = true;
			ball.GetComponent<CircleCollider2D> ().enabled = true;
	
			inmate.GetComponent<PlayerBallBehaviour> ().JumpNumber = 0;
			ball.GetComponent<PlayerBallBehaviour> ().JumpNumber = 0;
	
			inmate.GetComponent<PlayerBallBehaviour> ().CanJump = true;
			ball.GetComponent<PlayerBallBehaviour> ().CanJump = true;

			inmate.transform.position = new Vector2 (inmate.transform.position.x, main.PreviousSafeYInmate);
			// The ball takes the inmate's x and its own saved safe y.
			ball.transform.position = new Vector2 (inmate.transform.position.x, main.PreviousSafeYBall);
			platforms.transform.position = new Vector2 (main.PreviousSafeXPlatforms,platforms.transform.position.y);
		
			// Uses the platforms' y after the line above has moved them, so both sit at the same
			// saved x.
			levelObjects.transform.position = new Vector2 (main.PreviousSafeXPlatforms, platforms.transform.position.y);
			
			GameObject.Find("inmateSprite").GetComponent<Animator>().Play("idle");
			
			// Platforms broken during the run come back, and launched missiles are cleared, before
			// Main restarts the game.
			foreach(GameObject go in main.BrokenPlatforms)
			{
				go.SetActive(true);
			}
			
			foreach (GameObject go in GameObject.FindGameObjectsWithTag("LaunchedMissile")) {
				Destroy(go);
			}
			
			main.StartGame();
			
			main.playerHasSpawned = true;
		
			GameObject.Find ("AudioManager").GetComponent<AudioManager> ().PlayButtonPressSound ();
			GameObject.Find ("AudioManager").GetComponent<AudioManager>().PlayGameMusic();
		}
		else if(GameObject.Find("ContinueButton").GetComponent<Image>().sprite == adsToContinue)
		{
			// The countdown gets 60 seconds so the offer does not expire while the ad plays.
			WatchAd();
			timer = 60f;
		}
	} 
	
	/// <summary>
	/// Counts a death in a row and shows the loading popup. If a trial has run out of lives, it
	/// ends the trial and restores the previous character. It then reloads the level, or goes
	/// through the ad scene.
	/// </summary>
	public void ReplayButton()
	{
		PlayerPrefs.SetInt ("DeathsInARow", PlayerPrefs.GetInt ("DeathsInARow") + 1);
		
		// Both branches play the same sounds and show the loading popup; only the trial reset
		// differs.
		if (PlayerPrefs.GetInt ("TrialLivesRemaining") <= 0 && PlayerPrefs.GetInt ("UsingTrial") == 1) {
			PlayerPrefs.SetInt ("UsingTrial", 0);
			PlayerPrefs.SetInt ("TrialLivesRemaining", 3);
			PlayerPrefs.SetInt ("SelectedCharacter", PlayerPrefs.GetInt ("PreviousCharacter"));
			GameObject.Find ("AudioManager").GetComponent<AudioManager> ().StopAllSounds ();
			GameObject.Find ("AudioManager").GetComponent<AudioManager> ().PlayGameMusic();
			GameObject.Find ("AudioManager").GetComponent<AudioManager> ().PlayButtonPressSound ();
			loadingPopUp.SetActive(true);
			loadingPopUp.GetComponent<CanvasGroup> ().alpha = 1;
			loadingPopUp.GetComponent<CanvasGroup> ().blocksRaycasts = true;
		}else{
			GameObject.Find ("AudioManager").GetComponent<AudioManager> ().StopAllSounds ();
			GameObject.Find ("AudioManager").GetComponent<AudioManager> ().PlayGameMusic ();
			GameObject.Find ("AudioManager").GetComponent<AudioManager> ().PlayButtonPressSound ();
			loadingPopUp.SetActive (true);
			loadingPopUp.GetComponent<CanvasGroup> ().alpha = 1;
			loadingPopUp.GetComponent<CanvasGroup> ().blocksRaycasts = true;
		}
		
		// Example: on the fifth straight replay with ads on, the current level name is stored in
		// "LevelToGoTo" and the ad scene is loaded instead of reloading the level.
		if (PlayerPrefs.GetInt ("DeathsInARow") >= 5 && PlayerPrefs.GetInt ("AdsRemoved") != 1) {
			PlayerPrefs.SetString ("LevelToGoTo", Application.loadedLevelName);
			// Loads synchronously, unlike the other scene changes in this class.
			Application.LoadLevel ("AdScene");
		} else {
			Application.LoadLevelAsync(Application.loadedLevel);
		}
	}
	
	/// <summary>
	/// Goes to the main menu behind the loading popup. With ads on, it routes through the ad scene
	/// and stores "MainMenu" as the scene to continue to.
	/// </summary>
	public void HomeButton()
	{	
		PlayerPrefs.SetString("CurrentScene", "MainMenu");
		GameObject.Find ("AudioManager").GetComponent<AudioManager> ().StopAllSounds ();
		GameObject.Find ("AudioManager").GetComponent<AudioManager> ().ChangeScene ();
		GameObject.Find ("AudioManager").GetComponent<AudioManager> ().PlayButtonPressSound ();

		loadingPopUp.SetActive(true);
		loadingPopUp.GetComponent<CanvasGroup> ().alpha = 1;
		loadingPopUp.GetComponent<CanvasGroup> ().blocksRaycasts = true;
		if (PlayerPrefs.GetInt ("AdsRemoved") == 1) {
			Application.LoadLevelAsync ("MainMenu");
		} else {
			PlayerPrefs.SetString ("LevelToGoTo", "MainMenu");
			Application.LoadLevelAsync ("AdScene");
		}
	}
		
	/// <summary>
	/// Opens the options screen over the end-of-run menu without a scene change. The screen is
	/// activated before it is looked up, because GameObject.Find does not find inactive objects.
	/// </summary>
	public void OptionsButton()
	{
		PlayerPrefs.SetString("CurrentScene", "Options");
		GameObject.Find("AudioManager").GetComponent<AudioManager>().PlayButtonPressSound();
		
		optionsScreen.SetActive(true);
		
		GameObject.Find ("OptionsScreen").GetComponent<OptionsScreen> ().MakeVisible ();
	}
	
	/// <summary>
	/// Opens the Android share sheet with a heading in the selected language, the game title with
	/// its store link, and shareTexture. A language not listed in the switch opens no share sheet.
	/// </summary>
	public void ShareButton()
	{
		SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent("Button Pressed", "Share-InGame", "Clicked");
		
		GameObject.Find("AudioManager").GetComponent<AudioManager>().PlayButtonPressSound();
		
		switch(PlayerPrefs.GetString("SelectedLanguageString"))
		{
		case "English":
			AndroidSocialGate.StartShareIntent("Check Out This Awesome Game!", "Run The Joint\nhttps://play.google.com/store/apps/details?id=com.brideren.runthejoint", shareTexture);
			break;
		case "German":
			AndroidSocialGate.StartShareIntent("Sieh dir dieses tolle Spiel an!", "Run The Joint\nhttps://play.google.com/store/apps/details?id=com.brideren.runthejoint", shareTexture);
			break;
		case "Polish":
			AndroidSocialGate.StartShareIntent("Zobacz tę rewelacyjną gre", "Run The Joint\nhttps://play.google.com/store/apps/details?id=com.brideren.runthejoint", shareTexture);
			break;
		case "Russian":
			AndroidSocialGate.StartShareIntent("Советуем игру для вас!", "Run The Joint\nhttps://play.google.com/store/apps/details?id=com.brideren.runthejoint", shareTexture);
			break;
		case "Spanish":
			AndroidSocialGate.StartShareIntent("Prueba otros juegos divertidos", "Run The Joint\nhttps://play.google.com/store/apps/details?id=com.brideren.runthejoint", shareTexture);
			break;
		case "ChineseSimplified":
			AndroidSocialGate.StartShareIntent("看看这个超棒的游戏", "Run The Joint\nhttps://play.google.com/store/apps/details?id=com.brideren.runthejoint", shareTexture);
			break;
		case "ChineseTraditional":
			AndroidSocialGate.StartShareIntent("查看這款超棒的遊戲", "Run The Joint\nhttps://play.google.com/store/apps/details?id=com.brideren.runthejoint", shareTexture);
			break;
		case "LatinAmerican":
			AndroidSocialGate.StartShareIntent("Prueba este genial juego", "Run The Joint\nhttps://play.google.com/store/apps/details?id=com.brideren.runthejoint", shareTexture);
			break;
		case "Japanese":
			AndroidSocialGate.StartShareIntent("この最高のゲームをチェックしてね", "Run The Joint\nhttps://play.google.com/store/apps/details?id=com.brideren.runthejoint", shareTexture);
			break;
		case "Portuguese":
			AndroidSocialGate.StartShareIntent("Confira este jogo irado", "Run The Joint\nhttps://play.google.com/store/apps/details?id=com.brideren.runthejoint", shareTexture);
			break;
		case "Arabic":
			AndroidSocialGate.StartShareIntent("ﺔﺸﻫﺪﻤﻟﺍ ﺔﺒﻌﻠﻟﺍ ﻩﺬﻫ ﺮﻈﻧﺍ", "Run The Joint\nhttps://play.google.com/store/apps/details?id=com.brideren.runthejoint", shareTexture);
			break;
		case "French":
			AndroidSocialGate.StartShareIntent("Découvrez ce jeu génial", "Run The Joint\nhttps://play.google.com/store/apps/details?id=com.brideren.runthejoint", shareTexture); ;
			break;
		}
	}
	
	/// <summary>
	/// Opens the character select screen in place. It is activated first so the Find below can
	/// reach it.
	/// </summary>
	public void CharacterSelectButton()
	{
		PlayerPrefs.SetString("CurrentScene", "CharacterSelect");
		GameObject.Find("AudioManager").GetComponent<AudioManager>().PlayButtonPressSound();
		
		characterSelectScreen.SetActive(true);
		
		GameObject.Find ("CharacterSelectScreen").GetComponent<CharacterSelectScreen> ().MakeVisible();
	}
	
	/// <summary>
	/// Closes the gift reward popup and leaves the panel in countdown mode. It also stops confetti
	/// emission and resets the popup animation.
	/// </summary>
	public void FreeGiftReturn()
	{
		GameObject.Find("AudioManager").GetComponent<AudioManager>().PlayButtonPressSound();
		
		GameObject.Find("TimeText").GetComponent<Text>().enabled = true;
		GameObject.Find("FreeGiftText").GetComponent<Text>().text = freeGiftInText;
		GameObject.Find("FreeGiftImage").GetComponent<Image>().enabled = true;            	
		GameObject.Find("FreeGiftButton").GetComponent<Button>().enabled = false;
		GameObject.Find("FreeGiftButton").GetComponent<Image>().enabled = false;
		
		GameObject.Find("FreeGiftPopUp").GetComponent<CanvasGroup> ().alpha = 0;
		GameObject.Find("FreeGiftPopUp").GetComponent<CanvasGroup> ().blocksRaycasts = false;
		GameObject.Find("FreeGiftPopUp").GetComponent<CanvasGroup> ().interactable = false;
		
		GameObject.Find("FreeGiftPopUpImage").GetComponent<Animator>().Play ("Default");
		
		GameObject.Find ("Confetti").GetComponent<ParticleSystem>().enableEmission = false;
	}
	
	public void TrialOver()
	{
	}
	
	/// <summary>
	/// Goes to level select behind the loading popup, by one of three routes. With ads removed it
	/// loads directly. After a finished level it starts a video ad and loads at once. Otherwise it
	/// goes through the ad scene.
	/// </summary>
	public void LevelSelectButton()
	{
		PlayerPrefs.SetString("CurrentScene", "LevelSelect");
		GameObject.Find("AudioManager").GetComponent<AudioManager>().StopAllSounds();
		GameObject.Find ("AudioManager").GetComponent<AudioManager> ().PlayButtonPressSound ();
		GameObject.Find ("AudioManager").GetComponent<AudioManager> ().ChangeScene ();		
		GameObject.Find ("AudioManager").GetComponent<AudioManager> ().PlayMenuMusic ();
		
		loadingPopUp.SetActive(true);
		loadingPopUp.GetComponent<CanvasGroup> ().alpha = 1;
		loadingPopUp.GetComponent<CanvasGroup> ().blocksRaycasts = true;
		if (PlayerPrefs.GetInt ("AdsRemoved") == 1) {
			Application.LoadLevelAsync ("LevelSelect");
		} else if (_finishLine.levelFinished) {
			PlayerPrefs.SetInt ("WatchingVideoAd", 1);
			CreateAndShowAd ();
			Application.LoadLevelAsync ("LevelSelect");
		} else {
			// Tells the ad scene where to go next and sets "ShowHouseAd" to 0 before loading it.
			PlayerPrefs.SetString ("LevelToGoTo", "LevelSelect");
			PlayerPrefs.SetInt ("ShowHouseAd", 0);
			Application.LoadLevelAsync ("AdScene");
		}
	}
	
	/// <summary>
	/// Setting timer to 0 makes Update's continue branch skip the rest of the countdown and slide
	/// the offer out.
	/// </summary>
	public void DontContinueButton()
	{
		SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent("Button Pressed", "Continut Running Skipped", "Clicked");
			
		GameObject.Find ("AudioManager").GetComponent<AudioManager>().PlayButtonPressSound();
		
		timer = 0;
	}
	
	/// <summary>
	/// Returns howMany distinct random entries from lockedCharacters. howMany must not exceed the
	/// list size, or Random.Range(0, 0) returns 0 and indexing the empty list throws.
	/// </summary>
	System.Collections.Generic.List<int> GetUniqueNumbers(int howMany)
	{
		System.Collections.Generic.List<int> uniqueNumbers = new System.Collections.Generic.List<int>();
		System.Collections.Generic.List<int> tempLockedCharacters = new System.Collections.Generic.List<int>();
		
		// Works on a reversed copy so that removing picks leaves lockedCharacters untouched.
		foreach(int number in lockedCharacters)
		{
			tempLockedCharacters.Insert(0, number);
		}
		
		for (int i = 0; i < howMany; i++) {
			uniqueNumbers.Add (tempLockedCharacters [Random.Range (0, tempLockedCharacters.Count)]);
			
			// Removes by value, which is enough because the list holds each index once. Example:
			// from [4, 2, 7], picking 2 leaves [7, 4] for the next draw.
			tempLockedCharacters.Remove (uniqueNumbers [i]);
		}
		return uniqueNumbers;
	}
		
	public int GetCurrentCharacterIndex ()
	{
		return PlayerPrefs.GetInt ("SelectedCharacter");
	}
	
	/// <summary>
	/// Rebuilds the locked list for indexes 0 to N-1, with N taken from the BeforeUI component.
	/// </summary>
	public void UpdateLockedCharacters ()
	{
		lockedCharacters = new System.Collections.Generic.List<int> (); 
		numCharacters = GameObject.Find ("BeforeGame").GetComponent<BeforeUI> ().GetNumberOfCharacters ();
		for (int i = 0; i < numCharacters; i++) {
			// Any pref value other than 1, including a missing pref that reads 0, counts as
			// locked.
			if (PlayerPrefs.GetInt ("Unlockedhead_" + i) != 1) {
				lockedCharacters.Add (i);
			}
		}
	}
	
	/// <summary>
	/// Opens the rate popup with button labels in the selected language. A language not listed
	/// leaves every label as a single space.
	/// </summary>
	void CreateRateMePopUp()
	{
		string message = " ";
		string okButton = " ";
		string laterButton = " ";
		string neverButton = " ";
		
		switch (PlayerPrefs.GetString ("SelectedLanguageString")) {
		case "English":
			okButton = "Ok";
			laterButton = "Later";
			neverButton = "Cancel";
			message = "Rate me 5 stars!";
			break;
		case "German":
			okButton = "Ok";
			laterButton = "später";
			neverButton = "Abbestellen";
			message = "Mit 5 Sternen bewerten!";
			break;
		case "Polish":
			okButton = "Ok";
			laterButton = "później";
			neverButton = "anuluj";
			message = "Oceń mnie na 5 gwiazdek!";
			break;
		case "Russian":
			okButton = "Хорошо";
			laterButton = "позже";
			neverButton = "отменить";
			message = "Поставьте нам 5!";
			break;
		case "Spanish":
			okButton = "oK";
			laterButton = "luego";
			neverButton = "cancelar";
			message = "Merece 5 estrellas?";
			break;
		case "ChineseSimplified":
			okButton = "行";
			laterButton = "后";
			neverButton = "取消";
			message = "给我 5 星评价！";
			break;
		case "ChineseTraditional":
			okButton = "行";
			laterButton = "後";
			neverButton = "取消";
			message = "幫我評分為 5 顆星！";
			break;
		case "LatinAmerican":
			okButton = "oK";
			laterButton = "luego";
			neverButton = "cancelar";
			message = "¡Dame 5 estrellas!";
			break;
		case "Japanese":
			okButton = "OK";
			laterButton = "後で";
			neverButton = "キャンセル";
			message = "5つ星に評価してね！";
			break;
		case "Portuguese":
			okButton = "OK";
			laterButton = "mais tarde";
			neverButton = "cancelar";
			message = "Me avalie com 5 estrelas!";
			break;
		case "Arabic":
			okButton = "حسنا";
			laterButton = "ﺪﻌﺑ ﺎﻤﻴﻓ";
			neverButton = "إلغاء";
			message = "!ﻡﻮﺠﻧ 5ـﺑ ﻲﻨﻤﻴﻗ";
			break;
		case "French":
			okButton = "oK";
			laterButton = "plus tard";
			neverButton = "annuler";
			message = "Note moi 5 étoile !";
			break;
		}
		
		// The second argument is a one-space title, and the store link is the page the popup
		// opens.
		AndroidRateUsPopUp.Create (message
		                           , " "
		                           , "https://play.google.com/store/apps/details?id=com.brideren.runthejoint"
		                           , okButton
		                           , laterButton
		                           , neverButton);
	}
	
	/// <summary>
	/// Shows the loading popup and asks the AdManager for a video ad at the "VideoAd" location. The
	/// popup is hidden again only by AdFailed or by an ad-closed handler.
	/// </summary>
	private void CreateAndShowAd()
	{
		string androidBannerIdentifier = "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX";
		
		loadingPopUp.SetActive(true);
		loadingPopUp.GetComponent<CanvasGroup> ().alpha = 1;
		loadingPopUp.GetComponent<CanvasGroup> ().blocksRaycasts = true;
		
		GameObject.Find ("AdManager").GetComponent<AdManager> ().StartAdd (androidBannerIdentifier, ChartboostSDK.CBLocation.locationFromName("VideoAd"));
	}
	
	/// <summary>
	/// Called when an ad fails: hides the loading popup, shows the no-internet popup and clears the
	/// "WatchingVideoAd" mark.
	/// </summary>
	public void AdFailed()
	{
		loadingPopUp.SetActive(false);
		loadingPopUp.GetComponent<CanvasGroup> ().alpha = 0;
		loadingPopUp.GetComponent<CanvasGroup> ().blocksRaycasts = false;
		GameObject.Find("Canvas").GetComponent<CachedObjects>().noInternetPopUp.SetActive(true);
		PlayerPrefs.SetInt ("WatchingVideoAd", 0);
	}
	
	/// <summary>
	/// Rewards a finished ad: hides the loading popup, adds 50 coins to Main and the pref, and
	/// clears the "WatchingVideoAd" mark.
	/// </summary>
	public void AdClosed()
	{
		loadingPopUp.SetActive(false);
		loadingPopUp.GetComponent<CanvasGroup> ().alpha = 0;
		loadingPopUp.GetComponent<CanvasGroup> ().blocksRaycasts = false;
		
		GameObject.Find ("Main").GetComponent<Main> ().CoinCount += 50;
		PlayerPrefs.SetInt("CoinCount", GameObject.Find("Main").GetComponent<Main>().CoinCount);
		PlayerPrefs.SetInt ("WatchingVideoAd", 0);
		
		GameObject.Find("AudioManager").GetComponent<AudioManager>().PlayGetCashSound();
		
		// The earn-coins panel is hidden after the reward, so it cannot be used again until the
		// menu is rebuilt.
		GameObject.Find ("AfterGame").GetComponent<AfterUI>().SetupEarnCoins(false);
	}
	
	/// <summary>
	/// Finishes an ad-paid continue. It does the same revival as the coin path of Continue, but
	/// takes no coins and leaves continueCost as it is.
	/// </summary>
	public void AdClosedToContinue()
	{
		loadingPopUp.SetActive(false);
		loadingPopUp.GetComponent<CanvasGroup> ().alpha = 0;
		loadingPopUp.GetComponent<CanvasGroup> ().blocksRaycasts = false;
		
		//Get rid of red screen
		GameObject.Find ("Panel").GetComponent<Image> ().enabled = false;
		PlayerPrefs.SetInt ("WatchingVideoAd", 0);
		
		// The timer, set to 60 while the ad played, is reset for the next continue offer in this run.
		timer = 5.0f;
		
		// Clearing both flags stops the 60-second countdown that was still running while the ad
		// played.
		SetUpContinue (false);
		displayContinuePanel = false;
		
		SelectPanelsToDisplay (false);
		displayEndGamePanels = false;
		
		if (GameObject.Find ("HitEnemy") != null) {
			GameObject.Find ("HitEnemy").GetComponent<Collider2D> ().enabled = false;
			Destroy (GameObject.Find ("HitEnemy"), 1f);
		}
		
		Main main = GameObject.Find ("Main").GetComponent<Main> ();
		PlayerBehaviour pb = GameObject.Find ("Player").GetComponent<PlayerBehaviour> ();
		GameObject inmate = GameObject.Find ("inmate");
		GameObject ball = GameObject.Find ("ball");
		GameObject platforms = GameObject.Find ("Platforms");
		GameObject levelObjects = GameObject.Find ("LevelObjects");
		
		pb.alive = true;
		
		inmate.GetComponent<Rigidbody2D> ().isKinematic = false;
		ball.GetComponent<Rigidbody2D> ().isKinematic = false;
		
		inmate.GetComponent<CircleCollider2D> ().enabled = true;
		ball.GetComponent<CircleCollider2D> ().enabled = true;
		
		inmate.GetComponent<PlayerBallBehaviour> ().JumpNumber = 0;
		ball.GetComponent<PlayerBallBehaviour> ().JumpNumber = 0;
		
		inmate.GetComponent<PlayerBallBehaviour> ().CanJump = true;
		ball.GetComponent<PlayerBallBehaviour> ().CanJump = true;
		
		inmate.transform.position = new Vector2 (inmate.transform.position.x, main.PreviousSafeYInmate);
		ball.transform.position = new Vector2 (inmate.transform.position.x, main.PreviousSafeYBall);
		platforms.transform.position = new Vector2 (main.PreviousSafeXPlatforms,platforms.transform.position.y);
		
		levelObjects.transform.position = new Vector2 (main.PreviousSafeXPlatforms, platforms.transform.position.y);
		
		GameObject.Find("inmateSprite").GetComponent<Animator>().Play("idle");
		
		foreach(GameObject go in main.BrokenPlatforms)
		{
			go.SetActive(true);
		}
		
		foreach (GameObject go in GameObject.FindGameObjectsWithTag("LaunchedMissile")) {
			Destroy(go);
		}
		
		main.StartGame();
		
		main.playerHasSpawned = true;
		
		GameObject.Find ("AudioManager").GetComponent<AudioManager> ().PlayButtonPressSound ();
		GameObject.Find ("AudioManager").GetComponent<AudioManager>().PlayGameMusic();
		
		// With this false, a later loss with too few coins goes straight to the game-over menu.
		watchAdLastTry = false;
	}
}
