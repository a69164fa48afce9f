/*
 * The rules, branches and error paths that the jobs rest on.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RuleTests {

	[Theory]
	[InlineData("+")] [InlineData("-")] [InlineData("*")] [InlineData("/")] [InlineData("^1/2")] [InlineData("%")] [InlineData("^2")]
	public void EquationMakerWritesEquationsEqualToTheirAnswers(string operation) {
		// The maker lives on a bare GameObject and MakeEquation is called directly, so this test
		// needs no scene and no Play.New.
		EquationMaker maker = new GameObject("Task").AddComponent<EquationMaker>();
		foreach (bool fullRange in new[] { false, true }) {
			Variables.fullRangeAns = fullRange;
			for (int answer = 1; answer <= 100; answer++) {
				// For "^2", answers that are not squares are skipped. The second pass, with the
				// full range, also keeps cubes, which Worth reads through its ³ ending.
				if (operation == "^2" && !Variables.powerList.Contains(answer) && !(fullRange && Variables.power3List.Contains(answer)))
					continue;
				// The second pass allows zero too, which a product uses only for the answer zero.
				string[] result = maker.MakeEquation(answer, operation, 2, 1, 100, fullRange, 0);
				// The pieces are joined in the order 1, 0, then the rest, to give the written text
				// that Worth parses, such as 12+7.
				string written = result[1] + result[0] + string.Concat(result.Skip(2));
				// The precision argument compares after rounding to six decimal places, so the
				// small float error from roots and division still passes.
				Assert.Equal(answer, Play.Worth(written), 6);
			}
		}
	}

	[Fact]
	public void FieldAnswersAreInRangeDistinctAndEachPairPlacedTwice() {
		Play.New();
		Play.Practice("Match pairs", "Field size 8", "Pairs 4", "Minimum 20", "Maximum 60");
		for (int round = 0; round < 5; round++) {
			// Each answer must appear exactly twice on the eight cells. Four pairs leave no single
			// or third copy.
			Assert.All(Variables.all_answers.GroupBy(a => a), g => Assert.Equal(2, g.Count()));
			Assert.All(Variables.all_answers, a => Assert.InRange(a, 20, 60));
			// Four right answers clear the four pairs, so the next pass checks the field that
			// follows.
			for (int pair = 0; pair < 4; pair++)
				Play.Answer();
		}
		Play.Do("click Game/Buttons/Back");
		Play.Do("click Match pairs settings/Back");
		Play.Practice("Find answer", "Field size 7");
		for (int round = 0; round < 5; round++) {
			// In Find answer the first value is the question. It must appear once more among the
			// choices, and the six distinct values mean every wrong choice differs from the rest.
			int question = Variables.all_answers[0];
			Assert.Equal(2, Variables.all_answers.Count(a => a == question));
			Assert.Equal(6, Variables.all_answers.Distinct().Count());
			Play.Answer();
		}
	}

	[Fact]
	public void ComparisonsMatchTheirSidesAndTheShownSign() {
		Play.New();
		Play.Practice("True or false");
		for (int round = 0; round < 10; round++) {
			int left = Variables.all_answers[0], right = Variables.all_answers[1];
			// compareTag is the true relation of the two sides, and compareTF says whether the
			// shown sign agrees with it.
			Assert.Equal(left < right ? "<" : left > right ? ">" : "=", Variables.compareTag);
			Assert.Equal(Variables.compareTF, Play.Text("Sign/Label") == Variables.compareTag);
			Play.Answer();
		}
		Play.Do("click Game/Buttons/Back");
		Play.Do("click True or false settings/Back");
		Play.Practice("More or less");
		// More or less shows "?" in place of a sign. The wrong answer that follows raises the
		// Mistakes count from 0 to 1.
		Assert.Equal("?", Play.Text("Sign/Label"));
		Play.Answer();
		Play.Answer(false);
		Assert.Equal("1", Play.Text("Game/Mistakes"));
	}

	[Theory]
	[InlineData("seq", 9, 7, "1x6")]
	[InlineData("san", 9, 6, "null")]
	[InlineData("san", 5, 5, "1x4")]
	[InlineData("pairs", 10, 8, "4x4")]
	[InlineData("pairs", 5, 5, "2x3")]
	[InlineData("tf", 8, 4, "true_false")]
	[InlineData("mle", 3, 5, "more_less")]
	[InlineData("seq", 1, 3, "1x2")]
	public void FieldSizeIsCappedPerTypeAndNamed(string type, int size, int capped, string text) {
		// The setter caps the size per type. For example, seq 9 becomes 7, pairs 10 becomes 8, and
		// seq 1 is raised to 3. Each type also has its own size text, which is "null" for san at
		// 6.
		Variables.gameType = type;
		Variables.field_size = size;
		Assert.Equal(capped, Variables.field_size);
		Assert.Equal(text, Variables.getFieldSizeText);
	}

	[Fact]
	public void VariablesMapPairsTypesAndTheTimeBonus() {
		Variables.gameType = "pairs";
		Variables.field_size = 5;
		// In Chapters mode a five-cell pairs field takes only 2 of 3 pairs, Practice keeps 3, and
		// seq always gives 1.
		Variables.gameMode = GameMode.Chapters;
		Variables.numPairs = 3;
		Assert.Equal(2, Variables.numPairs);
		Variables.gameMode = GameMode.Practice;
		Variables.numPairs = 3;
		Assert.Equal(3, Variables.numPairs);
		Assert.Equal(GameType.Find_Pair, Variables.m_gameType);
		Variables.gameType = "seq";
		Variables.numPairs = 3;
		Assert.Equal(1, Variables.numPairs);
		Assert.Equal(GameType.Find_Answer, Variables.m_gameType);
		// A null type maps to More_less_or_Equals, and SetGameType must round-trip every type.
		Variables.gameType = null;
		Assert.Equal(GameType.More_less_or_Equals, Variables.m_gameType);
		foreach (GameType type in new[] { GameType.Find_Pair, GameType.Find_Answer, GameType.Find_Equation, GameType.True_or_False, GameType.More_less_or_Equals }) {
			Options.SetGameType(type);
			Assert.Equal(type, Variables.m_gameType);
		}

		Variables.levelTime = 60;
		Variables.currentTime = 42.7f;
		// The bonus asserted is 170 both at 42.7 seconds and at 0, with a 60-second level.
		Assert.Equal(170, Variables.timeBonusScore);
		Variables.currentTime = 0;
		Assert.Equal(170, Variables.timeBonusScore);
	}

	[Fact]
	public void WrongAnswersCostPointsAndAtZeroScoreTime() {
		Play.New();
		Play.Level(1, 1);
		float time = float.Parse(Play.Text("Game/Time"));
		Play.Answer(false);
		Assert.Equal("0", Play.Text("Game/Score"));
		// At score 0 a wrong answer costs time instead, between 5 and 5.5 seconds, and leaves the
		// score at 0.
		Assert.InRange(time - float.Parse(Play.Text("Game/Time")), 5f, 5.5f);
		Play.Answer();
		time = float.Parse(Play.Text("Game/Time"));
		Play.Answer(false);
		// Once points are earned, a wrong answer costs points and at most the half second spent
		// waiting. Lives then turn red from the first lost one.
		Assert.Equal("15", Play.Text("Game/Score"));
		Assert.InRange(time - float.Parse(Play.Text("Game/Time")), 0f, 0.5f);
		Assert.Equal(new Color(0.9f, 0.2f, 0.2f), Play.Get<Image>("Life 2").color);
		Assert.Equal(new Color(0.2f, 0.8f, 0.2f), Play.Get<Image>("Life 3").color);

		// Lives left at the end still earn the star; a level already starred earns none.
		Play.Answer();
		Play.Answer();
		// Ending with lives lost still gives "Not bad" and one star. Replaying the same level
		// afterwards keeps the total at 1.
		Assert.Equal("Not bad", Play.Text("Stage end/Well done"));
		Assert.Equal(1, AllPrefs.GetStarsFilled);
		Play.Do("click Stage end/Back");
		Play.Do("click Level 1");
		Play.Do("wait 4");
		for (int i = 0; i < 3; i++)
			Play.Answer();
		Play.Do("wait 3");
		Assert.Equal(1, AllPrefs.GetStarsFilled);
		Assert.Equal(1, Play.Get<Image>("All stars/Star 1").fillAmount);
	}

	[Theory]
	[InlineData(0, "absolute zero")]
	[InlineData(150, "awkward")]
	[InlineData(5000, "Insane!")]
	public void TheEndSceneRanksTheScore(int score, string rank) {
		Play.New();
		Play.Practice("Find answer", "Time 1");
		Variables.options.SetGameMode(0f);
		// The score is set directly before the wait outlasts the one-unit timer, so the end scene
		// shows and ranks exactly that value.
		Variables.score = score;
		Play.Do("wait 6");
		Assert.Equal(score.ToString(), Play.Text("End/Score"));
		Assert.Equal(rank, Play.Text("End/Rank"));
	}

	[Fact]
	public void ChaptersOpenAtTheirThresholdWithTheirLockCounts() {
		// The temp file is deleted so that the first start finds no prefs. The same path is reused
		// by each New, so stars survive restarts.
		string prefs = Path.GetTempFileName();
		File.Delete(prefs);
		Play.New(prefs);
		AllPrefs.SetStarsFilled(9);
		Play.New(prefs);
		Play.Do("click Play");
		// With 9 stars Chapter 2 stays locked and needs 1 more. With 10 it opens.
		Assert.Contains("Chapter 2 [button, not interactable]", Play.Screen);
		Assert.Equal("1", Play.Text("Chapter 2/Lock/Stars needed"));
		AllPrefs.SetStarsFilled(10);
		Play.New(prefs);
		Play.Do("click Play");
		Assert.Contains("Chapter 2 [button]", Play.Screen);
		File.Delete(prefs);
	}

	[Fact]
	public void TheTenthStarOnTheStartScreenOpensTheChapterAtOnceAndTheFlagWaitsForTheNextStart() {
		string prefs = Path.GetTempFileName();
		File.Delete(prefs);
		Play.New(prefs);
		Play.Do("click Play");
		// After ten rounds of the two key commands, the new-chapter panel names Chapter 2, and its
		// button is interactable without a restart.
		for (int i = 0; i < 10; i++) {
			Play.Do("key space");
			Play.Do("key up");
		}
		Assert.Equal("Chapter 2", Play.Text("New chapter/Chapter"));
		Assert.True(Variables.starManager.allStagesCore[1].GetComponent<Button>().interactable);

		// The stored flag makes the next start show the panel again, and Close clears it.
		AllPrefs.SetShowNewChapter(true);
		Play.New(prefs);
		Assert.Equal("Chapter 2", Play.Text("New chapter/Chapter"));
		Play.Do("click Close");
		Assert.False(AllPrefs.GetShowNewChapter);
		File.Delete(prefs);
	}

	[Fact]
	public void SlidersLinkTheirLimitsAndPairsSkipOperations() {
		Play.New();
		Play.Do("click Practice");
		Play.Do("click Match pairs");
		Play.Do("slide Minimum 30");
		Play.Do("slide Maximum 32");
		// Raising Maximum to 32 pushes Minimum down from 30 to 29. Setting 3 pairs sets the field
		// to 6 cells.
		Assert.Equal("29", Play.Text("Minimum value"));
		Play.Do("slide Pairs 3");
		Assert.Equal(6, Play.Get<Slider>("Field size").value);
		Play.Do("slide Operation 4");
		// The same Operation slot reads percentage for pairs but power for Find answer.
		Assert.Equal("percentage", Play.Text("Operation value"));
		Play.Do("slide Operation 7");
		Assert.Equal("mix 03 (full mix)", Play.Text("Operation value"));
		Play.Do("click Match pairs settings/Back");
		Play.Do("click Find answer");
		Play.Do("slide Operation 4");
		Assert.Equal("power", Play.Text("Operation value"));
	}

	[Fact]
	public void SoundGoesOffOnlyWhenNothingIsAudible() {
		Play.New();
		Play.Do("click Sound");
		Play.Do("slide Music -50");
		// The button names the action to take, so it reads "Sound off" while some channel can
		// still be heard and "Sound on" once none can.
		Assert.Contains("Sound off [button]", Play.Screen);
		Play.Do("slide Effects -50");
		Assert.Contains("Sound on [button]", Play.Screen);
		Play.Do("slide Master -40");
		Play.Do("slide Master -10");
		Assert.Contains("Sound on [button]", Play.Screen);
		Play.Do("slide Effects -10");
		Assert.Contains("Sound off [button]", Play.Screen);
		Play.Do("slide Master -30");
		Assert.Contains("Sound on [button]", Play.Screen);
	}
}
