/*
 * Checks the menu's pages and held choices through the reports from Play.Do, that Quit ends Run,
 * and that the choices carry into matches.
 */
using System.IO;
using Xunit;
using static Play;

public class MenuTests {
	[Fact]
	public void ChoicesAreKeptIntoTheGame () {
		Start ();
		Assert.Equal ("menu: ChoosePlayerPage | players 2 | levels 0", Do ("click TwoPlayers"));
		Assert.Equal ("menu: ReadyToPlayPage | players 2 | levels 25", Do ("click lvl25"));
		Assert.StartsWith ("Room1 | 0 / 25 | Player1 ", Do ("click Play"));
	}

	[Fact]
	public void PagesLeadBackAndQuitEnds () {
		Start ();
		// Each step pairs a button with the page it should open.
		string[] steps = {
			"HowtoPlay HowToPlayPage", "NextInstruction HowToPlayPage2", "HTP2ToHTP HowToPlayPage",
			"InstructiontoMainMenu MainPage", "Credits CreditsPage", "CreditToMenu MainPage",
			"OnePlayer ChoosePlayerPage", "BackToMainPage MainPage",
		};
		foreach (string step in steps)
			Assert.StartsWith ("menu: " + step.Split (' ')[1] + " |", Do ("click " + step.Split (' ')[0]));
		StringWriter output = new StringWriter ();
		// Run stops after Quit's frame, so "wait 1" is never read and only one report line is
		// written.
		Run (new StringReader ("click Quit\nwait 1\n"), output);
		Assert.Equal ("menu: MainPage | players 0 | levels 0", output.ToString ().Trim ());
	}

	[Theory, InlineData ("GameToMenu"), InlineData ("ScoreToMenu")]
	public void ButtonBringsTheMenuBack (string button) {
		GameTests.Match ();
		Assert.StartsWith ("menu: MainPage |", Do ("click " + button));
	}

	[Fact]
	public void ChosenPlayersTakePartInEachMatch () {
		GameTests.Match ();
		Do ("click GameToMenu");
		Do ("click OnePlayer");
		Do ("click lvl51");
		// In a one-player match Player2 shows as out. Player1 reports the spawn height of 1.00
		// because it has not yet fallen.
		Assert.Contains ("| 0 / 51 | Player1 0.00,1.00 right 0 | Player2 out |", Do ("click Play"));
	}
}
