using UnityEngine;

[System.Serializable]
public class FlagWave : MonoBehaviour
{	
	public float speed = 1.0f;
	public int windDirection;
	public int globalScale = 20;
	public bool randomize;
	public float scaleX = 0.01f;
	public float scaleY = 0.01f;
	public float scaleZ = 0.02f;
	public bool waveX = true;
	public bool waveY = true;
	public bool waveZ = true;
    
    Vector3[] baseHeight ;

	public void Start ()
	{
		if (randomize == true)
		{
			// Lowers globalScale by up to half; with 20 the result lies between 11 and 20, since
			// the integer Random.Range leaves out its upper bound.
			globalScale -= Random.Range(0,globalScale/2);
			// Changes speed by up to a quarter either way; with 1 the result lies between 0.75 and
			// 1.25.
			speed += Random.Range(-speed/4,speed/4);
		}
		Vector3 angles = transform.localEulerAngles;
		angles.y = windDirection;
		transform.localEulerAngles = angles;
	}

	public void Update ()
	{
		// Static objects are skipped, as a batched mesh should not be changed every frame.
		if(transform.gameObject.isStatic == false)
		{
			//makes it so the wind direction does not change the flag drastically but slowly over time
			Vector3 angles = transform.localEulerAngles;
			angles.y = Mathf.Lerp(transform.localEulerAngles.y, windDirection,Time.deltaTime);
			transform.localEulerAngles = angles;
			
			Mesh mesh = (GetComponent(typeof(MeshFilter)) as MeshFilter).mesh;	//gets the current mesh on the dynamic flag
			
			// The first mesh vertices are saved once and used as the rest shape, so the waves
			// never add up across frames.
			if (baseHeight == null)
				baseHeight = mesh.vertices;
				
			Vector3[] verticesH = new Vector3[baseHeight.Length];	//what it going to be the new vertices when the flag is changing
			
			for(int i=0; i<verticesH.Length; i++)
			{
				
	            var vertH = baseHeight[i];
	            
				if(waveY == true)
		            vertH.y += Mathf.Sin(Time.time * speed + baseHeight[i].x * globalScale + baseHeight[i].y * globalScale + baseHeight[i].z * globalScale) * scaleY;
	            
				if(waveZ == true)
		            vertH.z += Mathf.Sin(Time.time * speed + baseHeight[i].x * globalScale + baseHeight[i].y * globalScale + baseHeight[i].z * globalScale) * scaleZ;
	            
				if(waveX == true)
		            vertH.x += Mathf.Sin(Time.time * speed + baseHeight[i].x * globalScale + baseHeight[i].y * globalScale + baseHeight[i].z * globalScale) * scaleX;
	            
				verticesH[i] = vertH;
	        }
		
			mesh.vertices = verticesH;    //change the mesh of the current flag to the new vertices 
			// Normals are computed again so the lighting follows the moving cloth.
			mesh.RecalculateNormals();
		}
	}
}
