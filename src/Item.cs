/*
 * Clicking the item hands it to the current player's PickUpItem.
 */
using UnityEngine;

public class Item : MonoBehaviour 
{
    public ItemType type;

	public void OnMouseDown()
	{
        GameManager.Instance.CurrentPlayer.PickUpItem(this);
	}
}
