using UnityEngine;
using Xunit;
using static TestGame;

public class MenuTests
{
	[Fact]
	public void SplashShowsOnFirstMenuLoadOnlyAndClosesByButtonKeyOrLink()
	{
		Start();
		Assert.True(Shown("Splash"));
		Click("Splash", "btnPlayClick");
		Assert.False(Shown("Splash"));

		Application.LoadLevel("MainMenuScene");
		Wait(0.1f);
		Assert.False(Shown("Splash"));

		Start();
		Key(KeyCode.Escape);
		Assert.False(Shown("Splash"));

		Start();
		Click("Splash", "OpenLink", "https://example.com/game");
		Assert.Contains("OpenURL https://example.com/game", Log);
		Assert.False(Shown("Splash"));
	}
}
