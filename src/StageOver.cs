/*
 * When the inmate enters this trigger with its circle collider, fades the TransitionPanel image
 * in, applies the next stage's changes once at full opacity, then fades back out and deactivates
 * itself. The changes adjust the level's velocity, switch each stage background, raise player and
 * dog gravity and jump power, show the sky sprites, set a safe position and report the stage
 * through analytics.
 */
using UnityEngine;
using UnityEngine.UI;

public class StageOver : MonoBehaviour {
    
	public int nextStage;
	public float speedChange;
	public float gravityChange;
	public float jumpPowerChange;


	Image transitionPanelImage;
	Color nextColor;
	bool fadeIn;
	bool fadeOut;

	void Start () {
		transitionPanelImage = GameObject.Find ("TransitionPanel").GetComponent<Image> ();
		nextColor = transitionPanelImage.color;
	}

	void Update () {
		// Alpha rises 1.5 per second, so from 0 the panel is opaque after about 0.67 s.
		if (fadeIn) {
			nextColor.a += 1.5f * Time.deltaTime;
			transitionPanelImage.color = nextColor;
			if (transitionPanelImage.color.a >= 1.0f) {
				// Cleared in the same frame the panel turns opaque, so the stage changes below run
				// only once.
				fadeIn = false;
				fadeOut = true;

				// speedChange is subtracted from the x of Velocity, and initialVelocity is then
				// set to the result.
				GameObject.Find ("Level").GetComponent<Levelbehaviour> ().Velocity += new Vector2 (-speedChange,0);
				GameObject.Find ("Level").GetComponent<Levelbehaviour> ().initialVelocity = GameObject.Find ("Level").GetComponent<Levelbehaviour> ().Velocity;

				GameObject[] stageBackgrounds = GameObject.FindGameObjectsWithTag ("StageBackground");
				for (int i = 0; i < stageBackgrounds.Length; i++) {
					stageBackgrounds [i].GetComponent<PositionScroller> ().ChangeStage (nextStage);
				}

				GameObject[] players = GameObject.FindGameObjectsWithTag ("Player");
				for (int i = 0; i < players.Length; i++) {
					players [i].GetComponent<Rigidbody2D> ().gravityScale += gravityChange;
				}

				GameObject[] dogs = GameObject.FindGameObjectsWithTag ("Dog");
				for (int i = 0; i < dogs.Length; i++) {
					dogs [i].GetComponent<Rigidbody2D>().gravityScale += gravityChange;
				}

                GameObject.Find("Player").GetComponent<PlayerBehaviour>().maxJumpVelocity += jumpPowerChange;

				// Only the moon's state is checked; the upper sky is enabled along with it.
				if (!(GameObject.Find ("moon").GetComponent<SpriteRenderer> ().enabled)) {
					GameObject.Find ("moon").GetComponent<SpriteRenderer> ().enabled = true;
					GameObject.Find ("upperSky").GetComponent<SpriteRenderer> ().enabled = true;
				}

				GameObject.Find("Main").GetComponent<Main>().SetPreviousSafePosition();
				GameObject.Find("AfterGame").GetComponent<AfterUI>().PastFirstStage = true;
				AndroidGoogleAnalytics.instance.SendEvent("Stage Complete", nextStage + " of " + Application.loadedLevelName, "Reached");
			}
		}
		if (fadeOut) {
			// Alpha falls 1 per second, after which the object deactivates so it cannot fire
			// again.
			nextColor.a -= 1.0f * Time.deltaTime;
			transitionPanelImage.color = nextColor;
			if (transitionPanelImage.color.a <= 0.0f) {
				fadeOut = false;
				this.gameObject.SetActive (false);
			}
		}
	}

	void OnTriggerEnter2D(Collider2D other){
		// The exact type comparison means only a CircleCollider2D counts, not other colliders on
		// the inmate.
		if(other.transform.tag == "Player" && other.transform.name == "inmate" && other.GetType() == typeof(CircleCollider2D)){
			fadeIn = true;
		}
	}
}
