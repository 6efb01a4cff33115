/*
 * Eases the camera's z rotation toward a target angle that trigger zones set through
 * SetTargetRotation. Each frame it also derives a zoom distance from the angle and passes it to
 * CameraZoom.SetZoom.
 */
using UnityEngine;

public class CameraRotation : MonoBehaviour
{

    float targetDistance;
    public float rotationSpeed;

    public float currentRotation;
    public float targetRotation;

    Transform thisTransform;
    


    // Use this for initialization
    void Start()
    {
        targetDistance = transform.position.z;

        currentRotation = transform.rotation.eulerAngles.z;
        targetRotation = currentRotation;
        thisTransform = transform;
    }

    // Update is called once per frame
    void Update()
    {
        // The rotation moves by a fixed rotationSpeed per frame, not scaled by time.
        if (targetRotation < currentRotation)
        {
            currentRotation -= rotationSpeed;
        }
        else if (targetRotation > currentRotation)
        {
            currentRotation += rotationSpeed;
        }
        // Snaps to the target when within one step, so the angle does not keep overshooting back
        // and forth around it.
        if (Mathf.Abs(currentRotation - targetRotation) <= Mathf.Abs(rotationSpeed))
        {
            currentRotation = targetRotation;
        }
        
        Vector3 targetRotationVector = new Vector3(thisTransform.rotation.eulerAngles.x, thisTransform.rotation.eulerAngles.y, currentRotation);

        thisTransform.rotation = Quaternion.Euler(targetRotationVector);

        // The angle is folded into the range 0–90 before it is used. For example, 60° gives 60 /
        // 10 = 6, so the distance is -15 - 6 = -21; 0° gives -15 and 90° gives -24.
        float absoluteRotation = Mathf.Abs(MirrorAbove90(currentRotation));
        
        float reducedRotation = absoluteRotation / 10;

        targetDistance = -15 - reducedRotation;

        thisTransform.GetComponent<CameraZoom>().SetZoom(targetDistance);
    }

    public void SetTargetRotation(float degrees)
    {
        targetRotation = degrees;
    }

    /// <summary>
    /// Folds angles above 90 by reflecting them about 90, and repeats until the result is 90 or
    /// less. For example, 120 gives |120-90| = 30, then 90-30 = 60; 200 gives 110, then |90-110| =
    /// 20. Values of 90 or less, including negative ones, are returned unchanged.
    /// </summary>
    float MirrorAbove90(float input)
    {
        if(input > 90)
        {
            float difference = Mathf.Abs(input - 90);
            input = Mathf.Abs(90 - difference);
            input = MirrorAbove90(input);
        }
        return input;
    }
    
    
}
