/*
 * Checks the boot path. A first start stays on level 0 and sets FirstPlay, and three space presses
 * reach title level 3 with only the main menu active and no logged errors. Level 2 moves on to
 * level 3 by itself within 8 s.
 */
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void TheStartReachesTheTitleMenuThroughTheOpeningLevels()
	{
		Play.Start(0);
		Play.Do("wait 0.5");
		Assert.Equal(0, Application.loadedLevel);
		Assert.True(PlayerPrefs.HasKey("FirstPlay"));
		Play.Do("key space", "key space", "wait 1", "key space", "wait 0.5");
		Assert.Equal(3, Application.loadedLevel);
		menu_manager menus = Play.Get<menu_manager>("Intro");
		Assert.Same(GameObject.Find("Main Menu"), menus.activeMenu);
		Assert.False(Screen.lockCursor);
		foreach (string m in new[] { "Stage Menu", "Gameplay Menu", "Graphics Menu", "Audio Menu", "Stats Menu", "Scrapbook Menu", "KeyBindings Menu" })
			Assert.False(Play.Find(m).activeSelf, m);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void TheMovieEndsByItselfAndLoadsTheNextLevel()
	{
		Play.Start(2);
		Play.Do("wait 1");
		Assert.Equal(2, Application.loadedLevel);
		Play.Do("wait 7");
		Assert.Equal(3, Application.loadedLevel);
	}
}
