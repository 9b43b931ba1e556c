/*
 * Drives quick games through GameRun's helpers and reads the static state of GameManager,
 * BallController, BaseController and GuiManager between steps. The tests cover a whole match from
 * menu to payout, a tackle, the charged shot's power, the kick-off rule for goals, and the three
 * ends of a match.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class QuickGameTests
{
	[Fact]
	public void QuickGameFromTheMenuToTheCoins()
	{
		using (GameRun run = new GameRun())
		{
			run.StartQuickGame();
			Assert.Equal(GameManager.modes.QuickGame, GameManager.currentMode);
			Assert.Equal(SetDifficult.difficulties.easy, SetDifficult.difficulty);
			Assert.True(run.Active("StadioSetter/stadio" + StadioSetter.currentStadio));

			// Play(60, 1) is expected to leave exactly one goal for player 1, which lights the far
			// goal's effect, plays the goal sound and updates the scoreboard.
			run.Play(60, 1);
			Assert.Equal(1, GameManager.p1Goals);
			Assert.True(run.Active("FxGoal/fxB"));
			Assert.Contains("Sound: goal", run.Log);
			Assert.Equal("1 - " + GameManager.p2Goals, run.Text("ScoreSetter"));
			// About three seconds after the goal the ball belongs to player 2 for the kick-off,
			// and player 1 is back at its local origin.
			run.Do("wait 3.1");
			Assert.Equal(BallController.states.player2, BallController.instance.currentState);
			Assert.Equal(Vector3.zero, BaseController.p1Instance.transform.localPosition);

			run.Play(100);
			run.Do("wait 2");
			Assert.True(GameManager.p1Goals > GameManager.p2Goals);
			Assert.True(run.Active("EndPanel/panelWin"));
			// The win pays 10 coins per goal scored on top of the 750 start; for example, three
			// goals show "+30" and leave 780 coins.
			Assert.Equal("+" + 10 * GameManager.p1Goals, run.Text("EndPanel/panelWin/coinsReward/coinsRewards"));
			Assert.Equal(750 + 10 * GameManager.p1Goals, GuiManager.coins);
			run.AssertNoExceptions();
		}
	}

	[Fact]
	public void ATackleStunsTheHolderAndDropsTheBall()
	{
		using (GameRun run = new GameRun())
		{
			run.StartQuickGame();
			run.Tackle();
			Assert.True(BaseController.p2Instance.isStunned);
			// The tackle both stuns the rival and takes the ball off it; with no stick input for
			// 1.2 s the stun has worn off.
			Assert.NotEqual(BallController.states.player2, BallController.instance.currentState);
			run.Do("axis 0 0", "wait 1.2");
			Assert.False(BaseController.p2Instance.isStunned);
			run.AssertNoExceptions();
		}
	}

	/// <summary>
	/// The player tackles the rival, takes the dropped ball and, running across the field, holds M
	/// that long: the ball leaves at the shot's power.
	/// </summary>
	[Theory]
	[InlineData(0.02f, 15f)]
	[InlineData(0.3f, 22.5f)]
	[InlineData(1f, 40f)]
	public void AChargedShotGrowsWithTheHoldBetweenItsFloorAndCeiling(float hold, float power)
	{
		using (GameRun run = new GameRun())
		{
			run.StartQuickGame();
			run.TakeTheBall();
			// The stick points along z away from the side the player stands on, so the shot is
			// made while running across the field during the hold.
			run.Do(BaseController.p1Instance.transform.position.z >= 0 ? "axis 0 -1" : "axis 0 1", "key M down", "wait " + hold.ToString(System.Globalization.CultureInfo.InvariantCulture), "key M up", "wait 0.02");
			Assert.Equal(BallController.states.neutral, BallController.instance.currentState);
			// The ball is free again and its speed is compared to two decimals: 15 for a near-zero
			// hold, 22.5 at 0.3 s and 40 at a full second.
			Assert.Equal(power, BallController.instance.GetComponent<Rigidbody>().velocity.magnitude, 2);
			run.AssertNoExceptions();
		}
	}

	[Fact]
	public void OnlyOneGoalCountsPerKickOff()
	{
		using (GameRun run = new GameRun())
		{
			run.StartQuickGame();
			run.Play(60, 1);
			Transform ball = BallController.instance.transform;
			Vector3 inGoal = GameObject.Find("GoalB").transform.position;
			// Moving the ball to the centre and then into the goal within 0.1 s tries to score
			// again before the kick-off has begun; the count must stay at 1.
			ball.position = Vector3.zero;
			run.Do("wait 0.1");
			ball.position = inGoal;
			run.Do("wait 0.1");
			Assert.Equal(1, GameManager.p1Goals);

			// After three seconds the kick-off has begun, so the same move into the goal now
			// counts as the second goal.
			run.Do("wait 3");
			ball.position = inGoal;
			run.Do("wait 0.1");
			Assert.Equal(2, GameManager.p1Goals);
			run.AssertNoExceptions();
		}
	}

	/// <summary>
	/// The computer scores while the player stands still; from near the end the goals are kept, as
	/// goals set them, at a win, draw or loss by one.
	/// </summary>
	[Theory]
	[InlineData(1, "panelWin", "Rank")]
	[InlineData(0, "panelDraw", "RankDraw")]
	[InlineData(-1, "panelLose", "RankLost")]
	public void TheEndShowsTheResultPaysOnlyAWinAndSubmitsItsBoard(int lead, string panel, string board)
	{
		using (GameRun run = new GameRun())
		{
			run.StartQuickGame();
			run.Do("wait 85");
			// Each frame raises the lower side so that p1 minus p2 equals lead, until endGame is
			// set, waiting at most 10. For lead -1 with p1=2 and p2=1, the first test fails and p2
			// becomes 3.
			run.WaitFor(() =>
			{
				if (GameManager.p2Goals + lead > GameManager.p1Goals) GameManager.p1Goals = GameManager.p2Goals + lead;
				if (GameManager.p1Goals - lead > GameManager.p2Goals) GameManager.p2Goals = GameManager.p1Goals - lead;
				return GameManager.endGame;
			}, 10);
			run.Do("wait 2");
			Assert.True(run.Active("EndPanel/" + panel));
			// Only a win pays coins, 10 per goal; exactly one of the three result counters moves
			// to 1.
			Assert.Equal(lead > 0 ? 750 + 10 * GameManager.p1Goals : 750, GuiManager.coins);
			Assert.Equal(lead > 0 ? 1 : 0, GameManager.winGames);
			Assert.Equal(lead == 0 ? 1 : 0, GameManager.drawGames);
			Assert.Equal(lead < 0 ? 1 : 0, GameManager.loseGames);
			// Exactly one score line is logged, with the value 1 on that result's board.
			Assert.Equal(new[] { "GameServices: score 1 on " + board }, run.Log.Split('\n').Where(l => l.StartsWith("GameServices: score")));
			// Substring(5) drops "panel", so the progression ends in Win, Draw or Lose.
			Assert.Contains("GameAnalytics: progression Complete QuickGame:End Game:" + panel.Substring(5), run.Log);
			run.AssertNoExceptions();
		}
	}
}
