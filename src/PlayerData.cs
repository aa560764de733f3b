/// <summary>
/// A player's action points: AP left this turn, BaseAP refilled at each turn's end, and APUsage
/// spent per unit of speed in each physics step.
/// </summary>
[System.Serializable]
public class PlayerData
{
	public float AP = 100f;
	public float BaseAP = 100f;
	public float APUsage = 0.1f;
}
