/*
 * Builds a match summary from a language and two names, then formats it through SummaryScene.Show
 * with the player's score first and the AI's second. The tests cover a player lead, an AI lead, a
 * tie and a language with no entries.
 */
using Xunit;

public class SummaryTests
{
	[Fact]
	public void SummaryNamesTheSavedPlayerWhenLeadingAndShowsATie()
	{
		matchSummary summary = SummaryScene.Build("English", "Alex", "Rival");
		Assert.Equal("Alex is winning 4-2.", SummaryScene.Show(summary, 4, 2));
		Assert.Equal("The score is tied at 3-3.", SummaryScene.Show(summary, 3, 3));
	}

	[Fact]
	public void SummaryNamesTheOpponentWhenTheAILeads()
	{
		matchSummary summary = SummaryScene.Build("German", "Alex", "Rival");
		Assert.Equal("Rival gewinnt 5-1.", SummaryScene.Show(summary, 1, 5));
	}

	[Fact]
	public void UnlistedLanguageLeavesTheTieEmptyAndTheLeadAsTheNameAlone()
	{
		matchSummary summary = SummaryScene.Build("Klingon", "Alex", "Rival");
		// A language with no entries gives null for a tie and only the leader's name for a lead.
		Assert.Null(SummaryScene.Show(summary, 2, 2));
		Assert.Equal("Rival", SummaryScene.Show(summary, 0, 1));
	}
}
