/*
 * Shows a FairyGUI banner when a skill is used. Refresh fills the hero or monster side with its
 * icon, name and particle effect, then plays transition t0 or t1, whose end hides the panel.
 * Update, hooked through an added MonoComponent, copies Time.timeScale to both transitions so they
 * follow slow-down or pause.
 */
using UnityEngine;
using FairyGUI;

public class UseSkillPanel : GPanelBase
{
	public UseSkillPanel()
	{
	}

	public override void Init(GComponent c)
	{
		base.Init(c);
		gcom.visible = false;
		MonoComponent mc = transform.gameObject.AddComponent<MonoComponent>();
		mc.OnUpdate = Update;
		gcom.sortingOrder=497;
	}
	
	private void Update()
	{
		gcom.GetTransition("t0").timeScale = Time.timeScale;
		gcom.GetTransition("t1").timeScale = Time.timeScale;
	}

	public void Refresh (string icon, bool ishero, string skillname)
	{
		// Does nothing until Init has given the panel its component.
		if (gcom != null && transform != null)
		{
			GLoader ghero = gcom.GetChild("hero").asLoader;
			GLoader gmonster = gcom.GetChild("monster").asLoader;
			if (ishero)
			{
				ghero.icon = "ui://Lib/" + icon;
				gcom.GetTransition("t0").Play(PlayOver);
				gcom.GetChild("group2").visible = false;
				gcom.GetChild("group1").visible = true;
				gcom.GetChild("name1").text=skillname;
				GGraph fx = gcom.GetChild("fx").asGraph;
				// Each call loads and instantiates a new effect and wraps it into the fx graph.
				GameObject effect = GameObject.Instantiate(Resources.Load("hylm/fx/useskill")) as GameObject;
				GoWrapper wrapper = new GoWrapper(effect);
				fx.SetNativeObject(wrapper);
			}
			else
			{
				gmonster.icon = "ui://Lib/" + icon;
				gcom.GetTransition("t1").Play(PlayOver);
				gcom.GetChild("group2").visible = true;
				gcom.GetChild("group1").visible = false;
				gcom.GetChild("name2").text=skillname;
				GGraph fx = gcom.GetChild("fx").asGraph;
				GameObject effect = GameObject.Instantiate(Resources.Load("hylm/fx/useskill2")) as GameObject;
				GoWrapper wrapper = new GoWrapper(effect);
				fx.SetNativeObject(wrapper);
				// Only the monster effect is repositioned, to (1100, 317).
				wrapper.SetPosition(1100, 317f, 0);
			}
			gcom.visible = true;
		}
	}

	void PlayOver()
	{
		gcom.visible = false;
	}
}
