// One test a job of shared/design.md, through the example's scenes and the stand-in's frames.
using UnityEngine;
using System.Linq;
using System.Runtime.Serialization;
using Xunit;

public class JobTests {
	[Fact]
	public void titleStartLoadsCoinLevel() {
		Play.start("title");
		GameObject loading = GameObject.Find("LoadingPanel");
		Play.wait(0.02f);
		// Play.start deleted the save file, so no continue button is expected on the title.
		Assert.False(Play.drawn("button continue"));
		Play.click(240, 490);
		Play.wait(0.02f);
		Assert.True(loading.renderer.enabled);
		// The test expects the coin level to have been loaded and reported in printed by the
		// following frame.
		Assert.Contains("level coin", Play.printed);
		Assert.NotNull(GameObject.Find("Score"));
	}

	[Fact]
	public void titleContinuesOrStartsNew() {
		Play.game();
		// Builds a save. Inserting one coin takes the score from 200 to 199, and escape in the
		// game saves before quitting; start(…, true) then keeps that file.
		Play.click(240, 660);
		Play.key("escape");
		Play.start("title", true);
		Play.click(240, 530);
		Play.wait(0.02f);
		Assert.Contains("Reset! And New Start??", Play.find<TextMesh>("Title").text);
		// In the reset dialog the right-hand button at (312, 460) declines and closes it. The
		// left-hand one at (168, 460) accepts, as the shop test also shows.
		Play.click(312, 460);
		Play.wait(0.02f);
		Assert.Null(GameObject.Find("DialogPanel"));
		Play.click(240, 460);
		Play.wait(0.2f);
		// Continuing restores the saved 199 points.
		Assert.Equal(199, Play.find<Score>("Score").GetPoint());

		Play.start("title", true);
		Play.click(240, 530);
		Play.wait(0.02f);
		Play.click(168, 460);
		Play.wait(0.2f);
		// Accepting the reset starts afresh at 200 points.
		Assert.Equal(200, Play.find<Score>("Score").GetPoint());
	}

	[Fact]
	public void titleMoreOpensMarketAndEscapeQuits() {
		Play.start("title");
		Play.click(240, 620);
		Assert.Contains("open market://search?q=pub:Example+Studio", Play.printed);
		// On the title, escape quits outright.
		Play.key("escape");
		Assert.True(Host.quitted);
	}

	[Fact]
	public void gameStartDropsItemsAndFadesOverlays() {
		Play.game();
		// A new game starts with 100 coins, three silver balls, three dias and 200 points held as
		// six digits.
		Assert.Equal(100, Play.count("Coin"));
		Assert.Equal(3, GameObject.FindGameObjectsWithTag("Role").Count(ball => ball.name == "AtomBallSilver"));
		Assert.Equal(3, Play.count("Dia"));
		Assert.Equal("000200", Play.digits("ScorePanel"));
		// RoleL must still be fully opaque after 1.2 s and gone after a further 7 s.
		Play.wait(1.2f);
		Assert.Equal(1f, GameObject.Find("RoleL").renderer.material.color.a);
		Play.wait(7);
		Assert.Null(GameObject.Find("RoleL"));
	}

	[Fact]
	public void insertCoinTakesAPointAndCountsDownAtZero() {
		Score score = Play.game();
		// clear() empties the field, so the only Coin found afterwards is the one just inserted,
		// expected at x 0 to three decimal places.
		Play.clear();
		Play.click(240, 660);
		Assert.Equal(199, score.GetPoint());
		Assert.Equal(0f, GameObject.Find("Coin").transform.position.x, 3);
		// This leaves 1 point, so the next insert reaches zero and is expected to draw a countdown
		// label.
		score.addPoint(-198);
		Play.click(240, 660);
		Play.wait(0.02f);
		Assert.True(Play.drawn("label The more coins in after 2:5"));
	}

	[Fact]
	public void pocketScoresAndRemovesItems() {
		Score score = Play.game();
		Play.clear();
		RandCamera board = Play.find<RandCamera>("TerrainCamera");
		// pocket places copies at WinPanel. Two frames later all four copies must be destroyed and
		// the score must stand at 201.
		GameObject[] used = new[] { 0, 1, 7, 6 }.Select(no => Play.pocket(score.Balls[no])).ToArray();
		Play.wait(0.04f);
		Assert.All(used, item => Assert.False(item));
		Assert.Equal(201, score.GetPoint());
		GameObject panel = GameObject.Find("PointPanel1");
		Assert.NotNull(panel);
		Assert.Contains("plus_bonus:1", Play.printed);
		// The point panel must be gone 2.5 s later. By then a gold ball must exist and the board
		// string must start with no:1.
		Play.wait(2.5f);
		Assert.False(panel);
		Assert.NotNull(GameObject.Find("AtomBallGold"));
		Assert.StartsWith("no:1 ", board.getString());
	}

