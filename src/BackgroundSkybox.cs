/*
 * Stretches the attached GUITexture to the full screen height while keeping the texture's aspect
 * ratio, and centres it horizontally. The inset is worked out once in Start from the screen size
 * at that moment.
 */
using UnityEngine;

public class BackgroundSkybox : MonoBehaviour {
	
	
	GUITexture myGUITexture;
	
	void Awake()
	{
		myGUITexture = gameObject.GetComponent("GUITexture") as GUITexture;
	}
	
	void Start () {
		
		int _tHeight=guiTexture.texture.height;
		
		int _tWidth=guiTexture.texture.width;
		
		
		float _windowHeight=Screen.height;
		
		float _windowWidth=Screen.width;
			
		float _windowRatio=_windowWidth/_windowHeight;
		
		float _textureRatio=(float)_tWidth/_tHeight;
		
	
		
		
		float _resultHeight=_windowHeight;
		
		float _resultWidth=_windowHeight*_textureRatio;
		
		// Example: a 1024x512 texture on an 800x600 screen has ratio 2, so it is 1200 wide and
		// offsetX is 400-600 = -200, which crops 200 pixels on each side.
		float _offsetX=_windowWidth/2-(_resultWidth/2);
		
		myGUITexture.pixelInset=new Rect(_offsetX,(_windowHeight-_resultHeight)/2,_resultWidth,_resultHeight);
	}
}
