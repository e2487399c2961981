using UnityEngine;

/*
NOTE: THIS CODE STAYS WITH THE CAMERA, WHEREVER THE CAMERA GOES THIS CODE GOES AS WELL
Another Camera Follow
*/

[AddComponentMenu("Camera-Control/Smooth Follow")]
[System.Serializable]
public class SmoothFollow : MonoBehaviour
{
    public float distance = 10f;
    public float height = 5f;
    public float heightDamping = 2f;
    public float rotationDamping = 3f;

    private Transform target;


    // Use this for initialization
    public void Start()
    {
        // An object named "lantern2" must exist at Start, or reading .transform throws.
        target = GameObject.Find("lantern2").transform; // or something because the transform doesnt exist otherwise
    }


    // LateUpdate is called after Update() function
    public void LateUpdate()
    {
        // Unity's bool test on the target is also false once the object is destroyed.
        if (!target)
            return;

        // get the height from the camera position to the target placement + player
        float wantedRotationAngle = target.eulerAngles.y; // wantedRotation angle is Vector3 variable that takes the y angles of the target AKA Vector.y(rotation) of the target
        float wantedHeight = target.position.y + height; // take the transform position of the player AND the values of the height variable (5 + 5pos of target)
        float currentRotationAngle = transform.eulerAngles.y; // same code as first variable but narrowed because its only focusing on one axis Vector.y(rotation) of the target
        float currentHeight = transform.position.y; // same code as SECOND variable but narrowed because its only focusing on one axis (cameraPos + target)

        // water is the middle point vector3.leap(A, B, (for making it nice and slow = (GlobalSpeed)zero or 0.0f))
        currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime); // finalValue = mathf.lerpangle(from, to, GlobalSpeed);
        currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime); // water = magAngle between present distance (wantedHeight = 10pos, 5height)

        // place the camera
        Quaternion currentRotation = Quaternion.Euler(0, currentRotationAngle, 0); // currentRotation = (0, water = magAngle.LerpAngle(0, target.eulerAngles= 45(y), 3 * 1(DeltaTime - framerate)), 0);

        // The camera sits on the target, then backs off distance along the damped yaw only, e.g.
        // yaw 0 and distance 10 put it 10 units along -z.
        transform.position = target.position; // assign target highlight position to whatever State the camera is in
        transform.position -= currentRotation * Vector3.forward * distance; // transform position = (currentRotation(what y angle the target is) = water = (0pos, 45(targeting), 0pos) * vector3.(forward in the mathematical sense (Vector3) * 10 position (0,45,0) = (0,0,45)

        // Set the height of the camera
        // position is a struct copy, so the damped height is written back through a whole Vector3.
        Vector3 position = transform.position;
        position.y = currentHeight;
        transform.position = position;

        // The camera aims at the target only after its final position is set.
        transform.LookAt(target); // assigns the rotation of the present gameObject to "look at" transform toward target
    }
}
