using Xunit;

// The text wrapping the menu's panels and the info windows rest on.
public class TextTests
{
	[Fact]
	public void WrapBreaksAtSpacesAndShortensToTheLineCount()
	{
		// Width 10; line count 0 means no limit, 1 keeps one line ending in "...".
		Assert.Equal("the quick\nbrown fox\njumps", TextHandler.Wrap("the quick brown fox jumps", 10, 0));
		Assert.Equal("the qu...", TextHandler.Wrap("the quick brown fox jumps", 10, 1));
		Assert.Equal("short", TextHandler.Wrap("short", 10, 0));
	}
}
