/*
 * Settings for one scare source; Spook reads them each frame and sets possibleToPrevent.
 */
using UnityEngine;

public class Spookyness : MonoBehaviour 
{
	public bool possibleToPrevent, scaresPlayer1, fullPrevent;
	public string workablePreventMethod;
	public float effectRadius;
	public Vector3 scaryForce;
	// Use this for initialization
	void Start () 
	{
	
	}
}
