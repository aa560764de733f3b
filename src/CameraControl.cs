/*
 * Makes the camera trail target with damped motion and adds a black fade overlay that CameraFadeTo
 * darkens and CameraFadeFrom clears.
 */
using UnityEngine;

public class CameraControl : MonoBehaviour {

	public Transform target;
	public float smoothTime = 0.3f;

	/// <summary>
	/// SmoothDamp reads and updates this between physics steps, so it must persist here.
	/// </summary>
	private Vector3 velocity = Vector3.zero;

	void Start() 
	{
		iTween.CameraFadeAdd(iTween.CameraTexture(Color.black));
	}

	void FixedUpdate () {
		if (target == null) return;
		transform.position = Vector3.SmoothDamp(transform.position, target.position, ref velocity, smoothTime);
	}

    public void CameraFadeTo()
    {
        iTween.CameraFadeTo(1, 1);
    }

    public void CameraFadeFrom()
    {
        iTween.CameraFadeTo(0, 1);
    }
}
