// Stand-in for the minimap add-on's map icon (third-party). The game only switches it off (enabled);
// it draws nothing.
using UnityEngine;

public class NJGMapItem : MonoBehaviour { }