	[Fact]
	public void comboOfTenDropsTenDias() {
		Score score = Play.game();
		Play.clear();
		// Ten pockets of the same ball must raise the combo to 010 and drop ten DiaCircle dias.
		for(int ii = 0; ii < 10; ii++)
			Play.pocket(score.Balls[0]);
		Play.wait(0.04f);
		Assert.Equal("010", Play.digits("ComboPanel"));
		Assert.Equal(10, GameObject.FindGameObjectsWithTag("Dia").Count(dia => dia.name == "DiaCircle"));
	}

	[Fact]
	public void boardWalksToBossAndKillingItLevelsUp() {
		Score score = Play.game();
		Play.clear();
		RandCamera board = Play.find<RandCamera>("TerrainCamera");
		// At level start the next boss is nine cells away, matching nextBossNo(0, true) being 9 in
		// RuleTests.
		Assert.Equal("09", Play.digits("NextPanel"));
		board.addNo(9);
		// until gives up after 3000 frames, 60 s of game time, so a board that never reaches the
		// boss fails the next assert instead of hanging.
		Play.until(() => board.getBossNum() == 1);
		Assert.Equal(5.5f, GameObject.Find("Boss").rigidbody.mass);
		Assert.True(GameObject.Find("EnemyStr").renderer.enabled);
		// While a boss lives, an item added with 4 is expected to come out as a stone dia.
		Assert.True(((Dia)score.addItem(4).GetComponent("Dia")).isStone());
		Play.until(() => board.getLevel() == 2);
		Assert.Equal(0, board.getBossNum());
		Assert.Equal(4, Play.count("Chest"));
		Assert.Equal("10", Play.digits("NextPanel"));
		Assert.True(GameObject.Find("NextStr").renderer.enabled);

		// At level 100, a killed boss must leave at least nine coins within half a second.
		board.setLevel(100);
		board.killBoss();
		Play.wait(0.5f);
		Assert.True(Play.count("Coin") >= 9);
	}

	[Fact]
	public void pauseSavesTheGame() {
		Play.game();
		Host.pause();
		string[] save = PlayerPrefs.GetString("num", "").Split(',');
		// Skip(1) passes over the first field, which RuleTests writes as a save time. The next
		// nine fields are checked.
		Assert.Equal(new[] { "200", "0", "0", "0", "0", "1", "0", "100", "6" }, save.Skip(1).Take(9));
	}

	[Fact]
	public void escapeInGameSavesAndQuits() {
		Play.game();
		Play.key("escape");
		Assert.True(Host.quitted);
		Assert.True(PlayerPrefs.HasKey("num"));
	}

