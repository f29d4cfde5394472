/*
 * Checks the splash manager's first frame: it loads level 1 and seeds the unlock, sound and
 * first-launch flags. A second splash manager, run after two flags were set true, must leave those
 * earned flags set.
 */
using UnityEngine;
using Xunit;

public class LaunchTests : GameTest
{
	[Fact]
	public void FirstLaunchSeedsTheFlagsAndOpensTheMenu()
	{
		Add<SplashManager>("SplashManager");
		Engine.Frame();

		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal(new[] { 1, 0, 0 }, new[] { PlayerPrefs.GetInt("SimpleCake"), PlayerPrefs.GetInt("CupCake"), PlayerPrefs.GetInt("PanCake") });
		// Brush 0 and pan cake liquid 6 start unlocked, and brush 1 starts locked.
		Assert.Equal(new[] { 1, 0, 1 }, new[] { PlayerPrefs.GetInt("CakeMaskBrush0"), PlayerPrefs.GetInt("CakeMaskBrush1"), PlayerPrefs.GetInt("PanCakeLiquid6") });
		Assert.True(MyUtils.GetBool(MyConstants.KEY_SOUND) && MyUtils.GetBool(MyConstants.SFX_KEY_SOUND));
		Assert.True(MyUtils.GetBool(MyConstants.KEY_IS_APP_LAUNCHED_FIRST_TIME));

		// A later launch keeps what was earned.
		MyUtils.SetBool(MyConstants.CUP_CAKE, true);
		MyUtils.SetBool("CakeMaskBrush1", true);
		Add<SplashManager>("SplashManager");
		Engine.Frame();
		Assert.True(MyUtils.GetBool(MyConstants.CUP_CAKE) && MyUtils.GetBool("CakeMaskBrush1"));
	}
}
