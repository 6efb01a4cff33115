/*
 * Moves a Rigidbody2D object at a fixed velocity while Main is in the during state, and can also
 * move the main camera by the same amount per step. When looping is on, it recycles its sprite
 * children into an endless strip. Start collects the children that have a Renderer, sorted left to
 * right by x. FixedUpdate then moves the leftmost child behind the rightmost one once it has left
 * the screen.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

//Script to make platform, trees, player etc move
//Some elements are linked to the camera, so they would follow the camera around
//Some elements move on their own constant speed

public class PhysicsScroller : MonoBehaviour 
{
	/// <summary>
	/// Set directly as the rigidbody velocity each physics step, and scaled by the step time for
	/// the camera.
	/// </summary>
	public Vector2 velocity = new Vector2 (10, 10);
    public bool isLinkedToCamera;
    public bool isLooping;
	
    private Main main;
	/// <summary>
	/// Kept ordered from left to right; FixedUpdate keeps this order by moving a recycled child
	/// from the front to the end.
	/// </summary>
	private List<Transform> backgroundPart;

	void Start()
	{
        main = GameObject.Find("Main").GetComponent<Main>();
        // Without a Rigidbody2D, the component disables itself, so FixedUpdate never runs.
        if (this.transform.GetComponent<Rigidbody2D>() != null)
        {
            if (isLooping)
            {
                backgroundPart = new List<Transform>();
                for (var i = 0; i < this.transform.childCount; i++)
                {
                    Transform child = this.transform.GetChild(i);

                    if (child.GetComponent<Renderer>() != null)
                    {
                        backgroundPart.Add(child);
                    }
                }

                // Sorted once here; the recycling below depends on the first element being the
                // leftmost child.
                backgroundPart = backgroundPart.OrderBy(t => t.position.x).ToList();
            }
            
        }
        else
        {
            this.enabled = false;
        }
        
	}

	void FixedUpdate () 
	{
        switch (main.currentState)
        {
            case Main.GameState.beginning:
                break;

            case Main.GameState.during:
                //Movement
                Vector3 movement = new Vector3(velocity.x, velocity.y, 0);
                // Inside FixedUpdate this is the fixed step time, so a velocity of (10, 10) with a
                // 0.02 step moves the camera by (0.2, 0.2) per step.
                movement *= Time.deltaTime;

                this.transform.GetComponent<Rigidbody2D>().velocity = velocity;

                //move with the camera
                if (isLinkedToCamera)
                {
                    Camera.main.transform.Translate(movement);
                }

                if (isLooping)
                {
                    //Get items
                    Transform firstChild = backgroundPart.FirstOrDefault();
                    //Is the spawned item off the screen?
                    if (firstChild != null)
                    {
                        //Move the first item to the back of the list
                        if (firstChild.position.x + ((firstChild.GetComponent<SpriteRenderer>().bounds.max - firstChild.GetComponent<SpriteRenderer>().bounds.min).x / 2) < Camera.main.ScreenToWorldPoint(new Vector3(0,0,0)).x)
                        {
                            // A child is moved only when its x plus half its sprite width lies
                            // left of the screen's left edge in world space, and IsVisibleFrom
                            // also reports it hidden from the main camera. At most one child is
                            // moved per step.
                            if (!firstChild.GetComponent<Renderer>().IsVisibleFrom(Camera.main))
                            {
                                Transform lastChild = backgroundPart.LastOrDefault();
                                Vector3 lastPosition = lastChild.transform.position;
                                Vector3 lastSize = (lastChild.GetComponent<Renderer>().bounds.max - lastChild.GetComponent<Renderer>().bounds.min);
                                // Placed just past the last child's right side: with the last
                                // child at x 20 and 8 units wide, the first child moves to x 28
                                // and keeps its y and z.
                                firstChild.position = new Vector3(lastPosition.x + lastSize.x, firstChild.position.y, firstChild.position.z);

                                backgroundPart.Remove(firstChild);
                                backgroundPart.Add(firstChild);
                            }
                        }
                    }
                }
                break;

            case Main.GameState.after:
                break;
        }
	}
}
