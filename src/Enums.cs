/// <summary>
/// What can scare a player; a character's phobias list these.
/// </summary>
public enum Phobia { Fire, fearOfMen, Dogs }

/// <summary>
/// The look a mansion object can take.
/// </summary>
public enum SpriteType { Normal, Crazy, Phobia }

/// <summary>
/// The items a player can carry; a spook source names the one that prevents it.
/// </summary>
public enum ItemType { Lantern }

/// <summary>
/// Each player collects one treasure of each type, in this order.
/// </summary>
public enum TreasureType { Ring, Locket }
