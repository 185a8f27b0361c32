/// <summary>
/// Reward kinds and a plain reward record; GameManager.ToGetReward reads type and count, not id.
/// </summary>
public enum RewardType
{
	Diamond,
	Coin,
	Power
}

public class Reward
{
	public RewardType type;
	public int id;
	public int count;

	public Reward (RewardType type, int id, int count)
	{
		this.type = type;
		this.id = id;
		this.count = count;
	}
}
