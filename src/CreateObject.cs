[System.Serializable]
public class CreateObject : UnityEngine.MonoBehaviour
{
	public UnityEngine.GameObject @object;
	private UnityEngine.GameObject objectClone;
	public UnityEngine.Texture keyboardButton;
	public UnityEngine.Texture xboxButton;
	private UnityEngine.GUIText Clone1;
	private UnityEngine.GUIText Clone2;
	private UnityEngine.GUITexture Clone3;
	private UnityEngine.GUITexture Clone4;
	private UnityEngine.Transform hint;
	private UnityEngine.GameObject player;
	private UnityEngine.Camera MainCamera;
	private bool audioPlayed = false;
	private bool messageDisplayed = false;
	private bool buttonPressed = false;
	public virtual void Start()
	{
		player = UnityEngine.GameObject.Find("Player");
		hint = transform.FindChild("Hint 3D");
		hint.renderer.enabled = false;
	}
	public virtual void OnTriggerStay(UnityEngine.Collider hit)
	{
		if ((hit.gameObject.name == "Player") && (Clone1 == null))
		{
			if (!messageDisplayed)
			{
				{
					messageDisplayed = true;
					hint.renderer.enabled = true;
					// The texture follows the Player's keyboardInput property. Any value other
					// than true or false leaves the texture unchanged.
					if (true.Equals(UnityScript.Lang.UnityRuntimeServices.GetProperty(hit.GetComponent("Player"), "keyboardInput")))
					{
						hint.renderer.material.mainTexture = keyboardButton;
					}
					if (false.Equals(UnityScript.Lang.UnityRuntimeServices.GetProperty(hit.GetComponent("Player"), "keyboardInput")))
					{
						hint.renderer.material.mainTexture = xboxButton;
					}
				}
			}
		}
		if (((hit.gameObject.name == "Player") && UnityEngine.Input.GetButton("Burn")) && (!buttonPressed))
		{
			// Spawning is skipped while any collider lies within 0.1 units of the spawn point, so
			// copies do not stack.
			if (!UnityEngine.Physics.CheckSphere(new UnityEngine.Vector3(transform.position.x, transform.position.y, transform.position.z - 2), 0.1f))
			{
				hint.renderer.enabled = false;
				GetComponent<UnityEngine.AudioSource>().Play();
				GetComponent<UnityEngine.ParticleSystem>().Play();
				UnityEngine.Object.Instantiate(@object, new UnityEngine.Vector3(transform.position.x, transform.position.y, transform.position.z - 2), UnityEngine.Quaternion.identity);
				GetComponent<UnityEngine.AudioSource>().Play();
				buttonPressed = true;
				if (!audioPlayed)
				{
					{
						audioPlayed = true;
					}
				}
				audioPlayed = false;
			}
		}
	}
	public virtual void OnTriggerExit()
	{
		hint.renderer.enabled = false;
		messageDisplayed = false;
		buttonPressed = false;
	}
}
