/*
 * Play-through tests of the tutorial and the main scene. Each test starts a scene with Play.Start
 * and drives it with Engine.Tap, Step and Wait on the simulated 1/60 s clock. It then checks
 * Database values, PlayerPrefs, the printed log and private fields read through Play.Private. A
 * Tap holds the button down for exactly one frame.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PlayTests
{
	/// <summary>
	/// touchInt is the Tutorial's private tap counter; the first test expects it to rise by one for
	/// each tap it accepts.
	/// </summary>
	static int TouchInt() { return Play.Private<int>(Play.Find<Tutorial>(), "touchInt"); }

	[Fact]
	public void TutorialPlaysTapByTapSavesItsFlagAndIsSkippedLater()
	{
		Play.Start("tutorial");
		// The first tap, 2.6 s in, leaves the counter at 0; after it, 24 taps spaced 5 s apart
		// raise the counter to 24.
		Engine.Wait(2.6f);
		Engine.Tap();
		Assert.Equal(0, TouchInt());
		Engine.Wait(1);
		Assert.Equal("前回は大変だったわね…", Play.Find<Tutorial>().fukidasiText.text);
		for (int i = 1; i <= 24; i++) {
			Engine.Tap();
			Assert.Equal(i, TouchInt());
			Engine.Wait(5);
		}
		Assert.True(Play.Logged("plays tutorialBgm1") && Play.Logged("plays tutorialBgm2"));
		Assert.Equal(0.8f, Play.Find<TutorialBGM>().GetComponent<AudioSource>().volume, 2);
		Assert.NotNull(Play.Find<TutorialReimu>());
		Engine.Tap();
		Assert.Equal(1, PlayerPrefs.GetInt("tutorialFlg"));
		Engine.Wait(2);
		Assert.Equal("main", Engine.scene);

		// Second launch: with tutorialFlg already 1, loading the tutorial must hand over to main
		// within two frames.
		Engine.Reset();
		Scenes.Register();
		PlayerPrefs.SetInt("tutorialFlg", 1);
		UnityEngine.SceneManagement.SceneManager.LoadScene("tutorial");
		Engine.Step(2);
		Assert.Equal("main", Engine.scene);
	}

	[Fact]
	public void TutorialSkipSavesOnOkAndGoesOnOnNo()
	{
		Play.Start("tutorial");
		var tutorial = Play.Find<Tutorial>();
		tutorial.SkipButtonPush();
		DialogManager.Instance.Answer(false);
		Engine.Step();
		Assert.Equal(0, PlayerPrefs.GetInt("tutorialFlg"));
		Assert.Equal("tutorial", Engine.scene);
		tutorial.SkipButtonPush();
		DialogManager.Instance.Answer(true);
		Engine.Step();
		Assert.Equal(1, PlayerPrefs.GetInt("tutorialFlg"));
		Assert.Equal("main", Engine.scene);
	}

	[Fact]
	public void TapCountsAndSummonsPerLightweightModeAndReinforcement()
	{
		Play.Start("main", ("keiryo", 1), ("zouenLv", 2));
		Engine.Tap();
		Engine.Wait(0.01f);
		Assert.Equal(1, Database.keiryoInt);
		Engine.Wait(0.2f);
		Assert.Equal(1, Database.tapSum);
		Assert.Equal(0, Database.keiryoInt);
		Assert.Single(Engine.Live().OfType<Player>());
		Engine.Wait(3);
		// engunLv 1 x zouenLv 2 automatic counts: one more character.
		Assert.Equal(2, Engine.Live().OfType<Player>().Count());
		// They go on: a count every 1.5 to 3 s, while each character is released after 6 s.
		Engine.Wait(10);
		Assert.NotEmpty(Engine.Live().OfType<Player>());
	}

	[Fact]
	public void AttackDamagesTheEnemyEarnsCardsAndReleasesTheCharacter()
	{
		Play.Start("main", ("damage", "40"), ("engunLv", 0));
		Engine.Tap();
		// Two taps give two characters; with damage 40 their hits take 2 × 40 = 80 from the
		// 2000000 bar, leaving 1999920.
		Engine.Tap();
		Scenes.Hit();
		Engine.Step();
		Assert.Equal(2000000 - 80, Play.Find<Enemy>().bar.valueCurrent);
		Assert.Equal(new BigInteger("1999920"), Database.tekiRestHp);
		Assert.Equal(new BigInteger("8"), Database.cardSum);
		Assert.Equal(2, Database.characterBanSum);
		Assert.Equal(2, Engine.log.Count(l => l.Contains("plays syoutotuSe1 once")));
		var player = Play.Find<Player>();
		Assert.True(player.futtobiFlg);
		Assert.Null(player.transform.FindChild("Pyonpyon").GetComponent<BoxCollider2D>());
		Engine.Wait(1.6f);
		Assert.Empty(Engine.Live().OfType<Player>());

		// With engunLv 0 no automatic counts add characters, and without a Hit the lone character
		// is released between 5.9 and 6.1 s after its tap.
		Engine.Tap();
		Engine.Wait(5.9f);
		Assert.Single(Engine.Live().OfType<Player>());
		Engine.Wait(0.2f);
		Assert.Empty(Engine.Live().OfType<Player>());
	}
}
