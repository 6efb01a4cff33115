/*
 * Builds a rope from a pool of MaxLinks copies of Link, hinged end to end between StartPoint and
 * EndPoint. Start fills the pool, then Initialise activates as many links as the distance needs,
 * spreads them evenly and chains the joints: the first to StartPoint, each later link to the one
 * before, and EndPoint's hinge to the last. While the player is alive, each Update re-aims the
 * active links and adds or removes one link toward the count the current distance needs, rewiring
 * EndPoint to the new last link. Scene objects named "Player" and "Rope" are required.
 */
using UnityEngine;
using System.Collections.Generic;

public class Ropebehaviour : MonoBehaviour {

    public GameObject StartPoint;
    public GameObject EndPoint;
    public Sprite LinkSprite;
    public GameObject Link;
    public int MaxLinks;
    /// <summary>
    /// The width is in world units: texture pixels divided by pixelsPerUnit, so 64 px at 100 gives
    /// 0.64.
    /// </summary>
    private float linkWidth;
    private int numberOfLinks;
    private int previousNumberOfLinks;


    private float distance;
    private Vector2 direction;
    /// <summary>
    /// Filled in Initialise; PlaceLinks reads indices 0 up to numberOfLinks - 1.
    /// </summary>
    private List<Vector2> positions;
    /// <summary>
    /// The pool is created once; the first numberOfLinks entries are the active rope.
    /// </summary>
    private List<GameObject> links;
    private PlayerBehaviour player;
    //---------------------------------

	void Start () {
        player = GameObject.Find("Player").GetComponent<PlayerBehaviour>();
        linkWidth = LinkSprite.texture.width;
        linkWidth /= LinkSprite.pixelsPerUnit;

        positions = new List<Vector2>();
        links = new List<GameObject>();
        
        // CreateLinks must run first, since Initialise indexes every pooled link.
        CreateLinks();
        Initialise();
	}
	public void Initialise () {
        for(int i = 0; i < MaxLinks; i++){
            links[i].SetActive(false);
        }

        distance = GetDistance(StartPoint.transform.position, EndPoint.transform.position);
        // Links overlap by 10%, so each covers 0.9 of a width; e.g. distance 4.5 with width 1
        // gives 5 links. The count is kept between 2, which the joints need, and the pool's size.
        numberOfLinks = Mathf.Clamp((int)(distance / (linkWidth * 0.9)), 2, MaxLinks);
        
        direction = GetDirection(StartPoint.transform.position, EndPoint.transform.position, distance);

        for (int i = 0; i < numberOfLinks; i++)
        {
            // direction is a unit vector, so it is scaled by the distance to spread the links over
            // the full rope.
            positions.Add((Vector2)StartPoint.GetComponent<Transform>().position + direction * distance / numberOfLinks * i);
        }
        
        // Links are activated, then placed and rotated, and only then jointed.
        FixRopeLength();
        PlaceLinks();
        AttachLinks();
	}
    void CreateLinks()
    {
        for (int i = 0; i < MaxLinks; i++)
        {
            //	create copy of link
            links.Add(Instantiate(Link));
            links[i].transform.parent = GameObject.Find("Rope").transform;
			links[i].GetComponent<SpriteRenderer>().sprite = LinkSprite;
			links[i].SetActive(false);
        }
    }
    void FixRopeLength()
    {

        for (int i = 0; i < numberOfLinks; i++)
        {
            links[i].SetActive(true);
        }
        // Links past the count stay hidden.
        for (int i = numberOfLinks; i < MaxLinks; i++)
        {
            links[i].SetActive(false);
        }
    }

    void PlaceLinks()
    {
        float angle = ConvertToAngle(direction);

        for (int i = 0; i < numberOfLinks; i++)
        {
            links[i].GetComponent<Transform>().position = new Vector3(positions[i].x, positions[i].y, 0);
            // Rotate adds to the link's current rotation, while Update later sets an absolute one.
            links[i].transform.Rotate(0, 0, angle, Space.Self);
        }
    }

    void AttachLinks()
    {
          // attach the first link to the end of the rope
          links[0].name = "FirstLink";
        // Only the first and last links are snapped onto the end points; middle links keep their
        // PlaceLinks positions.
        links[0].GetComponent<Transform>().position = StartPoint.GetComponent<Transform>().position;
        AttachLink(0, StartPoint);
          // a final link to tie it all together
          links[numberOfLinks-1].name = "LastLink";
        links[numberOfLinks - 1].GetComponent<Transform>().position = EndPoint.GetComponent<Transform>().position;
        // The last link hangs from the one before it, so at least two links are needed.
        AttachLink(numberOfLinks-1, links[numberOfLinks-2]);
          
          EndPoint.GetComponent<HingeJoint2D>();
        // EndPoint's anchors use half the width of link 0's sprite, so the hinge sits at the
        // links' edges.
        EndPoint.GetComponent<HingeJoint2D>().connectedBody = links[numberOfLinks-1].GetComponent<Rigidbody2D>();
        EndPoint.GetComponent<HingeJoint2D>().connectedAnchor = new Vector2(links[0].GetComponent<SpriteRenderer>().sprite.bounds.size.x/2, 0f);
        EndPoint.GetComponent<HingeJoint2D>().anchor = new Vector2(-links[0].GetComponent<SpriteRenderer>().sprite.bounds.size.x / 2, 0f);
          

        // connect up the inbetween links
        for (int link = 1; link < numberOfLinks - 1; link++)
        {
            links[link].name = "Link " + link;
            AttachLink(link, links[link - 1]);
        }
    }

