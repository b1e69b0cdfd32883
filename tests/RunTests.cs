/*
 * Plays the Infinite run through Commands and Host frames and checks GM's static state, the
 * runner, tiles, canvases, sounds and saves. Timings are seconds of wait after Button_Click_Start.
 * With the tutorial not yet passed the run begins on tile10, so obstacles come at fixed times: a
 * jump at 5.6 s clears the first one, and running on without jumping, as Crash does, ends the run.
 * Some tests set GM statics or the runner's position by hand to reach a state quickly. Loops that
 * wait for a condition cap their frames, so a broken feature fails an assertion instead of
 * hanging.
 */
using System.Linq;
using AppAdvisory.SharingSystem;
using UnityEngine;
using UnityEngine.UI;
using VacuumShaders.CurvedWorld;
using Xunit;

// The run: start, track, bends, lanes, jump and slide, gems, power-ups, obstacles, thirst, revive, restart, pause.
public class RunTests : Game
{
    [Fact]
    public void StartSpawnsTwoTilesAndRunsForward()
    {
        // Start places tile10 and tile11 84 units apart, at z 35.2 and 119.2.
        Do("click Button_Click_Start");
        Assert.Equal(35.2f, GameObject.Find("tile10(Clone)").transform.position.z, 3);
        Assert.Equal(119.2f, GameObject.Find("tile11(Clone)").transform.position.z, 3);
        Assert.Equal(1, Alpha("ingameCanvas"));
        Assert.Equal(0, Alpha("mainmenuCanvas"));
        Assert.True(Part<AudioSource>("gameMusic").isPlaying);
        Do("wait 1");
        // After one second the runner is between z 11.5 and 13, and the score is its distance over
        // 15: z 12 gives 0.8.
        Assert.InRange(Runner.transform.position.z, 11.5f, 13);
        Assert.True(GM.gameSpeed > 12);
        Assert.Equal(Runner.transform.position.z / 15, GM.score, 1);
    }

    [Fact]
    public void FarEnoughSpawnsTheNextTileAndRetiresTheOldest()
    {
        Do("click Button_Click_Start");
        // Moving the runner to z 130 makes the next two frames spawn tile0 at 203.2, another 84
        // on, and remove tile10.
        Runner.transform.position = new Vector3(0, 0.5f, 130);
        Do("frames 2");
        Assert.NotNull(GameObject.Find("tile0(Clone)"));
        Assert.Null(GameObject.Find("tile10(Clone)"));
        Assert.Equal(203.2f, GameObject.Find("tile0(Clone)").transform.position.z, 3);
    }

    [Fact]
    public void TilesStartWithTheTutorialUntilItIsPassed()
    {
        Do("click Button_Click_Start");
        Assert.NotNull(GameObject.Find("tile10(Clone)"));
        // Once the tutorial is passed, Start lays two consecutive tiles whose first index lies
        // between 0 and 4; the range 0..11 covers every tile name checked.
        PlayerPrefs.SetInt("passedTutorial", 1);
        Launch();
        Do("click Button_Click_Start");
        var tiles = Enumerable.Range(0, 12).Where(i => GameObject.Find("tile" + i + "(Clone)") != null).ToArray();
        Assert.Equal(2, tiles.Length);
        Assert.InRange(tiles[0], 0, 4);
        Assert.Equal(tiles[0] + 1, tiles[1]);
    }

    [Fact]
    public void BendsChangeEveryTenSecondsIntoCurvedWorld()
    {
        var gm = Find<GM>();
        Do("click Button_Click_Start");
        // Immunity keeps obstacles from ending the run during the ten-second wait.
        GM.immunity = true;
        Assert.InRange(gm.bendPos, 1, 2);
        // Bend 1 gives a bend X of -4 and a negative Y within two seconds.
        gm.bendPos = 1;
        Do("wait 2");
        Assert.Equal(-4, CurvedWorld_Controller.get._V_CW_Bend_X);
        Assert.True(CurvedWorld_Controller.get._V_CW_Bend_Y < 0);
        // The bend set by hand still holds 9 s after start and is replaced by 1 or 2 by 10.2 s.
        gm.bendPos = 0;
        Do("wait 7");
        Assert.Equal(0, gm.bendPos);
        Do("wait 1.2");
        Assert.InRange(gm.bendPos, 1, 2);
    }

    [Fact]
    public void LanesMoveByKeysAndSwipesNoFurtherThanTheOuterOnes()
    {
        // Lane 1 is the leftmost, at x -2 once the 0.8 s move ends; a further key or swipe left
        // leaves it there.
        Do("click Button_Click_Start", "key LeftArrow", "wait 0.8");
        Assert.Equal(1, Runner.laneNum);
        Assert.Equal(-2, Runner.transform.position.x, 1);
        Do("key LeftArrow", "swipe left");
        Assert.Equal(1, Runner.laneNum);
        // From lane 1, one swipe and one key reach lane 3; the remaining key and swipe stay there,
        // at x 2.
        Do("swipe right", "key RightArrow", "key RightArrow", "swipe right", "wait 0.8");
        Assert.Equal(3, Runner.laneNum);
        Assert.Equal(2, Runner.transform.position.x, 1);
    }

