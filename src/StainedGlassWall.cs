using UnityEngine;

[System.Serializable]
public class StainedGlassWall : MonoBehaviour {
	GameObject[] stainedGlasses;
	GameObject[] glassPieces;
	StainedGlassCollect stainedGlassesScript;

	public virtual void Start(  ) {
		glassPieces = GameObject.FindGameObjectsWithTag( "Glass Wall" );
		stainedGlasses = GameObject.FindGameObjectsWithTag( "Stained Glass Collect" );
		System.Array.Sort( stainedGlasses, ( a, b ) => string.CompareOrdinal( a.name, b.name ) );
		System.Array.Sort( glassPieces, ( a, b ) => string.CompareOrdinal( a.name, b.name ) );
	}

	public virtual void OnBecameVisible(  ) {
		checkGlass();
	}

	public virtual void checkGlass(  ) {
		// Both lists are in name order, so piece i on the wall belongs to collectible i whatever
		// order the tag searches return; a collectible without a piece hides nothing.
		for ( var i = 0; i < stainedGlasses.Length && i < glassPieces.Length; i++ ) {
			if ( stainedGlasses[ i ].GetComponent<StainedGlassCollect>().collectedPreviously == 1 )
				glassPieces[ i ].renderer.enabled = false;
		}
	}

	public virtual void Main(  ) {}
}
