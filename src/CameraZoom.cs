/*
 * Eases the camera's z position toward a target distance. While one or more chases are active,
 * SetZoom accepts only distances farther back than the current target. StartChase and EndChase
 * count the chases and set fixed distances of -22 and -15.
 */
using UnityEngine;

public class CameraZoom : MonoBehaviour {

    public float zoomSpeed = .1f;
    public float currentDistance;
    float targetDistance;

    int playerBeingChased;

    Transform thisTransform;

	// Use this for initialization
	void Start () {
        currentDistance = transform.position.z;
        targetDistance = currentDistance;

        thisTransform = transform;
	}
	
	// Update is called once per frame
	void Update () {
        // The distance moves by zoomSpeed per frame and snaps to the target when within one step;
        // x and y are left as they are.
        if (targetDistance < currentDistance)
        {
            currentDistance -= zoomSpeed;
        }
        else if (targetDistance > currentDistance)
        {
            currentDistance += zoomSpeed;
        }
        if (Mathf.Abs(currentDistance - targetDistance) <= Mathf.Abs(zoomSpeed))
        {
            currentDistance = targetDistance;
        }

        Vector3 targetPosition = new Vector3(thisTransform.position.x, thisTransform.position.y, currentDistance);
        thisTransform.position = targetPosition;
    }

    public void SetZoom(float distance)
    {
        // During a chase, only more negative (farther) distances are taken. For example, with the
        // target at -22, a rotation of 80° asks for -23 and is accepted; the target then stays at
        // -23 even after the rotation falls back, until the chase ends.
        if(playerBeingChased >= 1)
        {
            if(distance < targetDistance)
            {
                targetDistance = distance;
            }
        }
        else
        {
            targetDistance = distance;
        }
        
    }

    /// <summary>
    /// This overrides any farther target already set, even from an earlier chase that is still
    /// running.
    /// </summary>
    public void StartChase()
    {
        targetDistance = -22;
        playerBeingChased++;
       
    }
    public void EndChase()
    {
        // Back to the normal distance only when the last running chase ends.
        if (playerBeingChased <= 1)
        {
            targetDistance = -15;
        }
        // An EndChase without a matching StartChase drops the counter below zero, which SetZoom
        // then treats the same as no chase.
        playerBeingChased--;
       
    }
}
