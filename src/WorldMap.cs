/*
 * Acts as a level marker on the world map. Start lights its flame only when the level is unlocked
 * and has a saved score. Hovering tints the marker red and builds a stats panel by cloning a hint
 * background, four label/value GUIText pairs and three star textures; leaving restores the colour
 * and destroys every clone. All saved values come from PlayerPrefs keys made by appending level to
 * a prefix, so level 3 reads "score3", "lives3", "idols3" and "map3".
 */
using System;
using Boo.Lang.Runtime;
using UnityScript.Lang;
using UnityEngine;
using Object = UnityEngine.Object;

[Serializable]
public class WorldMap : MonoBehaviour
{
    private Color startcolor;
    public Light lightOn;
    public ParticleSystem flame;
    public GUIText HighScoreLabel;
    public GUIText HighScoreDisplay;
    public GUIText LivesLabel;
    public GUIText LivesDisplay;
    public GUIText MapLabel;
    public GUIText MapDisplay;
    public GUIText TorchLabel;
    public GUIText TorchDisplay;
    /// <summary>
    /// Clone1 to Clone8 hold the label and value clones made on hover, so OnMouseExit can destroy
    /// them.
    /// </summary>
    private object Clone1;
    private object Clone2;
    private object Clone3;
    private object Clone4;
    private object Clone5;
    private object Clone6;
    private object Clone7;
    private object Clone8;
    /// <summary>
    /// starClone1 to starClone3 hold whichever star, empty or filled, is shown in each of the three
    /// slots.
    /// </summary>
    private object starClone1;
    private object starClone2;
    private object starClone3;
    public GUITexture star;
    public GUITexture starUnchecked;
    public GUITexture hintBackground;
    private GUITexture hintClone;
    /// <summary>
    /// These are the minimum saved scores for the first, second and third filled star, and each one
    /// is checked on its own.
    /// </summary>
    public int oneStarScore;
    public int twoStarScore;
    public int threeStarScore;
    public bool levelUnlocked;
    public int level;

    public virtual void Start()
    {
        startcolor = renderer.material.color;
        // Shrinks every template GUIText and star texture, so the clones made on hover start at
        // these scales.
        HighScoreDisplay.transform.localScale = new Vector3(0.04f, 0.05f, 0.04f);
        HighScoreLabel.transform.localScale = new Vector3(0.04f, 0.05f, 0.04f);
        LivesLabel.transform.localScale = new Vector3(0.04f, 0.05f, 0.04f);
        LivesDisplay.transform.localScale = new Vector3(0.04f, 0.05f, 0.04f);
        MapLabel.transform.localScale = new Vector3(0.04f, 0.05f, 0.04f);
        MapDisplay.transform.localScale = new Vector3(0.04f, 0.05f, 0.04f);
        TorchLabel.transform.localScale = new Vector3(0.04f, 0.05f, 0.04f);
        TorchDisplay.transform.localScale = new Vector3(0.04f, 0.05f, 0.04f);
        star.transform.localScale = new Vector3(0.025f, 0.04f, 0.05f);
        starUnchecked.transform.localScale = new Vector3(0.025f, 0.04f, 0.05f);
        // PlayerPrefs.GetInt returns 0 for a missing key, so a level that has never been scored
        // leaves the flame and light off.
        if (PlayerPrefs.GetInt(RuntimeServices.op_Addition("score", level)) <= 0 || !levelUnlocked)
            return;
        flame.Play();
        lightOn.active = true;
    }

