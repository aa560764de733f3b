using UnityEngine;

/// <summary>
/// Has no behaviour of its own yet; only its presence on a GameObject matters.
/// </summary>
public class ShowWin : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
