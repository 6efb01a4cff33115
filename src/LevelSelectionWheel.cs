/*
 * Builds a scrolling carousel of level icons that can be dragged by touch or mouse, enlarges the
 * icon at the centre and loads its level. Start creates one prefab per sprite under the Carousel
 * object, lays the icons out with GetPositions, takes clamp bounds from the first and last icon
 * and restores the saved x position. While alive is true, each Update runs one chain: CatchInput
 * samples the pointer, CalculateVelocity turns the samples into a per-frame step, UpdateSpeed
 * decays it, MoveCarousel applies it, KeepInBounds clamps it, and CalculateSelected rescales,
 * recolours and labels the icons. selectedScrollabelIndex carries the choice from
 * CalculateSelected to SelectButton and CountIceLolliesCollected.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class LevelSelectionWheel : MonoBehaviour 
{
	public GameObject ScrollablePrefab;
	public Sprite[] sprites;

	/// <summary>
	/// Gap added between neighbouring icons on top of half their sizes; it also widens the
	/// selection box in CalculateSelected.
	/// </summary>
	public float xOffset;
	public float yOffset;

	public bool horizontal;
	public bool vertical;
	/// <summary>
	/// Gates all per-frame work. MakeVisible and MakeInvisible toggle it, and Start hides the
	/// screen when it begins false.
	/// </summary>
	public bool alive = true;
	public float scrollSpeed = 1.0f;
	/// <summary>
	/// Multiplied into the velocity once per frame, so 0.5 turns a step of 10 into 5, then 2.5, and
	/// so on.
	/// </summary>
	public float decelerationRate = 0.5f;
	/// <summary>
	/// Amount added to or taken from an icon's localScale each frame while it grows or shrinks.
	/// </summary>
	public float scaleSpeed = 0.5f;
	/// <summary>
	/// Multiplier on originalScale that caps the selected icon's growth.
	/// </summary>
	public float maxScale = 2.0f;
	public Color unselectedColor = Color.black;

	private List<GameObject> scrollables;
	private GameObject selectedScrollable;
	/// <summary>
	/// Stays 0 until some icon falls inside the selection box, so SelectButton targets index 0
	/// before that happens.
	/// </summary>
	private int selectedScrollabelIndex;
	private GameObject backgroundPanel;
	private GameObject carousel;
	/// <summary>
	/// Clamp range for the carousel's local position, set by CalculateBounds.
	/// </summary>
	private Vector2 carouselMinBounds;
	private Vector2 carouselMaxBounds;
	/// <summary>
	/// Captured in GetPositions from the first icon; it is the floor for shrinking and the base for
	/// maxScale.
	/// </summary>
	private Vector3 originalScale;

	//touch related variables
	private Vector2 firstTouch;
	/// <summary>
	/// Most recent pointer sample. Paired with firstTouch, it gives displacement and elapsed time.
	/// </summary>
	private Vector2 lastTouch;
	private Vector2 touchVelocity;
	private System.DateTime firstTouchTime;
	private System.DateTime lastTouchTime;
	/// <summary>
	/// Per-frame displacement added to the carousel's world position.
	/// </summary>
	private Vector2 currentVelocity;

	//lolly icon display
	private Text basicIceLollyText;
	private Text intermediateIceLollyText;
	private Text advancedIceLollyText;

	public GameObject loadingPopUp;

	void Start ()
	{
		basicIceLollyText = GameObject.Find("BasicLollyCounterText").GetComponent<Text>();
		intermediateIceLollyText = GameObject.Find("IntermediateLollyCounterText").GetComponent<Text>();
		advancedIceLollyText = GameObject.Find("AdvancedLollyCounterText").GetComponent<Text>();
		scrollables = new List<GameObject> ();

		backgroundPanel = GameObject.Find ("SelectionWheelBackgroundPanel");
		carousel = GameObject.Find ("Carousel");
		carouselMinBounds = new Vector2 (0, 0);
		carouselMaxBounds = new Vector2 (0, 0);

		firstTouch = new Vector2 (0, 0);
		lastTouch = new Vector2 (0, 0);
		touchVelocity = new Vector2 (0, 0);

		DisplayImages ();
		CalculateBounds ();

		if (!alive) 
		{
			MakeInvisible ();
		}

		// Restores the x position that SelectButton saved. GetFloat returns 0 when the key has
		// never been written.
		carousel.transform.position = new Vector3 (PlayerPrefs.GetFloat ("LevelSelectPosX"), carousel.transform.position.y, 0);
	}

	void Update () 
	{
		if (alive) 
		{
			CatchInput ();
			UpdateSpeed ();
			MoveCarousel ();
			KeepInBounds ();
			CalculateSelected ();
			UpdateButton ();
		}
	}

	void FixedUpdate ()
	{
		if (alive) 
		{
		}
	}


	//Create positions for icons (from far left to far right)
	Vector2[] GetPositions ()
	{
		Vector2[] positions = new Vector2[sprites.Length];
		// Reads the first icon, so at least one sprite is required. DisplayImages has just set
		// every localScale to (1,1,1), so this is that value.
		originalScale = scrollables [0].GetComponent<RectTransform> ().localScale;

		//if we are doing both
		if (horizontal && vertical) 
		{
			positions [0] = new Vector2 (0, 0);

			for (int i = 1; i < positions.Length; i++) 
			{
				float width = scrollables [i].GetComponent<RectTransform> ().rect.width * scrollables [i].GetComponent<RectTransform> ().localScale.x;
				float heihgt = scrollables [i].GetComponent<RectTransform> ().rect.height * scrollables [i].GetComponent<RectTransform> ().localScale.y;
				float previousWidth = scrollables [i-1].GetComponent<RectTransform> ().rect.width * scrollables [i-1].GetComponent<RectTransform> ().localScale.x;
				float previousHeihgt = scrollables [i-1].GetComponent<RectTransform> ().rect.height * scrollables [i-1].GetComponent<RectTransform> ().localScale.y;

				float avarageWidthOffset = (width + previousWidth) / 2f;
				float avarageHeightOffset = (heihgt + previousHeihgt) / 2f;

				// Each icon sits half of its own size plus half of the previous icon's size plus
				// the offset past its neighbour. With 100-wide icons and xOffset 20, x goes 0,
				// 120, 240.
				positions [i] = new Vector2(positions[i-1].x + xOffset + (avarageWidthOffset), positions[i-1].y + yOffset + (avarageHeightOffset));
			}
		}
		//if we are only doing horizontal
		else if (horizontal)
		{
			positions [0] = new Vector2 (0, 0);

			for (int i = 1; i < positions.Length; i++) 
			{
				float width = scrollables [i].GetComponent<RectTransform> ().rect.width * scrollables [i].GetComponent<RectTransform> ().localScale.x;
				float previousWidth = scrollables [i-1].GetComponent<RectTransform> ().rect.width * scrollables [i-1].GetComponent<RectTransform> ().localScale.x;
				float avarageWidthOffset = (width + previousWidth) / 2f;

				// Same spacing as above with y held at 0, so icons run left to right from the
				// carousel origin.
				positions [i] = new Vector2(positions[i-1].x + xOffset + (avarageWidthOffset), 0);
			}
		}
		//if we are only doing vertical
		else if (vertical)
		{
			positions [0] = new Vector2 (0, 0);

			for (int i = 1; i < positions.Length; i++) 
			{
				float height = scrollables [i].GetComponent<RectTransform> ().rect.height * scrollables [i].GetComponent<RectTransform> ().localScale.y;
				float previousHeight = scrollables [i-1].GetComponent<RectTransform> ().rect.height * scrollables [i-1].GetComponent<RectTransform> ().localScale.y;
				float avarageHeightOffset = (height + previousHeight) / 2f;

				// Same spacing as above along y only.
				positions [i] = new Vector2(0, positions[i-1].y + yOffset + avarageHeightOffset);
			}
		}

		return positions;
	}


	//Spawn the images with correct positions and scale
	void DisplayImages()
	{
		for (int i = 0; i < sprites.Length; i++) {
			// The list order follows the sprites array, so index i is also the level number, the
			// LevelNames entry and the PlayerPrefs suffix.
			GameObject scrollable = GameObject.Instantiate (ScrollablePrefab);
			scrollable.GetComponent<Image> ().sprite = sprites [i];
			scrollable.name = "" + sprites [i].name;
			scrollable.GetComponent<Transform> ().SetParent (carousel.transform);
			scrollable.transform.localScale = new Vector3 (1, 1, 1);
			scrollables.Add (scrollable);
		}

		// Positions are computed only after every icon exists, because GetPositions reads each
		// icon's neighbour.
		Vector2[] positions = GetPositions ();

		for (int i = 0; i < sprites.Length; i++) 
		{
			scrollables [i].transform.localPosition = positions [i];
		}
	}


	//Set bounds from the first and last scrollable positions
	void CalculateBounds ()
	{
		// The carousel can range from minus the last icon's position up to 0, so any icon can be
		// brought to the carousel origin. With the last icon at x 240, the minimum is -240.
		carouselMaxBounds = scrollables [0].transform.localPosition;
		carouselMinBounds = -scrollables [scrollables.Count - 1].transform.localPosition;
	}


	//Catch touch screen input and set first/last positions and times
	void CatchInput ()
	{
		// Touch takes priority over the mouse, and only the first touch is read. Samples count
		// only when they fall inside the background panel.
		if (Input.touchCount > 0) 
		{
			Touch touch = Input.touches [0];

			if (touch.phase == TouchPhase.Began) 
			{
				if (RectTransformUtility.RectangleContainsScreenPoint (backgroundPanel.GetComponent<RectTransform> (), touch.position)) {
					firstTouch = touch.position;
					firstTouchTime = System.DateTime.Now;
					lastTouch = touch.position;
					lastTouchTime = System.DateTime.Now;
				}
			} 
			else if (touch.phase == TouchPhase.Moved) 
			{
				if (RectTransformUtility.RectangleContainsScreenPoint (backgroundPanel.GetComponent<RectTransform> (), touch.position)) {
					// The previous sample becomes the first one, so velocity comes from the two
					// most recent frames only.
					firstTouch = lastTouch;
					firstTouchTime = lastTouchTime;
					lastTouch = touch.position;
					lastTouchTime = System.DateTime.Now;
					CalculateVelocity ();
				}
			} 
			else if (touch.phase == TouchPhase.Stationary) 
			{
				if (RectTransformUtility.RectangleContainsScreenPoint (backgroundPanel.GetComponent<RectTransform> (), touch.position)) {
					// A stationary finger gives zero displacement, so the velocity drops to zero
					// and the carousel stops under the finger.
					firstTouch = lastTouch;
					firstTouchTime = lastTouchTime;
					lastTouch = touch.position;
					lastTouchTime = System.DateTime.Now;
					CalculateVelocity ();
				}
			}
		} 
		else if (Input.GetMouseButtonDown (0)) 
		{
			if (RectTransformUtility.RectangleContainsScreenPoint (backgroundPanel.GetComponent<RectTransform> (), Input.mousePosition)) {
				firstTouch = Input.mousePosition;
				firstTouchTime = System.DateTime.Now;
			}
		} 
		else if (Input.GetMouseButton (0)) 
		{
			// On later held frames firstTouch stays at the press point, so mouse velocity is total
			// displacement over total time since the press.
			if (RectTransformUtility.RectangleContainsScreenPoint (backgroundPanel.GetComponent<RectTransform> (), Input.mousePosition)) {
				lastTouch = Input.mousePosition;
				lastTouchTime = System.DateTime.Now;
				CalculateVelocity ();
			}
		}
	}


	//Get displacement from the first and last touch position
	Vector2 GetDisplacement ()
	{
		return (lastTouch - firstTouch);
	}


	//Get time interval between first and last recorded touch
	System.TimeSpan GetTimeInterval ()
	{
		return lastTouchTime.Subtract(firstTouchTime);
	}


	//Calculate velocity based on touch input
	void CalculateVelocity ()
	{
		Vector2 displacement = GetDisplacement ();
		System.TimeSpan timeInterval = GetTimeInterval ();
		// If both samples share a timestamp, there is no velocity.
		touchVelocity = timeInterval.Ticks > 0 ? displacement / (float) timeInterval.TotalSeconds : new Vector2 (0, 0);

		// Pointer speed becomes a per-frame step. At 600 px/s, scrollSpeed 1 and deltaTime 0.016,
		// the step is 9.6. A disabled axis gets 0, and with neither axis enabled the old value is
		// kept.
		if (horizontal && vertical) {
			currentVelocity = new Vector2 (touchVelocity.x * scrollSpeed * Time.deltaTime, touchVelocity.y * scrollSpeed * Time.deltaTime);
		} else if (horizontal) {
			currentVelocity = new Vector2 (touchVelocity.x * scrollSpeed * Time.deltaTime, 0);
		} else if (vertical) {
			currentVelocity = new Vector2 (0, touchVelocity.y * scrollSpeed * Time.deltaTime);
		}
	}


	//slows down the current velocity
	void UpdateSpeed ()
	{
		// Decay runs every frame even while dragging, so a drag keeps moving only while new
		// samples keep replacing the velocity.
		currentVelocity *= decelerationRate;
	}


	//Updates the position of the carousel
	void MoveCarousel()
	{
		carousel.transform.position += new Vector3 (currentVelocity.x, currentVelocity.y, 0);
	}


	//Prevent scrollables from leaving bounds
	void KeepInBounds ()
	{
		// Each enabled axis is clamped on its own in local space; a disabled axis is left as it
		// is.
		Vector2 newPosition = carousel.GetComponent<RectTransform> ().localPosition;

		if (horizontal && vertical) {
			if (carousel.GetComponent<RectTransform> ().localPosition.x < carouselMinBounds.x) {
				newPosition.x = carouselMinBounds.x;
			} else if (carousel.GetComponent<RectTransform> ().localPosition.x > carouselMaxBounds.x) {
				newPosition.x = carouselMaxBounds.x;
			}

			if (carousel.GetComponent<RectTransform> ().localPosition.y < carouselMinBounds.y) {
				newPosition.y = carouselMinBounds.y;
			} else if (carousel.GetComponent<RectTransform> ().localPosition.y > carouselMaxBounds.y) {
				newPosition.y = carouselMaxBounds.y;
			}
		} else if (horizontal) {
			if (carousel.GetComponent<RectTransform> ().localPosition.x < carouselMinBounds.x) {
				newPosition.x = carouselMinBounds.x;
			} else if (carousel.GetComponent<RectTransform> ().localPosition.x > carouselMaxBounds.x) {
				newPosition.x = carouselMaxBounds.x;
			}
		} else if (vertical) {
			if (carousel.GetComponent<RectTransform> ().localPosition.y < carouselMinBounds.y) {
				newPosition.y = carouselMinBounds.y;
			} else if (carousel.GetComponent<RectTransform> ().localPosition.y > carouselMaxBounds.y) {
				newPosition.y = carouselMaxBounds.y;
			}
		}

		carousel.GetComponent<RectTransform> ().localPosition = newPosition;
	}


	//Check which object is in the selected position
	void CalculateSelected()
	{
		//save the maximum scale that the selected scrollable should reach
		Vector3 maxScale = originalScale * this.maxScale;

		//get the width and height of the first scrollable element
		float width = scrollables [0].GetComponent<RectTransform> ().rect.width * originalScale.x;
		float heihgt = scrollables [0].GetComponent<RectTransform> ().rect.height * originalScale.y;

		//calculates carousel pos
		Vector2 pos = carousel.transform.localPosition;

		//calculates two points (defines the box) to check if scrollable is in it or not
		Vector2 p0 = new Vector2 ( -(width + xOffset) / 2f, -(heihgt + yOffset) / 2f) - pos;
		// The box is centred on the carousel origin and moved into carousel-local space by
		// subtracting pos. With width 100, xOffset 20 and the carousel at x -120, the box spans 60
		// to 180, so the icon at 120 is selected.
		Vector2 p1 = new Vector2 ( (width + xOffset) / 2f, (heihgt + yOffset) / 2f) - pos;

		// When both axes are enabled, no icon is selected, rescaled or recoloured.
		if (horizontal && vertical) {}
		else if (horizontal) 
		{
			for (int i = 0; i < scrollables.Count; i++) 
			{
				bool selected = false;

				// Both tests are strict, so an icon lying exactly on the box edge is not selected.
				// If several icons qualify, the last one in the loop keeps the index.
				if (scrollables [i].GetComponent<RectTransform> ().localPosition.x > p0.x) 
				{
					if (scrollables [i].GetComponent<RectTransform> ().localPosition.x < p1.x) 
					{
						selectedScrollabelIndex = i;
						selectedScrollable = scrollables [selectedScrollabelIndex];
						// Moves the selected icon later among its siblings, so the UI draws it
						// over its neighbours.
						MoveInHierarchy (selectedScrollable, scrollables.Count);
						// The icon grows each frame until the clamp. With scaleSpeed 0.5 and
						// maxScale 2 it goes 1, 1.5, 2.
						selectedScrollable.GetComponent<RectTransform> ().localScale += new Vector3 (scaleSpeed, scaleSpeed, 0);

						if (selectedScrollable.GetComponent<RectTransform> ().localScale.x > maxScale.x) 
						{
							selectedScrollable.GetComponent<RectTransform> ().localScale = maxScale;
						}

						selectedScrollable.GetComponent<Image> ().color = Color.white;
						selectedScrollable.GetComponent<Button> ().enabled = true;

						// LevelNames is indexed with the same i, so it needs one entry per sprite.
						GameObject.Find ("LevelNameText").GetComponent<Text> ().text = GameObject.Find ("Canvas").GetComponent<LoadTextLevelSelectScreen> ().LevelNames [i];

						CountIceLolliesCollected ();
						selected = true;
					}
				}

				if (!selected)
				{
					scrollables [i].GetComponent<Image> ().color = unselectedColor;
					// Unselected icons shrink back by the same step and are clamped at
					// originalScale.
					scrollables [i].GetComponent<RectTransform> ().localScale -= new Vector3 (scaleSpeed, scaleSpeed, 0);

					if (scrollables [i].GetComponent<RectTransform> ().localScale.x < originalScale.x) 
					{
						scrollables [i].GetComponent<RectTransform> ().localScale = originalScale;
					}

					scrollables[i].GetComponent<Image> ().color = unselectedColor;
					scrollables [i].GetComponent<Button> ().enabled = false;
				}

				// PlayerPrefs returns 0 for a missing key, so unset levels count as locked and are
				// drawn black even when selected.
				if (PlayerPrefs.GetInt ("UnlockedLevel_" + i) != 1) 
				{
					scrollables[i].GetComponent<Image> ().color = Color.black;
				}
			}
		} 
		else if (vertical) 
		{
			for (int i = 0; i < scrollables.Count; i++) 
			{
				bool selected = false;

				// Mirrors the horizontal branch using y positions and the y part of the box.
				if (scrollables [i].GetComponent<RectTransform> ().localPosition.y > p0.y) 
				{
					if (scrollables [i].GetComponent<RectTransform> ().localPosition.y < p1.y) 
					{
						selectedScrollabelIndex = i;
						selectedScrollable = scrollables [i];
						MoveInHierarchy (selectedScrollable, scrollables.Count);
						selectedScrollable.GetComponent<RectTransform> ().localScale += new Vector3 (scaleSpeed, scaleSpeed, 0);

						if (selectedScrollable.GetComponent<RectTransform> ().localScale.y > maxScale.y) 
						{
							selectedScrollable.GetComponent<RectTransform> ().localScale = maxScale;
						}

						selectedScrollable.GetComponent<Image> ().color = Color.white;
						selectedScrollable.GetComponent<Button> ().enabled = true;

						GameObject.Find ("LevelNameText").GetComponent<Text> ().text = GameObject.Find ("Canvas").GetComponent<LoadTextLevelSelectScreen> ().LevelNames [i];

						CountIceLolliesCollected ();
						selected = true;
					}
				} 

				if (!selected)
				{
					scrollables [i].GetComponent<RectTransform> ().localScale -= new Vector3 (scaleSpeed, scaleSpeed, 0);

					if (scrollables [i].GetComponent<RectTransform> ().localScale.y < originalScale.y) 
					{
						scrollables [i].GetComponent<RectTransform> ().localScale = originalScale;
					}

					scrollables[i].GetComponent<Image> ().color = unselectedColor;
					scrollables [i].GetComponent<Button> ().enabled = false;
				}

				if (PlayerPrefs.GetInt ("UnlockedLevel_" + i) != 1) 
				{
					scrollables[i].GetComponent<Image> ().color = Color.black;
				}
			}
		}
	}


	//Moves scrollable to front of hierarchy to display it in front of others
	void MoveInHierarchy(GameObject obj, int delta) 
	{
		// The target index is this component's own sibling index plus delta, not the icon's
		// current index.
		int currentSiblingIndex = transform.GetSiblingIndex ();
		obj.transform.SetSiblingIndex(currentSiblingIndex + delta);
	}


	//Pressing the select button takes you to the level at the slected items position
	public void SelectButton ()
	{
		// Locked levels ignore the tap. The saved index and x position are read back by the loaded
		// level and by Start.
		if (PlayerPrefs.GetInt ("UnlockedLevel_" + selectedScrollabelIndex) == 1) {
			PlayerPrefs.SetInt ("SelectedLevel", selectedScrollabelIndex);
			PlayerPrefs.SetFloat ("LevelSelectPosX", carousel.transform.position.x);
			GameObject.Find ("AudioManager").GetComponent<AudioManager> ().StopAllSounds ();
			GameObject.Find ("AudioManager").GetComponent<AudioManager> ().PlayButtonPressSound ();
			GameObject.Find ("AudioManager").GetComponent<AudioManager> ().ChangeScene ();
			loadingPopUp.SetActive (true);
			loadingPopUp.GetComponent<CanvasGroup> ().alpha = 1;
			loadingPopUp.GetComponent<CanvasGroup> ().blocksRaycasts = true;

			//load instructions level
			if (selectedScrollabelIndex == 0) {
				Debug.Log ("Attempting to load Instructions Screen");
				PlayerPrefs.SetString ("CurrentScene", "Instructions");
				Application.LoadLevel ("Instructions");
			} else {
				Debug.Log ("Attempting to load level");
				PlayerPrefs.SetString ("CurrentScene", "InGame");
				Application.LoadLevelAsync ("level" + PlayerPrefs.GetInt ("SelectedLevel"));
			}
		}
	}


	void UpdateButton ()
	{
	}


	//Make level select screen visible and usable
	public void MakeVisible ()
	{
		// The CanvasGroup is looked up on this object or its parents, and all three settings
		// change together.
		transform.GetComponentInParent<CanvasGroup> ().alpha = 1;
		transform.GetComponentInParent<CanvasGroup> ().interactable = true;
		transform.GetComponentInParent<CanvasGroup> ().blocksRaycasts = true;
		// currentVelocity, which moves the carousel, is cleared so a stale flick does not carry over.
		currentVelocity = new Vector2 (0, 0);
		alive = true;
	}


	//Make level select screen invisible and therefore unusable
	public void MakeInvisible ()
	{
		transform.GetComponentInParent<CanvasGroup> ().alpha = 0;
		transform.GetComponentInParent<CanvasGroup> ().interactable = false;
		transform.GetComponentInParent<CanvasGroup> ().blocksRaycasts = false;
		// Clearing velocity here means any remaining fling does not resume when the screen is
		// shown again.
		currentVelocity = new Vector2 (0, 0);
		alive = false;
	}


	//count how many icelollies have been collected on the selected level
	void CountIceLolliesCollected()
	{
		//how many of each ice lolly a level holds
		int levelBasicLollyCount = 3;
		int levelIntermediateLollyCount = 2;
		int levelAdvancedLollyCount = 1;

		//count of each collected ice lolly
		int numberBasicCollected = 0;
		int numberIntermediateCollected = 0;
		int numberAdvancedCollected = 0;

		//add if lolly is collected
		for (int i = 0; i < levelBasicLollyCount; i++)
		{
			if (PlayerPrefs.GetInt ("level" + selectedScrollabelIndex + "BasicLolly" + i) == 1) {
				numberBasicCollected++;
			}
		}

		for (int i = 0; i < levelIntermediateLollyCount; i++)
		{
			if (PlayerPrefs.GetInt ("level" + selectedScrollabelIndex + "IntermediateLolly" + i) == 1) {
				numberIntermediateCollected++;
			}
		}

		for (int i = 0; i < levelAdvancedLollyCount; i++)
		{
			if (PlayerPrefs.GetInt ("level" + selectedScrollabelIndex + "AdvancedLolly" + i) == 1) {
				numberAdvancedCollected++;
			}
		}

		basicIceLollyText.text = "" + numberBasicCollected + "/" + levelBasicLollyCount;
		intermediateIceLollyText.text = "" + numberIntermediateCollected + "/" + levelIntermediateLollyCount;
		advancedIceLollyText.text = "" + numberAdvancedCollected + "/" + levelAdvancedLollyCount;
	}
}
