/*
 * A trigger that makes the current player flee from this object's parent on entry if they fear
 * phobiatype and InUse is set.
 */
using UnityEngine;

public class MakeFlee : MonoBehaviour {

	public Phobia phobiatype;
	public bool InUse = true;
	
	void OnTriggerEnter2D(Collider2D other) 
	{
		if (other.gameObject == GameManager.Instance.CurrentPlayer.gameObject && InUse) 
		{
			Player pl = GameManager.Instance.CurrentPlayer;
			if (pl.HasPhobia(phobiatype)) 
			{
				// Marks the grandparent Player so that its next StartTurn disables this trigger.
				if (phobiatype == Phobia.fearOfMen) transform.parent.parent.GetComponent<Player>().AndroPhobiaUsed = true;
				GameManager.Instance.CurrentPlayer.Flee(transform.parent);
				Debug.Log("Has phobia");

			}
				
		}
		
	}

}