    /// <summary>
    /// Hangs link i from objOne. Its own anchor is its left end (minus half width), and the
    /// connected anchor is the right end of the body it hangs from, so links join end to end. Link
    /// 0 uses the fixed offset (0.28, 0.1) on StartPoint instead.
    /// </summary>
    void AttachLink(int i, GameObject objOne)
    {
        HingeJoint2D joint = links[i].GetComponent<HingeJoint2D>();
		
		joint.connectedBody = objOne.GetComponent<Rigidbody2D>();
		if(i == 0){
			joint.connectedAnchor = new Vector2(0.28f, 0.1f);
		} else { 
			joint.connectedAnchor = new Vector2(links[i].GetComponent<SpriteRenderer>().sprite.bounds.size.x / 2, 0f);
		}
        joint.anchor = new Vector2(-links[i].GetComponent<SpriteRenderer>().sprite.bounds.size.x / 2, 0f);
    }

    void Update()
    {
		if(player.alive == true){
	        // Atan2 ignores length, so the angle is right even though distance still holds last
	        // frame's value until it is refreshed below.
	        direction = GetDirection(StartPoint.transform.position, EndPoint.transform.position, distance);
	        float angle = ConvertToAngle(direction);

	        for (int link = 0; link < numberOfLinks; link++)
	        {
	            links[link].transform.rotation = Quaternion.Euler(0, 0, angle);
	        }

	        distance = GetDistance(StartPoint.transform.position, EndPoint.transform.position);
	        int newNumberOfLinks = Mathf.Clamp((int)(distance / (linkWidth * 0.9)), 2, MaxLinks);
	        // The count changes by at most one link per frame, so a large stretch catches up over
	        // several frames.
	        if (newNumberOfLinks > numberOfLinks)
	        {
	            AddLink();
	        }
	        else if (newNumberOfLinks < numberOfLinks)
	        {
	            RemoveLink();
	        }
       }
    }

    void AddLink()
    {

        // Update never asks for more than MaxLinks; the pool is never grown.
        numberOfLinks++;
        // The old last link becomes a middle link and keeps its joint to the one before it.
        links[numberOfLinks - 2].name = "Link " + (numberOfLinks - 2);
        links[numberOfLinks - 1].name = "LastLink";
        links[numberOfLinks-1].GetComponent<Transform>().position = EndPoint.GetComponent<Transform>().position;

        AttachLink(numberOfLinks-1, links[numberOfLinks-2]);

        // The new link is activated only after its joint has been wired.
        links[numberOfLinks-1].SetActive(true);

        EndPoint.GetComponent<HingeJoint2D>();
        EndPoint.GetComponent<HingeJoint2D>().connectedBody = links[numberOfLinks-1].GetComponent<Rigidbody2D>();


        EndPoint.GetComponent<HingeJoint2D>().connectedAnchor = new Vector2(links[0].GetComponent<SpriteRenderer>().sprite.bounds.size.x / 2, 0f);
        EndPoint.GetComponent<HingeJoint2D>().anchor = new Vector2(-links[0].GetComponent<SpriteRenderer>().sprite.bounds.size.x / 2, 0f);
    }
    void RemoveLink()
    {
        links[numberOfLinks-1].name = "removedLink";
        // The link's joint is left as it is; AttachLink rewires it if the link is reused.
        links[numberOfLinks-1].SetActive(false);
        numberOfLinks--;
        EndPoint.GetComponent<HingeJoint2D>();
        // After the decrement the end point re-attaches to the new last link.
        EndPoint.GetComponent<HingeJoint2D>().connectedBody = links[numberOfLinks-1].GetComponent<Rigidbody2D>();
        EndPoint.GetComponent<HingeJoint2D>().connectedAnchor = new Vector2(links[0].GetComponent<SpriteRenderer>().sprite.bounds.size.x / 2, 0f);
        EndPoint.GetComponent<HingeJoint2D>().anchor = new Vector2(-links[0].GetComponent<SpriteRenderer>().sprite.bounds.size.x / 2, 0f);
        links[numberOfLinks - 1].name = "LastLink";
    }

    float GetDistance(Vector3 pointOne, Vector3 pointTwo)
    {  
        // This is the distance in the x-y plane only; z is ignored.
        return Mathf.Sqrt((pointTwo.x - pointOne.x) * (pointTwo.x - pointOne.x) + (pointTwo.y - pointOne.y) * (pointTwo.y - pointOne.y));
    }
    Vector2 GetDirection(Vector3 pointOne, Vector3 pointTwo, float distance)
    {
        Vector2 direction = pointTwo - pointOne;
        direction /= distance; // normalise the vector into a unit vector
        return direction;
    }
    float ConvertToAngle(Vector2 direction)
    {
        // Example: direction (0, 1) gives 90 degrees.
        return Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;
    }
}
