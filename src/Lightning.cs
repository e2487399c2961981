using UnityEngine;
 
 [System.Serializable]
 public class Lightning : MonoBehaviour {
     public GameObject targetObject;
     private LineRenderer lineRenderer;
     
     // Use this for initialization
     public void Start () {
        lineRenderer = (LineRenderer) GetComponent(typeof(LineRenderer));
     }
     
     // Update is called once per frame
     public void Update () {
         // Set the values of this LineRenderer
         lineRenderer.SetPosition(0, transform.position);
 		 
         // Create some variation in lines, to make our lightning lines more interesting
         var i = 1;
         // Points 1 to 3 sit at quarter steps along the line, each shifted up to 0.4 units in x
         // and y; the renderer needs at least five positions.
         for (; i < 4; i++) {
             // Get the point i quarters of the way to the target
             Vector3 point = Vector3.Lerp(transform.position, targetObject.transform.position, i / 4f);
 
             // Configure line movement to make the line more erratic
             point.x += UnityEngine.Random.Range(-0.4f, 0.4f);
             point.y += UnityEngine.Random.Range(-0.4f, 0.4f);
 			
             // Set the new position in the LineRenderer
             lineRenderer.SetPosition(i, point);
         }
 
         // Set the final position - we do this outside the loop, to avoid an unnecessary calculation
         lineRenderer.SetPosition(i, targetObject.transform.position);
     }
 }
