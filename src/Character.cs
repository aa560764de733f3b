/*
 * Drives the Animator's Velocity parameter from the parent Player's rigidbody speed on each
 * physics step.
 */
using UnityEngine;

public class Character : MonoBehaviour 
{
	public Animator Anim;
	public Phobia[] phobias;

	private Player player;


	void Start() 
	{
		player = transform.parent.GetComponent<Player>();
		Anim = GetComponent<Animator>();
	}

	void FixedUpdate() {
		Anim.SetFloat("Velocity", player.rigidbody2D.velocity.magnitude);
	}

}
