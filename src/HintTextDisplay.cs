/*
 * Shows hint text and control images while the player is inside this trigger, and destroys them
 * when something leaves. Each on-screen element is an instantiated copy of an assigned prefab,
 * kept in a Clone field, and a hint sound plays the first time the hint appears.
 */
using UnityEngine;
using Boo.Lang.Runtime;

[System.Serializable]
public class HintTextDisplay : MonoBehaviour
{
    public GUIText message1;
    public GUIText message2;
    public GUITexture Controls1;
    public GUITexture Controls2;
    private object Clone1;
    private object Clone2;
    private object Clone3;
    private object Clone4;
    public AudioClip HintSound;
    public object soundplayed;
    private bool pausedGame;
    private GameObject pauserScript;

    public virtual void Start()
    {
        // The field is typed object, so it holds a boxed bool and is tested with
        // RuntimeServices.ToBool.
        soundplayed = false;
    }

    public virtual void OnTriggerStay(Collider hit)
    {
        // No copy being shown is the guard against spawning copies every physics frame while the
        // player stays inside; any message or control may be left unassigned.
        if( hit.gameObject.name == "Player" && RuntimeServices.EqualityOperator(Clone1, null) && RuntimeServices.EqualityOperator(Clone2, null) && RuntimeServices.EqualityOperator(Clone3, null) && RuntimeServices.EqualityOperator(Clone4, null) ) {
            if( message1 != null ) {
                Clone1 = ((GUIText) Object.Instantiate(message1));
            }
            if( message2 != null ) {
                Clone2 = ((GUIText) Object.Instantiate(message2));
            }
            if( Controls1 != null ) {
                Clone3 = ((GUITexture) Object.Instantiate(Controls1));
            }
            if( Controls2 != null ) {
                Clone4 = ((GUITexture) Object.Instantiate(Controls2));
            }
            // soundplayed is never set back to false here, so the sound plays at most once for
            // this component, even though the text can reappear.
            if( !RuntimeServices.ToBool(soundplayed) ) {
                // The clip plays at the world origin at volume 0.6.
                AudioSource.PlayClipAtPoint(HintSound, new Vector3(0, 0, 0), 0.6f);
            }
            soundplayed = true;
        }
    }

    /// <summary>
    /// This takes no collider, so it runs whenever any collider leaves and destroys all four
    /// copies.
    /// </summary>
    public virtual void OnTriggerExit()
    {
        Object.Destroy((Object) Clone1);
        Object.Destroy((Object) Clone2);
        Object.Destroy((Object) Clone3);
        Object.Destroy((Object) Clone4);
    }
}
