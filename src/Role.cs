/*
 * Battle roles with a column, a stand index and an hp and dps pair; LoseHp applies a single hit.
 */
using UnityEngine;

public enum RoleType
{
	HERO,
	MONSTER
}

public enum BattleColumn
{
	FRONT,
	MIDDLE,
	BACK,
	NONE
}

public class RoleAttribute
{
	public int hp;
	public int dps;
}

public class Role : MonoBehaviour
{
	public BattleColumn positionC = BattleColumn.NONE;
	public int standindex;
	public RoleAttribute attribute = new RoleAttribute();

	/// <summary>
	/// The math is integer. A crit adds critaldmgper percent, then finaldmgper percent applies, so
	/// 100 with 50 and 20 gives 150, then 180. Damage is capped at the hp left, so hp never drops
	/// below 0, and dead is set once hp reaches 0.
	/// </summary>
	public losehpReturn LoseHp (int att, bool crit, int critaldmgper, int finaldmgper, string hitfix, bool ispoison)
	{
		int dmg = att;
		if (crit)
		{
			dmg = dmg * (100 + critaldmgper) / 100;
		}
		dmg = dmg * (100 + finaldmgper) / 100;
		losehpReturn ret = new losehpReturn();
		ret.realdmg = dmg < attribute.hp ? dmg : attribute.hp;
		attribute.hp -= ret.realdmg;
		ret.dead = attribute.hp <= 0;
		if (!string.IsNullOrEmpty(hitfix))
		{
			GameObject fx = GameObject.Instantiate(Resources.Load(hitfix)) as GameObject;
			fx.transform.parent = transform;
		}
		return ret;
	}
}
