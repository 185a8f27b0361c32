/*
 * Applies skill damage to a list of Role targets and credits the damage actually dealt to the
 * attacker's dps total. Before calling any Attack overload, set targetlist, attacker and the
 * damage fields. The three Attack overloads differ only in how they choose targets: by column, by
 * stand index or all of them. Subclasses call these overloads from coroutines and call Dispose to
 * destroy the skill's GameObject when they finish.
 */
using UnityEngine;
using System.Collections.Generic;

public class losehpReturn
{
	public bool dead;
	public int realdmg;
}

public class CustomSkill : MonoBehaviour
{
	public List<Role> targetlist = new List<Role>();
	public Role attacker=null;
	public RoleType type = RoleType.HERO;
	public int att;
	/// <summary>
	/// Percent chance to crit. Unity's integer Random.Range(0, 100) yields 0 to 99, so a crital of
	/// 30 crits on 30 of 100 rolls, 0 never crits, and 100 or more always crits.
	/// </summary>
	public int crital = 0;
	public int critaldmgper = 0;
	public int finaldmgper = 0;
	public bool ispoison = false;
	public string hitfix;

	public void Dispose ()
	{
		Destroy(gameObject);
	}

	public void Attack (BattleColumn column)
	{
		for (int i = 0; i < targetlist.Count; i++) {
			// Targets with no hp left are skipped, so a dead role is not hit again and adds
			// nothing to dps.
			if (targetlist [i].positionC == column && targetlist [i].attribute.hp > 0) {
				losehpReturn ret = targetlist [i].LoseHp (att, Random.Range (0, 100) < crital, critaldmgper, finaldmgper, hitfix, ispoison);
				attacker.attribute.dps += ret.realdmg;
			}
		}
	}

	public void Attack (int pos)
	{
		for (int i = 0; i < targetlist.Count; i++) {
			if (targetlist [i].standindex == pos && targetlist [i].attribute.hp > 0) {
				losehpReturn ret = targetlist [i].LoseHp (att, Random.Range (0, 100) < crital, critaldmgper, finaldmgper, hitfix, ispoison);
				attacker.attribute.dps += ret.realdmg;
			}
		}
	}

	public void Attack ()
	{
		for (int i = 0; i < targetlist.Count; i++) {						
			if (targetlist [i].attribute.hp > 0) {
				losehpReturn ret = targetlist [i].LoseHp (att, Random.Range (0, 100) < crital, critaldmgper, finaldmgper, hitfix, ispoison);
				attacker.attribute.dps += ret.realdmg;
			}
		}
	}

}
