/*
 * Tests the services and side screens around the main game: sharing, the timed present, the away
 * bonus, the review prompt, release notices served over local HTTP, ads, the bestiary, the tower
 * of floors, interludes, tweens and sound. Each test starts a scene through Play.Start and steps
 * Engine's simulated clock. Dialogs are read from Play.Dialogs and answered through
 * DialogManager.Instance.Answer, and outside effects are checked as lines in Engine.log.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class ServiceTests
{
	/// <summary>
	/// Stores houtiTime as the current DateTime ticks minus seconds × 10,000,000 (a tick is 100
	/// ns), so 2 × 3600 s puts it 72,000,000,000 ticks back. It then sends
	/// OnApplicationPause(false) to every awoken live component, as on a return from the
	/// background.
	/// </summary>
	static void ComeBackAfter(long seconds)
	{
		PlayerPrefs.SetString("houtiTime", (System.DateTime.Now.Ticks - seconds * 10000000).ToString());
		Engine.Pause(false);
	}

	/// <summary>
	/// The condition is checked before each frame, so nothing is stepped if it already holds; after
	/// 20000 frames, about 333 s of game time, the test fails.
	/// </summary>
	static void StepUntil(System.Func<bool> done)
	{
		for (int i = 0; !done(); i++) {
			Assert.True(i < 20000, "waited too long");
			Engine.Step();
		}
	}

	static Image Entry(int i)
	{
		// Bestiary entry i is the child named i under ZukanList; its EnemyImage colour tells
		// beaten (white) from unbeaten (black).
		return Play.Named("ZukanList").transform.FindChild(i.ToString()).FindChild("EnemyImage").GetComponent<Image>();
	}

	static void OpenBestiary()
	{
		// SetActive(true) runs Awake and OnEnable at once; the Step that follows runs Start.
		Play.Named("ZukanCanvas").SetActive(true);
		Engine.Step();
	}

	static List<GameObject> Cells(ScrollNew tower)
	{
		// Engine.Objects keeps creation order and holds neither prefabs nor destroyed objects, so
		// cells come in the order they were made and dropped ones are gone.
		return Engine.Objects.Where(g => g.transform.parent == tower.transform).ToList();
	}

	static char Background(GameObject cell) { return cell.GetComponent<Image>().sprite.name.Last(); }

	[Fact]
	public void ShareCapturesTheScreenAfterTheFrameAndPostsIt()
	{
		Play.Start("main", ("characterUpLv", 7));
		var share = Play.Find<Share>();
		share.TwitterButtonPush();
		share.LineButtonPush();
		Assert.True(Play.Logged("[analytics] share / twitter") && Play.Logged("[analytics] share / LINE"));
		// Analytics are logged as soon as the buttons are pushed, but nothing is posted until the
		// next Step, when the capture and the posts appear.
		Assert.False(Play.Logged("[share]"));
		Engine.Step();
		Assert.True(Play.Logged("[share] Twitter: キャラクターを7体開放したよ！"));
		Assert.True(Play.Logged("+ screenshot 1080x1920"));
		Assert.True(Play.Logged("このゲーム一緒にやらない？"));
	}

	[Fact]
	public void PresentShowsAfter300SecondsAndAFinishedViewPaysFiveDiamonds()
	{
		Play.Start("main");
		var present = Play.Find<Present>();
		var image = present.GetComponent<Image>();
		var button = present.GetComponent<Button>();
		// StepUntil stops on the frame presentTime reaches 300, and one more frame still leaves
		// the present hidden; after 301 it shows.
		StepUntil(() => Database.presentTime == 300);
		Engine.Step();
		Assert.False(image.enabled || button.enabled);
		StepUntil(() => Database.presentTime == 301);
		Engine.Step();
		Assert.True(image.enabled && button.enabled);

		present.PresentButtonPush();
		Assert.StartsWith("動画を見てダイヤを5個GET！", Play.Dialogs.Single());
		// Answering yes shows the video at once, before any Step; the five diamonds and the next
		// dialog come on the following frame, and the present stays hidden 200 s later.
		DialogManager.Instance.Answer(true);
		Assert.True(Play.Logged("[ads] rewardedVideo shown: Finished"));
		Engine.Step();
		Assert.Equal(5, Database.gemSum);
		Assert.StartsWith("ダイヤを5個手に入れた！", Play.Dialogs.Single());
		Assert.False(image.enabled || button.enabled);
		Engine.Wait(200);
		Assert.False(image.enabled || button.enabled);
	}

	[Fact]
	public void AwayBonusPaysCappedCardsOnceAndDoublesThemForAFinishedVideo()
	{
		Play.Start("main");
		// Two hours away pays 45000 cards, the same as 4500 s in the theory below, so the bonus
		// stops growing there; a finished video doubles it to 90000.
		ComeBackAfter(2 * 3600);
		Assert.Equal(new BigInteger("45000"), Database.cardSum);
		Assert.StartsWith("4万5000枚お札を手に入れた！\nさらに短い動画を見て放置ボーナスを2倍！", Play.Dialogs.Single());
		DialogManager.Instance.Answer(true);
		Engine.Step(2);
		Assert.True(Play.Logged("[ads] rewardedVideo shown: Finished"));
		Assert.Equal(new BigInteger("90000"), Database.cardSum);
		Assert.Equal("9万枚お札を手に入れた！ [OK]", Play.Dialogs.Single());
		Engine.Pause(false);
		Assert.Equal(new BigInteger("90000"), Database.cardSum);
	}

	/// <summary>
	/// The rows fit 600 cards per whole minute away: 301 s is 5 minutes, giving 3000, and 1801 s is
	/// 30 minutes, giving 18000. 300 s pays nothing and shows no dialog, and only above 1800 s is a
	/// video offered.
	/// </summary>
	[Theory]
	[InlineData(300, "0", null)]
	[InlineData(301, "3000", "3000枚お札を手に入れた！ [OK]")]
	[InlineData(1800, "18000", "1万8000枚お札を手に入れた！ [OK]")]
	[InlineData(1801, "18000", "1万8000枚お札を手に入れた！\nさらに短い動画を見て放置ボーナスを2倍！\n(ロードに時間がかかる場合があります) [動画を見る / 見ない]")]
	[InlineData(4500, "45000", "4万5000枚お札を手に入れた！\nさらに短い動画を見て放置ボーナスを2倍！\n(ロードに時間がかかる場合があります) [動画を見る / 見ない]")]
	public void AwayBonusBandsPayPerAbsenceAndDoubleOnlyAfterAFinishedView(long seconds, string cards, string dialog)
	{
		Play.Start("main");
		ComeBackAfter(seconds);
		Assert.Equal(new BigInteger(cards), Database.cardSum);
		Assert.Equal(dialog == null ? new string[0] : new[] { dialog }, Play.Dialogs);
		if (dialog == null || !dialog.Contains("動画")) return;
		// A skipped video keeps the single payment and closes with no further dialog.
		Advertisement.result = ShowResult.Skipped;
		DialogManager.Instance.Answer(true);
		Engine.Step(3);
		Assert.True(Play.Logged("[ads] rewardedVideo shown: Skipped"));
		Assert.Equal(new BigInteger(cards), Database.cardSum);
		Assert.Empty(Play.Dialogs);
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void ReviewPromptOnTheThirdLaunchPaysTenDiamondsForAReview(bool review)
	{
		// A stored reviewFlg of 2 makes this the third launch, which prompts; yes pays ten
		// diamonds and opens the store page, and either answer is logged.
		Play.Start("main", ("reviewFlg", 2));
		Assert.EndsWith("\nダイヤを10個プレゼント！ [レビューをする / 今はしない]", Play.Dialogs.Single());
		DialogManager.Instance.Answer(review);
		Assert.Equal(review ? 10 : 0, Database.gemSum);
		Assert.Equal(review, Play.Logged("[open] https://play.google.com/store/apps/details?id="));
		Assert.True(Play.Logged("[analytics] review / " + (review ? "true" : "false")));
	}

	/// <summary>
	/// reviewFlg counts launches up to 3 and stays there; only the launch that takes it from 2 to 3
	/// prompts.
	/// </summary>
	[Theory]
	[InlineData(0, 1, false)]
	[InlineData(1, 2, false)]
	[InlineData(2, 3, true)]
	[InlineData(3, 3, false)]
	public void ReviewCountsLaunchesNotSceneLoads(int stored, int saved, bool prompt)
	{
		Play.Start("main", ("reviewFlg", stored));
		Assert.Equal(saved, PlayerPrefs.GetInt("reviewFlg"));
		Assert.Equal(prompt ? 1 : 0, Play.Dialogs.Count);
		// Loading main again in the same launch changes neither the count nor the dialogs.
		SceneManager.LoadScene("main");
		Engine.Step(2);
		Assert.Equal(saved, PlayerPrefs.GetInt("reviewFlg"));
		Assert.Equal(prompt ? 1 : 0, Play.Dialogs.Count);
	}

	static HttpListener Serve(string body)
	{
		// Binding to port 0 makes the system choose a free port; the listener is stopped so that
		// HttpListener can take that port.
		var probe = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		var server = new HttpListener();
		server.Prefixes.Add("http://127.0.0.1:" + port + "/");
		server.Start();
		// Answers every request with the same UTF-8 JSON body; after Stop and Close, GetContext
		// throws, and the swallowed exception ends the loop.
		Task.Run(() => {
			try {
				while (true) {
					var context = server.GetContext();
					var bytes = Encoding.UTF8.GetBytes(body);
					context.Response.ContentType = "application/json; charset=utf-8";
					context.Response.OutputStream.Write(bytes, 0, bytes.Length);
					context.Response.Close();
				}
			} catch (System.Exception) {
			}
		});
		return server;
	}

	[Fact]
	public void ReleaseNoticeOffersEachReleaseAtMostTwiceAndNothingWhenTheDownloadFails()
	{
		Play.Start("main");
		// With the release URL as Play.Start leaves it, the check must end with no dialog and no
		// error line.
		Engine.Step();
		Assert.Empty(Play.Dialogs);
		Assert.False(Play.Logged("[error]"));

		var server = Serve("[{\"id\": \"1\", \"message\": \"新作アプリを公開しました！\", \"url\": \"https://app.example/new-release-1\"},"
			+ " {\"id\": \"2\", \"message\": \"もう一つの新作もよろしく！\", \"url\": \"https://app.example/new-release-2\"}]");
		try {
			Play.Start("none");
			Scenes.releaseUrl = server.Prefixes.First() + "releases.json";
			for (int load = 1; load <= 2; load++) {
				SceneManager.LoadScene("main");
				Engine.Step(2);
				Assert.Equal(new[] { "新作アプリを公開しました！ [新しいアプリを見てみる / 興味無し]",
					"もう一つの新作もよろしく！ [新しいアプリを見てみる / 興味無し]" }, Play.Dialogs);
				// Both loads offer both releases and only the first load accepts one; after these
				// two offers the releases are not shown again.
				DialogManager.Instance.Answer(load == 1);
				DialogManager.Instance.Answer(false);
			}
			SceneManager.LoadScene("main");
			Engine.Step(2);
			Assert.Empty(Play.Dialogs);
			// Over all the loads only one page is opened, that of release 2.
			Assert.Equal(new[] { "[open] https://app.example/new-release-2" }, Engine.log.Where(l => l.StartsWith("[open]")));
		} finally {
			server.Stop();
			server.Close();
		}
	}

	[Fact]
	public void AdsInitializeAtMainStartAndEnableVideoOffers()
	{
		Play.Start("main");
		Assert.True(Advertisement.isInitialized && Advertisement.IsReady("rewardedVideo"));
		Assert.True(Play.Logged("[ads] initialized YOUR_ANDROID_GAME_ID"));
		Assert.True(Present.moviePrepareFlg);
	}

	[Fact]
	public void BestiaryBlacksOutUnbeatenBossesAndShowsABeatenOnesDetail()
	{
		// enemyNum 8 leaves entries 0 to 3 white and entry 4 black among the 84 Zukan entries;
		// with kaisouNow 12, ChangeBlack whitens entry 4 as well.
		Play.Start("main", ("enemyNum", 8));
		OpenBestiary();
		Assert.Equal(84, Engine.Objects.Count(g => g.GetComponent<Zukan>() != null));
		Assert.Equal(Color.white, Entry(3).color);
		Assert.Equal(Color.black, Entry(4).color);
		Database.kaisouNow = 12;
		Play.Find<ScrollController>().ChangeBlack();
		Assert.Equal(Color.white, Entry(4).color);
		Assert.Equal(Color.black, Entry(5).color);

		// Pressing a black entry opens no detail. Pressing a white one hides the bestiary canvas
		// and shows that boss, numbered one above the entry index, until a tap brings the canvas
		// back.
		Entry(5).transform.parent.GetComponent<Zukan>().OnPointerDown(new PointerEventData());
		Engine.Step();
		Assert.Null(Play.Find<ZukanDetail>());
		Entry(4).transform.parent.GetComponent<Zukan>().OnPointerDown(new PointerEventData());
		Engine.Step();
		var detail = Play.Find<ZukanDetail>();
		Assert.False(Play.Named("ZukanCanvas").activeSelf);
		Assert.Equal("ボス5の影", detail.enemyName.text);
		Assert.Equal("最大HP\n1億2500万", detail.enemyMaxHp.text);
		Engine.Tap();
		Assert.True(Play.Named("ZukanCanvas").activeSelf);
		Assert.Null(Play.Find<ZukanDetail>());
	}

	/// <summary>
	/// The rows fit beaten = enemyNum / 2 rounded down: 3 gives 1, 8 gives 4, and 169 gives 84,
	/// which is every entry. ChangeBlack must leave these colours as they are.
	/// </summary>
	[Theory]
	[InlineData(0, 0)]
	[InlineData(1, 0)]
	[InlineData(2, 1)]
	[InlineData(3, 1)]
	[InlineData(8, 4)]
	[InlineData(169, 84)]
	public void BestiaryShowsBossesUpToHalfTheFloorMinusTwo(int enemyNum, int beaten)
	{
		Play.Start("main", ("enemyNum", enemyNum));
		OpenBestiary();
		var expected = Enumerable.Range(0, 84).Select(i => i < beaten ? Color.white : Color.black).ToList();
		Assert.Equal(expected, Enumerable.Range(0, 84).Select(i => Entry(i).color));
		Play.Find<ScrollController>().ChangeBlack();
		Assert.Equal(expected, Enumerable.Range(0, 84).Select(i => Entry(i).color));
	}

	[Fact]
	public void TowerShowsTheLastTenFloorsAndKaisouResetAddsTheNextAndDropsTheOldest()
	{
		// With enemyNum 33 the tower holds cells 26 to 35, the last two being enemy cells, and
		// each label is one below its name, so cell 26 reads "25 F".
		Play.Start("main", ("enemyNum", 33));
		var tower = Play.Find<ScrollNew>();
		var cells = Cells(tower);
		Assert.Equal(Enumerable.Range(26, 10).Select(n => n.ToString()), cells.Select(c => c.name));
		Assert.Equal(new[] { "34", "35" }, cells.Where(c => c.GetComponent<BackgroundCellView>() != null).Select(c => c.name));
		Assert.Equal("25 F", cells[0].transform.FindChild("Text").GetComponent<Text>().text);
		Assert.Equal("2222233333", string.Concat(cells.Select(Background)));
		Engine.Wait(1);
		Assert.Equal(0, tower._scrollRect.verticalNormalizedPosition, 3);

		Database.kaisouNow++;
		// KaisouReset adds cell 36 at once and drops cell 26 within a second; the scroll, between
		// 0.1 and 0.21 after that second, is back at the bottom a second later.
		tower.StartCoroutine(tower.KaisouReset(1, "26"));
		var added = Play.Named("36");
		Assert.Equal("35 F", added.transform.FindChild("Text").GetComponent<Text>().text);
		Engine.Wait(1);
		Assert.Equal('3', Background(added));
		Assert.Equal(Enumerable.Range(27, 10).Select(n => n.ToString()), Cells(tower).Select(c => c.name));
		Assert.InRange(tower._scrollRect.verticalNormalizedPosition, 0.1f, 0.21f);
		Engine.Wait(1);
		Assert.Equal(0, tower._scrollRect.verticalNormalizedPosition, 3);
	}

	// Kinds: N plain, Z zako, B boss; background digits name the sprites background1..6. The last
	// character is the next floor's cell, added by KaisouReset.
	[Theory]
	[InlineData(0, "ZBZ", "122")]
	[InlineData(27, "NNNNNNNNBZB", "22222222222")]
	[InlineData(33, "NNNNNNNNBZB", "22222333333")]
	[InlineData(57, "NNNNNNNNBZB", "33333333333")]
	[InlineData(87, "NNNNNNNNBZB", "44444444444")]
	[InlineData(117, "NNNNNNNNBZB", "55555555555")]
	[InlineData(123, "NNNNNNNNBZB", "55555666666")]
	[InlineData(147, "NNNNNNNNBZB", "66666666666")]
	[InlineData(165, "NNNNNNNNBZB", "66666666666")]
	[InlineData(170, "NNNNNNNNZBZ", "66666622222")]
	public void TowerCellsFollowFloorParityAndBackgroundBands(int enemyNum, string kinds, string backgrounds)
	{
		// Odd enemyNum rows end B Z B and even ones end Z B Z; enemyNum 0 gives only three cells.
		Play.Start("main", ("enemyNum", enemyNum));
		var scene = Play.Find<ScrollNew>();
		// Engine.Instantiate makes the same component types on each copy, so this BoxCollider2D
		// carries into every zako cell and tells Z from B.
		scene._zakoEnemyCell.gameObject.AddComponent<BoxCollider2D>(); // marks zako cells
		var tower = new GameObject("Tower").AddComponent<ScrollNew>();
		tower._scrollRect = scene._scrollRect;
		tower._zakoEnemyCell = scene._zakoEnemyCell;
		tower._bossEnemyCell = scene._bossEnemyCell;
		tower._noneCell = scene._noneCell;
		tower._backGrounds = scene._backGrounds;
		Engine.Step();
		Database.kaisouNow++;
		tower.StartCoroutine(tower.KaisouReset(0, "0"));
		Engine.Step();
		var cells = Cells(tower);
		Assert.Equal(kinds, string.Concat(cells.Select(c => c.GetComponent<BackgroundCellView>() == null ? 'N'
			: c.GetComponent<BoxCollider2D>() != null ? 'Z' : 'B')));
		Assert.Equal(backgrounds, string.Concat(cells.Select(Background)));
	}

	[Theory]
	[InlineData("chaban1", 7)]
	[InlineData("chaban2", 5)]
	[InlineData("chaban3", 7)]
	[InlineData("chaban4", 4)]
	[InlineData("chaban5", 7)]
	[InlineData("chaban6", 16)]
	public void InterludeTakesATapOnlyOnceEachLineIsTypedThenFadesToMain(string scene, int lines)
	{
		// Each line types out first; a tap during typing is not counted, and a tap raises touchInt
		// only once touchFlg shows the line complete.
		Play.Start(scene);
		var script = Engine.Live().OfType<MonoBehaviour>().Single(m => m.GetType().Name.ToLower() == scene);
		var texts = Engine.Live().OfType<Text>().ToList();
		var shown = new List<string>();
		for (int n = 1; n <= lines; n++) {
			Engine.Step(3);
			Engine.Tap();
			Assert.Equal(n - 1, Play.Private<int>(script, "touchInt"));
			var typing = string.Concat(texts.Select(t => t.text));
			StepUntil(() => Play.Private<bool>(script, "touchFlg"));
			shown.Add(string.Concat(texts.Select(t => t.text)));
			Assert.NotEqual(typing, shown.Last());
			Assert.False(Play.Logged("[fade]"));
			Engine.Tap();
			Assert.Equal(n, Play.Private<int>(script, "touchInt"));
		}
		// Every line shown differs from the others, the fade to main starts only after the last
		// one, and only chaban6 sets baisokuFlg.
		Assert.Equal(lines, shown.Distinct().Count());
		Assert.True(Play.Logged("[fade] to main"));
		Engine.Wait(2);
		Assert.Equal("main", Engine.scene);
		Assert.Equal(scene == "chaban6" ? 1 : 0, PlayerPrefs.GetInt("baisokuFlg"));
	}

	[Fact]
	public void PanelArrowSlidesTheCanvasDownAndUpAndTurnsOver()
	{
		Play.Start("main");
		var arrow = Play.Find<Yajirusi>();
		// A click starts a slide of about one second that ends with the canvas at y −2.8 and the
		// arrow turned 180. The trip back adds another 180, which reads 360 in this engine.
		arrow.YajirusiClick();
		Engine.Wait(0.5f);
		// A tap while the canvas moves is not taken.
		arrow.YajirusiClick();
		Assert.InRange(arrow.canvasTransform.position.y, -2.7f, -0.1f);
		Engine.Wait(0.55f);
		Assert.Equal(-2.8f, arrow.canvasTransform.position.y, 3);
		Assert.Equal(180, arrow.transform.rotation.z);
		arrow.YajirusiClick();
		Engine.Wait(1.05f);
		Assert.Equal(0, arrow.canvasTransform.position.y, 3);
		Assert.Equal(360, arrow.transform.rotation.z);
	}

	[Fact]
	public void ScrollTestMovesTheViewToTheTopAndBottomInOneSecond()
	{
		Play.Start("main");
		// After a second of settling, UpScroll tweens the scroll to the top in about one second,
		// passing near 0.5 halfway, and DownScroll brings it back to 0.
		Engine.Wait(1);
		var test = Play.Find<Test>();
		test.UpScroll();
		Engine.Wait(0.5f);
		Assert.InRange(test._scrollRect.verticalNormalizedPosition, 0.4f, 0.6f);
		Engine.Wait(0.55f);
		Assert.Equal(1, test._scrollRect.verticalNormalizedPosition, 3);
		test.DownScroll();
		Engine.Wait(1.05f);
		Assert.Equal(0, test._scrollRect.verticalNormalizedPosition, 3);
	}

	[Fact]
	public void GemArcsUpAndAwayFadesAndIsGoneAfterFiveSeconds()
	{
		Play.Start("none");
		var gem = new GameObject("Gem");
		var sprite = gem.AddComponent<SpriteRenderer>();
		gem.AddComponent<Gem>();
		// By 2.5 s the gem has risen, moved left and fully faded. It is still in the scene at 4.9
		// s, lower and further left, and is destroyed by 5.1 s.
		Engine.Step();
		Engine.Wait(2.5f);
		Assert.InRange(gem.transform.position.y, 1.5f, 4);
		Assert.InRange(gem.transform.position.x, -4, -1.5f);
		Assert.Equal(0, sprite.color.a);
		Engine.Wait(2.4f);
		Assert.Contains(gem, Engine.Objects);
		Assert.InRange(gem.transform.position.y, -10, -5);
		Assert.InRange(gem.transform.position.x, -6, -3);
		Engine.Wait(0.2f);
		Assert.DoesNotContain(gem, Engine.Objects);
	}

	[Fact]
	public void FadeSampleFadesToScene1()
	{
		Play.Start("none");
		var sample = new GameObject("FadeSample").AddComponent<FadeSample>();
		Engine.Step();
		// The fade takes about a second to cover the screen, changes the scene only at its end,
		// and clears its alpha within one more second.
		sample.FadeScene();
		Assert.True(Play.Logged("[fade] to Scene1"));
		Engine.Wait(0.5f);
		Assert.InRange(FadeManager.Instance.fadeAlpha, 0.4f, 0.6f);
		Assert.Equal("none", Engine.scene);
		Engine.Wait(0.55f);
		Assert.Equal("Scene1", Engine.scene);
		Engine.Wait(1);
		Assert.Equal(0, FadeManager.Instance.fadeAlpha);
	}

	[Fact]
	public void SoundEffectsPlayTheChosenClipsFromOneSeAndAreSilentWhenOff()
	{
		Play.Start("main", ("syoutotuSE", 3));
		// With syoutotuSE 3 a collision plays syoutotuSe4. Se.Instance survives a reload of main
		// as the only Se object, and after Option.SeChange its calls log nothing.
		var se = Se.Instance;
		se.EnemyBossDestroy();
		se.Syoutotu();
		se.ButtonClick();
		Assert.True(Play.Logged("[sound] Se plays enemyBossDestroySe"));
		Assert.True(Play.Logged("[sound] Se plays syoutotuSe4 once"));
		Assert.True(Play.Logged("[sound] Se plays buttonClickSe once"));

		SceneManager.LoadScene("main");
		Engine.Step(2);
		Assert.Same(se, Play.Find<Se>());
		Assert.Single(Engine.Objects, g => g.GetComponent<Se>() != null);
		Play.Find<Option>().SeChange();
		int before = Engine.log.Count;
		Se.Instance.EnemyBossDestroy();
		Se.Instance.Syoutotu();
		Se.Instance.ButtonClick();
		Assert.Equal(before, Engine.log.Count);
	}

	[Fact]
	public void UtilTurnsMultiTouchOff()
	{
		Play.Start("none");
		new GameObject("Util").AddComponent<Util>();
		// AddComponent only queues Util; multi-touch goes off once a Step runs its Awake and
		// Start.
		Assert.True(Input.multiTouchEnabled);
		Engine.Step();
		Assert.False(Input.multiTouchEnabled);
	}
}
