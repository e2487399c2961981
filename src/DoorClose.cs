[System.Serializable]
public class DoorClose : UnityEngine.MonoBehaviour
{
	private UnityEngine.GameObject player;
	private object playerScript;
	private bool startMoving = false;
	private UnityEngine.Vector3 doorOrigin;
	private bool playerIsDead = false;
	private bool audioPlayed = false;
	private bool particlePlayed = false;
	private UnityEngine.Transform door;
	private UnityEngine.Transform doorDestination;
	private UnityEngine.Transform particle;
	public virtual void Start()
	{
		door = transform.FindChild("Door");
		doorDestination = transform.FindChild("Destination");
		particle = transform.FindChild("Door Particle");
		player = UnityEngine.GameObject.Find("Player");
		playerScript = player.GetComponent("Player");
		doorOrigin = door.transform.position;
		// The target is detached so it keeps its world position even if this object moves.
		doorDestination.parent = null;
	}
	public virtual void Update()
	{
		{
			if (startMoving == true)
			{
				door.transform.position = UnityEngine.Vector3.MoveTowards(door.transform.position, doorDestination.position, (10 * UnityEngine.Time.deltaTime));
				if (!audioPlayed)
				{
					{
						if (!GetComponent<UnityEngine.AudioSource>().isPlaying)
						{
							{
								GetComponent<UnityEngine.AudioSource>().Play();
								audioPlayed = true;
							}
						}
					}
				}
			}
			// One reset starts per death: playerIsDead holds until the player is back.
			bool dead = true.Equals(UnityScript.Lang.UnityRuntimeServices.GetProperty(playerScript, "bIsDead"));
			if (dead && !playerIsDead)
			{
				StartCoroutine(resetDoorPosition());
			}
			// Storing the last value makes the check above fire only on a change from alive to
			// dead.
			playerIsDead = dead;
		}
		if ((door.transform.position == doorDestination.position) && (!particlePlayed))
		{
			{
				particle.particleSystem.Play();
				particlePlayed = true;
			}
		}
	}
	public virtual void OnTriggerEnter(UnityEngine.Collider hit)
	{
		{
			if (hit.transform.tag == "Player")
			{
				startMoving = true;
			}
		}
	}
	public virtual System.Collections.IEnumerator resetDoorPosition()
	{
		yield return new UnityEngine.WaitForSeconds(1);
		startMoving = false;
		particlePlayed = false;
		while (door.transform.position != doorOrigin)
		{
			door.transform.position = UnityEngine.Vector3.MoveTowards(door.transform.position, doorOrigin, UnityEngine.Time.deltaTime);
			yield return null;
		}
		// Once the door is back at its origin, the closing sound can play again.
		if (door.transform.position == doorOrigin)
		{
			audioPlayed = false;
		}
	}
}
