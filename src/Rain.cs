using UnityEngine;
using System.Collections;

[System.Serializable]
public class Rain : MonoBehaviour
{
    public Vector3 rainDestination; // this is where the rain will reset to after it falls to the ground
    public Transform Cloud; // a cloud to house the rain prefab
    public Transform tj; // assign player
    public float rainSpeed; // falling speed of this rain drop
    public float pause; // time it takes for Rain prefab to reset to cloud
    private bool Switch; // bool variable that controls RainDrop movement scripting

    public ParticleSystem raindrops;

    public Transform cloudDestination;
    public Transform cloudOrigin;
    public float cloudSpeed;

    private Color cloudOriginalColor;

    /// <summary>
    /// The script runs only while the renderer is seen by some camera, so off-screen clouds freeze
    /// in place.
    /// </summary>
    public void OnBecameVisible() 
	{ 
		enabled = true;
	}

	public void OnBecameInvisible() 
	{ 
		enabled = false;
	}

    public void Start()
    {
        cloudOriginalColor = Cloud.renderer.material.color;
    }

    public void FixedUpdate() // Unity recommends using FixedUpdate to ensure consistent frame flow
    {
        // The markers are detached from any parent; otherwise, as children, they would travel with
        // the cloud and it would never reach them.
        cloudOrigin.parent = null;
        cloudDestination.parent = null;

        // Exact equality works because MoveTowards lands exactly on the target once a step covers
        // the remaining gap. The cloud reverses at each end.
        if (transform.position == cloudDestination.position)
            Switch = true;
        if (transform.position == cloudOrigin.position)
            Switch = false;
        
        if (Switch)
            transform.position = Vector3.MoveTowards(transform.position, cloudOrigin.position, cloudSpeed / 100); // cloud you want the rain prefab to rest in 
        else
            transform.position = Vector3.MoveTowards(transform.position, cloudDestination.position, cloudSpeed / 100); // cloud you want the rain prefab to rest in

        // rainDestination is local while the reset in Pause sets world position; both must agree
        // for the drop to land on its target. Pause keeps the drop's collider off while it runs,
        // so one Pause runs at a time.
        if (tj.localPosition == rainDestination && tj.transform.collider.enabled) // when you reach the intended destination, go to the Pause function
            StartCoroutine(Pause()); 

        tj.localPosition = Vector3.MoveTowards(tj.localPosition, rainDestination, rainSpeed / 100); // this is how fast it will travel to i guess you could call it that
    }

    /// <summary>
    /// The drop's collider and emission are off during the wait, so a resting drop cannot hurt the
    /// player.
    /// </summary>
    public IEnumerator Pause()
    {
        tj.transform.collider.enabled = false;
        raindrops.enableEmission = false;
        raindrops.startLifetime = 0;

        //----------------------------------------------
        yield return new WaitForSeconds(pause);
        //----------------------------------------------

        Cloud.renderer.material.color = Color.Lerp(cloudOriginalColor, Color.black, rainSpeed);
        // Color.Lerp clamps rainSpeed to 0..1, so a rainSpeed of 1 or more turns the cloud fully
        // black. The scale steps are -0.015, -0.015, +0.015, +0.015, 0.025 s apart, a net change
        // of zero.
        Cloud.transform.localScale = Cloud.transform.localScale - new Vector3(0.015f, 0.015f, 0.015f);

        //----------------------------------------------
        yield return new WaitForSeconds(0.025f);
        //----------------------------------------------

        Cloud.transform.localScale = Cloud.transform.localScale - new Vector3(0.015f, 0.015f, 0.015f);

        //----------------------------------------------
        yield return new WaitForSeconds(0.025f);
        //----------------------------------------------

        Cloud.transform.localScale = Cloud.transform.localScale + new Vector3(0.015f, 0.015f, 0.015f);

        //----------------------------------------------
        yield return new WaitForSeconds(0.025f);
        //----------------------------------------------

        Cloud.transform.localScale = Cloud.transform.localScale + new Vector3(0.015f, 0.015f, 0.015f);

        //----------------------------------------------
        yield return new WaitForSeconds(0.025f);
        //----------------------------------------------

        Cloud.renderer.material.color = Color.Lerp(Color.black, cloudOriginalColor, rainSpeed);

        // A random pitch and volume on each fall keep repeated drops from sounding identical.
        audio.pitch = Random.Range(0.5f, 1.2f);
        audio.volume = Random.Range(0.3f, 0.8f);
        audio.Play();

        tj.transform.collider.enabled = true;
        raindrops.enableEmission = true;
        raindrops.startLifetime = 0.8f;

        // The drop restarts 0.5 above and 0.25 in front of the cloud in world space.
        tj.position = Cloud.position + new Vector3(0, 0.5f, 0.25f);
    }
}