    [Fact]
    public void JumpOnlyFromTheGroundAndSlideUnderLethalHigh()
    {
        Do("click Button_Click_Start", "wait 5.6", "key UpArrow", "wait 0.5");
        Assert.False(Runner.grounded);
        float rising = Runner.rb.velocity.y;
        // A key or swipe up in the air does not jump again: the vertical velocity only falls.
        Do("key UpArrow", "swipe up");
        Assert.True(Runner.rb.velocity.y < rising);
        Do("wait 1.2");
        Assert.True(Runner.grounded);
        Assert.Equal(0.5f, Runner.transform.position.y, 2);
        Assert.Equal(1, GM.jumpedObstacle);
        // Sliding swaps the capsule collider for the box one; after passing under the obstacle the
        // capsule returns and the run goes on.
        Do("wait 0.6", "key DownArrow");
        Assert.True(Runner.box.enabled);
        Assert.False(Runner.capsule.enabled);
        Do("wait 1");
        Assert.Equal(1, GM.slidedObstacle);
        Assert.True(Runner.capsule.enabled);
        Assert.True(GM.gameActive);
        // A swipe up jumps as the key does, above y 1 within 0.2 s.
        Do("swipe up", "wait 0.2");
        Assert.True(Runner.transform.position.y > 1);
    }

    [Fact]
    public void GemAddsOneRefillsThirstAndExplodes()
    {
        Do("click Button_Click_Start");
        var tile = GameObject.Find("tile10(Clone)");
        int lying = tile.GetComponentsInChildren<gemManager>().Length;
        float thirst = GM.thirst;
        // Thirst is read before each frame, so after the loop it holds the value from just before
        // the pickup frame, and the difference is one pickup's refill net of that frame's drain.
        for (int frame = 0; frame < 200 && Gems == 0; frame++)
        {
            thirst = GM.thirst;
            Host.Frame();
        }
        Assert.Equal(1, Gems);
        Assert.Equal(0.048f, GM.thirst - thirst, 3);
        Assert.True(Find<scoreScaler>().GetComponent<Animator>().GetBool("go"));
        Assert.True(Part<AudioSource>("coinSound").isPlaying);
        // The gem leaves its tile one frame after the pickup; its explosion still exists 1.9 s
        // later and is gone 0.1 s after that.
        var explosion = GameObject.Find("gemExplosion(Clone)").GetComponent<destroyObject>();
        Do("frames 1");
        Assert.Equal(lying - 1, tile.GetComponentsInChildren<gemManager>().Length);
        Do("wait 1.9");
        Assert.Contains(explosion, UnityEngine.Object.FindObjectsOfType<destroyObject>());
        Do("wait 0.1");
        Assert.DoesNotContain(explosion, UnityEngine.Object.FindObjectsOfType<destroyObject>());
    }

    [Fact]
    public void DoubleGemsCountTwoAndRefillMore()
    {
        Do("click Button_Click_Start", "wait 2.5");
        // With double switched on by hand, the next gem counts 2 and nets +0.098 thirst instead of
        // 0.048.
        GM.doublePowerActivated = true;
        float thirst = GM.thirst;
        for (int frame = 0; frame < 200 && Gems == 0; frame++)
        {
            thirst = GM.thirst;
            Host.Frame();
        }
        Assert.Equal(2, Gems);
        Assert.Equal(2, GM.gemsSession);
        Assert.Equal(0.098f, GM.thirst - thirst, 3);
    }

    [Fact]
    public void MagnetPullsNearGemsForLevelPlusTwoSeconds()
    {
        // Moving left reaches a magnet by 3.2 s. With the default magnet level 1 it lasts 1 + 2 =
        // 3 s: still on 2.6 s after this check, off 3.0 s after.
        Do("click Button_Click_Start", "key LeftArrow", "wait 3.2");
        Assert.True(GM.magnetPowerActivated);
        Assert.Equal(1, Alpha("magnetCanvas"));
        Assert.True(Part<AudioSource>("powerupSound").isPlaying);
        Do("wait 0.8");
        Assert.True(Gems > 0);
        Do("wait 1.8");
        Assert.True(GM.magnetPowerActivated);
        Do("wait 0.4");
        Assert.False(GM.magnetPowerActivated);
        Assert.Equal(0, Alpha("magnetCanvas"));
    }

