using UnityEngine;

/// <summary>
/// Must be on the camera object itself; Shake and Update read and write this transform's rotation.
/// </summary>
[System.Serializable] //Make CameraShake script serializable
public class CameraShake : MonoBehaviour
{
    //Vector3 and Quaternion origins of the camera position and rotation, and the shake values.
    public Vector3 originPosition;
    public Quaternion originRotation;
    public float shake_decay;
    public float shake_intensity;

    //Boolean variable to check if the transition of the camera is done.
    private bool shakeDone;

    //Grab the player object
    private GameObject player;

    //Camera's layout to be modified like position, rotation, etc
    private Camera MainCamera;

    //CameraShake constructor initialize, to set the transition to the default state (no effect)
    public CameraShake()
    {
        // Starting as true lets the first Shake call take effect.
        shakeDone = true;
    }
    
    //Start is called once at the beginning of the scene
    //The main function of this script is to shake the camera.   
    public virtual void Start()
    {   
        //Grab Player object
        player = GameObject.Find("Player");

        //Manage the camera attributes
        MainCamera = GameObject.FindWithTag("MainCamera").camera;
    }
    
    //Update() it's called once per frame
    public virtual void Update()
    {   
        //Conditional if the camera shake intensity are grater than 0
        if(shake_intensity > 0)
        {   
            //Camera shaking effect will be apply
            shakeDone = false;
            
            //Rotation is the original rotation (in each axis) plus Random.Range 
            //within the shake intensity multiplied by 0.2f. 
            transform.rotation = new Quaternion(originRotation.x + Random.Range(-shake_intensity, shake_intensity) * 0.2f, 
                originRotation.y + Random.Range(-shake_intensity, shake_intensity) * 0.2f,
                originRotation.z + Random.Range(-shake_intensity, shake_intensity) * 0.2f, 
                originRotation.w + Random.Range(-shake_intensity, shake_intensity) * 0.2f);
                
            //The camera shake intensity will be decrease by the value of shake_decay (small constant value point) it's an accumulative value
            shake_intensity -= shake_decay;
        }
        
        //Conditional, if the camera shake intensity are not grater than 0
        if(!(shake_intensity > 0))
            shakeDone = true;           //Camera state change to default.
        
    }
    
    //Shake() function starts the shake effect.
    public virtual void Shake()
    {   
        
        //Conditional, if shakeDone are true
        if(shakeDone == true)
        {   
            //Camera position and roation origin values  are  the same as the position of the camera and the the rotation of it.
            originPosition = transform.position;
            // The rotation is only captured when no shake is running, so a Shake during a shake
            // does not restart it.
            originRotation = transform.rotation;

            //Default values for intensity and decay
            shake_intensity = 0.2f;
            shake_decay = 0.005f;
        }
    }
}
