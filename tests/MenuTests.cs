/*
 * Drives the menus the way a player would, through Commands: clicks name a button's handler
 * method, and keys, focus and quit go through the host. Each test then reads canvas alphas,
 * enabled cameras, texts, saved PlayerPrefs and static fields. Game's constructor clears saves and
 * loads the Infinite scene before each test, so every test starts at the main menu with no gems.
 * Tests that need gems or saves write PlayerPrefs first, and call Launch where startup must read
 * them. Printed captures the console when the result to check is a printed message.
 */
using System.Linq;
using AppAdvisory.SharingSystem;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The menus: launch, settings, shop, character shop, upgrades, debug keys, buckles, extras, levels, saves, application, share.
public class MenuTests : Game
{
    /// <summary>
    /// Both read the scene at call time, so after a click that rebuilds objects they find the new
    /// ones; Label reads the Text on the object named after the button plus "Text".
    /// </summary>
    static camCharacterSelector Selector => Find<camCharacterSelector>();
    static string Label(string button) => Part<Text>(button + "Text").text;

    [Fact]
    public void LaunchShowsTheMainMenuWithTheSelectedCharacter()
    {
        Assert.Equal(1, Alpha("mainmenuCanvas"));
        Assert.All(new[] { "ingameCanvas", "gameoverCanvas", "tempgameoverCanvas", "shopCanvas", "settingsCanvas", "pauseCanvas" }, c => Assert.Equal(0, Alpha(c)));
        // With no CharacterKey saved the first character is built; "(Clone)" is the suffix Unity
        // gives an instantiated copy.
        Assert.Equal("character1(Clone)", Runner.gameObject.name);
        // Positions compare as printed strings, so float noise below the printed precision does
        // not fail the test.
        Assert.Equal(new Vector3(0, 0.5f, -0.2f).ToString(), Runner.transform.position.ToString());
        Assert.Equal("BEST  0.0 km", Part<Text>("mainmenuhighscoreText").text);
        Assert.Equal("0", Find<canvasManager>().gemsText.text);
        var menuMusic = Part<AudioSource>("menuMusic");
        Assert.True(menuMusic.isPlaying && !menuMusic.mute);
        // The saves are written before Launch reloads the scene, so startup reads the third
        // character and the music switched off.
        PlayerPrefs.SetInt("CharacterKey", 3);
        PlayerPrefs.SetInt("musicActivated", 0);
        Launch();
        Assert.Equal("character3(Clone)", Runner.gameObject.name);
        Assert.True(Part<AudioSource>("menuMusic").mute);
    }

    [Fact]
    public void SettingsOpenAndBackAndMusicToggleIsRemembered()
    {
        Do("click Button_Click_Settings");
        Assert.Equal(1, Alpha("settingsCanvas"));
        Assert.Equal(0, Alpha("mainmenuCanvas"));
        // One click both mutes the menu music and unchecks the toggle.
        Do("click Button_ToggleMusic");
        Assert.True(Part<AudioSource>("menuMusic").mute);
        Assert.False(Part<Toggle>("musicToggle").isOn);
        Do("click Button_Click_SettingsBackToMenu");
        Assert.Equal(0, Alpha("settingsCanvas"));
        Assert.Equal(1, Alpha("mainmenuCanvas"));
        // After a reload the saved choice holds and mutes the game music as well; toggling again
        // unmutes and saves 1.
        Launch();
        Assert.True(Part<AudioSource>("gameMusic").mute);
        Do("click Button_ToggleMusic");
        Assert.False(Part<AudioSource>("menuMusic").mute);
        Assert.Equal(1, PlayerPrefs.GetInt("musicActivated"));
    }

    [Fact]
    public void ShopOpensWithoutTheRunnerAndBackStandsItAgain()
    {
        // While the shop is open the selector camera replaces the main one and the runner is
        // removed.
        Do("click Button_Click_Shop");
        Assert.Equal(1, Alpha("shopCanvas"));
        Assert.True(canvasManager.shopTime);
        Assert.True(Part<Camera>("characterSelectorCamera").enabled);
        Assert.False(Part<Camera>("mainCamera").enabled);
        Assert.Null(Runner);
        // Going back builds a new runner, and moveCam's static player and characterMount must
        // point at it, not at the removed one.
        Do("click Button_Click_SHOPbacktoMenu");
        Assert.Equal(1, Alpha("mainmenuCanvas"));
        Assert.Equal(0, Alpha("shopCanvas"));
        Assert.True(Part<Camera>("mainCamera").enabled);
        Assert.NotNull(Runner);
        Assert.Same(Runner.transform, moveCam.player);
        Assert.Contains(moveCam.characterMount, Runner.GetComponentsInChildren<Transform>());
        // A second into the run the camera lies within 3 units behind the mount, gliding towards
        // it.
        Do("click Button_Click_Start", "wait 1");
        Assert.InRange(Part<Transform>("mainCamera").position.z, moveCam.characterMount.position.z - 3, moveCam.characterMount.position.z);
    }

