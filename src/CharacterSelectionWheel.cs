/*
 * Builds a scrolling character picker from the sprite list and moves it with flick physics. Start
 * creates one prefab per sprite under the carousel, spaces them with GetPositions and works out
 * the scroll limits. While alive, each Update turns touch or mouse samples into a per-frame
 * velocity, decays it, moves and clamps the carousel, and picks the item that sits in the centre
 * window. The selected index is shared by CalculateSelected, UpdateButton and SelectButton, and it
 * drives the label, the price text and the unlock-or-buy branch. PlayerPrefs holds the unlock
 * flags, the prices and the saved carousel x between scenes.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;

public class CharacterSelectionWheel : MonoBehaviour {
	public GameObject ScrollablePrefab;
	/// <summary>
	/// One scrollable is created per sprite, in order, so an item's index in scrollables matches
	/// its sprite index, its name and its unlock and price keys. The array must hold at least one
	/// sprite, because GetPositions and CalculateBounds read the first and last items.
	/// </summary>
	public Sprite[] sprites;
	public float xOffset;
	public float yOffset;
	/// <summary>
	/// horizontal and vertical choose the layout axes. With both false, every item stays at the
	/// origin, no velocity is set and no clamping is applied.
	/// </summary>
	public bool horizontal;
	public bool vertical;

	public bool alive = true;
	public float scrollSpeed = 1;
	/// <summary>
	/// Multiplied into currentVelocity every frame, so 0.5 halves the carousel's step each frame
	/// until it is negligible; values of 1 or more keep it from slowing.
	/// </summary>
	public float decelerationRate = 0.5f;
	/// <summary>
	/// Added to or subtracted from localScale each frame as an item enters or leaves the centre
	/// window. The result is bounded by originalScale below and originalScale * maxScale above.
	/// </summary>
	public float scaleSpeed = 0.5f;
	public float maxScale = 2;
	public Color unselectedColor = Color.black;

	List<GameObject> scrollables;
	GameObject selectedScrollable;
	/// <summary>
	/// Index of the item last found in the centre window. It starts at 0 and keeps its previous
	/// value on frames when no item is in the window.
	/// </summary>
	int selectedScrollabelIndex;
	Text scrollableTextLabel;
	GameObject backgroundPanel;
	GameObject carousel;
	Vector2 carouselMinBounds;
	Vector2 carouselMaxBounds;
	/// <summary>
	/// Scale of the first item as laid out, read in GetPositions. It is the floor an unselected
	/// item shrinks back to and, times maxScale, the ceiling a selected one grows to.
	/// </summary>
	Vector3 originalScale;

	Vector2 firstTouch;
	/// <summary>
	/// The two most recent input samples. For touch they are the last two frames; for mouse they
	/// are the press and release points.
	/// </summary>
	Vector2 lastTouch;

	Vector2 touchVelocity;

	DateTime firstTouchTime;
	DateTime lastTouchTime;


	/// <summary>
	/// Per-frame displacement in carousel world units rather than a per-second speed, because
	/// CalculateVelocity already multiplies in Time.deltaTime.
	/// </summary>
	Vector2 currentVelocity;

	Text priceText;

	public GameObject loadingPopUp;
	string[] characternames;

	// Use this for initialization
	void Start () {
		// Sets the flag for index 0 to 1, so the first item counts as unlocked in every check that
		// compares the flag to 1.
		PlayerPrefs.SetInt ("Unlockedhead_0", 1);
		// Indexed by selectedScrollabelIndex to set the label, so the sprite list must not hold
		// more entries than this array.
		characternames = new string[]{ "Highway Bob", "Voodoo Kid", "Penguin Boy", "Funny Man", "Mutant Beast", "Goldie", "Big Tash", "Character8", "Character9", "Character10" };

		scrollables = new List<GameObject> ();

		scrollableTextLabel = GameObject.Find ("ScrollableLabel").GetComponent<Text> ();

		backgroundPanel = GameObject.Find ("SelectionWheelBackgroundPanel");

		carousel = GameObject.Find ("Carousel");

		carouselMinBounds = new Vector2 (0, 0);
		carouselMaxBounds = new Vector2 (0, 0);

		firstTouch = new Vector2 (0, 0);
		lastTouch = new Vector2 (0, 0);

		touchVelocity = new Vector2 (0, 0);

		priceText = GameObject.Find ("CharacterSelectPriceText").GetComponent<Text> ();

		// DisplayImages must run before CalculateBounds, which reads the first and last item
		// positions. It must also run before the first Update, which relies on originalScale being
		// set during layout.
		DisplayImages ();
		CalculateBounds ();

		if (!alive) {
			MakeInvisible ();
		}

		// Restores the x saved by SelectButton; with no saved key, GetFloat returns 0. The saved
		// value is a world x, and the next KeepInBounds clamps the resulting local position.
		carousel.transform.position = new Vector3(PlayerPrefs.GetFloat("CharacterSelectPosX"),carousel.transform.position.y,0);
	}
	
	// Update is called once per frame
	void Update () {
		if (alive) {
			// The order matters. New input sets currentVelocity, then UpdateSpeed decays it before
			// MoveCarousel applies it, so the first step of a flick is already scaled by
			// decelerationRate. Clamping follows the move, so selection sees the clamped position.
			CatchInput ();
			UpdateSpeed ();
			MoveCarousel ();
			KeepInBounds ();

			CalculateSelected ();
			UpdateButton ();
		}
	}

	void FixedUpdate() {
		if (alive) {

		}
	}

	/// <summary>
	/// Places items centre to centre along the enabled axes. Item 0 sits at the origin, and each
	/// later item is offset from the one before by the mean of the two scaled sizes plus the gap.
	/// Example: 100-wide items at scale 1 with xOffset 20 give a step of (100+100)/2+20 = 120, so
	/// the items land at 0, 120 and 240.
	/// </summary>
	Vector2[] GetPositions() {
		Vector2[] positions = new Vector2[sprites.Length];

		originalScale = scrollables [0].GetComponent<RectTransform> ().localScale;
		
		if (horizontal && vertical) {
			positions [0] = new Vector2 (0, 0);
			
			for (int i = 1; i < positions.Length; i++) {
				// With both axes enabled, items step diagonally, each axis using its own sizes and
				// offset.
				float width1 = scrollables[i].GetComponent<RectTransform>().rect.width * scrollables[i].GetComponent<RectTransform>().localScale.x;
				float height1 = scrollables[i].GetComponent<RectTransform>().rect.height * scrollables[i].GetComponent<RectTransform>().localScale.y;
				
				float width2 = scrollables[i-1].GetComponent<RectTransform>().rect.width * scrollables[i-1].GetComponent<RectTransform>().localScale.x;
				float height2 = scrollables[i-1].GetComponent<RectTransform>().rect.height * scrollables[i-1].GetComponent<RectTransform>().localScale.y;
				
				
				float currentWidth = (width1 + width2) / 2;
				
				float currentHeight = (height1 + height2) / 2;
				
				positions [i] = new Vector2 (positions[i-1].x + xOffset + currentWidth, positions[i-1].y + yOffset + currentHeight);
			}
			
		} else if (horizontal) {
			positions [0] = new Vector2 (0, 0);
			
			for (int i = 1; i < positions.Length; i++) {
				float width1 = scrollables[i].GetComponent<RectTransform>().rect.width * scrollables[i].GetComponent<RectTransform>().localScale.x;
				float width2 = scrollables[i-1].GetComponent<RectTransform>().rect.width * scrollables[i-1].GetComponent<RectTransform>().localScale.x;
				
				float currentWidth = (width1 + width2) / 2;
				
				positions [i] = new Vector2 (positions[i-1].x + xOffset + currentWidth, 0);
			}
			
		} else if (vertical) {
			positions [0] = new Vector2 (0, 0);
			
			for (int i = 1; i < positions.Length; i++) {
				float height1 = scrollables[i].GetComponent<RectTransform>().rect.height * scrollables[i].GetComponent<RectTransform>().localScale.y;
				float height2 = scrollables[i-1].GetComponent<RectTransform>().rect.height * scrollables[i-1].GetComponent<RectTransform>().localScale.y;
				
				float currentHeight = (height1 + height2) / 2;
				
				positions [i] = new Vector2 (0, positions[i-1].y + yOffset + currentHeight);
			}
			
		}
		
		return positions;
	}

	/// <summary>
	/// Each item is parented first and then reset to unit scale, because SetParent keeps the world
	/// scale and would otherwise change it. Positions are computed only after all items exist,
	/// since each step reads the sizes of two neighbours.
	/// </summary>
	void DisplayImages() {
		for (int i  = 0; i < sprites.Length; i++) {
			GameObject currentScrollable = Instantiate (ScrollablePrefab);
			currentScrollable.GetComponent<Image>().sprite = sprites[i];
			currentScrollable.name = "" + i;
			currentScrollable.GetComponent<Transform>().SetParent(carousel.transform);
			currentScrollable.transform.localScale = new Vector3(1,1,1);
			scrollables.Add(currentScrollable);
		}

		Vector2[] positions = GetPositions ();

		for (int i = 0; i < sprites.Length; i++) {
			scrollables[i].transform.localPosition = positions[i];
		}
	}

	/// <summary>
	/// The carousel may range from minus the last item's position up to the first item's position
	/// (the origin), which is the span that brings each item under the carousel origin. Example:
	/// five items 120 apart give max (0,0) and min (-480,0).
	/// </summary>
	void CalculateBounds() {
		carouselMaxBounds = scrollables [0].transform.localPosition;
		carouselMinBounds = -scrollables [scrollables.Count - 1].transform.localPosition;
	}
	
	/// <summary>
	/// Samples are accepted only over the background panel. For touch, Began resets both samples,
	/// while Moved and Stationary slide the window forward and recompute velocity each frame, so a
	/// held finger gives zero velocity. For mouse, one velocity is computed from press to release
	/// and applied at release.
	/// </summary>
	void CatchInput() {
		if (Input.touchCount > 0) {
			Touch touch = Input.touches [0];
			
			if (touch.phase == TouchPhase.Began) {
				if (RectTransformUtility.RectangleContainsScreenPoint(backgroundPanel.GetComponent<RectTransform>(), touch.position)) {
					firstTouch = touch.position;
					firstTouchTime = System.DateTime.Now;
					
					lastTouch = touch.position;
					lastTouchTime = System.DateTime.Now;
				}
				
			} else if (touch.phase == TouchPhase.Moved) {
				if (RectTransformUtility.RectangleContainsScreenPoint(backgroundPanel.GetComponent<RectTransform>(), touch.position)) {
					// The old last sample becomes the first, so the velocity covers only the most
					// recent frame of motion rather than the whole drag.
					firstTouch = lastTouch;
					firstTouchTime = lastTouchTime;
					
					lastTouch = touch.position;
					lastTouchTime = System.DateTime.Now;
					
					CalculateVelocity();
				}
				
			} else if (touch.phase == TouchPhase.Stationary) {
				if (RectTransformUtility.RectangleContainsScreenPoint(backgroundPanel.GetComponent<RectTransform>(), touch.position)) {
					firstTouch = lastTouch;
					firstTouchTime = lastTouchTime;
					
					lastTouch = touch.position;
					lastTouchTime = System.DateTime.Now;
					
					CalculateVelocity();
				}
			}
			
		} else {
			// Touch takes priority: the mouse path runs only on frames with no touches.
			if (Input.GetMouseButtonDown(0)) {
				if (RectTransformUtility.RectangleContainsScreenPoint(backgroundPanel.GetComponent<RectTransform>(), Input.mousePosition)) {
					// Only the start point is recorded on press; lastTouch keeps its old value
					// until release.
					firstTouch = Input.mousePosition;
					firstTouchTime = System.DateTime.Now;
				}
				
			} else if (Input.GetMouseButtonUp(0)) {
				if (RectTransformUtility.RectangleContainsScreenPoint(backgroundPanel.GetComponent<RectTransform>(), Input.mousePosition)) {
					lastTouch = Input.mousePosition;
					lastTouchTime = System.DateTime.Now;
					
					CalculateVelocity();
				}
			}
		}
	}
	
	Vector2 GetDisplacement() {
		return lastTouch - firstTouch;
	}
	
	TimeSpan GetTimeInterval() {
		return lastTouchTime.Subtract (firstTouchTime);
	}
	
	/// <summary>
	/// Converts the sample displacement to pixels per second and then to a one-frame step. Example:
	/// 600 px over 0.05 s is 12000 px/s, and with scrollSpeed 1 and deltaTime 0.016 the step is 192
	/// units, which then decays by decelerationRate each frame.
	/// </summary>
	void CalculateVelocity() {
		Vector2 displacement = GetDisplacement ();
		TimeSpan interval = GetTimeInterval ();
		
		// Two samples in the same tick give a zero interval, and then no velocity.
		touchVelocity = interval.Ticks > 0 ? displacement / (float)interval.TotalSeconds : new Vector2 (0, 0);
		
		// Only enabled axes receive velocity; a disabled axis is set to zero.
		if (horizontal && vertical) {
			currentVelocity = new Vector2 (touchVelocity.x * scrollSpeed * Time.deltaTime, touchVelocity.y * scrollSpeed * Time.deltaTime);
		} else if (horizontal) {
			currentVelocity = new Vector2 (touchVelocity.x * scrollSpeed * Time.deltaTime, 0);
		} else if (vertical) {
			currentVelocity = new Vector2 (0, touchVelocity.y * scrollSpeed * Time.deltaTime);
		}
	}
	
	void UpdateSpeed() {
		currentVelocity *= decelerationRate;
	}
	
	void MoveCarousel() {
		// Moves in world space, while KeepInBounds and CalculateSelected read the carousel's local
		// position.
		carousel.transform.position += new Vector3(currentVelocity.x, currentVelocity.y, 0);
	}
	
	/// <summary>
	/// Clamps each enabled axis of the local position to the range from CalculateBounds. A flick
	/// that overshoots stops at the first or last item with no bounce, and any remaining
	/// currentVelocity keeps pushing against the limit until it decays.
	/// </summary>
	void KeepInBounds() {
		Vector2 currentPosition = carousel.GetComponent<RectTransform> ().localPosition;
		
		if (horizontal && vertical) {
			if (carousel.GetComponent<RectTransform> ().localPosition.x < carouselMinBounds.x) {
				currentPosition.x = carouselMinBounds.x;
			} else if (carousel.GetComponent<RectTransform> ().localPosition.x > carouselMaxBounds.x) {
				currentPosition.x = carouselMaxBounds.x;
			}
			
			if (carousel.GetComponent<RectTransform> ().localPosition.y < carouselMinBounds.y) {
				currentPosition.y = carouselMinBounds.y;
			} else if (carousel.GetComponent<RectTransform> ().localPosition.y > carouselMaxBounds.y) {
				currentPosition.y = carouselMaxBounds.y;
			}
		} else if (horizontal) {
			if (carousel.GetComponent<RectTransform> ().localPosition.x < carouselMinBounds.x) {
				currentPosition.x = carouselMinBounds.x;
			} else if (carousel.GetComponent<RectTransform> ().localPosition.x > carouselMaxBounds.x) {
				currentPosition.x = carouselMaxBounds.x;
			}
		} else if (vertical) {
			if (carousel.GetComponent<RectTransform> ().localPosition.y < carouselMinBounds.y) {
				currentPosition.y = carouselMinBounds.y;
			} else if (carousel.GetComponent<RectTransform> ().localPosition.y > carouselMaxBounds.y) {
				currentPosition.y = carouselMaxBounds.y;
			}
		}
		
		carousel.GetComponent<RectTransform> ().localPosition = currentPosition;
	}

	/// <summary>
	/// An item counts as selected when its local position lies within half an item plus half the
	/// gap of -carouselPos, the point currently under the carousel origin. Example: width 100,
	/// xOffset 20 and carousel x -240 give a window of 180 to 300, so the item at 240 is chosen.
	/// Selected items grow by scaleSpeed up to maxScale and turn white, while the others shrink
	/// back to originalScale and take unselectedColor.
	/// </summary>
	void CalculateSelected() {

		Vector3 maxScale = originalScale * this.maxScale;

		float scrollableWidth = scrollables [0].GetComponent<RectTransform> ().rect.width * originalScale.x;
		float scrollableHeight = scrollables [0].GetComponent<RectTransform> ().rect.height * originalScale.y;

		Vector2 carouselPos = carousel.transform.localPosition;

		Vector2 minRange = new Vector2 (-(scrollableWidth + xOffset) / 2, -(scrollableHeight + yOffset) / 2) - carouselPos;
		Vector2 maxRange = new Vector2 ((scrollableWidth + xOffset) / 2, (scrollableHeight + yOffset) / 2) - carouselPos;

		if (horizontal && vertical) {

		} else if (horizontal) {
			for (int i = 0; i < scrollables.Count; i++) {
				if (scrollables[i].GetComponent<RectTransform>().localPosition.x > minRange.x && scrollables[i].GetComponent<RectTransform>().localPosition.x < maxRange.x) {
					selectedScrollabelIndex = i;
					selectedScrollable = scrollables[selectedScrollabelIndex];

					// Moves the selected item later in sibling order so it draws over its
					// neighbours once it is scaled up.
					MoveInHierarchy(selectedScrollable, scrollables.Count);
				
					selectedScrollable.GetComponent<RectTransform>().localScale += new Vector3(scaleSpeed, scaleSpeed, 0);

					if (selectedScrollable.GetComponent<RectTransform>().localScale.x > maxScale.x) {
						selectedScrollable.GetComponent<RectTransform>().localScale = maxScale;
					}
				
					selectedScrollable.GetComponent<Image>().color = Color.white;
					selectedScrollable.GetComponent<Button>().enabled = true;

					scrollableTextLabel.text = characternames[selectedScrollabelIndex];
				
					// A locked item shows its price string, read from PlayerPrefs under a key
					// built from its index; an unlocked item clears the text.
					if (PlayerPrefs.GetInt("Unlockedhead_" + i) != 1) {
						priceText.text = PlayerPrefs.GetString("Character" + selectedScrollabelIndex + "Price");
					} else {
						priceText.text = "";
					}


				} else {
					scrollables[i].GetComponent<Image>().color = unselectedColor;
					scrollables[i].GetComponent<RectTransform>().localScale -= new Vector3(scaleSpeed, scaleSpeed, 0);

					if (scrollables[i].GetComponent<RectTransform>().localScale.x < originalScale.x) {
						scrollables[i].GetComponent<RectTransform>().localScale = originalScale;
					}

					scrollables[i].GetComponent<Button>().enabled = false;
					scrollables[i].GetComponent<Image>().color = unselectedColor;
				}

				// Runs after either branch, so a locked item is drawn black even while selected,
				// overriding the white set above.
				if (PlayerPrefs.GetInt("Unlockedhead_" + i) != 1) {
					scrollables[i].GetComponent<Image>().color = Color.black;
				}
			}
		} else if (vertical) {
			for (int i = 0; i < scrollables.Count; i++) {
				if (scrollables[i].GetComponent<RectTransform>().localPosition.y > minRange.y && scrollables[i].GetComponent<RectTransform>().localPosition.y < maxRange.y) {
					selectedScrollabelIndex = i;
					selectedScrollable = scrollables[i];

					MoveInHierarchy(selectedScrollable, scrollables.Count);
				
					selectedScrollable.GetComponent<RectTransform>().localScale += new Vector3(scaleSpeed, scaleSpeed, 0);
				
					if (selectedScrollable.GetComponent<RectTransform>().localScale.y > maxScale.y) {
						selectedScrollable.GetComponent<RectTransform>().localScale = maxScale;
					}
				
					selectedScrollable.GetComponent<Image>().color = Color.white;
					selectedScrollable.GetComponent<Button>().enabled = true;

					scrollableTextLabel.text = characternames[selectedScrollabelIndex];
				
					if (PlayerPrefs.GetInt("Unlockedhead_" + i) != 1) {
						priceText.text = PlayerPrefs.GetString("Character" + selectedScrollabelIndex + "Price");
					} else {
						priceText.text = "";
					}
				} else {
					scrollables[i].GetComponent<RectTransform>().localScale -= new Vector3(scaleSpeed, scaleSpeed, 0);

					if (scrollables[i].GetComponent<RectTransform>().localScale.y < originalScale.y) {
						scrollables[i].GetComponent<RectTransform>().localScale = originalScale;
					}

					scrollables[i].GetComponent<Image>().color = unselectedColor;
					scrollables[i].GetComponent<Button>().enabled = false;
				}

				if (PlayerPrefs.GetInt("Unlockedhead_" + i) != 1) {
					scrollables[i].GetComponent<Image>().color = Color.black;
				}
			}
		}
	}

	/// <summary>
	/// The target index is offset from this component's own sibling index, not from obj's current
	/// index.
	/// </summary>
	void MoveInHierarchy(GameObject obj, int delta) {
		int siblingIndex = transform.GetSiblingIndex();
		
		obj.transform.SetSiblingIndex (siblingIndex + delta);
	}

	/// <summary>
	/// Acts on the flag value only: 1 starts play with the selected character, 0 starts a purchase,
	/// and any other value does nothing.
	/// </summary>
	public void SelectButton() {
		if (PlayerPrefs.GetInt ("Unlockedhead_" + selectedScrollabelIndex) == 1) {
			PlayerPrefs.SetInt("CharacterChosen", 0);
			PlayerPrefs.SetInt ("UsingTrial", 0);
			PlayerPrefs.SetInt ("TrialLivesRemaining", 3);
			
			PlayerPrefs.SetInt ("SelectedCharacter", selectedScrollabelIndex);

			// Saved so that Start can restore the same scroll position when the scene is entered
			// again.
			PlayerPrefs.SetFloat("CharacterSelectPosX",carousel.transform.position.x);

			GameObject.Find ("AudioManager").GetComponent<AudioManager>().PlayButtonPressSound();

            loadingPopUp.SetActive(true);
            loadingPopUp.GetComponent<CanvasGroup>().alpha = 1;
            loadingPopUp.GetComponent<CanvasGroup>().blocksRaycasts = true;


			// With ads removed, the level select loads directly. Otherwise the destination is
			// stored and AdScene is loaded, with ShowHouseAd set to 0 when the current scene name
			// contains "level" and to 1 otherwise.
			if(PlayerPrefs.GetInt("AdsRemoved") == 1){
				Application.LoadLevel ("LevelSelect");
			}else{
				PlayerPrefs.SetString("LevelToGoTo","LevelSelect");
				if(Application.loadedLevelName.Contains("level")){
					PlayerPrefs.SetInt("ShowHouseAd",0);
				}else{
					PlayerPrefs.SetInt("ShowHouseAd",1);
				}
				Application.LoadLevel ("AdScene");
			}


		} else if (PlayerPrefs.GetInt ("Unlockedhead_" + selectedScrollabelIndex) == 0) {
			// A purchase is attempted only when IsInited returns true; otherwise the press has no
			// effect.
			if(GameObject.Find("IAPManager").GetComponent<IAPManager>().IsInited()){
				GameObject.Find("IAPManager").GetComponent<IAPManager>().BuyCharacter(selectedScrollabelIndex);
				PlayerPrefs.SetInt("CharacterChosen", 1);
				
				AndroidGoogleAnalytics.instance.SendEvent("Character Bought", "Selection Wheel", "" + selectedScrollabelIndex);
			}


		}
	}

	/// <summary>
	/// Hides the price text for an unlocked selection and shows it for a locked one, alongside the
	/// text that CalculateSelected sets.
	/// </summary>
	void UpdateButton() {
		if (alive) {
			if (PlayerPrefs.GetInt ("Unlockedhead_" + selectedScrollabelIndex) == 1) {
				GameObject.Find ("CharacterSelectPriceText").GetComponent<Text> ().enabled = false;
			} else {
				GameObject.Find ("CharacterSelectPriceText").GetComponent<Text> ().enabled = true;
			}
		}
	}

	public void MakeVisible() {
		transform.GetComponentInParent<CanvasGroup>().alpha = 1;
		transform.GetComponentInParent<CanvasGroup>().interactable = true;
		transform.GetComponentInParent<CanvasGroup>().blocksRaycasts = true;
		// Clears currentVelocity, which moves the carousel, so a stale flick does not carry over.
		currentVelocity = new Vector2 (0, 0);
		alive = true;
	}
	
	/// <summary>
	/// Hides the parent CanvasGroup and stops it taking input. With alive false, Update skips all
	/// movement and selection, so the carousel stays where it is until MakeVisible.
	/// </summary>
	public void MakeInvisible() {
		transform.GetComponentInParent<CanvasGroup>().alpha = 0;
		transform.GetComponentInParent<CanvasGroup>().interactable = false;
		transform.GetComponentInParent<CanvasGroup>().blocksRaycasts = false;
		currentVelocity = new Vector2 (0, 0);
		alive = false;
	}
}
