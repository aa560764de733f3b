/*
 * A trigger that puts the current player into Overcautious movement while inside it and back to
 * Normal on leaving, but only if that player has phobiatype.
 */
using UnityEngine;

public class MakeCautious : MonoBehaviour 
{

	public Phobia phobiatype;

    void OnTriggerEnter2D(Collider2D other) 
	{
        // Other colliders, including the waiting player, are ignored.
        if (other.gameObject == GameManager.Instance.CurrentPlayer.gameObject) 
		{
            Debug.Log("hurr");
            Player pl = GameManager.Instance.CurrentPlayer;
			if (pl.HasPhobia(phobiatype)) {
				GameManager.Instance.CurrentPlayer.Cautious(true);
				Debug.Log("Has phobia");
			}
		}

    }

    void OnTriggerExit2D(Collider2D other) 
	{
		if (other.gameObject == GameManager.Instance.CurrentPlayer.gameObject)
		{
			Player pl = GameManager.Instance.CurrentPlayer;
			if (pl.HasPhobia(phobiatype)) 
			{
				GameManager.Instance.CurrentPlayer.Cautious(false);
				Debug.Log("Has phobia");
			}
		}
    }


}
