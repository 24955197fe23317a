/*
 * Tests the scoring and top-three rules and the challenge level layouts. They also check that a
 * later round still ends after an earlier one, after a scene reload, or after a round in the other
 * mode.
 */
using UnityEngine;
using Xunit;

/// <summary>The rules that the timed and challenge rounds rest on.</summary>
public class RoundRuleTests : GameTest
{
    [Theory]
    [InlineData("SelectTimeLevel", "Time")]
    [InlineData("SelectChallengeLevel", "Challenge")]
    public void TopThreeTakesTheScoreInItsPlace(string mode, string key)
    {
        Launch(1);
        // Each row is a new score, then the expected Top1 to Top3 after seeding 9, 7 and 5. A 10
        // gives 10, 9, 7; an 8 gives 9, 8, 7; a 6 gives 9, 7, 6; and a 4 leaves them unchanged.
        // Both static scores are set so one row serves either mode, and PauseToTitle saves them.
        foreach (int[] c in new[] { new[] { 10, 10, 9, 7 }, new[] { 8, 9, 8, 7 }, new[] { 6, 9, 7, 6 }, new[] { 4, 9, 7, 5 } })
        {
            PlayerPrefs.SetInt("1993_Top1_" + key, 9);
            PlayerPrefs.SetInt("1993_Top2_" + key, 7);
            PlayerPrefs.SetInt("1993_Top3_" + key, 5);
            Run("tap TitleToLevelSelect", "tap " + mode);
            TimeLevelCtrl.timelevelScore = ChallengeLevelCtrl.challengeLevelScore = c[0];
            Run("tap PauseToTitle");
            Assert.Equal(new[] { c[1], c[2], c[3] }, new[] { PlayerPrefs.GetInt("1993_Top1_" + key), PlayerPrefs.GetInt("1993_Top2_" + key), PlayerPrefs.GetInt("1993_Top3_" + key) });
        }
    }

    [Fact]
    public void AShotScoresOnlyDownwardsAndRimTouchesLeaveAtLeastOne()
    {
        Launch(1);
        StartChallenge();
        // ScoreJudgeDown before ScoreJudgeUp scores nothing. Three rim hits and then a downward
        // pass still score 1, and a clean basket after that adds 3, for 4.
        Run("drag -3 0 0 3", "hit ScoreJudgeDown", "hit ScoreJudgeUp");
        Assert.Equal(0, ChallengeLevelCtrl.challengeLevelScore);
        Run("hit LeftPoint", "hit RightPoint", "hit LeftPoint", "hit ScoreJudgeDown");
        Assert.Equal(1, ChallengeLevelCtrl.challengeLevelScore);
        Run("wait 2.1");
        Basket();
        Assert.Equal(4, ChallengeLevelCtrl.challengeLevelScore);
    }

    [Theory]
    [InlineData(1, "", 4.5f, 0)]
    [InlineData(2, "Disorder1(Clone)  position (0, 1.6, 0)", 4.5f, 0)]
    [InlineData(8, "", 4.5f, 1)]
    [InlineData(15, "", 4, 0)]
    [InlineData(22, "Disorder2(Clone)", 4, 0)]
    public void EachLevelLoadsItsLayout(int level, string obstacle, float x, float y)
    {
        Launch(1);
        StartChallenge();
        // The level is set one short, so Basket moves on to the level under test.
        ChallengeLevelCtrl.challengeLevel = level - 1;
        Basket();
        string layout = Run("wait 2", "show");
        Assert.Contains(obstacle, layout);
        // Split gives one more part than there are Disorder names: 2 obstacles on level 22, 1 on
        // level 2, none elsewhere.
        Assert.Equal(level == 22 ? 2 : level == 2 ? 1 : 0, layout.Split("Disorder").Length - 1);
        Run("wait 1");
        // A second later, the frame must lie within 0.1 of its level's place.
        Assert.InRange((Find("BasketballFrame").transform.position - new Vector3(x, y, 0)).magnitude, 0, 0.1f);
    }

    [Fact]
    public void ASecondChallengeGameEnds()
    {
        Launch(1);
        StartChallenge();
        // A challenge game that has ended and been left through PauseToTitle must not keep the
        // next game from ending on a miss.
        Run("drag -3 0 0 3", "hit Floor", "wait 1.6", "tap PauseToTitle");
        StartChallenge();
        Assert.Contains("ResultBG2", Run("drag -3 0 0 3", "hit Floor", "wait 1.6", "show"));
    }

    [Fact]
    public void AChallengeGameEndsAfterTheSceneLoadsAgain()
    {
        Launch(1);
        // The same holds after the scene is started a second time.
        host.Start(1);
        StartChallenge();
        Assert.Contains("ResultBG2", Run("drag -3 0 0 3", "hit Floor", "wait 1.6", "show"));
    }

    [Fact]
    public void ATimedRoundFromTheTitleAfterAFinishedOneEnds()
    {
        Launch(1);
        StartTimedRound();
        // The same holds for a timed round that is run to its end and then left.
        Run("wait 41", "tap PauseToTitle");
        StartTimedRound();
        Assert.Contains("ResultBG", Run("wait 41", "show"));
    }

    [Fact]
    public void AChallengeGameLeavesNoBallNorGameOverAndKeepsItsTopThreeAcrossATimedRound()
    {
        Launch(1);
        StartChallenge();
        Basket();
        Run("wait 2.1", "drag -3 0 0 3", "hit Floor", "wait 1.6", "tap PauseToTitle");
        // Choosing the timed mode after a finished challenge shows no ball before HelpToPlaying.
        // The timed score of 2 must not change the challenge Top1 of 3.
        Assert.DoesNotContain("Ball(Clone)", Run("tap TitleToLevelSelect", "tap SelectTimeLevel", "wait 0.2", "show"));
        Run("tap HelpToPlaying", "wait 4.1", "drag -3 0 0 3", "hit ScoreJudgeUp", "hit RightPoint", "hit ScoreJudgeDown");
        Assert.Equal(2, TimeLevelCtrl.timelevelScore);
        Run("tap PauseToTitle");
        StartChallenge();
        Assert.Contains("Top1  text \"3\"", Run("drag -3 0 0 3", "hit Floor", "wait 1.6", "show"));
    }
}
