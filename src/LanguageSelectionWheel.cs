/*
 * Builds a scrolling carousel of Text buttons, one per entry in languages, lets the user flick it
 * by touch or mouse, and highlights the item nearest the centre as the selection. Start creates
 * and lays out the items, derives clamping bounds from the first and last positions, and restores
 * the saved carousel x. Each frame while alive, Update runs input, deceleration, movement,
 * clamping and selection in that order, all sharing currentVelocity and the carousel transform.
 * SelectButton stores the chosen index and its language name in PlayerPrefs, and the index-to-name
 * tables rely on languages being listed in that same order.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Linq;

public class LanguageSelectionWheel : MonoBehaviour {

	public GameObject ScrollablePrefab;

	/// <summary>
	/// Display order of the items; the position in this array becomes the index written to
	/// SelectedLanguage, so it must match the 0–11 order used by SetLanguage and
	/// DetermineSelectedLanguage.
	/// </summary>
	public string[] languages;

	private List<GameObject> scrollables;

	private GameObject selectedScrollable;

	/// <summary>
	/// Index into scrollables and the language order; CalculateSelected updates it.
	/// </summary>
	private int selectedScrollabelIndex;

	private GameObject backgroundPanel;

	private GameObject carousel;

	/// <summary>
	/// Allowed range for the carousel's local position: max is the first item's local position and
	/// min is the negated last item's, so with the last item at x=170 the carousel x is clamped to
	/// [-170, 0].
	/// </summary>
	private Vector2 carouselMinBounds;

	private Vector2 carouselMaxBounds;

	/// <summary>
	/// Gates Update; MakeVisible and MakeInvisible toggle it, and if it is false at Start the wheel
	/// is hidden immediately.
	/// </summary>
	public bool alive = true;

	/// <summary>
	/// Gap added between neighbouring items on top of their half-sizes; it also widens the
	/// selection window in CalculateSelected.
	/// </summary>
	public float xOffset;

	public float yOffset;

	public bool horizontal;

	public bool vertical;

	public float scrollSpeed = 1f;

	/// <summary>
	/// Multiplier applied to currentVelocity every frame before moving; 0.5 halves it each frame,
	/// so a step of 48 becomes 24, 12, 6 and so on.
	/// </summary>
	public float decelerationRate = 0.5f;

	/// <summary>
	/// Amount the selected item grows, or the others shrink, per frame rather than per second.
	/// </summary>
	public float scaleSpeed = 0.5f;

	public float minScale = 0.5f;

	/// <summary>
	/// Scale of the first item as laid out, captured in GetPositions; CalculateSelected caps growth
	/// at it and shrinks items down to it times minScale.
	/// </summary>
	private Vector3 originalScale;

	public Color unselectedColor = Color.black;

	/// <summary>
	/// Start and end samples of the current drag in screen pixels; during touch moves the pair
	/// slides forward, so velocity comes from the two latest samples.
	/// </summary>
	private Vector2 firstTouch;

	private Vector2 lastTouch;

	private Vector2 touchVelocity;

	private DateTime firstTouchTime;

	private DateTime lastTouchTime;

	/// <summary>
	/// Per-frame displacement applied to the carousel in world units; CalculateVelocity sets it and
	/// UpdateSpeed decays it.
	/// </summary>
	private Vector2 currentVelocity;

	private void Start()
	{
		scrollables = new List<GameObject>();
		backgroundPanel = GameObject.Find("LanguageSelectionWheelBackgroundPanel");
		carousel = GameObject.Find("TextCarousel");
		carouselMinBounds = new Vector2(0f, 0f);
		carouselMaxBounds = new Vector2(0f, 0f);
		firstTouch = new Vector2(0f, 0f);
		lastTouch = new Vector2(0f, 0f);
		touchVelocity = new Vector2(0f, 0f);
		// DisplayImages must run before CalculateBounds, which reads the laid-out positions of the
		// first and last items.
		DisplayImages();
		CalculateBounds();
		if (!alive)
		{
			MakeInvisible();
		}
		DetermineSelectedLanguage();
		// Restores the world x saved by SetLanguage; PlayerPrefs.GetFloat returns 0 when the key
		// is absent. The value is not clamped here; KeepInBounds clamps it on the next Update
		// while alive.
		carousel.transform.position = new Vector3(PlayerPrefs.GetFloat("LanguageSelectPosX"), carousel.transform.position.y, 0f);
	}

	private void Update()
	{
		if (alive)
		{
			// New input may replace currentVelocity, UpdateSpeed decays it before MoveCarousel
			// applies it, and clamping happens before CalculateSelected reads the carousel
			// position.
			CatchInput();
			UpdateSpeed();
			MoveCarousel();
			KeepInBounds();
			CalculateSelected();
			UpdateButton();
		}
	}

	private void FixedUpdate()
	{
		if (alive)
		{
		}
	}

	/// <summary>
	/// Lays items out from (0,0) so each centre is the previous centre plus the gap plus half of
	/// each of the two items' scaled sizes; for widths 200 and 100 with xOffset 20 the second
	/// centre is at x=170. With both flags set the steps are diagonal. Requires scrollables filled
	/// in the same order as languages, with at least one item.
	/// </summary>
	private Vector2[] GetPositions()
	{
		Vector2[] positions = new Vector2[languages.Length];
		originalScale = scrollables[0].GetComponent<RectTransform>().localScale;
		if (horizontal && vertical)
		{
			positions[0] = new Vector2(0f, 0f);
			int i = 1;
			while (i < positions.Length)
			{
				float width = scrollables[i].GetComponent<RectTransform>().rect.width * scrollables[i].GetComponent<RectTransform>().localScale.x;
				float height = scrollables[i].GetComponent<RectTransform>().rect.height * scrollables[i].GetComponent<RectTransform>().localScale.y;
				float previousWidth = scrollables[i - 1].GetComponent<RectTransform>().rect.width * scrollables[i - 1].GetComponent<RectTransform>().localScale.x;
				float previousHeight = scrollables[i - 1].GetComponent<RectTransform>().rect.height * scrollables[i - 1].GetComponent<RectTransform>().localScale.y;
				// Half of the previous item plus half of this one, which is the centre-to-centre
				// distance before the gap is added.
				float halfWidths = (width + previousWidth) / 2f;
				float halfHeights = (height + previousHeight) / 2f;
				positions[i] = new Vector2(positions[i - 1].x + xOffset + halfWidths, positions[i - 1].y + yOffset + halfHeights);
				i++;
			}
		}
		else if (horizontal)
		{
			positions[0] = new Vector2(0f, 0f);
			int i = 1;
			while (i < positions.Length)
			{
				float width = scrollables[i].GetComponent<RectTransform>().rect.width * scrollables[i].GetComponent<RectTransform>().localScale.x;
				float previousWidth = scrollables[i - 1].GetComponent<RectTransform>().rect.width * scrollables[i - 1].GetComponent<RectTransform>().localScale.x;
				float halfWidths = (width + previousWidth) / 2f;
				positions[i] = new Vector2(positions[i - 1].x + xOffset + halfWidths, 0f);
				i++;
			}
		}
		else
		{
			// With neither axis enabled the array keeps its default zero vectors, so every item
			// sits at the origin.
			if (!vertical)
			{
				return positions;
			}
			positions[0] = new Vector2(0f, 0f);
			int i = 1;
			while (i < positions.Length)
			{
				float height = scrollables[i].GetComponent<RectTransform>().rect.height * scrollables[i].GetComponent<RectTransform>().localScale.y;
				float previousHeight = scrollables[i - 1].GetComponent<RectTransform>().rect.height * scrollables[i - 1].GetComponent<RectTransform>().localScale.y;
				float halfHeights = (height + previousHeight) / 2f;
				positions[i] = new Vector2(0f, positions[i - 1].y + yOffset + halfHeights);
				i++;
			}
		}
		return positions;
	}

	/// <summary>
	/// Creates one item per language under the carousel, setting its text and name, then positions
	/// all of them once every item exists.
	/// </summary>
	private void DisplayImages()
	{
		for (int i = 0; i < languages.Length; i++)
		{
			GameObject scrollable = UnityEngine.Object.Instantiate(ScrollablePrefab);
			scrollable.GetComponent<Text>().text = languages[i];
			scrollable.name = string.Empty + languages[i];
			scrollable.GetComponent<Transform>().SetParent(carousel.transform);
			// Reset after parenting, since SetParent keeps world scale by default and can change
			// localScale; GetPositions then measures sizes at scale 1.
			scrollable.transform.localScale = new Vector3(1f, 1f, 1f);
			scrollables.Add(scrollable);
		}
		Vector2[] positions = GetPositions();
		for (int j = 0; j < languages.Length; j++)
		{
			scrollables[j].transform.localPosition = positions[j];
		}
	}

	private void CalculateBounds()
	{
		carouselMaxBounds = scrollables[0].transform.localPosition;
		carouselMinBounds = -scrollables[scrollables.Count - 1].transform.localPosition;
	}

	/// <summary>
	/// Reads only the first touch, or the left mouse button when there is no touch, and only
	/// samples inside the background panel's rectangle; the null camera means screen-space overlay
	/// coordinates. Touch updates velocity on every move, while the mouse yields a single flick
	/// from press to release.
	/// </summary>
	private void CatchInput()
	{
		if (Input.touchCount > 0)
		{
			Touch touch = Input.touches[0];
			if (touch.phase == TouchPhase.Began)
			{
				// Began sets both samples to the same point, so the first Moved measures from
				// here.
				if (RectTransformUtility.RectangleContainsScreenPoint(backgroundPanel.GetComponent<RectTransform>(), touch.position, null))
				{
					firstTouch = touch.position;
					firstTouchTime = DateTime.Now;
					lastTouch = touch.position;
					lastTouchTime = DateTime.Now;
				}
			}
			else if (touch.phase == TouchPhase.Moved)
			{
				if (RectTransformUtility.RectangleContainsScreenPoint(backgroundPanel.GetComponent<RectTransform>(), touch.position, null))
				{
					// The previous last sample becomes the first, so velocity reflects only the
					// latest movement.
					firstTouch = lastTouch;
					firstTouchTime = lastTouchTime;
					lastTouch = touch.position;
					lastTouchTime = DateTime.Now;
					CalculateVelocity();
				}
			}
			else if (touch.phase == TouchPhase.Ended && RectTransformUtility.RectangleContainsScreenPoint(backgroundPanel.GetComponent<RectTransform>(), touch.position, null))
			{
				lastTouch = touch.position;
				lastTouchTime = DateTime.Now;
				CalculateVelocity();
			}
		}
		else if (Input.GetMouseButtonDown(0))
		{
			if (RectTransformUtility.RectangleContainsScreenPoint(backgroundPanel.GetComponent<RectTransform>(), Input.mousePosition, null))
			{
				firstTouch = Input.mousePosition;
				firstTouchTime = DateTime.Now;
			}
		}
		else
		{
			// A release outside the panel produces no new velocity, and the existing one keeps
			// decaying.
			if (Input.GetMouseButtonUp(0) && RectTransformUtility.RectangleContainsScreenPoint(backgroundPanel.GetComponent<RectTransform>(), Input.mousePosition, null))
			{
				lastTouch = Input.mousePosition;
				lastTouchTime = DateTime.Now;
				CalculateVelocity();
			}
		}
	}

	private Vector2 GetDisplacement()
	{
		return lastTouch - firstTouch;
	}

	private TimeSpan GetTimeInterval()
	{
		return lastTouchTime.Subtract(firstTouchTime);
	}

	/// <summary>
	/// Converts pixel displacement over elapsed time into pixels per second, then into a per-frame
	/// step via scrollSpeed and Time.deltaTime, keeping only enabled axes. Example: 300 px in 0.1 s
	/// is 3000 px/s; with scrollSpeed 1 and deltaTime 0.016 the step is 48. With neither axis
	/// enabled currentVelocity is left unchanged.
	/// </summary>
	private void CalculateVelocity()
	{
		Vector2 displacement = GetDisplacement();
		TimeSpan timeInterval = GetTimeInterval();
		// Zero elapsed time between two samples gives no velocity.
		touchVelocity = timeInterval.Ticks > 0 ? displacement / (float)timeInterval.TotalSeconds : new Vector2(0f, 0f);
		if (horizontal && vertical)
		{
			currentVelocity = new Vector2(touchVelocity.x * scrollSpeed * Time.deltaTime, touchVelocity.y * scrollSpeed * Time.deltaTime);
		}
		else if (horizontal)
		{
			currentVelocity = new Vector2(touchVelocity.x * scrollSpeed * Time.deltaTime, 0f);
		}
		else if (vertical)
		{
			currentVelocity = new Vector2(0f, touchVelocity.y * scrollSpeed * Time.deltaTime);
		}
	}

	private void UpdateSpeed()
	{
		// Runs every frame whether or not new input arrived, so a flick fades geometrically toward
		// zero.
		currentVelocity *= decelerationRate;
	}

	private void MoveCarousel()
	{
		// Moves in world space, while KeepInBounds clamps in local space.
		carousel.transform.position += new Vector3(currentVelocity.x, currentVelocity.y, 0f);
	}

	private void KeepInBounds()
	{
		// Clamps each enabled axis of the local position into [carouselMinBounds,
		// carouselMaxBounds]; disabled axes keep the value read here.
		Vector2 position = carousel.GetComponent<RectTransform>().localPosition;
		if (horizontal && vertical)
		{
			if (carousel.GetComponent<RectTransform>().localPosition.x < carouselMinBounds.x)
			{
				position.x = carouselMinBounds.x;
			}
			else if (carousel.GetComponent<RectTransform>().localPosition.x > carouselMaxBounds.x)
			{
				position.x = carouselMaxBounds.x;
			}
			if (carousel.GetComponent<RectTransform>().localPosition.y < carouselMinBounds.y)
			{
				position.y = carouselMinBounds.y;
			}
			else if (carousel.GetComponent<RectTransform>().localPosition.y > carouselMaxBounds.y)
			{
				position.y = carouselMaxBounds.y;
			}
		}
		else if (horizontal)
		{
			if (carousel.GetComponent<RectTransform>().localPosition.x < carouselMinBounds.x)
			{
				position.x = carouselMinBounds.x;
			}
			else if (carousel.GetComponent<RectTransform>().localPosition.x > carouselMaxBounds.x)
			{
				position.x = carouselMaxBounds.x;
			}
		}
		else if (vertical)
		{
			if (carousel.GetComponent<RectTransform>().localPosition.y < carouselMinBounds.y)
			{
				position.y = carouselMinBounds.y;
			}
			else if (carousel.GetComponent<RectTransform>().localPosition.y > carouselMaxBounds.y)
			{
				position.y = carouselMaxBounds.y;
			}
		}
		// Assigning a Vector2 sets the local z to 0.
		carousel.GetComponent<RectTransform>().localPosition = position;
	}

	/// <summary>
	/// Picks the item whose carousel-local position lies strictly inside a window one first-item
	/// size plus the gap wide, shifted by the carousel position. Example: width 200, xOffset 20 and
	/// carousel x -170 give (60, 280), so the item at 170 is chosen. The chosen item grows toward
	/// originalScale, turns white and gets its Button enabled; the others shrink, take
	/// unselectedColor and lose their Button. With both axes on it returns before changing
	/// anything; if no item is inside, selectedScrollabelIndex keeps its last value.
	/// </summary>
	private void CalculateSelected()
	{
		Vector3 smallestScale = originalScale * minScale;
		float width = scrollables[0].GetComponent<RectTransform>().rect.width * originalScale.x;
		float height = scrollables[0].GetComponent<RectTransform>().rect.height * originalScale.y;
		Vector2 carouselPosition = carousel.transform.localPosition;
		Vector2 lowerBound = new Vector2(-(width + xOffset) / 2f, -(height + yOffset) / 2f) - carouselPosition;
		Vector2 upperBound = new Vector2((width + xOffset) / 2f, (height + yOffset) / 2f) - carouselPosition;
		if (horizontal && vertical)
		{
			return;
		}
		if (horizontal)
		{
			for (int i = 0; i < scrollables.Count; i++)
			{
				if (scrollables[i].GetComponent<RectTransform>().localPosition.x > lowerBound.x && scrollables[i].GetComponent<RectTransform>().localPosition.x < upperBound.x)
				{
					selectedScrollabelIndex = i;
					selectedScrollable = scrollables[selectedScrollabelIndex];
					MoveInHierarchy(selectedScrollable, scrollables.Count);
					selectedScrollable.GetComponent<RectTransform>().localScale += new Vector3(scaleSpeed, scaleSpeed, 0f);
					// Only x is compared, since both axes step by the same amount.
					if (selectedScrollable.GetComponent<RectTransform>().localScale.x > originalScale.x)
					{
						selectedScrollable.GetComponent<RectTransform>().localScale = originalScale;
					}
					selectedScrollable.GetComponent<Text>().color = Color.white;
					selectedScrollable.GetComponent<Button>().enabled = true;
				}
				else
				{
					scrollables[i].GetComponent<Text>().color = unselectedColor;
					scrollables[i].GetComponent<RectTransform>().localScale -= new Vector3(scaleSpeed, scaleSpeed, 0f);
					if (scrollables[i].GetComponent<RectTransform>().localScale.x < smallestScale.x)
					{
						scrollables[i].GetComponent<RectTransform>().localScale = smallestScale;
					}
					scrollables[i].GetComponent<Text>().color = unselectedColor;
					scrollables[i].GetComponent<Button>().enabled = false;
				}
			}
			return;
		}
		if (!vertical)
		{
			return;
		}
		for (int j = 0; j < scrollables.Count; j++)
		{
			if (scrollables[j].GetComponent<RectTransform>().localPosition.y > lowerBound.y && scrollables[j].GetComponent<RectTransform>().localPosition.y < upperBound.y)
			{
				selectedScrollabelIndex = j;
				selectedScrollable = scrollables[j];
				MoveInHierarchy(selectedScrollable, scrollables.Count);
				selectedScrollable.GetComponent<RectTransform>().localScale += new Vector3(scaleSpeed, scaleSpeed, 0f);
				if (scrollables[j].GetComponent<RectTransform>().localScale.x > originalScale.x)
				{
					scrollables[j].GetComponent<RectTransform>().localScale = originalScale;
				}
				selectedScrollable.GetComponent<Text>().color = Color.white;
				selectedScrollable.GetComponent<Button>().enabled = true;
			}
			else
			{
				scrollables[j].GetComponent<RectTransform>().localScale -= new Vector3(scaleSpeed, scaleSpeed, 0f);
				if (scrollables[j].GetComponent<RectTransform>().localScale.x < smallestScale.x)
				{
					scrollables[j].GetComponent<RectTransform>().localScale = smallestScale;
				}
				scrollables[j].GetComponent<Text>().color = unselectedColor;
				scrollables[j].GetComponent<Button>().enabled = false;
			}
		}
	}

	/// <summary>
	/// Sets obj's sibling index to this component's own sibling index plus delta; in UI, later
	/// siblings draw over earlier ones.
	/// </summary>
	private void MoveInHierarchy(GameObject obj, int delta)
	{
		int siblingIndex = transform.GetSiblingIndex();
		obj.transform.SetSiblingIndex(siblingIndex + delta);
	}

	/// <summary>
	/// Stores the index and language name, plays the click sound and re-runs the text loaders, with
	/// the prefs written before those Initialise calls; the in-game loaders run only when Canvas
	/// has a LoadTextInGame component.
	/// </summary>
	public void SelectButton()
	{
		PlayerPrefs.SetInt("SelectedLanguage", selectedScrollabelIndex);
		SetLanguage();
		GameObject.Find("AudioManager").GetComponent<AudioManager>().PlayButtonPressSound();
		GameObject.Find("OptionsScreen").GetComponent<LoadTextOptions>().Initialise();
		if (GameObject.Find("Canvas").GetComponent<LoadTextInGame>() != null)
		{
			GameObject.Find("Canvas").GetComponent<LoadTextInGame>().Initialise();
			GameObject.Find("Canvas").GetComponent<LoadTextCharacterDescriptions>().Initialise();
		}
	}

	/// <summary>
	/// Converts the saved language name into its numeric index in SelectedLanguage; an unknown or
	/// missing name leaves SelectedLanguage untouched. It does not move the carousel or change
	/// selectedScrollabelIndex.
	/// </summary>
	private void DetermineSelectedLanguage()
	{
		if (PlayerPrefs.GetString("SelectedLanguageString") == "English")
		{
			PlayerPrefs.SetInt("SelectedLanguage", 0);
		}
		else if (PlayerPrefs.GetString("SelectedLanguageString") == "German")
		{
			PlayerPrefs.SetInt("SelectedLanguage", 1);
		}
		else if (PlayerPrefs.GetString("SelectedLanguageString") == "Polish")
		{
			PlayerPrefs.SetInt("SelectedLanguage", 2);
		}
		else if (PlayerPrefs.GetString("SelectedLanguageString") == "Russian")
		{
			PlayerPrefs.SetInt("SelectedLanguage", 3);
		}
		else if (PlayerPrefs.GetString("SelectedLanguageString") == "Spanish")
		{
			PlayerPrefs.SetInt("SelectedLanguage", 4);
		}
		else if (PlayerPrefs.GetString("SelectedLanguageString") == "ChineseSimplified")
		{
			PlayerPrefs.SetInt("SelectedLanguage", 5);
		}
		else if (PlayerPrefs.GetString("SelectedLanguageString") == "ChineseTraditional")
		{
			PlayerPrefs.SetInt("SelectedLanguage", 6);
		}
		else if (PlayerPrefs.GetString("SelectedLanguageString") == "LatinAmerican")
		{
			PlayerPrefs.SetInt("SelectedLanguage", 7);
		}
		else if (PlayerPrefs.GetString("SelectedLanguageString") == "Japanese")
		{
			PlayerPrefs.SetInt("SelectedLanguage", 8);
		}
		else if (PlayerPrefs.GetString("SelectedLanguageString") == "Portuguese")
		{
			PlayerPrefs.SetInt("SelectedLanguage", 9);
		}
		else if (PlayerPrefs.GetString("SelectedLanguageString") == "Arabic")
		{
			PlayerPrefs.SetInt("SelectedLanguage", 10);
		}
		else if (PlayerPrefs.GetString("SelectedLanguageString") == "French")
		{
			PlayerPrefs.SetInt("SelectedLanguage", 11);
		}
	}

	/// <summary>
	/// Saves the carousel world x for the next Start, maps the index back to the name that
	/// DetermineSelectedLanguage reads, and reports the name through the analytics singleton. An
	/// index outside 0–11 leaves the stored name unchanged, and that earlier name is what gets
	/// reported.
	/// </summary>
	private void SetLanguage()
	{
		PlayerPrefs.SetFloat("LanguageSelectPosX", carousel.transform.position.x);
		if (selectedScrollabelIndex == 0)
		{
			PlayerPrefs.SetString("SelectedLanguageString", "English");
		}
		else if (selectedScrollabelIndex == 1)
		{
			PlayerPrefs.SetString("SelectedLanguageString", "German");
		}
		else if (selectedScrollabelIndex == 2)
		{
			PlayerPrefs.SetString("SelectedLanguageString", "Polish");
		}
		else if (selectedScrollabelIndex == 3)
		{
			PlayerPrefs.SetString("SelectedLanguageString", "Russian");
		}
		else if (selectedScrollabelIndex == 4)
		{
			PlayerPrefs.SetString("SelectedLanguageString", "Spanish");
		}
		else if (selectedScrollabelIndex == 5)
		{
			PlayerPrefs.SetString("SelectedLanguageString", "ChineseSimplified");
		}
		else if (selectedScrollabelIndex == 6)
		{
			PlayerPrefs.SetString("SelectedLanguageString", "ChineseTraditional");
		}
		else if (selectedScrollabelIndex == 7)
		{
			PlayerPrefs.SetString("SelectedLanguageString", "LatinAmerican");
		}
		else if (selectedScrollabelIndex == 8)
		{
			PlayerPrefs.SetString("SelectedLanguageString", "Japanese");
		}
		else if (selectedScrollabelIndex == 9)
		{
			PlayerPrefs.SetString("SelectedLanguageString", "Portuguese");
		}
		else if (selectedScrollabelIndex == 10)
		{
			PlayerPrefs.SetString("SelectedLanguageString", "Arabic");
		}
		else if (selectedScrollabelIndex == 11)
		{
			PlayerPrefs.SetString("SelectedLanguageString", "French");
		}
		AndroidGoogleAnalytics.instance.SendEvent("Language Changed", "Changed", PlayerPrefs.GetString("SelectedLanguageString"));
	}

	private void UpdateButton()
	{
		if (alive)
		{
		}
	}

	/// <summary>
	/// Velocity is zeroed so a flick from before hiding does not resume when shown again.
	/// </summary>
	public void MakeVisible()
	{
		transform.GetComponentInParent<CanvasGroup>().alpha = 1f;
		transform.GetComponentInParent<CanvasGroup>().interactable = true;
		transform.GetComponentInParent<CanvasGroup>().blocksRaycasts = true;
		currentVelocity = new Vector2(0f, 0f);
		alive = true;
	}

	/// <summary>
	/// Hides and disables input on the nearest CanvasGroup in the parents, and clearing alive stops
	/// all Update work.
	/// </summary>
	public void MakeInvisible()
	{
		transform.GetComponentInParent<CanvasGroup>().alpha = 0f;
		transform.GetComponentInParent<CanvasGroup>().interactable = false;
		transform.GetComponentInParent<CanvasGroup>().blocksRaycasts = false;
		currentVelocity = new Vector2(0f, 0f);
		alive = false;
	}
}
