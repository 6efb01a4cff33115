/*
 * Moves the camera toward the mean position of its targets while Main reports the during state.
 * Each axis moves only when it is enabled and the mean is farther away than that axis's allowed
 * distance. In the beginning and after states the camera stays put.
 */
using UnityEngine;
using System.Collections.Generic;

public class CameraFollowTargets : MonoBehaviour
{
	public GameObject[] targets;

	public bool followOnXAxis = false;
	public float allowedXDistance;

	public bool followOnYAxis = false;
	public float allowedYDistance;

	private List<Vector2> positions;
	private Vector2 averagePos;

	// Use this for initialization
	void Start()
	{
	}
	
	// Update is called once per frame
	void Update()
	{
		Main.GameState state = GameObject.Find ("Main").GetComponent<Main> ().currentState;

		switch (state) {
		case Main.GameState.beginning:
			break;
		case Main.GameState.during:
			positions = new List<Vector2> ();
			averagePos = new Vector2 (0, 0);

			// Each target's position is added into averagePos.
			for (int i = 0; i < targets.Length; i++) {
				positions.Add (targets [i].transform.position);
			}

			foreach (Vector2 pos in positions) {
				averagePos += pos;
			}

			averagePos /= positions.Count;

			Vector3 newPosition = transform.position;

			if (followOnXAxis) {
				// This is a dead zone. With allowedXDistance 2 and the camera at x 0, a mean x of
				// 1.5 leaves the camera still, while 2.5 snaps it straight to 2.5 with no easing.
				if (Mathf.Abs (averagePos.x - transform.position.x) > allowedXDistance) {
					newPosition.x = averagePos.x;
				}
			}

			if (followOnYAxis) {
				if (Mathf.Abs (averagePos.y - transform.position.y) > allowedYDistance) {
					newPosition.y = averagePos.y;
				}
			}

			transform.position = newPosition;
			break;
		case Main.GameState.after:
			break;
		}
	}


}