    [Fact]
    public void DoubleLastsLevelPlusTwoSeconds()
    {
        Do("click Button_Click_Start", "key RightArrow");
        Until(() => GM.doublePowerActivated, 4);
        Assert.Equal(1, Alpha("doubleCanvas"));
        // Double holds 2.9 s after it starts and is off by 3.1 s, matching level 1 plus 2.
        Do("wait 2.9");
        Assert.True(GM.doublePowerActivated);
        Do("wait 0.2");
        Assert.False(GM.doublePowerActivated);
        Assert.Equal(0, Alpha("doubleCanvas"));
    }

    [Fact]
    public void BoostRunsAtThirteenForOneSecond()
    {
        Do("click Button_Click_Start");
        Until(() => GM.boosting, 6);
        Assert.True(Runner.boostParticles.isPlaying);
        // The frame after the boost starts, speed is exactly 13; after 1.02 s the boost and its
        // particles have stopped and speed is below 13.
        Do("frames 1");
        Assert.Equal(13, GM.gameSpeed);
        Do("wait 1.02");
        Assert.False(GM.boosting);
        Assert.False(Runner.boostParticles.isPlaying);
        Assert.True(GM.gameSpeed < 13);
    }

    [Fact]
    public void LethalHighEndsTheRunAfterTheReviveWindow()
    {
        // Jumping the first obstacle but not sliding under the next opens the revive window: speed
        // 0, revive canvas shown, no game over yet.
        Do("click Button_Click_Start", "wait 5.6", "key UpArrow", "wait 3");
        Assert.True(GM.tempgameOver);
        Assert.False(GM.gameOver);
        Assert.Equal(0, GM.gameSpeed);
        Assert.Equal(1, Alpha("tempgameoverCanvas"));
        // 1.5 s later comes the full game over; with no highscore saved the score becomes the new
        // one, and the share screenshot and button follow.
        Do("wait 1.5");
        Assert.True(GM.gameOver);
        Assert.Equal(1, Alpha("gameoverCanvas"));
        Assert.Equal(0, Alpha("tempgameoverCanvas"));
        Assert.Equal("NEW HIGHSCORE!", Part<Text>("congratsText").text);
        Assert.Equal(GM.score, PlayerPrefs.GetFloat("HighscoreKey"));
        Assert.Equal(GM.score.ToString("F1"), Part<Text>("gameoverscoreText").text);
        Assert.True(VSSHARE.screenshotTaken);
        Assert.True(VSSHARE.shareButtonShown);
    }

    [Fact]
    public void BelowTheHighscoreAMessageAndNoNewHighscore()
    {
        // A saved highscore of 1000 is out of reach, so a crash message shows and the save stays.
        PlayerPrefs.SetFloat("HighscoreKey", 1000);
        Crash();
        Do("wait 1.6");
        Assert.True(GM.gameOver);
        Assert.Contains(Part<Text>("congratsText").text, new[] { "Ouch! That hurt!", "Better luck next time!", "I hate ultras", "Next time I'll be more careful" });
        Assert.Equal(1000, PlayerPrefs.GetFloat("HighscoreKey"));
    }

    [Fact]
    public void ThirstDrainsShowsBelowPointFourAndEndsTheRunAtZero()
    {
        // The saved 1000 keeps the new-highscore text out of the game over, so a thirst message
        // shows.
        PlayerPrefs.SetFloat("HighscoreKey", 1000);
        Do("click Button_Click_Start", "wait 1");
        Assert.True(GM.thirst < 0.95f);
        Assert.Equal(0, Alpha("thirstCanvas"));
        // Thirst 0.05 shows the thirst canvas with its fill following thirst; 0.5 hides it again.
        GM.thirst = 0.05f;
        Do("frames 1");
        Assert.Equal(1, Alpha("thirstCanvas"));
        Assert.True(cornerScaler.cornerAnim.GetBool("go"));
        Assert.Equal(GM.thirst, Part<Image>("thirstTimer").fillAmount, 2);
        GM.thirst = 0.5f;
        Do("frames 1");
        Assert.Equal(0, Alpha("thirstCanvas"));
        GM.thirst = 0.05f;
        // 0.05 drains to zero within 0.6 s, opening the revive window; 1.6 s more gives the game
        // over.
        Do("wait 0.6");
        Assert.True(GM.tempgameOver);
        Do("wait 1.6");
        Assert.True(GM.gameOver);
        Assert.Contains(Part<Text>("congratsText").text, new[] { "Wow I'm thirsty", "I should stay hydrated next time", "I need more water!", "Water would be great!" });
    }

