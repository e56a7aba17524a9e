using Xunit;

public class StartTests : GameTest
{
	[Fact]
	public void FirstRunPlaysThePrologueAndALaterRunTheIntro()
	{
		Boot();
		Assert.Contains("state: StoryBeginState", Run("show"));
		Run("tap btn_home");
		Assert.Contains("state: IntroState", Run("show"));

		Boot();
		Assert.Contains("state: IntroState", Run("show"));
		NoErrors();
	}
}