    [Fact]
    public void GemPacksAddAndCoinPacksSpendAsWritten()
    {
        // The three gem packs together add 2600 gems; coin pack 1 then costs 1000, leaving 1600,
        // too few for pack 3.
        Do("click Button_Click_BuyGems1", "click Button_Click_BuyGems2", "click Button_Click_BuyGems3");
        Assert.Equal(2600, Gems);
        Do("click Button_Click_BuyCoins1");
        Assert.Equal(1600, Gems);
        Do("click Button_Click_BuyCoins3");
        Assert.Equal(1600, Gems);
        // With 10500 gems pack 3 costs 10000, leaving 500, and saves 20 coins.
        PlayerPrefs.SetInt("GemKey", 10500);
        Do("click Button_Click_BuyCoins3");
        Assert.Equal(500, Gems);
        Assert.Equal(20, PlayerPrefs.GetInt("CoinKey"));
        // after a reset only the saved gems count; a pack is bought at its exact price and keeps the coins saved before
        Do("click Button_Click_BuyGems3", "click Button_Click_ResetPrefs", "click Button_Click_BuyCoins1");
        // The reset leaves 0 gems, so coin pack 1 cannot be paid and nothing changes.
        Assert.Equal(0, Gems);
        PlayerPrefs.SetInt("GemKey", 3000);
        PlayerPrefs.SetInt("CoinKey", 20);
        GM.coins = 0;
        // 3000 gems is exactly pack 2's price, so the purchase goes through: 3000 − 3000 = 0.
        Do("click Button_Click_BuyCoins2");
        Assert.Equal(0, Gems);
        Assert.Equal(20, PlayerPrefs.GetInt("CoinKey"));
    }

    [Fact]
    public void FacebookLikePaysOnceAndPagesOpen()
    {
        // The first like pays 1000 gems and prints the page address; the second click pays
        // nothing.
        Assert.Contains("facebook.com/exampleStudioPage", Printed("click Button_Click_ShopFBlike"));
        Assert.Equal(1000, Gems);
        Do("click Button_Click_ShopFBlike");
        Assert.Equal(1000, Gems);
        // Each button's printed output must contain the address it opens.
        Assert.Contains("http://facebook.com/exampleStudioPage", Printed("click Button_Click_OpenFacebook"));
        Assert.Contains("https://facebook.com/exampleStudioPage", Printed("click Button_Click_RateApp"));
    }

    [Fact]
    public void CharacterShopViewsSelectsAndSendsThePoorToGems()
    {
        // Two seconds give the selector camera time to glide to mounty2; the x values must agree
        // to one decimal place.
        Do("click Button_Click_Shop", "click Next", "wait 2");
        Assert.Equal("Character Viewing: 2", Part<Text>("charViewing").text);
        Assert.Equal(GameObject.Find("mounty2").transform.position.x, Selector.transform.position.x, 1);
        // The second character is not locked, so its button reads Select and one click saves it.
        Assert.Equal("Select", Label("selectButton"));
        Do("click Select");
        Assert.Equal(2, PlayerPrefs.GetInt("CharacterKey"));
        Assert.Equal("Character Selected: 2", Part<Text>("charSelected").text);
        Assert.Equal("Selected!", Label("selectButton"));
        // The third character is locked at 1000 gems; with none, Select opens the poor canvas
        // instead of buying.
        Do("click Next", "click Select");
        Assert.Equal("Buy", Label("selectButton"));
        Assert.Equal("1000", Part<Text>("characterPriceText").text);
        Assert.Equal(1, Alpha("poorCanvas"));
        Do("click cancelPoor");
        Assert.Equal(0, Alpha("poorCanvas"));
        Do("click ClickSection2");
        Assert.Equal(1, Alpha("powerupCanvas"));
        // From the poor canvas, shopPoor leads to the purchase canvas with the shop's scroll list
        // active.
        Do("click Select", "click shopPoor");
        Assert.Equal(0, Alpha("poorCanvas"));
        Assert.Equal(1, Alpha("purchaseCanvas"));
        Assert.True(GameObject.Find("shopScroll").activeSelf);
        Do("click ClickSection1");
        Assert.Equal(1, Alpha("characterSelectionCanvas"));
        // Back in the menu the runner is rebuilt from the saved CharacterKey 2.
        Do("click Button_Click_SHOPbacktoMenu");
        Assert.Equal("character2(Clone)", Runner.gameObject.name);
    }

