/*
 * Exercises the game's upgrade, rebirth, diamond-exchange, option, statistics and counter screens
 * through a scripted scene driver, then checks the static number helpers directly. Each test
 * starts a scene with seeded saved values, presses buttons on the found component, and checks
 * three places at once: the static Database fields, the saved PlayerPrefs and the visible Text.
 * Dialog-backed actions only take effect after DialogManager.Instance.Answer(true), and timed
 * refreshes are driven by Engine.Step and Engine.Wait. The final theories pin exact formula
 * outputs so that changing a branch or a rounding step in CookieClliker shows up here.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class UpgradeTests
{
	/// <summary>
	/// Builds the expected BigInteger from a decimal string, so large expected values compare as
	/// numbers rather than as text.
	/// </summary>
	static BigInteger Big(string value) { return new BigInteger(value); }

	[Fact]
	public void PowerUpSpendsCardsRaisesAndSavesLevelDamageAndCost()
	{
		// Seeds 100 cards with the power cost left at its default, which shows as 40.
		Play.Start("main", ("cardSum", "100"));
		var powerUp = Play.Find<PowerUp>();
		Assert.Equal("× 40", powerUp.needCardText.text);
		// 100 − 40 leaves the 60 checked below, and the next cost is 45 because 40/7 truncates to
		// 5.
		powerUp.ButtonPush();
		// Level 2 adds oldPower 1 + 2; the next cost is 40 + 40/7.
		Assert.Equal(Big("60"), Database.cardSum);
		Assert.Equal(2, Database.powerLv);
		Assert.Equal(Big("18"), Database.playerDamage);
		Assert.Equal("現在のレベル：2\t攻撃力：18", powerUp.lvText.text);
		Assert.Equal("× 45", powerUp.needCardText.text);
		Assert.Equal(2, PlayerPrefs.GetInt("powerUpLv"));
		Assert.Equal("18", PlayerPrefs.GetString("damage"));
		Assert.Equal("45", PlayerPrefs.GetString("powerUpCard"));
		Assert.True(Play.Logged("plays buttonClickSe once"));
		// With 60 cards the 45 cost is paid, leaving 15, and the next cost 45 + 45/7 = 51 is
		// saved.
		powerUp.ButtonPush();
		Assert.Equal(Big("15"), Database.cardSum);
		Assert.Equal("51", PlayerPrefs.GetString("powerUpCard"));
		// A 51 cost against 15 cards does nothing, so the level and damage from the second press
		// stay unchanged.
		powerUp.ButtonPush();
		Assert.Equal(Big("15"), Database.cardSum);
		Assert.Equal(3, Database.powerLv);
		Assert.Equal(Big("24"), Database.playerDamage);
	}

	[Fact]
	public void CharacterUnlockSpendsCardsSavesAndShowsTwentyOfTheNewCharacter()
	{
		// The character cost also defaults to 40, so one unlock takes 100 down to 60.
		Play.Start("main", ("cardSum", "100"));
		var characterUp = Play.Find<CharacterUp>();
		Assert.Equal("Next:キャラクター2", characterUp.nextCharacterText.text);
		characterUp.ButtonPush();
		Assert.Equal(Big("60"), Database.cardSum);
		Assert.Equal(2, PlayerPrefs.GetInt("characterUpLv"));
		Assert.Equal("現在のレベル：2", characterUp.lvText.text);
		Assert.Equal("Next:キャラクター3", characterUp.nextCharacterText.text);
		Assert.Equal("chara3", characterUp.nextCharacterSpriteRenderer.sprite.name);
		Assert.Equal("× 210", characterUp.needCardText.text);
		Assert.Equal("210", PlayerPrefs.GetString("characterUpCard"));
		// The new characters are spawned one frame later, so the count is only checked after a
		// step.
		Engine.Step();
		var cell = Play.Named("1").transform;
		var shown = Engine.Live().OfType<Player>().Where(p => p.transform.parent == cell).ToList();
		Assert.Equal(20, shown.Count);
		// Level 2 spawns 20 players with characterId 1, one below the level, and the unlock flag
		// is cleared once they are shown.
		Assert.All(shown, p => Assert.Equal(1, p.characterId));
		Assert.False(CharacterUp.kaihouFlg);
	}

	[Fact]
	public void CharacterUnlockEndsAfter114()
	{
		// Level 114 is seeded without a saved cost, so this unlock also costs the default 40.
		Play.Start("main", ("cardSum", "1000"), ("characterUpLv", 114));
		var characterUp = Play.Find<CharacterUp>();
		Assert.Equal("Next:キャラクター115", characterUp.nextCharacterText.text);
		characterUp.ButtonPush();
		Engine.Step();
		Assert.Equal(115, Database.characterLv);
		Assert.Equal(115, PlayerPrefs.GetInt("characterUpLv"));
		Assert.Equal(Big("960"), Database.cardSum);
		// At the last level all three texts are emptied and the sprite is cleared, rather than
		// pointing at a 116th character.
		Assert.Equal("", characterUp.nextCharacterText.text + characterUp.needCardText.text + characterUp.lvText.text);
		Assert.Null(characterUp.nextCharacterSpriteRenderer.sprite);
		// A press at level 115 is ignored and spends nothing.
		characterUp.ButtonPush();
		Assert.Equal(115, Database.characterLv);
		Assert.Equal(Big("960"), Database.cardSum);
	}

	[Fact]
	public void ReinforcementSpendsCardsSavesLevelAndMultipliesTheCostByAMillion()
	{
		Play.Start("main", ("cardSum", "3000000"));
		var zouen = Play.Find<Zouen>();
		Assert.Equal("× 100万", zouen.needCardText.text);
		// 3,000,000 − 1,000,000 leaves 2,000,000, and the next cost is the old one times a
		// million, 10^12, shown as 1兆.
		zouen.ButtonPush();
		Assert.Equal(Big("2000000"), Database.cardSum);
		Assert.Equal(2, Database.zouenLv);
		Assert.Equal(2, PlayerPrefs.GetInt("zouenLv"));
		Assert.Equal("現在のレベル：2", zouen.lvText.text);
		Assert.Equal("1000000000000", PlayerPrefs.GetString("zouenCard"));
		Assert.Equal("× 1兆", zouen.needCardText.text);
		// 2,000,000 cards cannot cover 10^12, so the level stays 2.
		zouen.ButtonPush();
		Assert.Equal(2, Database.zouenLv);
	}

	[Fact]
	public void DiamondsBuyCardsAndTheDoubleSpeedButton()
	{
		// Seeded so the offer is visible: at least one rebirth and a floor within the limit.
		Play.Start("main", ("zouenLv", 2), ("tenseiNum", 1));
		var koukan = Play.Find<DaiyaKoukan>();
		Database.gemSum = 106;
		koukan.RefreshText();
		// With these seeds, one exchange is worth 6000 cards.
		Assert.Equal("6000枚お札を入手", koukan._ofudaNumText.text);
		Assert.True(koukan._baisokuBuyObject.activeSelf);
		koukan.OfudaKoukanButtonPush();
		// The purchase waits on a single confirmation dialog, and nothing is spent until it is
		// answered.
		Assert.Single(Play.Dialogs);
		DialogManager.Instance.Answer(true);
		// A card exchange costs 5 diamonds (106 → 101); the double-speed purchase below costs 100
		// (101 → 1).
		Assert.Equal(101, Database.gemSum);
		Assert.Equal(Big("6000"), Database.cardSum);
		koukan.BaisokuBuyButtonPush();
		DialogManager.Instance.Answer(true);
		Assert.Equal(1, Database.gemSum);
		Assert.Equal(1, PlayerPrefs.GetInt("baisokuFlg"));
		Assert.True(koukan._baisokuButtonObject.activeSelf);
		// Owned: a second press before the offer is hidden buys nothing.
		Database.gemSum = 150;
		koukan.BaisokuBuyButtonPush();
		// No dialog opens while the double-speed flag is already saved.
		Assert.Empty(Play.Dialogs);
		koukan.RefreshText();
		// The buy offer only disappears on the next RefreshText, not at the moment of purchase.
		Assert.False(koukan._baisokuBuyObject.activeSelf);
	}

	[Theory]
	[InlineData(84, 1, true)]
	[InlineData(85, 1, false)]
	[InlineData(0, 0, false)]
	public void DoubleSpeedOfferIsHiddenPastFloor84AndBeforeARebirth(int enemyNum, int tenseiNum, bool shown)
	{
		// The rows show the offer at floor 84 with one rebirth, and hide it at floor 85 or when no
		// rebirth has happened yet.
		Play.Start("main", ("enemyNum", enemyNum), ("tenseiNum", tenseiNum));
		var koukan = Play.Find<DaiyaKoukan>();
		koukan.RefreshText();
		Assert.Equal(shown, koukan._baisokuBuyObject.activeSelf);
	}

	[Fact]
	public void DiamondExchangesNeed5And100()
	{
		Play.Start("main", ("tenseiNum", 1));
		var koukan = Play.Find<DaiyaKoukan>();
		koukan.RefreshText();
		// One diamond below each price opens no dialog: 4 against the 5 for cards, and 99 against
		// the 100 for double speed.
		Database.gemSum = 4;
		koukan.OfudaKoukanButtonPush();
		koukan.BaisokuBuyButtonPush();
		Assert.Empty(Play.Dialogs);
		Database.gemSum = 99;
		koukan.BaisokuBuyButtonPush();
		Assert.Empty(Play.Dialogs);
	}

	[Fact]
	public void RebirthAddsBonusesResetsProgressAndReloadsMain()
	{
		// 75 defeats are rounded down to the 70 tier, and the current attack bonus is 30%.
		Play.Start("main", ("tekiToubatuSum", 75), ("tenseiAttack", 30), ("tenseiNum", 1), ("powerUpLv", 50),
			("damage", "999"), ("cardSum", "12345"), ("characterUpLv", 9), ("enemyNum", 7));
		var tensei = Play.Find<Tensei>();
		Assert.StartsWith("70体討伐ボーナス\n攻撃力 + 70%", tensei._tenseiBounus.text);
		tensei.TenseiButtonPush();
		// The dialog shows the attack bonus going from 30% to 100%, which is the saved 30 plus the
		// tier's 70.
		Assert.Contains("攻撃力+30%→+100%", Play.Dialogs.Single());
		DialogManager.Instance.Answer(true);
		// The scene reload is delayed, so the reset is checked only after waiting 6 seconds.
		Engine.Wait(6);
		Assert.Equal("main", Engine.scene);
		Assert.Equal(1, Database.powerLv);
		Assert.Equal(1, Database.characterLv);
		Assert.Equal(Big("0"), Database.cardSum);
		// Damage returns to its base of 15 and the power cost to 40, while the rebirth bonuses and
		// counters carry over.
		Assert.Equal(Big("15"), Database.playerDamage);
		Assert.Equal(0, Database.tekiToubatuSum);
		Assert.Equal(2, Database.kaisouNow);
		Assert.Equal(100, Database.tenseiAttack);
		Assert.Equal(20, Database.tenseiCard);
		Assert.Equal(25, Database.tenseiCharaMove);
		Assert.Equal(110, Database.tenseiFeverNum);
		Assert.Equal(2, Database.tenseiFlg);
		Assert.Equal("× 40", Play.Find<PowerUp>().needCardText.text);
	}

	/// <summary>
	/// Rebuilds the exact bonus panel text, so that each percentage and the fever count are checked
	/// in place.
	/// </summary>
	static string Bonus(int defeats, int attack, int card, int move, int fever)
	{
		return defeats + "体討伐ボーナス\n攻撃力 + " + attack + "%\nお札取得量 + " + card + "%\nキャラクター移動速度 + " + move
			+ "%\nフィーバー時の味方 + " + fever + "人";
	}

	[Theory]
	[InlineData(60, 60, 20, 20, 100, 70, 20, 25, 110)]
	[InlineData(95, 90, 30, 35, 130, 100, 30, 40, 140)]
	public void RebirthBonusKeepsItsDefaultsUpTo60AndFollowsTheFormulasAbove(int defeats,
		int attack, int card, int move, int fever, int nextAttack, int nextCard, int nextMove, int nextFever)
	{
		// Rows: 60 defeats keep the defaults and show 70 as the next tier; 95 defeats use the 90
		// tier and show 100 next.
		Play.Start("main", ("tekiToubatuSum", defeats));
		var tensei = Play.Find<Tensei>();
		// The tier is the defeat count truncated to tens, for example 95 → 90.
		int level = defeats / 10;
		Assert.Equal(Bonus(level * 10, attack, card, move, fever), tensei._tenseiBounus.text);
		Assert.Equal(Bonus(level * 10 + 10, nextAttack, nextCard, nextMove, nextFever), tensei._tenseiBounusNext.text);
		tensei.TenseiButtonPush();
		// Only counts above 60 open the rebirth confirmation, so the 60 row gets no dialog.
		Assert.Equal(defeats > 60, Play.Dialogs.Count == 1);
	}

	[Fact]
	public void OptionsStartFromTheSavedSettingsAndToggleThem()
	{
		// A saved 1 means off for BGM and SE; the collision SE value is shown plus one, so 2
		// appears as 3.
		Play.Start("main", ("BGM", 1), ("SE", 1), ("keiryo", 3), ("syoutotuSE", 2));
		var option = Play.Find<Option>();
		Assert.Equal("B G M　OFF", option.BgmText.text);
		Assert.Equal("S E　OFF", option.SeText.text);
		Assert.Equal("軽量モード3", option.keiryoText.text);
		Assert.Equal("衝突 S E 3", option.syoutotuSeText.text);
		// Each toggle flips 1 to 0 and back in both PlayerPrefs and Database, and turning BGM on
		// starts the main track.
		option.BgmChange();
		Assert.True(Play.Logged("[sound] BGM plays mainBgm"));
		Assert.Equal("B G M　ON", option.BgmText.text);
		Assert.Equal((0, 0), (PlayerPrefs.GetInt("BGM"), Database.bgmFlg));
		option.BgmChange();
		Assert.True(Play.Logged("[sound] BGM stops mainBgm"));
		Assert.Equal((1, 1), (PlayerPrefs.GetInt("BGM"), Database.bgmFlg));
		option.SeChange();
		Assert.Equal("S E　ON", option.SeText.text);
		Assert.Equal((0, 0), (PlayerPrefs.GetInt("SE"), Database.seFlg));
		option.SeChange();
		Assert.Equal((1, 1), (PlayerPrefs.GetInt("SE"), Database.seFlg));
		// The result is checked only through the logged request to open an external store page.
		option.JishaApplyPush();
		Assert.True(Play.Logged("[open] https://play.google.com/store/apps/developer?id=Galvorix+Project"));
	}

	[Fact]
	public void OptionCyclesWrapLightweight9To0AndCollisionSe7To0()
	{
		Play.Start("main", ("SE", 1));
		var option = Play.Find<Option>();
		// Lightweight mode steps 1..9 and wraps to 0, which is shown as the normal mode text
		// instead of a number.
		for (int i = 1; i <= 10; i++) {
			option.KeiryoChange();
			Assert.Equal((i % 10, i % 10), (PlayerPrefs.GetInt("keiryo"), Database.keiryoFlg));
			Assert.Equal(i % 10 == 0 ? "通常モード" : "軽量モード" + i, option.keiryoText.text);
		}
		// Collision SE steps through 0..7 and wraps, and is shown as 1..8.
		for (int i = 1; i <= 8; i++) {
			option.SyoutotuSeChange();
			Assert.Equal((i % 8, i % 8), (PlayerPrefs.GetInt("syoutotuSE"), Database.syoutotuSeFlg));
			Assert.Equal("衝突 S E " + (i % 8 + 1), option.syoutotuSeText.text);
		}
		// The wrap leaves SE as it is saved.
		Assert.Equal((1, "S E　OFF"), (Database.seFlg, option.SeText.text));
	}

	[Fact]
	public void StatsPanelShowsTheTotalsAndKeepsThemCurrent()
	{
		// In this setup each HP figure is shown at ten times its raw value, for example 1,500,000
		// → 1500万.
		Play.Start("main", ("tekiHpKeta", "10"), ("tekiRestHp", 1500000), ("tekiToubatuSum", 3));
		Database.characterBanSum = 4;
		Database.tapSum = 5;
		// 3724 seconds formats as 1 h 2 m 4 s, and the counter has gone up by one second after the
		// 1.5-second wait.
		Database.playTimeSum = 3724;
		Play.Named("Data").SetActive(true);
		var data = Play.Find<Data>();
		Assert.Equal("ボスの最大HP：2000万", data.maxHpText.text);
		Assert.Equal("ボスの残りHP：1500万", data.restHpText.text);
		Assert.Equal("敵の討伐数：3体", data.ToubatuNumText.text);
		Assert.Equal("散っていった仲間の数：4", data.CharacterBanSumText.text);
		Assert.Equal("総タップ数　：5回", data.TapSumText.text);
		Assert.Equal("総プレイ時間：1時間 2分 4秒", data.PlaySumText.text);
		Database.tekiMaxHp = 3000000;
		// Remaining HP is read from the enemy bar's current value, not from the seeded rest value:
		// 1234 is shown as 1万2340.
		Play.Find<Enemy>().bar.valueCurrent = 1234;
		Database.tekiToubatuSum = 4;
		Database.characterBanSum = 6;
		Database.tapSum = 9;
		// The panel refreshes on a timer, so the new totals appear only after a wait.
		Engine.Wait(1.5f);
		Assert.Equal("ボスの最大HP：3000万", data.maxHpText.text);
		Assert.Equal("ボスの残りHP：1万2340", data.restHpText.text);
		Assert.Equal("敵の討伐数：4体", data.ToubatuNumText.text);
		Assert.Equal("散っていった仲間の数：6", data.CharacterBanSumText.text);
		Assert.Equal("総タップ数　：9回", data.TapSumText.text);
		Assert.Equal("総プレイ時間：1時間 2分 5秒", data.PlaySumText.text);
	}

	[Fact]
	public void CountersFollowTheCardAndDiamondTotals()
	{
		Play.Start("main", ("cardSum", "12345"));
		var sum = Play.Find<SumCanvas>();
		Assert.Equal("×1万2345", sum.cardSumText.text);
		Assert.Equal("×0", sum.gemText.text);
		Database.cardSum = Big("100000000");
		Database.gemSum = 15;
		// A single frame is enough to redraw both counters.
		Engine.Step();
		Assert.Equal("×1億", sum.cardSumText.text);
		Assert.Equal("×15", sum.gemText.text);
	}

	[Fact]
	public void LeaderboardAndAchievementsShowWhenConnectedWithAnAdEverySecondOpen()
	{
		// The objects are built by hand in an empty scene so that the game-service object can be
		// added later.
		Play.Start("none");
		var sum = new GameObject("SumCanvas").AddComponent<SumCanvas>();
		sum.cardSumText = new GameObject("CardSum").AddComponent<Text>();
		sum.gemText = new GameObject("GemSum").AddComponent<Text>();
		new GameObject("AdfurikunUtility").AddComponent<AdfurikunUtility>();
		Engine.Step();
		sum.RanckingButtonPush();
		sum.AchievementButtonPush();
		Engine.Wait(1);
		// Without a Ranking object neither button shows anything, and no ad is triggered.
		Assert.False(Play.Logged("[game service]") || Play.Logged("[ads]"));

		new GameObject("Ranking").AddComponent<Ranking>();
		Engine.Step();
		sum.RanckingButtonPush();
		// Once connected, the first open shows leaderboards without an ad.
		Assert.True(Play.Logged("[game service] leaderboards shown"));
		Engine.Wait(1);
		Assert.False(Play.Logged("[ads]"));
		sum.AchievementButtonPush();
		Assert.True(Play.Logged("[game service] achievements shown"));
		// The ad on the second open comes after a delay of between 0.4 and 0.6 seconds.
		Engine.Wait(0.4f);
		Assert.False(Play.Logged("[ads]"));
		Engine.Wait(0.2f);
		Assert.True(Play.Logged("[ads] interstitial 0 shown for SumCanvas"));
	}

	[Fact]
	public void GameServiceConnectsThenTakesScoresAndAchievements()
	{
		Play.Start("none");
		// Scores sent before any connection produce no log.
		Ranking.EnemyKillRankingUpdate(5);
		Ranking.CharacterOpenRankingUpdate(2);
		Assert.False(Play.Logged("[game service] score"));
		Play.Start("main");
		Assert.True(Play.Logged("[game service] connected"));
		Ranking.EnemyKillRankingUpdate(12);
		Ranking.CharacterOpenRankingUpdate(3);
		Ranking.AchievementsPush("firstKill");
		Assert.True(Play.Logged("[game service] score 12 to EnemyKillLeaderboard"));
		Assert.True(Play.Logged("[game service] score 3 to CharacterOpenLeaderboard"));
		Assert.True(Play.Logged("[game service] achievement firstKill unlocked"));
	}

	[Theory]
	[InlineData("0", "0")]
	[InlineData("1234", "1234")]
	[InlineData("12345", "1万2345")]
	[InlineData("10050", "1万50")]
	[InlineData("100000000", "1億")]
	[InlineData("100000001", "1億1")]
	[InlineData("123456789012345", "123兆4567億8901万")]
	[InlineData("100020003000400", "100兆200億300万")]
	[InlineData("100000000000000", "100兆")]
	[InlineData("12345678901234567890", "1234京5678兆9012億")]
	public void JapaneseUnitsEveryFourDigitsTrimmedAndCutToThreeGroups(string number, string shown)
	{
		// Rows check that digits are grouped in fours, leading zeros inside a group are dropped,
		// zero groups are omitted and only the top three groups are kept, so 123456789012345 loses
		// its last 2345.
		Assert.Equal(shown, CookieClliker.toJPUnit(Big(number)));
	}

	[Theory]
	[InlineData(7, "9")]
	[InlineData(30, "42")]
	[InlineData(200, "200000")]
	[InlineData(300, "1000000")]
	[InlineData(1300, "3000000")]
	[InlineData(1500, "16000000")]
	[InlineData(2000, "180000000")]
	public void DamageGrowthPicksItsBranchByLevel(int level, string added)
	{
		// oldPower is seeded at 2, so each row checks one level branch's increment; the result
		// becomes the new oldPower, and damage is the base 15 plus it.
		Play.Start("none", ("oldPower", "2"));
		Database.powerLv = level;
		CookieClliker.PlayerDamageCalculation();
		Assert.Equal(Big(added) + 15, Database.playerDamage);
		Assert.Equal(added, PlayerPrefs.GetString("oldPower"));
		Assert.Equal((Big(added) + 15).ToString(), PlayerPrefs.GetString("damage"));
	}

	[Theory]
	[InlineData("15", 2, "1", 1, false, 15)]
	[InlineData("15", 3, "1", 2, false, 60)]
	[InlineData("15", 0, "100", 1, false, 1)]
	[InlineData("999999999", 0, "1", 1, false, 100000000)]
	[InlineData("15", 0, "1", 1, true, 30)]
	[InlineData("15", 0, "100", 1, true, 2)]
	[InlineData("999999999", 0, "1", 1, true, 200000000)]
	public void HitDamageHasAFloorOf1ACapAndFeverDoubling(string damage, int characterId, string keta, int count, bool fever, int hit)
	{
		Play.Start("none");
		Database.playerDamage = Big(damage);
		Fever.feverFlg = fever;
		// 15 divided by a keta of 100 is floored at 1, large damage is capped at 100,000,000, and
		// fever doubles the result after both the floor and the cap (1 → 2).
		Assert.Equal(hit, CookieClliker.PlayerDamage(characterId, Big(keta), count));
	}

	[Theory]
	[InlineData("power", "40", "45")]
	[InlineData("power", "70", "80")]
	[InlineData("power", "6", "6")]
	[InlineData("character", "40", "210")]
	[InlineData("character", "210", "890")]
	[InlineData("zouen", "1000000", "1000000000000")]
	public void CostFormulas(string kind, string cost, string next)
	{
		// The power cost grows by cost/7 with truncation: 70 → 80, and 6 stays 6 because 6/7 is 0.
		var formula = kind == "power" ? CookieClliker.PowerUpKeikentiryouUp(Big(cost))
			: kind == "character" ? CookieClliker.CharacterUpKeikentiryouUp(Big(cost))
			: CookieClliker.ZouenKeikentiryouUp(Big(cost));
		Assert.Equal(Big(next), formula);
	}
}
