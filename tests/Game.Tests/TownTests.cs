/*
 * Checks the town scene's setup and ambient behaviour. It covers a single GameManager carried over
 * from the title that survives duplicates, crowd sizes per spawn point under the quality, weekday,
 * storm, intro and cinematic settings, hiding the crowd, and characters' hours. Further tests
 * cover the shop sign marquee, the shape goal, HSBColor conversion, and small scene behaviours
 * such as facing, following, spinning, bobbing, sinking, path walking, hidden markers and drawn
 * lines. Find returns the transform of the named object.
 */
using Assets.Scripts;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TownTests : Play
{
	static Transform Find(string name) { return GameObject.Find(name).transform; }

	[Fact]
	public void TheTitlesGameManagerServesTheTownAndADuplicateIsDestroyed()
	{
		Load(0, 1);
		// Called once before the level change; the later call must then contain the walking state.
		Scenes.Changes();
		GameManager first = gm;
		Do("level 1", "30");
		// Moving to the town keeps the same GameManager and leaves only one in the scene.
		Assert.Same(first, gm);
		Assert.Same(first, Object.FindObjectOfType(typeof(GameManager)));
		Assert.Equal(1, gm.currentLevel);
		Assert.Contains("state: walking", Scenes.Changes());
		Talk("Aata", 1);
		Assert.True(gm.qAata);
		// Host.Reset gives a fresh, non-null GameManager.Instance rather than the old one.
		Host.Reset();
		Assert.NotSame(first, GameManager.Instance);
		Assert.NotNull(GameManager.Instance);

		// The town read its manager before the manager's own Awake, as a script waking first would.
		Host.Reset();
		// Invokes the private static Scenes.Town by reflection inside the scene callback and
		// records gm at that moment; the following assertion requires the manager found later to
		// be that same object.
		Host.Scene(1, () => { typeof(Scenes).GetMethod("Town", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null); first = gm; });
		Do("level 1", "30");
		Assert.Same(first, Object.FindObjectOfType(typeof(GameManager)));
	}

	[Theory]
	[InlineData(0, 1, false, false, false, 6)]
	[InlineData(1, 1, false, false, false, 12)]
	[InlineData(1, 8, true, false, false, 20)]
	[InlineData(1, 1, true, false, false, 10)]
	[InlineData(1, 1, false, true, false, 2)]
	[InlineData(0, 1, false, false, true, 35)]
	public void CrowdSpawnsOneToMaxAtEachPointOnTheGround(int quality, int weekDay, bool stormy, bool intro, bool cinematic, int max)
	{
		Load(1, 0);
		QualitySettings.SetQualityLevel(quality);
		gm.weekDay = weekDay;
		gm.stormy = stormy;
		gm.intro = intro;
		gm.cinematic = cinematic;
		Do("1");
		NPCmanager npcMan = gm.NPCman;
		// Frame 3431 of the character sheet is checked by name, which pins the frame table's
		// order.
		Assert.Equal("characterSheet06_407", npcMan.charFrames[3431].name);
		// Expected max per row: quality 0 gives 6, quality 1 gives 12, weekday 8 with storm gives
		// 20, storm alone 10, intro 2 and cinematic 35.
		Assert.Equal(max, npcMan.maxCharsPerSpawnPoint);
		// Intro mode uses its own set of spawn points.
		Transform[] points = intro ? npcMan.introSpawnPositions : npcMan.spawnPositions;
		foreach (Transform p in points)
			Assert.InRange(npcMan.npcList.Count(c => Vector3.Distance(c.transform.position, new Vector3(p.position.x, c.transform.position.y, p.position.z)) <= 1), 1, max);
		Assert.All(npcMan.npcList, c => Assert.InRange(c.transform.position.y, 0, 2.5f));
		// Characters beyond x 25 stand exactly at y 0.
		Assert.All(npcMan.npcList.Where(c => c.transform.position.x > 25), c => Assert.Equal(0, c.transform.position.y));
	}

	[Fact]
	public void SlashCyclesHidingTheCrowdInCinematicMode()
	{
		Load(1, 0);
		// A fixed seed makes the same characters hide on every run.
		Random.InitState(3);
		gm.cinematic = true;
		Do("1");
		var crowd = gm.NPCman.npcList;
		Do("key Slash", "1");
		// The first Slash hides 35 * 3 / 5 = 21 characters from the cinematic maximum of 35, the
		// second hides all, and the third shows all again.
		Assert.Equal(crowd.Count - 35 * 3 / 5, crowd.Count(c => c.gameObject.activeSelf));
		Do("key Slash", "1");
		Assert.DoesNotContain(crowd, c => c.gameObject.activeSelf);
		Do("key Slash", "1");
		Assert.All(crowd, c => Assert.True(c.gameObject.activeSelf));
		// GetGroundPosition gives a height of 4.25 at (30, 30) and y 0 at (500, 500), keeping the
		// input's x and y as x and z.
		Assert.Equal(4.25f, gm.GetGroundPosition(new Vector2(30, 30)).y);
		Assert.Equal(new Vector3(500, 0, 500), gm.GetGroundPosition(new Vector2(500, 500)));
	}

	[Fact]
	public void CharactersAreDespawnedOutsideTheirHours()
	{
		Load(1);
		// On load the time equals 30 / 60 / dayLength.
		Assert.Equal(30f / 60 / gm.dayLength, gm.timeNum, 5);
		Character aata = Get<Character>("Aata");
		aata.wakeTime = 0.5f;
		aata.sleepTime = 0.8f;
		foreach (float time in new[] { 0.3f, 0.6f, 0.9f })
		{
			gm.timeNum = time;
			Do("1");
			// With wake 0.5 and sleep 0.8, only 0.6 falls inside, so only then is Aata shown,
			// collidable and able to talk.
			bool awake = time == 0.6f;
			Assert.Equal(!awake, aata.despawned);
			Assert.Equal(awake, aata.childSprite.GetComponent<Renderer>().enabled);
			Assert.Equal(awake, aata.GetComponent<Collider>().enabled);
			Talk("Aata");
			Assert.Equal(awake, gm.curState == GameManager.GameState.interacting);
			// Resets to walking so the next Talk starts from the same state whatever the last one
			// did.
			gm.curState = GameManager.GameState.walking;
		}
	}

	[Fact]
	public void MarqueeScrollsNearThePlayerAndShowsWholeInAConversation()
	{
		// The seed is set before loading so the expected sign text below is reproducible.
		Random.InitState(1);
		Load(1, 0);
		Text sign = Get<Text>("ShopSign");
		Do("90");
		// Near the player the sign scrolls, so after 90 steps the text starts one letter in.
		Assert.Equal("RESH BREAD TODAY F", sign.text);
		Talk("Ulla");
		Do("90");
		// During a conversation the whole text shows from its start, and it stays that way once
		// the player is at the windmill.
		Assert.Equal("FRESH BREAD TODAY ", sign.text);
		Do("click dialButton3", "goto Windmill", "200");
		Assert.Equal("FRESH BREAD TODAY ", sign.text);
		sign.text = "ABC";
		sign.GetComponent<UItextMarquee>().UpdateString();
		// The marquee cycles through rotations; four samples in a set drop repeats, and sorting
		// leaves ABC, BCA, CAB.
		System.Collections.Generic.HashSet<string> seen = new System.Collections.Generic.HashSet<string>();
		Do("goto Ulla");
		for (int i = 0; i < 4; i++)
		{
			Do("90");
			seen.Add(sign.text);
		}
		Assert.Equal(new[] { "ABC", "BCA", "CAB" }, seen.OrderBy(t => t));
	}

	[Fact]
	public void ShapeGoalSinksIsFoundNearbyFlickersLateAndRisesOnceFound()
	{
		Load(1, 1);
		ShapeGoalTemp goal = Get<ShapeGoalTemp>("ShapeGoal");
		Renderer look = goal.GetComponent<Renderer>();
		gm.timeNum = 0.5f;
		Do("1");
		// At time 0.5 the goal sits at y 1.2 with its light off and endCol as its colour; at 0.8
		// the light comes on and the alpha differs between steps.
		Assert.Equal(1.2f, goal.transform.position.y, 3);
		Assert.False(goal.GetComponent<Light>().enabled);
		Assert.Equal(goal.endCol, look.material.color);
		gm.timeNum = 0.8f;
		Do("1");
		Assert.True(goal.GetComponent<Light>().enabled);
		float alpha = look.material.color.a;
		Do("1");
		Assert.NotEqual(alpha, look.material.color.a);
		gm.timeNum = 0.5f;
		// Standing on the goal marks tempGoals at its id and sets startCol on the light and
		// indicator; over the next steps the goal rises to between 1.5 and 3 and turns.
		gm.player.position = goal.transform.position;
		Do("1");
		Assert.True(gm.tempGoals[goal.id]);
		Assert.Equal(goal.startCol, goal.GetComponent<Light>().color);
		Assert.Equal(goal.startCol, goal.indicator.GetComponent<Renderer>().material.color);
		Do("60");
		Assert.InRange(goal.transform.position.y, 1.5f, 3);
		Assert.NotEqual(Quaternion.identity.eulerAngles, goal.transform.rotation.eulerAngles);

		Load(1, 0);
		// A goal already recorded in tempGoals[0] shows as found on loading.
		gm.tempGoals[0] = true;
		Do("1");
		Assert.True(Get<ShapeGoalTemp>("ShapeGoal").found);
	}

	[Fact]
	public void HSBColorConvertsBothWaysAndLerpsTheShortWayRound()
	{
		HSBColor blue = HSBColor.FromColor(new Color(0, 0, 1));
		// Blue has hue 240/360 with full saturation, and alpha passes through unchanged.
		Assert.Equal(240f / 360, blue.h, 4);
		Assert.Equal(1, blue.s);
		Assert.Equal(0.5f, HSBColor.FromColor(new Color(0, 0, 0, 0.5f)).a);
		// Round-trips six hues around the wheel and one grey to within 1e-4.
		foreach (Color c in new[] { new Color(1, 0.5f, 0), new Color(0.5f, 1, 0), new Color(0, 1, 0.5f), new Color(0, 0.5f, 1), new Color(0.5f, 0, 1), new Color(1, 0, 0.5f), new Color(0.4f, 0.4f, 0.4f) })
		{
			Color back = HSBColor.ToColor(new HSBColor(c));
			Assert.Equal(new[] { c.r, c.g, c.b }, new[] { back.r, back.g, back.b }, (x, y) => System.Math.Abs(x - y) < 1e-4);
		}
		Assert.Equal(330f / 360, HSBColor.FromColor(new Color(1, 0, 0.5f)).h, 4);
		// Lerping from 0.9 to 0.1 goes across 1 rather than through 0.5, landing on 0 modulo 1;
		// from a colour with zero saturation and brightness, the target's hue 0.4 is taken instead
		// of a midpoint.
		Assert.Equal(0, HSBColor.Lerp(new HSBColor(0.9f, 1, 1), new HSBColor(0.1f, 1, 1), 0.5f).h % 1, 4);
		Assert.Equal(0.4f, HSBColor.Lerp(new HSBColor(0, 0, 0), new HSBColor(0.4f, 1, 1), 0.5f).h);
		// ToString prints H, S and B only, leaving out alpha.
		Assert.Equal("H:1 S:0 B:1", new HSBColor(1, 0, 1).ToString());
	}

	[Fact]
	public void SceneBehavioursFaceFollowSpinBobSinkWalkHideAndDraw()
	{
		Load(1, 1);
		Transform player = gm.player, statue = Find("Statue"), windmill = Find("Windmill"), buoy = Find("Buoy");
		Vector3 toPlayer = player.position - statue.position;
		// The statue's forward is the unit vector toward the player.
		Assert.Equal(toPlayer / toPlayer.magnitude, statue.forward);
		float spin = windmill.rotation.eulerAngles.y;
		player.position = new Vector3(7, 1, 3);
		Do("60");
		// The shadow follows the player at y 0.01, the windmill turns 90 degrees over 60 steps,
		// and the wave and buoy bob between 0 and 0.08.
		Assert.Equal(new Vector3(7, 0.01f, 3), Find("PlayerShadow").position);
		Assert.Equal(spin + 90, windmill.rotation.eulerAngles.y, 2);
		Assert.InRange(Find("Wave").position.y, 0, 0.08f);
		Assert.InRange(buoy.position.y, 0, 0.08f);
		// Moving the boat to (-30, -1, 0) sinks the buoy to about -5 after 300 steps.
		Find("Boat").position = new Vector3(-30, -1, 0);
		Do("300");
		Assert.InRange(buoy.position.y, -5.1f, -4.9f);
		NPCMovement walker = Get<NPCMovement>("Walker");
		// The walker is heading to Node0 and already stands within 0.01 of it.
		Assert.Equal("Node0", walker.mCurrentNodeToTravelTo.name);
		Assert.True(Vector3.Distance(walker.transform.position, Find("Node0").position) < 0.01f);
		Assert.False(Get<Renderer>("EditorMarkers").enabled);
		Assert.False(Get<Renderer>("Marker").enabled);
		// Exactly one line is drawn, from Node1 to Node0, and its red and blue channels are
		// checked.
		var line = Host.lines.Single();
		Assert.Equal((Find("Node1").position, Find("Node0").position), (line.start, line.end));
		Assert.Equal(0.51f, line.color.r, 2);
		Assert.Equal(0.41f, line.color.b, 2);
	}
}
