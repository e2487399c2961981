using UnityEngine;

[System.Serializable]
public class StainedGlassWall : MonoBehaviour {
	GameObject[] stainedGlasses;
	GameObject[] glassPieces;
	StainedGlassCollect stainedGlassesScript;

	public virtual void Start(  ) {
		stainedGlasses = GameObject.FindGameObjectsWithTag( "Stained Glass Collect" );
		glassPieces = GameObject.FindGameObjectsWithTag( "Glass Wall" );
		stainedGlasses = GameObject.FindGameObjectsWithTag( "Stained Glass Collect" );
	}

	public virtual void OnBecameVisible(  ) {
		checkGlass();
	}

	public virtual void checkGlass(  ) {
		// Assumes the two tag searches return matching orders and lengths, so that piece i on the
		// wall belongs to collectible i.
		for ( var i = 0; i < stainedGlasses.Length; i++ ) {
			if ( stainedGlasses[ i ].GetComponent<StainedGlassCollect>().collectedPreviously == 1 )
				glassPieces[ i ].renderer.enabled = false;
		}
	}

	public virtual void Main(  ) {}
}
