using UnityEngine;
using System.Collections;

[System.Serializable]
public class PreGameOver : MonoBehaviour
{
    public ParticleSystem MarkerParticle; // orange marker sparkle end point particle emitter
    public ParticleSystem CandleParticle; // torch flame sparkle end point particle emitter 

    public AudioClip LevelCompleteAudio; // audio to play when player reaches end of level

    public bool gameOver; // end of level, if this is true, the player cant control the character

    public GUIText PressKeyToEnd1; // message telling player to press space bar
    public GUIText PressKeyToEnd2;
    public GUITexture Controls1; // message telling player to press space bar
    public GUITexture Controls2;
    private GUIText Clone1; // text clone 1
    private GUIText Clone2; // text clone 2
    private GUITexture Clone3; // background clone
    private GUITexture Clone4; // intermediate background clone
    public GUITexture hintBackground;
    private GUITexture hintClone;

    public GameObject EndGame; // the second camera that starts playing when the player anters the end trigger zone

    /// <summary>
    /// Unity runs this coroutine every physics step while something stays inside. A non-null Clone1
    /// marks the prompts as already shown.
    /// </summary>
    public IEnumerator OnTriggerStay(Collider hit)
    {
        if ((hit.gameObject.name == "Player") && Clone1 == null && !gameOver) // this code makes it so only one set of the text appears EVER
        {
            if (PressKeyToEnd1 != null)
                Clone1 = (GUIText)Instantiate(PressKeyToEnd1);
            if (PressKeyToEnd2 != null)
                Clone2 = (GUIText)Instantiate(PressKeyToEnd2);
            if (Controls1 != null)
                Clone3 = (GUITexture)Instantiate(Controls1, new Vector3(0.44f, 0.155f, 1.75f), Quaternion.identity);
            if (Controls2 != null)
                Clone4 = (GUITexture)Instantiate(Controls2, new Vector3(0.5255f, 0.155f, 1.75f), Quaternion.identity);

            if (hintBackground != null)
                hintClone = (GUITexture)Instantiate(hintBackground);
        }

        // Any collider staying inside makes this check. gameOver is set before the first yield so
        // the following steps cannot restart the sequence.
        if (Input.GetButton("Burn") && !gameOver) // if you have collided with the pre game over AND press space (airplane controls) then...
        {
            Destroy(Clone1);
            Destroy(Clone2);
            Destroy(Clone3);
            Destroy(Clone4);
            Destroy(hintClone);

            gameOver = true;

            // The clip plays at the world origin at half volume, not at the player.
            AudioSource.PlayClipAtPoint(LevelCompleteAudio, new Vector3(0, 0, 0), 0.5f);

            MarkerParticle.Stop();
            CandleParticle.Play();

            // Timeline after the press: Idle 0.5 s, Move 2 s, Idle 1 s, then EndGame switches on
            // about 3.5 s in.
            animation.Play("Idle");

            yield return new WaitForSeconds(0.5f);

            animation.Play("Move");

            yield return new WaitForSeconds(2);

            animation.Play("Idle");

            yield return new WaitForSeconds(1);

            EndGame.transform.active = true;
        }
    }

    /// <summary>
    /// Exit only removes the prompts; gameOver stays set.
    /// </summary>
    public void OnTriggerExit()
    {
        Destroy(Clone1);
        Destroy(Clone2);
        Destroy(Clone3);
        Destroy(Clone4);
        Destroy(hintClone);
    }
}