	[Fact]
	public void helpPausesUntilClosed() {
		Play.game();
		GameObject help = GameObject.Find("Help");
		// The button at (458, 22) opens help and stops time. Escape closes it without quitting,
		// and two more clicks open and close it again.
		Play.click(458, 22);
		Assert.True(help.renderer.enabled);
		Assert.Equal(0, Time.timeScale);
		Play.key("escape");
		Assert.False(help.renderer.enabled);
		Assert.Equal(1, Time.timeScale);
		Assert.False(Host.quitted);
		Play.click(458, 22);
		Play.click(458, 22);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void enemyListPagesPortraitsOfLevelsReached() {
		Play.game();
		Play.find<RandCamera>("TerrainCamera").setLevel(7);
		EnemyList list = Play.find<EnemyList>("EnemyList");
		System.Func<int> shown = () => list.GetComponentsInChildren<EnemyPanel>().Count(panel => panel.renderer.material.mainTexture != null);
		// At level 7, six of the twenty panels show portraits. (240, 610) pages forward and (240,
		// 20) pages back, and after three more forward pages the down button is no longer drawn.
		Play.click(458, 66);
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(20, list.GetComponentsInChildren<EnemyPanel>().Length);
		Assert.Equal(6, shown());
		Play.click(240, 610);
		Assert.Equal(0, shown());
		Play.click(240, 20);
		Assert.Equal(6, shown());
		for(int ii = 0; ii < 3; ii++)
			Play.click(240, 610);
		Play.wait(0.02f);
		Assert.False(Play.drawn("button enemyDown"));
		// Closing the list destroys its panels and restarts time. Escape with the list open must
		// close it, not quit.
		Play.click(458, 66);
		Assert.Empty(list.GetComponentsInChildren<EnemyPanel>());
		Assert.Equal(1, Time.timeScale);
		Play.click(458, 66);
		Play.key("escape");
		Assert.Equal(1, Time.timeScale);
		Assert.False(Host.quitted);
	}

	[Fact]
	public void shopAsksAndBillingAnswersUnpaid() {
		Score score = Play.game();
		Play.clear();
		// Declining the 100-coin question keeps the shop at z 3. Accepting the 500-coin one
		// reaches billing, which answers unpaid, so the score stays 200 and the shop closes.
		Play.click(458, 110);
		Play.wait(0.02f);
		Assert.True(Play.drawn("button 100Coins / 100JPY"));
		Play.click(240, 326);
		Play.wait(0.02f);
		Assert.Equal("Buy 100 Coins ?", Play.find<TextMesh>("Title").text);
		Play.click(312, 460);
		Play.wait(0.02f);
		Assert.Equal(3f, GameObject.Find("ShopPanel").transform.localPosition.z);
		Play.click(240, 386);
		Play.wait(0.02f);
		Play.click(168, 460);
		Play.wait(0.02f);
		Assert.Contains("BuyProduct coins_500: unpaid", Play.printed);
		Assert.DoesNotContain(Play.printed, line => line.StartsWith("BuyProduct coins_100"));
		Assert.Equal(200, score.GetPoint());
		Assert.Null(GameObject.Find("ShopPanel"));
	}

	[Fact]
	public void fieldGadgetsMoveItems() {
		Score score = Play.game();
		Play.clear();
		Transform pusher = GameObject.Find("Pusher").transform;
		float pusher_z = pusher.position.z;
		// Balls placed beside PusherBar and Vacuum must be pushed toward +x and pulled toward -x
		// within two frames. The other gadgets must have moved by 1.5 s.
		Transform pushed = (Transform)Object.Instantiate(score.Balls[2], GameObject.Find("PusherBar").transform.position + Vector3.right, Quaternion.identity);
		Transform pulled = (Transform)Object.Instantiate(score.Balls[2], GameObject.Find("Vacuum").transform.position + Vector3.right * 0.5f, Quaternion.identity);
		Play.wait(0.04f);
		Assert.True(pushed.rigidbody.velocity.x > 0);
		Assert.True(pulled.rigidbody.velocity.x < 0);
		Play.wait(1.5f);
		Assert.NotEqual(pusher_z, pusher.position.z);
		Assert.True(GameObject.Find("Hane").transform.localEulerAngles.z > 0);
		Assert.NotEqual(0f, GameObject.Find("NeedleMove").transform.position.x);
		Assert.True(GameObject.Find("MetaBall").rigidbody.velocity.z < 0);
	}

	[Fact]
	public void meshMergerMergesChildMeshes() {
		GameObject merged = new GameObject("Merged");
		MeshMerger merger = merged.AddComponent<MeshMerger>();
		merger.meshFilters = new MeshFilter[0];
		for(int ii = 0; ii < 2; ii++) {
			GameObject part = new GameObject("Part");
			part.transform.parent = merged.transform;
			Mesh mesh = part.AddComponent<MeshFilter>().mesh;
			mesh.vertices = new Vector3[3];
			mesh.normals = new Vector3[3];
			mesh.uv = new Vector2[3];
			mesh.triangles = new[] { 0, 1, 2 };
			part.AddComponent<MeshRenderer>();
		}
		// Each part is one triangle of three vertices. So the merged mesh shifts the second part's
		// indices by 3 and weighs its vertices on bone 1. The parts' own renderers must be
		// switched off, with the skin sharing the first part's material.
		merger.convert();
		SkinnedMeshRenderer skin = merged.GetComponent<SkinnedMeshRenderer>();
		Assert.Equal(new[] { 0, 1, 2, 3, 4, 5 }, skin.sharedMesh.triangles);
		Assert.Equal(1, skin.sharedMesh.boneWeights[5].boneIndex0);
		Assert.Equal(2, skin.bones.Length);
		Assert.False(skin.bones[0].renderer.enabled);
		Assert.Same(skin.bones[0].renderer.material, skin.material);
	}

	[Fact]
	public void pauserRestoresPoseAndMotion() {
		GameObject ball = new GameObject("Ball");
		Pauser pauser = ball.AddComponent<Pauser>();
		ball.AddComponent<Rigidbody>().velocity = new Vector3(4, 5, 6);
		ball.transform.position = new Vector3(1, 2, 3);
		ball.transform.eulerAngles = new Vector3(0, 90, 0);
		SerializationInfo info = new SerializationInfo(typeof(Pauser), new FormatterConverter());
		pauser.GetObjectData(info, new StreamingContext());
		// The chained assignment zeroes position, rotation and velocity, so the asserts pass only
		// if SetObjectData restores all three from info.
		ball.transform.position = ball.transform.eulerAngles = ball.rigidbody.velocity = Vector3.zero;
		pauser.SetObjectData(info, new StreamingContext());
		Assert.Equal(2, ball.transform.position.y);
		Assert.Equal(90, ball.transform.eulerAngles.y);
		Assert.Equal(6, ball.rigidbody.velocity.z);
	}
}
