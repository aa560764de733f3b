using UnityEngine;

/// <summary>
/// Holds the scene's sprites of the house, the mansion objects and the dog, looked up by name.
/// </summary>
public class SpriteManager : MonoBehaviour
{
	public static SpriteManager Instance;

	public Sprite[] HouseSprites;
	public Sprite[] ObjectSprites;
	public Sprite[] DogSprites;

	void Awake()
	{
		Instance = this;
	}

	public Sprite GetHHSprite(string spriteName)
	{
		return Find(HouseSprites, spriteName);
	}

	public Sprite GetObjectSprite(string spriteName)
	{
		return Find(ObjectSprites, spriteName);
	}

	public Sprite GetDogSprite(string spriteName)
	{
		return Find(DogSprites, spriteName);
	}

	Sprite Find(Sprite[] sprites, string spriteName)
	{
		for (int i = 0; i < sprites.Length; i++) if (sprites[i].name == spriteName) return sprites[i];
		return null;
	}
}
