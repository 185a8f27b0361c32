/*
 * Runs a whole battle without a running game. It stands two nine-role teams and casts each skill
 * on the other side, stepping 0.02 s frames until the skill's object is gone, then logs the
 * targets' hp and the attacker's dps. Then it runs the skill banner and a WaitShow with two
 * delayed objects, and tries two purchases with the login state set by hand. The tests reuse
 * Stand, Cast, Run and Banner to set up scenes and count frames.
 */
using System.Collections.Generic;
using UnityEngine;
using FairyGUI;

// Plays the engine's and the battle's part: stands the roles, casts the skills and runs frames until each is gone.
public static class Example
{
	/// <summary>
	/// Needs at least nine positions. Index i becomes standindex i + 1 in column i / 3, so i = 4
	/// gives standindex 5 in MIDDLE, and roles 7 to 9 stand in BACK.
	/// </summary>
	public static List<Role> Stand (List<Vector3> poslist)
	{
		List<Role> roles = new List<Role>();
		for (int i = 0; i < 9; i++)
		{
			Role role = new GameObject("Role" + (i + 1)).AddComponent<Role>();
			role.standindex = i + 1;
			role.positionC = (BattleColumn)(i / 3);
			role.attribute.hp = 1000;
			role.transform.position = poslist[i];
			roles.Add(role);
		}
		return roles;
	}

	public static T Cast<T> (Role attacker, List<Role> targets, RoleType type) where T : CustomSkill, new()
	{
		GameObject go = new GameObject(typeof(T).Name);
		// The loop runs only for PigCrash, building team objects "1" and "2" before the component
		// is added, so the pigs already exist when the skill first runs. Team 1 pigs sit at x -12,
		// y 2, 0 and -2; team 2 pigs at x -14, y 1, -1 and -3.
		for (int team = 1; typeof(T) == typeof(PigCrash) && team <= 2; team++)
		{
			Transform t = new GameObject(team.ToString()).transform;
			t.parent = go.transform;
			for (int i = 0; i < 3; i++)
			{
				GameObject pig = new GameObject("pig");
				pig.AddComponent<MeshRenderer>();
				pig.transform.parent = t;
				pig.transform.localPosition = new Vector3(-10 - team * 2, 3 - team - i * 2, 0);
			}
		}
		T skill = go.AddComponent<T>();
		skill.targetlist = targets;
		skill.attacker = attacker;
		skill.type = type;
		skill.att = 50;
		skill.crital = 20;
		skill.critaldmgper = 50;
		skill.finaldmgper = 10;
		skill.hitfix = "hylm/fx/hit";
		return skill;
	}

	public static int Run (Object obj)
	{
		int frames = 0;
		// A destroyed engine Object compares equal to null, so this counts the steps until the
		// skill destroys itself.
		for (; obj != null; frames++)
		{
			Engine.Step(0.02f);
		}
		return frames;
	}

	public static int Banner (UseSkillPanel panel, bool ishero, string icon, string skillname)
	{
		panel.Refresh(icon, ishero, skillname);
		GComponent g = panel.gcom;
		Debug.Log("banner: group1 " + g.GetChild("group1").visible + ", group2 " + g.GetChild("group2").visible
			+ ", icon " + g.GetChild(ishero ? "hero" : "monster").asLoader.icon + ", name " + g.GetChild(ishero ? "name1" : "name2").text);
		int frames = 0;
		for (; g.visible; frames++)
		{
			Engine.Step(0.02f);
		}
		Debug.Log("banner hidden after " + frames + " frames");
		return frames;
	}

	static void Report (string skill, int frames, Role attacker, List<Role> targets)
	{
		string hp = "";
		// Builds text such as " 1:800 2:800" in target order.
		targets.ForEach(r => hp += " " + r.standindex + ":" + r.attribute.hp);
		Debug.Log(skill + " gone after " + frames + " frames; target hp" + hp + "; attacker dps " + attacker.attribute.dps);
	}

	static void Main ()
	{
		List<Role> heroes = Stand(BattleManager.GetInstance().heroposlist);
		List<Role> monsters = Stand(BattleManager.GetInstance().monsterposlist);
		// Each skill runs to its end before the next is cast and hp is never reset, so each report
		// includes the damage of the skills before it.
		Report("Tornado", Run(Cast<Tornado>(heroes[0], monsters, RoleType.HERO)), heroes[0], monsters);
		Report("WindWheel", Run(Cast<WindWheel>(heroes[1], monsters, RoleType.HERO)), heroes[1], monsters);
		Report("Hero PigCrash", Run(Cast<PigCrash>(heroes[2], monsters, RoleType.HERO)), heroes[2], monsters);
		Report("Monster PigCrash", Run(Cast<PigCrash>(monsters[0], heroes, RoleType.MONSTER)), monsters[0], heroes);

		UseSkillPanel panel = new UseSkillPanel();
		panel.Init(UIPackage.CreateObject("Main", "UseSkillPanel").asCom);
		Banner(panel, true, "skill_tornado", "Tornado");
		Banner(panel, false, "skill_pigcrash", "PigCrash");

		WaitShow waitshow = new GameObject("WaitShow").AddComponent<WaitShow>();
		for (int i = 1; i <= 2; i++)
		{
			GameObject go = new GameObject("Show" + i);
			go.SetActive(false);
			waitshow.showlist.Add(go);
			waitshow.waittimelist.Add(0.5f * i);
		}
		float begin = Time.time;
		// Objects are checked in list order, and the time is measured from begin because Time.time
		// keeps growing across all earlier steps.
		for (int shown = 0; shown < 2; Engine.Step(0.02f))
		{
			if (waitshow.showlist[shown].activeSelf)
			{
				Debug.Log(waitshow.showlist[shown].name + " shows after " + (Time.time - begin).ToString("0.00") + " s");
				shown++;
			}
		}

		// No game server runs here: the login state is set as its login would fill it.
		NetManager.logintype = LoginType.Account;
		NetManager.loginAge = 12;
		NetManager.payMoneyOfMonth = 19000;
		NetManager.character.Id = 10001;
		NetManager.Account = "player";
		GSDKpay pay = GSDKpay.GetInstance();
		pay.Init();
		pay.myPayPropList.ForEach(p => Debug.Log("shop: " + p.id + " " + p.Name + " " + p.price + " fen, " + p.ExchangePrice + " " + p.ExchangeName));
		pay.CallPay(3, null);
		Debug.Log("notice: " + NoticePanel.GetInstance().gcom.GetChild("msg").text);
		pay.CallPay(1, null);
		Debug.Log("diamonds after the SDK answered unpaid: " + GameManager.GetInstance().savedata.diamond);
	}
}
