/*
 * Checks the paid and luck-driven services: the fortune teller's fee and luck reading, the goon's
 * mugging roll, the money lender's loans and mug risk, and the shrines' daily luck. Node reads a
 * character's current dialogue node so each test can tell which branch a talk took.
 */
using UnityEngine;
using Xunit;

public class ServiceTests : Play
{
	static int Node(string who) { return Get<NPCdialogue>(who).currentNode; }

	[Theory]
	[InlineData(500, 5, 9)]
	[InlineData(333, 5, 8)]
	[InlineData(-120, 5, 4)]
	[InlineData(-600, 1, 12)]
	public void FortuneTellerChargesOnceAndReadsTheLuck(float luck, float credits, int node)
	{
		Load(1);
		gm.luck = luck;
		gm.municipalCredits = credits;
		Talk("Fortune", 1);
		// The fee is 1 credit, taken only when credits exceed 1.1: 5 becomes 4 and then 3, while 1
		// stays 1 both times.
		float charged = credits > 1.1f ? credits - 1 : credits;
		// The node follows luck: 500 reads as node 9, 333 as 8, -120 as 4 and -600 as 12.
		Assert.Equal(node, Node("Fortune"));
		Assert.StartsWith("Your luck is " + luck + ".", Says);
		Do("5");
		Assert.Equal(charged, gm.municipalCredits);
		Do("click dialButton1", "1");
		Talk("Fortune", 1);
		Assert.Equal(charged > 1.1f ? charged - 1 : charged, gm.municipalCredits);
	}

	[Fact]
	public void ScarfGoonMugsOnlyWhenTheRollTheTimerAndTheCreditsAllIt()
	{
		Load(1);
		// A fixed seed makes the roll the same on every run.
		Random.InitState(1);
		gm.mugRisk = 1000;
		// Only the third row mugs: timer 10 blocks it at 950 credits, and 20 credits block it at
		// timer 30. A mugging takes all credits and resets the timer, otherwise the timer keeps
		// growing; mugRisk reads 5000 after each talk.
		foreach (var (timer, credits, mugged, risk) in new[] { (10f, 950f, false, 5000f), (30f, 20f, false, 5000f), (30f, 950f, true, 5000f) })
		{
			gm.muggedTimer = timer;
			gm.municipalCredits = credits;
			Talk("Goon", 1);
			Assert.Equal(mugged ? 1 : 2, Node("Goon"));
			Assert.Equal(mugged ? 0 : credits, gm.municipalCredits);
			Assert.Equal(risk, gm.mugRisk);
			Assert.True(mugged ? gm.muggedTimer < 0.1f : gm.muggedTimer > timer);
			Do("click dialButton1", "1");
		}
		// With a low mugRisk the goon takes the other branch, node 2.
		gm.mugRisk = 0.2f;
		Talk("Goon", 1);
		Assert.Equal(2, Node("Goon"));
	}

	[Fact]
	public void MoneyLenderLendsWhileMugRiskAllowsAndGivesTheLoanAfterwards()
	{
		Load(1);
		foreach (var (credits, risk) in new[] { (950f, 1.5f), (950f, 3.75f), (950f, 3.75f), (10f, 7.125f), (10f, 7.125f) })
		{
			// A loan is expected when the row's risk differs from the current mugRisk: rows one,
			// two and four lend and rows three and five do not, giving the three loan chits
			// counted at the end.
			bool lends = risk != gm.mugRisk;
			gm.municipalCredits = credits;
			Talk("Lender", 1);
			Assert.Equal(lends ? 1 : 2, Node("Lender"));
			Assert.Equal(risk, gm.mugRisk, 3);
			Do("click dialButton1", "6");
			Assert.Equal(GameManager.GameState.walking, gm.curState);
			Do("1");
			Assert.Equal(lends, gm.curState == GameManager.GameState.interacting && gm.itemName.text == "loan chit");
			if (lends) Do("1", "click Keep", "1");
		}
		Assert.Equal(3, gm.invItems.Count);
	}

	[Fact]
	public void ShrinesAddLuckCountOnceADayAndTheNinthUnlocksTheAchievement()
	{
		Load(1);
		for (int i = 0; i < 9; i++)
		{
			float before = gm.luck;
			Talk("Shrine" + i, 1);
			// Each shrine adds between 5 and 14 luck, and achievement 32 unlocks only on the
			// ninth.
			Assert.InRange(gm.luck - before, 5, 14);
			Assert.Equal(i == 8, gm.steamSc.achievements[32].achieved);
		}
		// Praying at Shrine0 again keeps the count at 9.
		Talk("Shrine0", 1);
		Assert.Equal(9, gm.shrinesPrayedToday.Count);
		// The second reply at Shrine1 leaves the talk, and a later step opens the inventory
		// screen.
		Talk("Shrine1", 2, 1);
		Assert.Equal(GameManager.GameState.walking, gm.curState);
		Do("6");
		Assert.Equal(GameManager.GameState.inventoryScreen, gm.curState);
	}
}
