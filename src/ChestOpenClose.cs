using UnityEngine;
using System.Collections;

//This script controls a treasure chest opening.
[System.Serializable]
public class ChestOpenClose : MonoBehaviour
{
	//Declare the audio clip to use when a character opens the chest.
	public AudioClip ChestOpen;

	//Declare the audio clip to use when a character closes the chest.
	public AudioClip ChestClose;

    public AudioClip MapUI;

	//Declare a public accessible variable.
	public GameObject stainedGlass;

	//Declare public accessible string variables for the messages.
	public string messageText1;

	public string messageText2;

	public string messageText3;
    
    public string messageText4;

	//Declare the particle system to use when the chest opens.
	public ParticleSystem OpenParticle;
	
	
	//Declare the message GUI text object to enable and disable.
	public GUIText message1;

    public GUIText message2;

    public GUIText message3;

    private GUIText Clone1;
    private GUIText Clone2;
    private GUIText Clone3;

    private GUITexture hintClone;

    // Static, so every chest in the scene shares the same state.
    public static bool MapFound;

    //Declare a variable for the gameObject when the idols are unlock and light up.
    private GUITexture idolsLit;

    public GUITexture hintBackground;
    
    //This is called before the first frame.
    public virtual void Start()
    {
		//Initialize this variable to false.
        MapFound = false;


        // An object named "Checkmark Idols" with a GUITexture must exist when Start runs.
        idolsLit = GameObject.Find("Checkmark Idols").guiTexture;
    }
    
    
    //This is called when the specified collider interacts with this chest trigger.
    public virtual IEnumerator OnTriggerEnter(Collider hit)
    {

        // Runs before the first-find check, so on a later visit the player sees messages 3 and 4.
        if(hit.gameObject.name == "Player" && MapFound == true && idolsLit.guiTexture.enabled)
        {   
            // Earlier clones in these fields are overwritten without being destroyed, so only the
            // latest are removed on exit.
            Clone1 = (GUIText)Instantiate(message1);
            Clone1.text = messageText3;
            
            Clone2 = (GUIText)Instantiate(message2);
            Clone2.text = messageText4; 

            if(hintBackground != null)
            hintClone = (GUITexture)Instantiate(hintBackground);

        }


		//Conditional check, if the collider's name is "Player", and the chest hasn't been found yet, and the idols are lit.
		if (hit.gameObject.name == "Player" && !MapFound  && idolsLit.guiTexture.enabled)
		{
			//Set this variable to true to open the chest.
			MapFound = true;


            // On the first find messages 1 and 2 are shown, the chest opens, and the stained glass
            // appears a second later.
            Clone1 = (GUIText)Instantiate(message1);
            Clone1.text = messageText1;
            
            Clone2 = (GUIText)Instantiate(message2);
            Clone2.text = messageText2; 

            if(hintBackground != null)
            hintClone = (GUITexture)Instantiate(hintBackground);

			//Play the "open" animation.
			animation.Play("open");

			//Play the chest open sound.
			AudioSource.PlayClipAtPoint (ChestOpen, transform.position, 0.5f);

			//Play the open particle system.
			OpenParticle.Play();

			yield return new WaitForSeconds(1);

			//Sets the stained glass to be active.
			stainedGlass.transform.active = true;

		}
        else if(hit.gameObject.name == "Player" && !MapFound && !idolsLit.guiTexture.enabled && Clone1 == null)
        {
            // Without the idols, the hint shows only when no message clone exists, so entering
            // again does not stack copies.
            Clone1 = (GUIText)Instantiate(message1);
            Clone1.text = messageText1;
            
            Clone2 = (GUIText)Instantiate(message2);
            Clone2.text = messageText2; 

            if(hintBackground != null)
            hintClone = (GUITexture)Instantiate(hintBackground);

        }



	}
    
        public virtual void OnTriggerExit()
        {

            Destroy(Clone1);
            Destroy(Clone2);
            // Clone3 is never set here; Destroy on a null field is ignored.
            Destroy(Clone3);
            Destroy(hintClone);

        }
    

}
