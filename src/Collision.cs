using UnityEngine;

public class Collision : MonoBehaviour {

	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

    void OnCollisionEnter2D(Collision2D coll)
    {

            // Any 2D collision, whatever was hit, resets the jump count to zero on this object's
            // PlayerBallBehaviour.
            transform.GetComponent<PlayerBallBehaviour>().JumpNumber = 0;
    }
}
