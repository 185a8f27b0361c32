/*
 * xUnit tests of the skills, LoseHp and WaitShow, stepped frame by frame. Each test instance
 * stands fresh 1000-hp teams and casts as heroes[0] with crital and finaldmgper zeroed, so every
 * hit takes exactly 50 hp. Parallel runs are disabled because the frame loop, Time and the
 * singletons are shared statics.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class BattleTests
{
	List<Role> heroes = Example.Stand(BattleManager.GetInstance().heroposlist);
	List<Role> monsters = Example.Stand(BattleManager.GetInstance().monsterposlist);

	T Cast<T> (List<Role> targets, RoleType type) where T : CustomSkill, new()
	{
		T skill = Example.Cast<T>(heroes[0], targets, type);
		skill.crital = 0;
		skill.finaldmgper = 0;
		return skill;
	}

	/// <summary>
	/// After each step, appends every target first seen below 1000 hp, so the list records in which
	/// step each position was first hit.
	/// </summary>
	static List<int> HitOrder (CustomSkill skill, List<Role> targets)
	{
		List<int> order = new List<int>();
		while (skill != null)
		{
			Engine.Step(0.02f);
			order.AddRange(targets.Where(r => r.attribute.hp < 1000 && !order.Contains(r.standindex)).Select(r => r.standindex));
		}
		return order;
	}

	[Fact]
	public void TornadoHitsEveryTargetFourTimesHalfASecondApart ()
	{
		Tornado tornado = Cast<Tornado>(monsters, RoleType.HERO);
		Engine.Step(0.02f);
		Assert.All(monsters, r => Assert.Equal(950, r.attribute.hp));
		// Four hits of 50 take 1000 to 800; after the first hit, the other three need 100 to 110
		// more steps of 0.02 s.
		Assert.InRange(Example.Run(tornado), 100, 110);
		Assert.All(monsters, r => Assert.Equal(800, r.attribute.hp));
		// Nine targets taking 200 each gives 1800 dps.
		Assert.Equal(9 * 200, heroes[0].attribute.dps);
	}

	[Fact]
	public void WindWheelHitsThePositionsInTurnTwiceEach ()
	{
		Assert.Equal(new[] { 2, 3, 5, 6, 9, 8, 7, 4, 1 }, HitOrder(Cast<WindWheel>(monsters, RoleType.HERO), monsters));
		Assert.All(monsters, r => Assert.Equal(900, r.attribute.hp));
	}

	[Theory]
	[InlineData(RoleType.HERO)]
	[InlineData(RoleType.MONSTER)]
	public void PigCrashHitsFrontMiddleBackColumnsAsBothTeamsPass (RoleType type)
	{
		List<Role> targets = type == RoleType.HERO ? monsters : heroes;
		List<int> order = HitOrder(Cast<PigCrash>(targets, type), targets);
		// (standindex - 1) / 3 gives 0 for front, 1 for middle and 2 for back, so every front role
		// must be hit before any middle one.
		Assert.Equal(new[] { 0, 0, 0, 1, 1, 1, 2, 2, 2 }, order.Select(i => (i - 1) / 3));
		Assert.All(targets, r => Assert.Equal(900, r.attribute.hp));
	}

	[Fact]
	public void DeadTargetsAreNotHitAndDamageStopsAtTheHpLeft ()
	{
		monsters[0].attribute.hp = 60;
		monsters[1].attribute.hp = 0;
		Example.Run(Cast<Tornado>(monsters, RoleType.HERO));
		Assert.Equal(0, monsters[0].attribute.hp);
		Assert.Equal(0, monsters[1].attribute.hp);
		// Monster 1 loses only its 60 hp, monster 2 at 0 hp takes nothing, and the seven others
		// lose 200 each.
		Assert.Equal(60 + 7 * 200, heroes[0].attribute.dps);
	}

	[Fact]
	public void LoseHpAddsCritAndFinalBonusAndKillsAtZero ()
	{
		losehpReturn ret = monsters[0].LoseHp(100, true, 50, 20, null, false);
		Assert.Equal(180, ret.realdmg);
		Assert.False(ret.dead);
		Assert.Equal(120, monsters[0].LoseHp(100, false, 50, 20, null, false).realdmg);
		monsters[0].attribute.hp = 100;
		ret = monsters[0].LoseHp(100, false, 0, 20, null, false);
		Assert.Equal(100, ret.realdmg);
		Assert.True(ret.dead);
	}

	[Fact]
	public void WaitShowShowsEachObjectOnceItsTimeHasPassed ()
	{
		WaitShow waitshow = new GameObject("WaitShow").AddComponent<WaitShow>();
		waitshow.showlist.AddRange(new[] { new GameObject("a"), new GameObject("b") });
		waitshow.showlist.ForEach(go => go.SetActive(false));
		waitshow.waittimelist.AddRange(new[] { 0.1f, 0.3f });
		// Ten steps make 0.2 s, past the 0.1 s wait but not the 0.3 s one; six more steps reach
		// 0.32 s.
		for (int i = 0; i < 10; i++)
		{
			Engine.Step(0.02f);
		}
		Assert.True(waitshow.showlist[0].activeSelf);
		Assert.False(waitshow.showlist[1].activeSelf);
		for (int i = 0; i < 6; i++)
		{
			Engine.Step(0.02f);
		}
		Assert.True(waitshow.showlist[1].activeSelf);
		Object.Destroy(waitshow.gameObject);
	}
}
