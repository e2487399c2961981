/*
 * Holds inspector settings only: source objects, a result object, a mesh name that defaults to
 * "Combined_Meshes" and three flags.
 */
using UnityEngine;

[AddComponentMenu("Simple Mesh Combine")]
public class SimpleMeshCombine : MonoBehaviour {
	public GameObject[] combinedGameOjects;
	public GameObject combined;
	public string meshName;
	public bool _advanced;
	public bool _savedPrefab;
	public bool _generateLightmapUV;

	public SimpleMeshCombine() {
		meshName = "Combined_Meshes";
	}
}
