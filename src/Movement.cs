/*
 * On each physics step of this player's turn, turns axis input into rigidbody velocity according
 * to state, adds extraVelocity and spends AP in proportion to speed. Player switches state through
 * Flee and Cautious. Running below zero AP ends the turn, and outside the turn the body is
 * stopped.
 */
using UnityEngine;

public class Movement : MonoBehaviour 
{

	public enum movementState { Normal, Fleeing, Overcautious }
	public movementState state = movementState.Normal;
	public Vector2 extraVelocity;


	public float verticalTimer = 0.5f;
	public float movspeed = 6f;
    public bool canMove = true;

	private Player player;

	void Start() 
	{
		player = GetComponent<Player>();
	}

	void FixedUpdate () 
	{
		if (player.PlayerTurn) 
		{
			float horAxis = Input.GetAxis("Horizontal");
			float verAxis = Input.GetAxis("Vertical");

			switch (state) 
			{
			case movementState.Normal:
				Vector2 vel = new Vector2 (horAxis, verAxis) * movspeed;
				rigidbody2D.velocity = vel + extraVelocity;

				// With full input on one axis, speed 6 and APUsage 0.1, each step costs 0.6 AP.
				player.data.AP -= vel.magnitude * player.data.APUsage;
				if (player.data.AP < 0) player.EndTurn();

				break;
			case movementState.Fleeing:
				if (player.fleeTarget == null) 
				{
					state = movementState.Normal;
					return;
				}
				Vector2 diff = (player.fleeTarget.position - transform.position);
				// Fleeing ends once the player is more than 3 units away, but this step still
				// moves.
				if (diff.magnitude > 3) 
				{
					state = movementState.Normal;
				}

				// Input pointing toward the target on an axis is flipped, so pressing toward it
				// moves away.
				if (horAxis > 0 && diff.x > 0 || horAxis < 0 && diff.x < 0) horAxis = -horAxis;
				if (verAxis > 0 && diff.y > 0 || verAxis < 0 && diff.y < 0) verAxis = -verAxis;

				Vector2 fleeVel = new Vector2 (horAxis, verAxis) * movspeed * 1.5f;
				rigidbody2D.velocity = fleeVel + extraVelocity;

				player.data.AP -= fleeVel.magnitude * player.data.APUsage;
				if (player.data.AP < 0) player.EndTurn();

				break;
			case movementState.Overcautious:
				Vector2 cautiousVel = new Vector2 (horAxis, verAxis) * movspeed * 0.5f;
				rigidbody2D.velocity = cautiousVel + extraVelocity;

				// Half speed at double rate costs as much AP per step as the same input in Normal,
				// for half the distance.
				player.data.AP -= cautiousVel.magnitude * player.data.APUsage * 2;
				if (player.data.AP < 0) player.EndTurn();
				
				break;
			default:

				break;
			}
		} 
		else rigidbody2D.velocity = Vector2.zero;
	}


}