    [Fact]
    public void ThirstEndsTheRunAgainAfterAThirstDeathAndRestart()
    {
        Do("click Button_Click_Start", "wait 1");
        GM.thirst = 0.05f;
        Do("wait 2.2");
        Assert.True(GM.gameOver);
        // After a thirst death and restart, thirst must drain again and end the second run the
        // same way.
        Do("click Button_Click_Restart", "wait 1");
        Assert.True(GM.gameActive && !GM.tempgameOver);
        GM.thirst = 0.05f;
        Do("wait 0.6");
        Assert.True(GM.tempgameOver);
        Do("wait 1.6");
        Assert.True(GM.gameOver);
    }

    [Fact]
    public void ReviveForTwoHundredGemsGoesOnImmuneAndBlinking()
    {
        // With 250 gems the revive takes 200, leaving 50 plus the gems picked up this run.
        PlayerPrefs.SetInt("GemKey", 250);
        Crash();
        float z = Runner.transform.position.z;
        Do("click Button_Click_ExtraLife");
        Assert.Equal(50 + GM.gemsSession, Gems);
        // Reviving makes the runner immune, refills thirst to 1 and hides its skinned mesh.
        Assert.True(GM.immunity);
        Assert.Equal(1, GM.thirst, 2);
        Assert.NotNull(Runner.GetComponentInChildren<SkinnedMeshRenderer>());
        Assert.False(Runner.skinMeshes.Cast<SkinnedMeshRenderer>().Single().enabled);
        // Immunity carries the runner more than 10 units past the crash; it ends within 3.1 s,
        // after which thirst can end the run.
        Do("wait 2");
        Assert.True(Runner.transform.position.z > z + 10);
        Assert.False(GM.gameOver);
        Do("wait 1.1");
        Assert.False(GM.immunity);
        GM.thirst = 0.05f;
        Do("wait 0.6");
        Assert.True(GM.gameOver);
        Assert.True(VSSHARE.screenshotTaken);
    }

    [Fact]
    public void ReviveWithFewerThanTwoHundredGemsChangesNothing()
    {
        // 150 gems are below the 200 price, so the click changes nothing and the game over still
        // comes.
        PlayerPrefs.SetInt("GemKey", 150);
        Crash();
        int gems = Gems;
        Do("click Button_Click_ExtraLife");
        Assert.Equal(gems, Gems);
        Assert.False(GM.immunity);
        Assert.False(GM.gameActive);
        Do("wait 1.6");
        Assert.True(GM.gameOver);
    }

    [Fact]
    public void RestartRunsByItselfAndHomeStaysInTheMenu()
    {
        Crash();
        Do("wait 1.6", "click Button_Click_Restart");
        // Restart does not start at once: 0.2 s later the run has not started but the menu is
        // hidden; by 0.6 s it runs.
        Do("wait 0.2");
        Assert.False(GM.gameStart);
        Assert.Equal(0, Alpha("mainmenuCanvas"));
        Do("wait 0.4");
        Assert.True(GM.gameStart);
        Assert.True(GM.gameActive);
        Assert.Equal(1, Alpha("ingameCanvas"));
        // Home returns to the menu with the runner back at its launch z of -0.2.
        Do("click Button_Click_InfiniteHome", "wait 1");
        Assert.False(GM.gameStart);
        Assert.Equal(1, Alpha("mainmenuCanvas"));
        Assert.Equal(-0.2f, Runner.transform.position.z, 2);
    }

    [Fact]
    public void PauseStopsRunnerAndScoreUntilUnpause()
    {
        Do("click Button_Click_Start", "wait 1", "click Button_Click_Pause");
        Assert.Equal(1, Alpha("pauseCanvas"));
        // During a second of pause neither position nor score moves; a second after unpausing the
        // runner has gone more than 10 further.
        float z = Runner.transform.position.z, score = GM.score;
        Do("wait 1");
        Assert.Equal(z, Runner.transform.position.z);
        Assert.Equal(score, GM.score);
        Do("click Button_Click_unPause", "wait 1");
        Assert.Equal(0, Alpha("pauseCanvas"));
        Assert.True(Runner.transform.position.z > z + 10);
        Assert.True(GM.score > score);
    }

    [Fact]
    public void TutorialArrowsAndFinishThenTilesFromZero()
    {
        Do("click Button_Click_Start", "wait 5");
        var arrow = Find<arrowScript>().GetComponent<Animator>();
        // The up arrow is not set at 5 s and is set by 5.8 s, just before the first jump point.
        Assert.False(arrow.GetBool("up"));
        Do("wait 0.8");
        Assert.True(arrow.GetBool("up"));
        // From z 195 the runner finishes the tutorial within a second: passedTutorial is saved and
        // tile0 follows.
        Runner.transform.position = new Vector3(0, 0.5f, 195);
        Do("wait 1");
        Assert.Equal(1, PlayerPrefs.GetInt("passedTutorial"));
        Assert.NotNull(GameObject.Find("tile0(Clone)"));
    }
}