    [Fact]
    public void LockedCharacterIsBoughtWithEnoughGemsOnly()
    {
        // 1500 gems buy the third character at 1000, which unlocks and selects it and leaves 500;
        // the fourth then cannot be paid.
        PlayerPrefs.SetInt("GemKey", 1500);
        Do("click Button_Click_Shop", "click Next", "click Next", "click Select");
        Assert.Equal(1, PlayerPrefs.GetInt("C3Un"));
        Assert.Equal(500, Gems);
        Assert.Equal(3, PlayerPrefs.GetInt("CharacterKey"));
        Do("click Next", "click Select");
        Assert.Equal(0, PlayerPrefs.GetInt("C4Un"));
        Assert.Equal(500, Gems);
        Assert.Equal(1, Alpha("poorCanvas"));
    }

    [Fact]
    public void NextStopsAtSixAndPreviousAtOne()
    {
        // Previous at the first character stays at 1 and hides its button; seven Next clicks from
        // 1 stop at 6 and hide Next.
        Do("click Button_Click_Shop", "click Previous");
        Assert.Equal(1, Selector.viewCharacter);
        Assert.Equal(0, Alpha("previousCanvas"));
        Do(Enumerable.Repeat("click Next", 7).ToArray());
        Assert.Equal(6, Selector.viewCharacter);
        Assert.Equal(0, Alpha("nextCanvas"));
        Assert.Same(GameObject.Find("mounty6").transform, Selector.currentMount);
    }

    [Fact]
    public void UpgradesStepOneLevelAClickUntilFull()
    {
        PlayerPrefs.SetInt("GemKey", 20000);
        // The first magnet upgrade costs 500 (20000 → 19500) and the next shows 1000.
        Do("click Button_Click_Shop", "click levelUpMagnet");
        Assert.Equal(2, PlayerPrefs.GetInt("magnetLevel"));
        Assert.Equal(19500, Gems);
        Assert.Equal(0.2f, Part<Image>("magnetLevelImage").fillAmount, 3);
        Assert.Equal("1000", Part<Text>("magnetPriceText").text);
        // Four double upgrades cost 9000 in all (19500 → 10500); the fifth costs 10000, reaches
        // the top level 6, fills the bar, shows doubleFull and removes the button.
        Do("click levelUpDouble", "click levelUpDouble", "click levelUpDouble", "click levelUpDouble");
        Assert.Equal(5, PlayerPrefs.GetInt("doubleLevel"));
        Assert.Equal(10500, Gems);
        Do("click levelUpDouble");
        Assert.Equal(6, GM.doubleLevel);
        Assert.Equal(1, Part<Image>("doubleLevelImage").fillAmount, 3);
        Assert.True(GameObject.Find("doubleFull").activeSelf);
        Assert.Null(GameObject.Find("doubleButton"));
        Assert.Equal(500, Gems);
        Assert.Equal(0, Alpha("poorCanvas"));
        // 500 gems cannot pay the 1000 magnet upgrade, so the level stays 2 and the poor canvas
        // opens.
        Do("click levelUpMagnet");
        Assert.Equal(2, GM.magnetLevel);
        Assert.Equal(1, Alpha("poorCanvas"));
    }

    [Fact]
    public void DebugKeysAddGemsWhileHeldAndDeleteSaves()
    {
        PlayerPrefs.SetInt("GemKey", 5);
        // Launch reloads after the save so the scene starts with 5 gems. Each G press adds 10; R
        // deletes all saves, so CharacterKey falls back to the default passed to GetInt.
        Launch();
        Do("key G");
        Assert.Equal(15, Gems);
        Do("key R");
        Assert.Equal(0, Gems);
        Assert.Equal(1, PlayerPrefs.GetInt("CharacterKey", 1));
        Do("key G");
        Assert.Equal(10, Gems);
    }

