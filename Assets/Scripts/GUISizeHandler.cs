/*
 * Resizes a GUITexture in proportion to the screen, using a 1280×800 reference screen. On a screen
 * of that size, the texture keeps its own pixel size.
 */
using UnityEngine;

public class GUISizeHandler : MonoBehaviour {
	
	private GUITexture _guiTexture;
	
	private float screenWidth = 1280.0f;
	private float screenHeight = 800.0f;
	
	void Awake () {
		
		_guiTexture = GetComponent<GUITexture>();
		
		if(_guiTexture != null) {
			resizeTexture();	
		}
		
	}
	
	private void resizeTexture() {
		
		Rect pixelInset = _guiTexture.pixelInset;
		// For example, a texture 256 pixels wide on a 1920-pixel screen gets 256 / 1280 × 1920 =
		// 384 pixels.
		pixelInset.width = (_guiTexture.texture.width / screenWidth) * Screen.width;
		pixelInset.height = (_guiTexture.texture.height / screenHeight) * Screen.height;
		
		_guiTexture.pixelInset = pixelInset;
		
	}

			
	
}
