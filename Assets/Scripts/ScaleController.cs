using UnityEngine;

/// <summary>
/// Fits an object's scale to the screen. The layout is built for 1280x800, so on a wider screen x
/// grows with the aspect ratio, e.g. 1920x800 gives 1.5 times the x scale.
/// </summary>
public static class ScaleController {

	private static float buildTexPageWidth = 1280f;
	private static float buildTexPageHeight = 800f;

	public static Vector3 setGameObjectScale(Transform objTransform)
	{
		float aspectRatio = ((float)Screen.width / Screen.height) / (buildTexPageWidth / buildTexPageHeight);
		return new Vector3(objTransform.localScale.x * aspectRatio, objTransform.localScale.y, objTransform.localScale.z);
	}
}
