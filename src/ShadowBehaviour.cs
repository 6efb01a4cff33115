/*
 * Applies alive, alpha and scale values, which other scripts set through its methods, to its
 * sprite and transform each frame in the beginning and during states. In the after state nothing
 * is applied, so the last appearance stays.
 */
using UnityEngine;

public class ShadowBehaviour : MonoBehaviour
{
	private Vector2 scale;
	private Main main;
	private Transform thisTransform;
	private SpriteRenderer spriteRenderer;
	private bool alive = true;
	/// <summary>
	/// Alpha is applied as the alpha of a white tint.
	/// </summary>
	private float alpha = 1f;

	// Use this for initialization
	void Start ()
	{
		scale = new Vector2 (1f, 1f);
		main = GameObject.Find("Main").GetComponent<Main>();
		thisTransform = transform;
		spriteRenderer = transform.GetComponent<SpriteRenderer>();
	}
	
	// Update is called once per frame
	void Update ()
	{
		switch(main.currentState){
			case Main.GameState.beginning:

			if(alive){
				spriteRenderer.enabled = true;
				spriteRenderer.color = new Color(1f,1f,1f, alpha);
				// Only scales wider than 1 are applied. The default (1, 1) and smaller values such
				// as (0.5, 0.5) leave localScale unchanged.
				if(scale.x > 1){
					thisTransform.localScale = new Vector3(scale.x, scale.y, 1);	
				}			
			} else {
				// A shadow that is not alive is hidden.
				spriteRenderer.enabled = false;
			}
			
			break;
			case Main.GameState.during:
			
			if(alive){
				spriteRenderer.enabled = true;
				spriteRenderer.color = new Color(1f,1f,1f, alpha);
				if(scale.x > 1){
					thisTransform.localScale = new Vector3(scale.x, scale.y, 1);	
				}			
			} else {
				spriteRenderer.enabled = false;
			}
			break;
			case Main.GameState.after:
			break;
		}
	}
	public bool Alive{ 
		get{ return alive; } 
	}
	
	public void SetAlive(bool value){
		alive = value;	
	}
	public void SetAlpha(float value){
		alpha = value;
	}
	
	public void SetScale(Vector2 newScale){
		scale = newScale;		
	}
	public void SetYPosition(float newYPos){
		// The x position is kept, and z is forced to 0.
		transform.position = new Vector3(
			transform.position.x,
			newYPos,
			0
		);
	}
}