    public virtual void OnMouseEnter()
    {
        renderer.material.color = Color.red;
        hintClone = (GUITexture)Instantiate(hintBackground, new Vector3(0.5f, 0.72f, 0.0f), Quaternion.identity);
        hintClone.transform.localScale = new Vector3(0.5f, 0.3f, 1f);
        // The texts are written to the template displays before cloning, so each clone copies the
        // current values.
        HighScoreDisplay.text = RuntimeServices.op_Addition(string.Empty, PlayerPrefs.GetInt(RuntimeServices.op_Addition("score", level)));
        LivesDisplay.text = RuntimeServices.op_Addition(string.Empty, PlayerPrefs.GetInt(RuntimeServices.op_Addition("lives", level)));
        TorchDisplay.text = RuntimeServices.op_Addition(string.Empty, PlayerPrefs.GetInt(RuntimeServices.op_Addition("idols", level)));
        MapDisplay.text = RuntimeServices.op_Addition(string.Empty, PlayerPrefs.GetInt(RuntimeServices.op_Addition("map", level)));
        // Labels sit at x 0.5 and their values at x 0.51, in rows at y 0.75, 0.7, 0.65 and 0.6.
        Clone1 = Instantiate(HighScoreLabel, new Vector3(0.5f, 0.75f, 21f), Quaternion.identity);
        Clone2 = Instantiate(HighScoreDisplay, new Vector3(0.51f, 0.75f, 21f), Quaternion.identity);
        Clone3 = Instantiate(LivesLabel, new Vector3(0.5f, 0.7f, 21f), Quaternion.identity);
        Clone4 = Instantiate(LivesDisplay, new Vector3(0.51f, 0.7f, 21f), Quaternion.identity);
        Clone5 = Instantiate(TorchLabel, new Vector3(0.5f, 0.65f, 21f), Quaternion.identity);
        Clone6 = Instantiate(TorchDisplay, new Vector3(0.51f, 0.65f, 21f), Quaternion.identity);
        Clone7 = Instantiate(MapLabel, new Vector3(0.5f, 0.6f, 21f), Quaternion.identity);
        Clone8 = Instantiate(MapDisplay, new Vector3(0.51f, 0.6f, 21f), Quaternion.identity);
        // All three slots start with the empty star. Each threshold that is met below swaps its
        // slot for a filled star.
        starClone1 = (GUITexture)Instantiate(starUnchecked, new Vector3(0.61f, 0.76f, -20f), Quaternion.identity);
        starClone2 = (GUITexture)Instantiate(starUnchecked, new Vector3(0.63f, 0.76f, -20f), Quaternion.identity);
        starClone3 = (GUITexture)Instantiate(starUnchecked, new Vector3(0.65f, 0.76f, -20f), Quaternion.identity);
        // With thresholds of 100, 200 and 300 and a saved score of 250, the first two slots get
        // filled stars and the method returns before the third.
        if (PlayerPrefs.GetInt(RuntimeServices.op_Addition("score", level)) >= oneStarScore)
        {
            object obj = starClone1;
            // The slot fields are typed object, so the value is coerced to a Unity Object before
            // it is passed to Object.Destroy.
            if (!(obj is Object))
                obj = RuntimeServices.Coerce(obj, typeof(Object));
            Object.Destroy((Object)obj);
            // The filled star goes at the same x and y as the empty star it replaces.
            starClone1 = (GUITexture)Instantiate(star, new Vector3(0.61f, 0.76f, 1f), Quaternion.identity);
        }
        if (PlayerPrefs.GetInt(RuntimeServices.op_Addition("score", level)) >= twoStarScore)
        {
            object obj = starClone2;
            if (!(obj is Object))
                obj = RuntimeServices.Coerce(obj, typeof(Object));
            Object.Destroy((Object)obj);
            starClone2 = (GUITexture)Instantiate(star, new Vector3(0.63f, 0.76f, 1f), Quaternion.identity);
        }
        if (PlayerPrefs.GetInt(RuntimeServices.op_Addition("score", level)) < threeStarScore)
            return;
        object obj1 = starClone3;
        if (!(obj1 is Object))
            obj1 = RuntimeServices.Coerce(obj1, typeof(Object));
        Object.Destroy((Object)obj1);
        starClone3 = (GUITexture)Instantiate(star, new Vector3(0.65f, 0.76f, 1f), Quaternion.identity);
    }

    public virtual void OnMouseExit()
    {
        // Restores the colour saved in Start, then destroys the eight label clones, the three
        // stars and the hint background made in OnMouseEnter.
        renderer.material.color = startcolor;
        object obj1 = Clone1;
        if (!(obj1 is Object))
            obj1 = RuntimeServices.Coerce(obj1, typeof(Object));
        Object.Destroy((Object)obj1);
        object obj2 = Clone2;
        if (!(obj2 is Object))
            obj2 = RuntimeServices.Coerce(obj2, typeof(Object));
        Object.Destroy((Object)obj2);
        object obj3 = Clone3;
        if (!(obj3 is Object))
            obj3 = RuntimeServices.Coerce(obj3, typeof(Object));
        Object.Destroy((Object)obj3);
        object obj4 = Clone4;
        if (!(obj4 is Object))
            obj4 = RuntimeServices.Coerce(obj4, typeof(Object));
        Object.Destroy((Object)obj4);
        object obj5 = Clone5;
        if (!(obj5 is Object))
            obj5 = RuntimeServices.Coerce(obj5, typeof(Object));
        Object.Destroy((Object)obj5);
        object obj6 = Clone6;
        if (!(obj6 is Object))
            obj6 = RuntimeServices.Coerce(obj6, typeof(Object));
        Object.Destroy((Object)obj6);
        object obj7 = Clone7;
        if (!(obj7 is Object))
            obj7 = RuntimeServices.Coerce(obj7, typeof(Object));
        Object.Destroy((Object)obj7);
        object obj8 = Clone8;
        if (!(obj8 is Object))
            obj8 = RuntimeServices.Coerce(obj8, typeof(Object));
        Object.Destroy((Object)obj8);
        object obj9 = starClone1;
        if (!(obj9 is Object))
            obj9 = RuntimeServices.Coerce(obj9, typeof(Object));
        Object.Destroy((Object)obj9);
        object obj10 = starClone2;
        if (!(obj10 is Object))
            obj10 = RuntimeServices.Coerce(obj10, typeof(Object));
        Object.Destroy((Object)obj10);
        object obj11 = starClone3;
        if (!(obj11 is Object))
            obj11 = RuntimeServices.Coerce(obj11, typeof(Object));
        Object.Destroy((Object)obj11);
        Object.Destroy((Object)hintClone);
    }
}
