/*
 * Moves a dog that wanders to random points within radius of centerPoint and picks a new point on
 * arrival. Clicking it makes it follow the current player at a distance-scaled speed, and clicking
 * again drops it and restarts wandering from where it stands. It acts only while the current
 * player's rigidbody moves and faces its travel direction by flipping x scale. SetPhobia swaps
 * sprite sets and particles for players who fear dogs.
 */
using UnityEngine;

public class dog : MonoBehaviour 
{

	public float radius = 3f;
	public float distanceMaxGap = 3f;
	public float distanceGap = 1f;
	public float DefaultSpeed = 5f;
	public float smoothTime = 3f;

	public Vector3 targetPoint;
	public Transform dg;

	public float distance;
	public float Speed;

	public float x;
	public float y;

	public bool invoked = false;

	public Vector3 direction;
	public Vector3 centerPoint;

	public bool picked = false;

	public Transform player;

	public SpriteRenderer Head;
	public SpriteRenderer Torso;
	public SpriteRenderer Tail;

	/// <summary>
	/// While touching anything, the heading is reflected on each physics step, so the dog backs
	/// off.
	/// </summary>
	void OnCollisionStay2D(Collision2D collision)
	{
		Mirror();
	}
	
	void Picked()
	{
		picked = true;
	}
	void Dropped()
	{
		picked = false;
		centerPoint = transform.position;
		RandomizePoint();
	}
	public void SetTargetPosition()
	{
		direction = new Vector3(x, y, 0).normalized;
		// With x 0.6, y -0.8, radius 3 and a roll of 0.5, the point lies 1.5 units away toward
		// (0.6, -0.8).
		targetPoint = centerPoint + (direction * radius *  Random.Range(0.1f,1f) );
	}

	public void Mirror()
	{
		x = -x;
		y = -y;
		SetTargetPosition();
	}

	public void RandomizePoint()
	{
		x = Random.Range (-1f, 1f);
		y = Random.Range (-1f, 1f);
		// Clearing invoked re-arms the arrival check in FixedUpdate.
		invoked = false;
		SetTargetPosition();
	}

	// Use this for initialization
	void Start () 
	{
	
		centerPoint = transform.position;
		RandomizePoint();
		// Registers with the shared list so the look follows each turn change.
		InstanceManager.Instance._PhobiaObjects.Add(gameObject);



		if (GameManager.Instance.CurrentPlayer.HasPhobia(Phobia.Dogs))
		{
			SetPhobia(true);
		}
		else
		{
			SetPhobia(false);
		}


	}
	
	// Update is called once per frame
	void FixedUpdate () 
	{

		// Nothing is updated while the current player stands still.
		if (GameManager.Instance.CurrentPlayer.rigidbody2D.velocity.magnitude == 0)
        {
            return;
        }

		if (!picked)
		{
			// Velocity equals the offset, so the dog slows as it nears the point: 2 units away
			// gives speed 2.
			rigidbody2D.velocity = targetPoint - transform.position;
			
		if (rigidbody2D.velocity.x < 0)
				{
				Vector3 lScale = transform.localScale;
				lScale.x = -1;
				
				transform.localScale = lScale;		
				}
			else
			{
				Vector3 lScale = transform.localScale;
				lScale.x = 1;
				
				transform.localScale = lScale;
			}
		
		
		
			if ((transform.position - targetPoint).magnitude < 0.01f && !invoked)
			{
				invoked = true;
				RandomizePoint();
			}
		}
		else 
		{
			distance = (player.transform.position - transform.position).magnitude;

			// Between the gaps, speed rises as the dog falls behind: with gaps 1 and 3 and
			// distance 2, speed is 5 times 1/2, or 2.5. Within distanceGap, Speed keeps its previous
			// value.
			if (distance>distanceGap && distance <= distanceMaxGap)
			{
				Speed = DefaultSpeed*(((distance - distanceGap)/( distanceMaxGap - distanceGap )));
			}
			else if (distance>distanceMaxGap)
			{
				Speed = DefaultSpeed;
			}
			

			
			// Direction is normalized, so Speed alone sets the pace toward the player.
			rigidbody2D.velocity = (player.transform.position - transform.position).normalized*Speed;
			
			if (rigidbody2D.velocity.x < 0)
			{
				Vector3 lScale = transform.localScale;
				lScale.x = -1;
				
				transform.localScale = lScale;		
			}
			else
			{
				Vector3 lScale = transform.localScale;
				lScale.x = 1;
				
				transform.localScale = lScale;
			}
			
		}
		
	}

	/// <summary>
	/// Head, Torso and Tail may each be null and are then skipped; true selects the second sprite
	/// set and plays the particles.
	/// </summary>
	public void SetPhobia(bool value)
	{
		if(!value)
		{
			if (Head != null)
			{
				Head.sprite = SpriteManager.Instance.GetDogSprite("01_head");
			}
			if (Torso != null) 
			{
				Torso.sprite = SpriteManager.Instance.GetDogSprite("02_torso");
			}
			if (Tail != null) 
			{
				Tail.sprite = SpriteManager.Instance.GetDogSprite("03_tail");
			}

			gameObject.GetComponentInChildren<ParticleSystem>().Stop();
		}
		else 
		{
				if (Head != null){

				Head.sprite = SpriteManager.Instance.GetDogSprite("04_head");
				}
				if (Torso != null) 
				{
					Torso.sprite = SpriteManager.Instance.GetDogSprite("05_torso");
				}
				if (Tail != null) Tail.sprite = SpriteManager.Instance.GetDogSprite("06_tail");
                gameObject.GetComponentInChildren<ParticleSystem>().Play();
		}
	}

	/// <summary>
	/// Private and reached by message on turn change, like FirePlace.TurnChange.
	/// </summary>
	void TurnChange()
	{
		SetPhobia(GameManager.Instance.CurrentPlayer.HasPhobia(Phobia.Dogs));
	}

	public void OnMouseDown()
	{

        if (!picked) 
		{
			picked = true;
            // The dog follows the player whose turn it was at the click, even after turns change.
            player = GameManager.Instance.CurrentPlayer.transform;
		} 
		else 
		{
			// Dropping makes the current spot the new wander centre.
			centerPoint = transform.position;
			picked = false;
            player = null;
			RandomizePoint();
        }

	}

}