    [Fact]
    public void BucklesAndDailyRewardOpenAndBack()
    {
        Do("click Button_Click_Buckles");
        Assert.Equal(1, Alpha("bucklesCanvas"));
        Assert.True(Part<Camera>("bucklesSelectorCamera").enabled);
        Do("click Button_Click_backtoMenufromBuckles");
        Assert.Equal(1, Alpha("mainmenuCanvas"));
        Assert.True(Part<Camera>("mainCamera").enabled);
        Do("click Button_Click_DailyReward");
        Assert.Equal(1, Alpha("dailyCanvas"));
        Assert.True(Part<Camera>("dailyCamera").enabled);
        Do("click Button_Click_backtomenufromDaily");
        Assert.Equal(0, Alpha("dailyCanvas"));
        Assert.Equal(1, Alpha("mainmenuCanvas"));
        // Waiting 1.6 s after the crash reaches the full game over; from there the buckles back
        // button returns to the game over canvas, not the main menu.
        Crash();
        Do("wait 1.6", "click Button_Click_Buckles", "click Button_Click_backtoMenufromBuckles");
        Assert.Equal(1, Alpha("gameoverCanvas"));
        Assert.Equal(0, Alpha("mainmenuCanvas"));
    }

    [Fact]
    public void ExtrasGlidesBetweenMountsAndReturnsHome()
    {
        // Click runs an extra frame when the scene changes; two seconds then let the camera
        // settle.
        Do("click Button_Click_Extras", "wait 2");
        Assert.Equal("Extras", SceneManager.GetActiveScene().name);
        var mover = Find<extrasMoveCam>();
        Assert.Equal(-5, mover.transform.position.z, 1);
        // ClickMenu1 takes a Transform, so the third word names the mount: the camera glides to
        // levelsMount at x 10.
        Do("click ClickMenu1 levelsMount", "wait 2");
        Assert.Equal(10, mover.transform.position.x, 1);
        Do("click setCharacterMount characterMount");
        Assert.Same(GameObject.Find("characterMount").transform, Find<extrasCanvasManager>().currentMount);
        // Going home loads Infinite at the end of a frame, hence the extra frame.
        Do("click ClickBackHome", "frames 1");
        Assert.Equal("Infinite", SceneManager.GetActiveScene().name);
        Assert.Equal(1, Alpha("mainmenuCanvas"));
    }

    [Fact]
    public void LevelsIsNotInTheBuildAndResetPrefsClearsSaves()
    {
        // Levels is never registered, so SceneManager.LoadScene logs its build-settings message
        // and Infinite stays active.
        Assert.Contains("not been added to the build", Printed("click Button_Click_levelsClick"));
        Assert.Equal("Infinite", SceneManager.GetActiveScene().name);
        PlayerPrefs.SetInt("GemKey", 300);
        PlayerPrefs.SetFloat("HighscoreKey", 5);
        Do("click Button_Click_ResetPrefs");
        Assert.Equal(0, Gems);
        Assert.Equal(0, PlayerPrefs.GetFloat("HighscoreKey"));
    }

    [Fact]
    public void FocusLossShowsGamePausedAndQuitResetsGameState()
    {
        // Losing focus draws the "Game paused" label; regaining it draws none.
        Do("focus off");
        Assert.Contains("Game paused", GUI.Labels);
        Do("focus on");
        Assert.Empty(GUI.Labels);
        // GetInt's default of 1 proves quit wrote 0 rather than deleting the key.
        PlayerPrefs.SetInt("gameStateKey", 1);
        Assert.False(Commands.Run("quit"));
        Assert.Equal(0, PlayerPrefs.GetInt("gameStateKey", 1));
    }

    [Fact]
    public void ShareButtonsTakeTheScreenshotAndShowOrHideTheButton()
    {
        Do("click Button_Click_Share");
        Assert.True(VSSHARE.shareButtonShown);
        Do("click HideVerySimpleShare");
        Assert.False(VSSHARE.shareButtonShown);
        // Sharing other screens takes the screenshot and hides the button; the button shows again
        // within a second.
        Do("click Button_Click_ShareOtherScreens");
        Assert.True(VSSHARE.screenshotTaken);
        Assert.False(VSSHARE.shareButtonShown);
        Do("wait 1");
        Assert.True(VSSHARE.shareButtonShown);
    }
}
