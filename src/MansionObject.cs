using UnityEngine;

public class MansionObject : MonoBehaviour
{
    //The Sprite Renderer for the object
    private SpriteRenderer _sp;

    /// <summary>
    /// These names are keys passed to SpriteManager.GetObjectSprite, so each must match a name that
    /// manager can look up.
    /// </summary>
    public string DefaultSprite;
    public string CrazySprite;
    public string PhobiaSprite;

    public SpriteType spriteType;

    private void Awake()
    {
        //Sets the sprite renderer
        _sp = GetComponentInChildren<SpriteRenderer>();
    }
    //Changes the sprite based of which type it is
    public void ChangeSprite(SpriteType type)
    {
        // Any SpriteType other than these three falls to default and leaves the current sprite
        // unchanged.
        switch (type)
        {
            case SpriteType.Normal:
                _sp.sprite = SpriteManager.Instance.GetObjectSprite(DefaultSprite);
                break;
            case SpriteType.Crazy:
                _sp.sprite = SpriteManager.Instance.GetObjectSprite(CrazySprite);
                break;
            case SpriteType.Phobia:
                _sp.sprite = SpriteManager.Instance.GetObjectSprite(PhobiaSprite);
                break;
            default:
                break;
        }
    }
    //Hides the object
    public void Hide()
    {
        // Only the renderer is disabled, so the GameObject and its other components stay active.
        _sp.enabled = false;
    }
}
