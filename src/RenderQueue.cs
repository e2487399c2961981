/*
 * At start, gives each of three material groups its own render-queue range so background draws
 * first, then opaque, then transparent. Within each group, the array order sets the draw order.
 */
using UnityEngine;

public class RenderQueue : MonoBehaviour {
	
	public Material[] backgroudMaterials;
	public Material[] opaqueMaterials;
	public Material[] transparentMaterials;

	// Use this for initialization
	void Start () {
		# region Background "1100-1200"
		
		for (int i = 0; i < backgroudMaterials.Length; i++) {
			backgroudMaterials[i].renderQueue = 1100 + i;
		}
		# endregion
		# region Opaque "2000-2500"
		
		for (int i = 0; i < opaqueMaterials.Length; i++) {
			opaqueMaterials[i].renderQueue = 2000 + i;
		}
		# endregion
		# region Transparent "3000+"
		
		for (int i = 0; i < transparentMaterials.Length; i++) {
			// Transparent entries are spaced ten apart; for example, index 2 gets 3020.
			transparentMaterials[i].renderQueue = 3000 + i * 10;
		}
		# endregion
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
