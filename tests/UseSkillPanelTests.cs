using FairyGUI;
using UnityEngine;
using Xunit;

public class UseSkillPanelTests
{
	UseSkillPanel panel = new UseSkillPanel();

	public UseSkillPanelTests ()
	{
		panel.Init(UIPackage.CreateObject("Main", "UseSkillPanel").asCom);
	}

	[Theory]
	[InlineData(true, "hero", "name1")]
	[InlineData(false, "monster", "name2")]
	public void BannerShowsTheCastingSideThenHidesWhenItsTransitionEnds (bool ishero, string loader, string text)
	{
		Assert.InRange(Example.Banner(panel, ishero, "skill", "Tornado"), 75, 76);
		Assert.False(panel.gcom.visible);
		Assert.Equal(ishero, panel.gcom.GetChild("group1").visible);
		Assert.Equal(!ishero, panel.gcom.GetChild("group2").visible);
		Assert.Equal("ui://Lib/skill", panel.gcom.GetChild(loader).asLoader.icon);
		Assert.Equal("Tornado", panel.gcom.GetChild(text).text);
	}

	[Fact]
	public void BannerTransitionsFollowTheTimeScale ()
	{
		// Doubling the time scale halves the steps to 38 or 39; finally restores the scale because
		// Time is shared by every test.
		Time.timeScale = 2;
		try
		{
			Assert.InRange(Example.Banner(panel, true, "skill", "Tornado"), 38, 39);
		}
		finally
		{
			Time.timeScale = 1;
		}
	}
}
