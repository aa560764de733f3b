/*
 * Stores a treasure's type and sprite, hands itself to the current player's PickUp when clicked,
 * and destroys its whole game object when Collected runs.
 */
using UnityEngine;

public class TreasureObject : MonoBehaviour
{
    private TreasureType treasureType;
    private SpriteRenderer spriteRend;

    public Sprite TreasureSprite;

    public void Initialize(TreasureType type, Sprite sprite)
    {
        treasureType = type;
        // The renderer must sit on this object itself, since children are not searched.
        spriteRend = gameObject.GetComponent<SpriteRenderer>();
        spriteRend.sprite = sprite;
        TreasureSprite = sprite;
    }

    public void OnMouseDown()
    {
        GameManager.Instance.CurrentPlayer.PickUp(this);
    }

    public void Collected()
    {
        Destroy(gameObject);
    }
}
