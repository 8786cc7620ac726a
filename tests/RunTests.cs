/*
 * Drives the whole game through Play, which starts it through the host with a preferences file of
 * its own, then checks what a player would see after scripted waits, clicks, taps, swipes and
 * keys. Each test opens a fresh Play in a using block, so its preferences file is deleted
 * afterwards; saved data is given as key, tab, value lines such as "S_Coins\t5\n". Game time moves
 * only on "wait" lines, so every threshold below is tied to the speeds, delays and block layout
 * the game uses, and changing those will move them. The helpers read state straight from the
 * scene, the MVC model and the singletons.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The run and what it rests on: launch, start, steering, score, pick-ups, chaser, level, obstacles, game over,
/// restart, pause, test buttons, camera, frame counter, screenshot and role sound.
/// </summary>
public class RunTests {
    static Vector3 Velocity(string name) { return GameObject.Find(name).GetComponent<Rigidbody>().velocity; }
    static string Text(string path) { return Play.At<Text>(path).text; }
    /// <summary>
    /// Reads the panel's own active flag, so it reports a panel switched on even while an ancestor
    /// is inactive.
    /// </summary>
    static bool Shown(string panel) { return GameObject.Find("UI").transform.Find(panel).gameObject.activeSelf; }
    static GameState State { get { return Singleton<Game>.Instance.state; } }

    /// <summary>
    /// Runs single frames until done, at most 20 s of game time; returns the log meanwhile.
    /// </summary>
    static string Until(Play play, Func<bool> done) {
        // The condition is checked before each frame: if it already holds, no frame runs and the
        // log is empty. If it never holds, the loop just stops without failing, and the assertions
        // that follow must catch it.
        string log = "";
        for(int i = 0; i < 1200 && !done(); i++) {
            log += play.Do("wait 0.01");
        }
        return log;
    }

    [Fact]
    public void TheSplashShowsFourSecondsThenTheStartScreenAndTheRolesAndDailyResetAreSetUp() {
        using(var play = new Play()) {
            // At 3.9 s the loading logo is still fully opaque; by 5.1 s it is gone, while the
            // start logo is only part way through its fade-in and the button is still hidden; by
            // 6.1 s both are fully shown.
            play.Do("wait 3.9");
            Assert.Equal(1f, Play.At<Image>("UILoading/logo").color.a);
            play.Do("wait 1.2");
            Assert.False(Play.At<Image>("UILoading/logo").gameObject.activeSelf);
            Assert.False(Play.At<Image>("UI/Start/btnStart").gameObject.activeSelf);
            Assert.True(Play.At<Image>("UI/Start/logo").color.a < 1);
            play.Do("wait 1");
            Assert.True(Play.At<Image>("UI/Start/btnStart").gameObject.activeInHierarchy);
            Assert.Equal(1f, Play.At<Image>("UI/Start/logo").color.a);
            string[] roles = Singleton<StaticData>.Instance.PlayerInfo.Values.Select(p => p.name).ToArray();
            Assert.Equal(new[] { "Rabbit", "Cat", "Dog", "Panda" }, roles);
            // Every role, plus the "Lock" entry, must have an atlas sprite under its own name.
            Assert.All(roles.Concat(new[] { "Lock" }), r => Assert.Equal(r, Singleton<Atlas>.Instance.UIRolesSprites[r].name));
            Assert.True(Saver.GetSignIsTime());
            // The gift countdown is saved about a minute ahead of the clock; the 55 to 61 range
            // leaves slack for the time the launch took.
            Assert.InRange(long.Parse(Saver.GetGiftCountDown()) - Saver.GetNowTime(), 55, 61);
            Assert.InRange(long.Parse(Saver.GetUpdateTime()) - Saver.GetNowTime(), 1, 24 * 3600);
        }
        using(var play = new Play()) {
            // Pressed during the splash, the start button fades the start screen out before it is shown.
            play.Do("wait 1", "click UI/Start/btnStart", "wait 6");
            Assert.Equal(1f, Play.At<Image>("UI/Start/logo").color.a);
            Assert.Equal(1f, Play.At<Image>("UI/Start/btnStart").color.a);
        }
    }

    [Fact]
    public void TheStartButtonAndATapStartTheRunTheChaserASecondLaterAndTheMusic() {
        // With run false the start button has been pressed but no tap has been made yet, so the
        // player stands still at z 0.5 and no music plays.
        using(var play = Play.Started(false)) {
            Assert.False(Shown("Start"));
            Assert.Equal(GameState.Wait, State);
            play.Do("wait 1");
            Assert.Equal(0.5f, Play.Player.z);
            Assert.DoesNotContain("BgMusic", Engine.Sounds);
            // After the tap the player is past z 3 within 0.9 s, while the chaser still waits at
            // -3.5; by 1.1 s it has moved.
            play.Do("tap 500 900", "wait 0.9");
            Assert.Equal(GameState.Run, State);
            Assert.True(Play.Player.z > 3);
            Assert.Equal(-3.5f, Play.Chaser.z);
            play.Do("wait 0.2");
            Assert.True(Play.Chaser.z > -3.5f);
            Assert.Contains("BgMusic", Engine.Sounds);
            Assert.Contains("bg_music", Engine.Sounds);
        }
    }

    [Fact]
    public void ASwipeTurnsThePlayerAtTheNextCellCentreAndLaysATurnTileOthersAreRefused() {
        using(var play = Play.Started(false)) {
            // A swipe while the game waits for the first touch starts the run as a tap, and does not steer.
            play.Do("swipe right", "wait 0.5");
            // Had the first swipe steered, x would differ from 4.5; the player only ran forward to
            // z 2.
            Assert.Equal(new Vector3(4.5f, 0, 2f), Play.Player);
            // The second swipe turns at the next cell centre, z 2.5, and lays the right-turn tile
            // on that cell inside a block.
            play.Do("swipe right", "wait 0.5");
            Assert.Equal(2.5f, Play.Player.z);
            Assert.True(Play.Player.x > 5.5f);
            GameObject tile = GameObject.FindGameObjectWithTag("trackRight");
            Assert.Equal(new Vector3(4.5f, 0, 2.5f), tile.transform.position);
            Assert.NotNull(tile.transform.parent.GetComponent<BlockScript>());
            float x = Play.Player.x;
            // While the player runs right, neither a second right swipe nor a left swipe turns it:
            // z stays 2.5, x keeps growing by about 1.6 in 0.5 s, and no further turn tile is
            // laid.
            play.Do("swipe right", "swipe left", "wait 0.5");
            Assert.Equal(2.5f, Play.Player.z);
            Assert.Equal(x + 1.6f, Play.Player.x, 0.05);
            Assert.Single(GameObject.FindGameObjectsWithTag("trackRight"));
            Assert.Empty(GameObject.FindGameObjectsWithTag("trackLeft"));
        }
    }

    [Fact]
    public void EveryCellRunAddsOneToTheScoreOnTheHudAndLaysATrackTile() {
        using(var play = Play.Started()) {
            play.Do("wait 0.8");
            // The player starts at z 0.5, so the whole cells run are the floor of z minus 0.5: at
            // z 3.2 that is 2, with tiles at z 1.5 and 2.5 on the x 4.5 column.
            int cells = (int)(Play.Player.z - 0.5f);
            Assert.True(cells >= 2);
            Assert.Equal(cells, Play.Model.Score);
            Assert.Equal(cells.ToString(), Text("UI/Run/txtScore"));
            var tiles = GameObject.FindGameObjectsWithTag("trackDefult").Select(t => t.transform.position).OrderBy(p => p.z);
            Assert.Equal(Enumerable.Range(1, cells).Select(c => new Vector3(4.5f, 0, c + 0.5f)), tiles);
        }
    }

    [Fact]
    public void ACoinAddsOneSavedCoinAndASlowItemSlowsTheChaserForASecond() {
        // The coin text shows the saved 5 before anything is picked up.
        using(var play = Play.Started(true, "S_Coins\t5\n")) {
            Assert.Equal("5", Text("UI/Run/txtCoin"));
            // By 1.3 s one coin has been taken and saved, and the chaser still runs at its normal
            // 3.3.
            play.Do("wait 1.3");
            Assert.Equal(6, Play.Model.Coin);
            Assert.Equal("6", Text("UI/Run/txtCoin"));
            Assert.Equal(6, Saver.GetCoin());
            Assert.Equal(new Vector3(0, 0, 3.3f), Velocity("Pursuit"));
            // By 1.8 s a slow item has dropped the chaser to 1; one second later it is speeding up
            // again.
            play.Do("wait 0.5");
            Assert.Equal(new Vector3(0, 0, 1), Velocity("Pursuit"));
            play.Do("wait 1");
            Assert.True(Velocity("Pursuit").z > 1);
        }
    }

    [Fact]
    public void TheChaserSpeedsUpWhenEightBehindAndTurnsOnTheTurnTiles() {
        using(var play = Play.Started()) {
            // By 2.9 s the chaser is at least 8 behind and runs at 5; a second later it is back at
            // 3.3.
            play.Do("wait 2.9");
            Assert.True(Play.Player.z - Play.Chaser.z >= 8);
            Assert.Equal(new Vector3(0, 0, 5), Velocity("Pursuit"));
            play.Do("wait 1");
            Assert.Equal(new Vector3(0, 0, 3.3f), Velocity("Pursuit"));
            // After the swipe the chaser follows to the player's turn cell, where z is a whole
            // number plus 0.5, and heads +x at 3.3; the turn tile it used is now tagged trackEnd.
            play.Do("swipe right", "wait 2.5");
            Assert.Equal(Play.Player.z, Play.Chaser.z);
            Assert.Equal(Play.Player.z, (int)Play.Player.z + 0.5f);
            Assert.True(Play.Chaser.x > 5);
            Assert.Equal(new Vector3(3.3f, 0, 0), Velocity("Pursuit"));
            Assert.Equal(new Vector3(4.5f, 0, Play.Player.z), GameObject.FindGameObjectWithTag("trackEnd").transform.position);
        }
    }

    [Fact]
    public void ABlockPassedBy30GoesAndANewOneComes20PastTheFurthest() {
        using(var play = Play.Started()) {
            // Up the column x 5.5, free of obstacles in every block.
            play.Do("wait 0.5", "swipe right", "wait 0.3", "swipe up", "wait 0.4");
            Until(play, () => Play.Player.z > 39.9f);
            // Blocks sit 20 apart from z 10. Once the player passes z 40, the block at z 10 is 30
            // behind and is removed, and a new one appears at 90 + 20 = 110, so the list of
            // targets keeps five entries.
            Assert.Equal(new[] { 10f, 30, 50, 70, 90 }, GameObject.FindGameObjectsWithTag("blockTag").Select(b => b.transform.position.z).OrderBy(z => z));
            play.Do("wait 0.2");
            Assert.Equal(new[] { 30f, 50, 70, 90, 110 }, GameObject.FindGameObjectsWithTag("blockTag").Select(b => b.transform.position.z).OrderBy(z => z));
            Assert.Equal(5, GameObject.Find("BlockManager").GetComponent<BlockManager>().TotalTargets.Count);
        }
    }

    [Fact]
    public void RunningIntoTheWallStopsThePlayerAtItsCellCentre() {
        using(var play = Play.Started()) {
            // Running straight ahead, the player meets a wall in the first block at cell z 12 and
            // stops at the centre of cell 11, at z 11.5, while the state stays Run.
            play.Do("wait 4.2");
            Assert.Equal(GameState.Run, State);
            Assert.Equal(new Vector3(4.5f, 0, 11.5f), Play.Player);
            Assert.Equal(Vector3.zero, Velocity("Player"));
        }
    }

    [Fact]
    public void CaughtTheCameraShakesThenTheEndScreenShowsScoreBestAndCoinsAndEverySecondEndAnAd() {
        // The saved best score is 3 and there are 2 saved coins.
        using(var play = Play.Started(true, "S_HiScore\t3\nS_Coins\t2\n")) {
            string log = Until(play, () => State == GameState.End);
            // The camera's resting place behind the player: x 4.75, height 12, 8.5 behind in z.
            Vector3 rest = new Vector3(4.75f, 12, Play.Player.z - 8.5f);
            // 0.3 s after being caught, the camera is away from its rest and the end screen is not
            // up yet; by 1 s the screen is shown and the camera is back at rest.
            log += play.Do("wait 0.3");
            Assert.NotEqual(rest, Camera.main.transform.position);
            Assert.False(Shown("End"));
            log += play.Do("wait 0.7");
            int score = Play.Model.Score;
            Assert.True(Shown("End"));
            Assert.Equal(rest, Camera.main.transform.position);
            Assert.Equal(score.ToString(), Text("UI/End/txtScore"));
            Assert.Equal("最佳:" + score, Text("UI/End/txtHiScore"));
            // The end screen's best equals this run's score, so the run must score at least the
            // saved 3. The coin total of 3 is the 2 saved plus one picked up on the way.
            Assert.Equal(score, Saver.GetHiScore());
            Assert.Equal("3", Text("UI/End/txtCoin"));
            // The first end shows no interstitial; the second end, after a restart, does.
            Assert.DoesNotContain("ShowInterstitial   :end", log);
            play.Do("click UI/End/btnRestart", "click UI/Start/btnStart", "wait 1", "tap 500 900");
            log = Until(play, () => State == GameState.End) + play.Do("wait 1");
            Assert.Contains("ShowInterstitial   :end", log);
        }
    }

    [Fact]
    public void RestartLoadsTheSceneAgainRegistersItsViewsAndANewRunStarts() {
        using(var play = Play.Started()) {
            play.Do("wait 1");
            UIStart old = Play.At<UIStart>("UI/Start");
            play.Do("click UI/Test/btnRestart");
            // The old view has been destroyed by the reload, so the Unity object converts to
            // false.
            Assert.False(old);
            // The reloaded scene's views replace the old ones in the MVC registry under the same
            // keys.
            Assert.Same(Play.At<UIStart>("UI/Start"), MVC.Views["V_UIStart"]);
            Assert.Same(Play.At<UIRun>("UI/Run"), MVC.Views["V_UIRun"]);
            Assert.Equal(new Vector3(4.5f, 0, 0.5f), Play.Player);
            Assert.Equal(0, Play.Model.Score);
            play.Do("click UI/Start/btnStart", "wait 1", "tap 500 900", "wait 0.8");
            Assert.Equal(GameState.Run, State);
            Assert.True(Play.Player.z > 2.5f);
            Assert.Equal(Play.Model.Score.ToString(), Text("UI/Run/txtScore"));
        }
    }

    [Fact]
    public void PauseDuringARunStopsTimeAndBothRunnersAndResumeGoesOnAtTheirSpeed() {
        using(var play = Play.Started(false)) {
            // Pause before the first tap opens no pause panel.
            play.Do("click UI/Run/btnPause");
            Assert.False(Shown("Pause"));
            play.Do("tap 500 900", "wait 1.2");
            Vector3 player = Play.Player, chaser = Play.Chaser, vp = Velocity("Player"), vc = Velocity("Pursuit");
            // During a run, pause sets the time scale to 0 and zeroes both velocities, and one
            // more second of waiting moves no one. Resume gives back the exact velocities taken
            // before the pause.
            play.Do("click UI/Run/btnPause", "wait 1");
            Assert.True(Shown("Pause"));
            Assert.Equal(0, Time.timeScale);
            Assert.Equal(Vector3.zero, Velocity("Player"));
            Assert.Equal(Vector3.zero, Velocity("Pursuit"));
            Assert.Equal(player, Play.Player);
            Assert.Equal(chaser, Play.Chaser);
            play.Do("click UI/Pause/btnResume", "wait 0.1");
            Assert.False(Shown("Pause"));
            Assert.Equal(1, Time.timeScale);
            Assert.Equal(vp, Velocity("Player"));
            Assert.Equal(vc, Velocity("Pursuit"));
            Assert.True(Play.Player.z > player.z);
        }
    }

    [Fact]
    public void APauseDuringATurnResumesWithThePlayerRunningTheNewWay() {
        using(var play = Play.Started()) {
            // The pause comes right after the swipe, during the turn. After resume the player is
            // on row z 2.5 and runs +x at 3.
            play.Do("wait 0.5", "swipe right", "click UI/Run/btnPause", "wait 1", "click UI/Pause/btnResume", "wait 1");
            Assert.Equal(2.5f, Play.Player.z);
            Assert.Equal(new Vector3(3, 0, 0), Velocity("Player"));
        }
    }

    [Fact]
    public void TestButtonsAddScoreCoinAndAPooledBlockThatRestartReturnsToThePool() {
        // The test buttons work with no run started: score goes 0 to 1, and the saved coins 4 to
        // 5.
        using(var play = Play.Started(false, "S_Coins\t4\n")) {
            play.Do("click UI/Test/btnAddScore", "click UI/Test/btnAddCoin", "click UI/Test/btnAddBlock");
            Assert.Equal("1", Text("UI/Run/txtScore"));
            Assert.Equal("5", Text("UI/Run/txtCoin"));
            Assert.Equal(5, Saver.GetCoin());
            // The added block is a clone of one of five block prefabs, placed at the origin under
            // ItemManager.
            Transform block = Play.At<Transform>("ItemManager").GetChild(0);
            Assert.Matches(@"^Block[0-4]\(Clone\)$", block.name);
            Assert.Equal(Vector3.zero, block.localPosition);
            play.Do("click UI/Test/btnRestart");
            // Restart does not destroy the block: it stays alive but inactive under the pool, and
            // ItemManager is left empty.
            Assert.True(block);
            Assert.False(block.gameObject.activeSelf);
            Assert.Same(Singleton<ObjectPool>.Instance.transform, block.parent);
            Assert.Equal(0, Play.At<Transform>("ItemManager").childCount);
        }
    }

    [Fact]
    public void TheCameraFollowsThePlayerAndWidensAsTheChaserFallsBehind() {
        using(var play = Play.Started()) {
            float rest = Camera.main.fieldOfView;
            play.Do("wait 0.9");
            // The camera keeps 8.5 behind the player in z.
            Assert.Equal(Play.Player.z - 8.5f, Camera.main.transform.position.z, 0.1);
            float gap = Play.Player.z - Play.Chaser.z;
            Assert.True(gap > 6);
            // The field of view widens one degree for each unit of gap over 5: with a gap of 7 it
            // is the resting value plus 2.
            Assert.Equal(rest + gap - 5, Camera.main.fieldOfView, 0.1);
        }
    }

    [Fact]
    public void TheFrameCounterShowsTheFramesPerSecond() {
        using(var play = new Play()) {
            // The host's "show" lists the on-screen labels, and the frame counter label must read
            // exactly "label:  60.00", with two spaces.
            Assert.Contains("label:  60.00", play.Do("wait 2", "show"));
        }
    }

    [Fact]
    public void KeyAWritesANumberedScreenshot() {
        using(var play = Play.Started(false)) {
            string[] files = { "sreen0.png", "sreen1.png" };
            try {
                // Each press writes the next numbered file in the working directory, starting from
                // 0.
                play.Do("key A", "key A");
                Assert.All(files, f => Assert.True(File.Exists(f)));
            } finally {
                // The files are removed even when the assertion fails, so a later run does not
                // find stale files.
                Array.ForEach(files, File.Delete);
            }
        }
    }

    [Fact]
    public void TheRunAnimationEventPlaysTheRoleSound() {
        using(Play.Started()) {
            // The running animation may already have played the sound, so only the one extra play
            // caused by the message is counted.
            int played = Engine.Sounds.Count(s => s == "role_mobile");
            GameObject.Find("playerGuadian").SendMessage("enventCallBack");
            Assert.Equal(played + 1, Engine.Sounds.Count(s => s == "role_mobile"));
        }
    }

    [Fact]
    public void ATurnAskedDuringATurnIsRefusedAndTakenOnceItEnds() {
        using(var play = Play.Started()) {
            var me = Play.At<Me_Player>("playerGuadian/Player");
            play.Do("wait 0.5");
            // While the right turn is under way, the up request is refused: 0.3 s later the player
            // is on row z 2.5, heading right past x 4.7.
            me.changDirection(DirectMenu.DIRECT_RIGHT);
            me.changDirection(DirectMenu.DIRECT_UP);
            play.Do("wait 0.3");
            Assert.Equal(2.5f, Play.Player.z);
            Assert.True(Play.Player.x > 4.7f);
            // Asked again after the turn, up is taken at the next cell centre, x 5.5.
            me.changDirection(DirectMenu.DIRECT_UP);
            play.Do("wait 0.5");
            Assert.Equal(5.5f, Play.Player.x);
            Assert.True(Play.Player.z > 3);
        }
    }

    [Fact]
    public void ABlockMapsCellsFromItsPositionReadsObstaclesAndCellsOutsideItsGridAsFree() {
        using(Play.Started(false)) {
            var blocks = GameObject.FindGameObjectsWithTag("blockTag").Select(b => b.GetComponent<BlockScript>()).ToList();
            foreach(BlockScript block in blocks) {
                foreach(Transform wall in block.transform.Cast<Transform>().Where(c => c.tag == "Floor_no")) {
                    // A wall's world x and z, truncated, are the cell that isHasObs is asked for.
                    Assert.True(block.isHasObs((int)wall.position.x, (int)wall.position.z));
                }
            }
            // For the block at z 10, cell (4, 12) holds a wall, while (4, 11) and (4, 6) do not.
            // Cells beyond its grid on any side, such as x -1 or 10 and z -1 or 20, read as free.
            BlockScript first = blocks.Single(b => b.transform.position.z == 10);
            Assert.True(first.isHasObs(4, 12));
            Assert.False(first.isHasObs(4, 11));
            Assert.False(first.isHasObs(4, 6));
            Assert.False(first.isHasObs(-1, 12));
            Assert.False(first.isHasObs(10, 12));
            Assert.False(first.isHasObs(4, -1));
            Assert.False(first.isHasObs(4, 20));
            // Cell (4, 20) lays no default tile in any block through addTrack, but a left tile
            // through addTrack2 lands once, at (4.5, 0, 20.5), under the block at z 30.
            blocks.ForEach(b => b.addTrack(4, 20, TrackType.TRACK_DEFULT));
            blocks.ForEach(b => b.addTrack2(4, 20, TrackType.TRACK_LEFT));
            Transform tile = GameObject.FindGameObjectsWithTag("trackLeft").Single().transform;
            Assert.Equal(new Vector3(4.5f, 0, 20.5f), tile.position);
            Assert.Equal(30, tile.parent.position.z);
            Assert.Empty(GameObject.FindGameObjectsWithTag("trackDefult"));
        }
    }

    [Fact]
    public void ASlowingAskedDuringTheChasersTurnTakesEffectWhenTheTurnEnds() {
        using(var play = Play.Started()) {
            play.Do("wait 0.5", "swipe right", "wait 0.3");
            GameObject tile = GameObject.FindGameObjectWithTag("trackRight");
            // Once the turn tile is tagged trackEnd, the chaser is still heading +z at 3.3, so the
            // slowing is held back. 0.4 s later it has turned on row 2.5 and runs +x at 1, and a
            // second after that it is back at 3.3.
            Until(play, () => tile.tag == "trackEnd");
            var chaser = Play.At<pursuitScript>("Pursuit");
            chaser.ReduceSpeed();
            Assert.Equal(new Vector3(0, 0, 3.3f), Velocity("Pursuit"));
            play.Do("wait 0.4");
            Assert.Equal(new Vector3(1, 0, 0), Velocity("Pursuit"));
            Assert.Equal(2.5f, Play.Chaser.z);
            play.Do("wait 1");
            Assert.Equal(new Vector3(3.3f, 0, 0), Velocity("Pursuit"));
        }
    }

    [Fact]
    public void LoadDataKeysRowsByTheirFirstFieldUnderTheHeaderAndSkipsShortLines() {
        // Needs no running game: rows are keyed "1" to "5", and each row maps a header name to its
        // field.
        var rows = DataTools.LoadData("", "PlayerInfo");
        Assert.Equal(new[] { "1", "2", "3", "4", "5" }, rows.Keys);
        Assert.Equal("3", rows["3"]["ID"]);
        Assert.Equal("Dog", rows["3"]["Name"]);
    }

    [Fact]
    public void TheLastRowOfTheRoleTableIsTheLockNotARole() {
        using(new Play()) {
            // Of the five table rows, the first four are roles, keyed 1 to 4, and the fifth is the
            // lock, with id -1.
            Assert.Equal(new[] { 1, 2, 3, 4 }, Singleton<StaticData>.Instance.PlayerInfo.Keys);
            PlayerInfo locked = Singleton<StaticData>.Instance.GetPlayerLock();
            Assert.Equal(-1, locked.id);
            Assert.Equal("Lock", locked.name);
        }
    }

    [Fact]
    public void AViewRegisteredUnderATakenNameReplacesTheOldOne() {
        using(Play.Started(false)) {
            UIRun old = MVC.GetView<UIRun>();
            Assert.Same(Play.At<UIRun>("UI/Run"), old);
            // A view type that was never registered gives null.
            Assert.Null(MVC.GetView<UILoading>());
            int count = MVC.Views.Count;
            var view = new GameObject("Run2").AddComponent<UIRun>();
            view.texScore = view.gameObject.AddComponent<Text>();
            // The new UIRun takes the old one's key: the score event reaches only the new view,
            // and the view count stays the same.
            MVC.RegisterView(view);
            MVC.SendEvent("EV_UpdateScore", 7);
            Assert.Equal("7", view.texScore.text);
            Assert.Equal("0", old.texScore.text);
            Assert.Same(view, MVC.GetView<UIRun>());
            Assert.Equal(count, MVC.Views.Count);
        }
    }

    [Fact]
    public void TheBestScoreOnlyRises() {
        using(new Play("S_HiScore\t50\n")) {
            // A value below the saved best of 50 leaves 50 saved; 70 replaces it.
            Play.Model.HiScore = 30;
            Assert.Equal(50, Saver.GetHiScore());
            Play.Model.HiScore = 70;
            Assert.Equal(70, Saver.GetHiScore());
        }
    }
}
