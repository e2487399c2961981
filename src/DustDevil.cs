/*
 * Moves a hazard back and forth along x around its start point and knocks back and damages the
 * player on contact. Start records the start point and the Player object. Update then drives the
 * rigidbody and flips direction at travelDistance. On contact, the Player component's trapVelocity
 * gets a random sideways push and an upward push, and its DamageAmount method is called, all by
 * member name.
 */
using UnityEngine;


[System.Serializable]
public class DustDevil : MonoBehaviour
{

    public float Speed;
    public int travelDistance;
    public int damageAmount;
    private GameObject player;
    private int knockbackSide;
    private Vector3 startingPosition;
    private Vector2 velocity;
    private Vector2 originalVelocity;
    /// <summary>
    /// Switch latches a reversal so it happens once per crossing of travelDistance, not every frame
    /// past it.
    /// </summary>
    private bool Switch;

    public DustDevil()
    {
        Speed = 2;
        travelDistance = 2;
        damageAmount = 25;
    }

    // Use this for initialization
    public virtual void Start()
    {
        player = GameObject.Find("Player");
        startingPosition = transform.position;
        velocity.x = Speed;
        originalVelocity.x = velocity.x;
    }

    // Update is called once per frame
    public virtual void Update()
    {
        // Assigning the Vector2 sets y and z to zero every frame, since only x is ever set, so the
        // body moves only along x.
        rigidbody.velocity = velocity;
        var distance = Vector3.Distance(transform.position, startingPosition);
        // Distance is measured either side of the start point. With Speed 2 and travelDistance 2,
        // x flips to -2 after moving 2 units one way. Switch clears once the object is back inside
        // 2 units, and it flips again 2 units past the start on the other side.
        if (distance >= travelDistance && Switch == false)
        {
            Switch = true;
            velocity.x = velocity.x * -1;
            originalVelocity.x = velocity.x;
        }
        else if (distance < travelDistance && Switch == true)
            Switch = false;
    }

    public virtual void OnTriggerEnter(Collider hit)
    {
        if (hit.gameObject.name == "Player")
        {
            // With int bounds the upper limit is excluded, so this is 0 or 1 with equal odds: 1
            // pushes by +15 along x, 0 by -15.
            knockbackSide = Random.Range(0, 2);
            if (knockbackSide == 1)
            {
                Component playerComponent = player.GetComponent("Player");
                // trapVelocity is a value type, so it is read by name, changed on the returned
                // copy, and written back to the component.
                object trapVelocity = UnityScript.Lang.UnityRuntimeServices.GetProperty(playerComponent, "trapVelocity");
                Boo.Lang.Runtime.RuntimeServices.SetProperty(trapVelocity, "x", 15);
                UnityScript.Lang.UnityRuntimeServices.PropagateValueTypeChanges(new UnityScript.Lang.UnityRuntimeServices.ValueTypeChange[] {new UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(playerComponent, "trapVelocity", trapVelocity)});
            }
            else
            {
                Component playerComponent = player.GetComponent("Player");
                object trapVelocity = UnityScript.Lang.UnityRuntimeServices.GetProperty(playerComponent, "trapVelocity");
                Boo.Lang.Runtime.RuntimeServices.SetProperty(trapVelocity, "x", -15);
                UnityScript.Lang.UnityRuntimeServices.PropagateValueTypeChanges(new UnityScript.Lang.UnityRuntimeServices.ValueTypeChange[] {new UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(playerComponent, "trapVelocity", trapVelocity)});
            }
            {
                // The upward push of 15 applies whichever side was chosen.
                Component playerComponent = player.GetComponent("Player");
                object trapVelocity = UnityScript.Lang.UnityRuntimeServices.GetProperty(playerComponent, "trapVelocity");
                Boo.Lang.Runtime.RuntimeServices.SetProperty(trapVelocity, "y", 15);
                UnityScript.Lang.UnityRuntimeServices.PropagateValueTypeChanges(new UnityScript.Lang.UnityRuntimeServices.ValueTypeChange[] {new UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(playerComponent, "trapVelocity", trapVelocity)});
            }
            UnityScript.Lang.UnityRuntimeServices.Invoke(player.GetComponent("Player"), "DamageAmount", new object[] {damageAmount, false}, typeof(MonoBehaviour));
        }
    }
}
