// A plain stand-in for the iTween tweening plug-in, which can't be had here: each change is made
// at once instead of over time, and the camera's fade layer is only an alpha that the host reads.
using UnityEngine;

public class iTween
{
	// The alpha of the full-screen fade layer: 0 clear, 1 covering the screen.
	public static float cameraFadeAlpha;

	// Sets the alpha of the renderers of the object and its children.
	public static void FadeTo(GameObject target, float alpha, float time)
	{
		foreach (Renderer r in target.GetComponentsInChildren<Renderer>())
			r.color = new Color(r.color.r, r.color.g, r.color.b, alpha);
	}

	public static Texture2D CameraTexture(Color color)
	{
		return new Texture2D { name = "CameraFade" };
	}

	public static void CameraFadeAdd(Texture2D texture)
	{
		cameraFadeAlpha = 0;
	}

	public static void CameraFadeTo(float amount, float time)
	{
		cameraFadeAlpha = amount;
	}
}
