/*
 * Checks that starting a match loads the chosen level's enemies and places the hero and enemies.
 * Checks that the level map scrolls to a level chosen from stored progress and the last result.
 * Checks that the ready screen shows the level's enemy icons and tutorial before the match starts.
 * Each fact seeds GameSave or PlayerPrefs, steps the scene with Do and waits, then checks
 * positions, ContentNormal's y value, which panels are on and the stored values.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Jobs 1-3: the match, the level-select map and the ready screen.
/// </summary>
public class MatchTests : SceneTest
{
    private static void AssertAt(GameObject g, float x, float y)
    {
        // x and y are compared as one tuple, so a failure shows both; z is ignored and floats must
        // match exactly.
        Assert.Equal((x, y), (g.transform.position.x, g.transform.position.y));
    }

    [Fact]
    public void OpenMainPlayLoadsTheLevelsHeroAndEnemies()
    {
        GameSave.levelSelect = 3;
        Do("UI openMainPlay", "wait 0.6");
        GameController game = GameController.instance;
        Assert.Equal(new[] { "Ninja", "Robot", "Brute" }, game.listEnemy);
        Assert.Equal(new[] { 2, 3, 2 }, game.listLevel);
        Assert.Equal("Kai", game.hero.name);
        AssertAt(game.hero, -7f, -0.5f);
        Assert.Equal(new[] { 2, 3, 2 }, game.listEnemyPreLoad.Select(e => e.GetComponent<Enemy>().level));
        Assert.Equal(new[] { 0, 1, 2 }, game.listEnemyPreLoad.Select(e => e.GetComponent<Enemy>().index));
        // Only the first preloaded enemy is expected to be active at the start.
        Assert.Equal(new[] { true, false, false }, game.listEnemyPreLoad.Select(e => e.activeSelf));
        AssertAt(game.enemy, 4f, -2f);
        Assert.Equal(3, GUIINGAME.ins.countTotalEnemy);
        // The copy keeps the enemies for the later check; Assert.False on each uses Object's bool
        // operator, which is false once an object is destroyed.
        GameObject[] preload = game.listEnemyPreLoad.ToArray();
        Do("Game destroyNow");
        Assert.All(preload, e => Assert.False(e));
        Assert.False(game.hero);
        Assert.False(game.enemy);
        Assert.Empty(game.listEnemy);
        Assert.Empty(game.listLevel);
    }

    [Fact]
    public void AdvanceModeReadsLevel2AndPlacesTwoEnemies()
    {
        // With gameMode set, the same level 3 is expected to give another enemy list and a second
        // placed enemy, enemy1.
        GameSave.gameMode = true;
        GameSave.levelSelect = 3;
        Do("UI openMainPlay", "wait 0.2");
        GameController game = GameController.instance;
        Assert.Equal(new[] { "Robot", "Golem", "Brute" }, game.listEnemy);
        AssertAt(game.enemy, 4f, -2f);
        AssertAt(game.enemy1, 6f, 2f);
        GameObject[] preload = game.listEnemyPreLoad.ToArray();
        // Unlike destroyNow, destroy must remove enemy1 between 0.1 and 0.2 seconds later: it is
        // still there after the first wait and gone after the second.
        Do("Game destroy", "wait 0.1");
        Assert.True(game.enemy1);
        Do("wait 0.1");
        Assert.False(game.enemy1);
        Assert.False(game.hero);
        Assert.All(preload, e => Assert.False(e));
    }

    [Fact]
    public void NewPlayerMapOpensLevelOneOnTheReadyScreen()
    {
        Do("Map SetActive true");
        Assert.Equal("SSJ1", Sprite("MapHero"));
        Assert.Equal("LEVEL 1 CURRENT", Text("Level1"));
        Assert.False(On("Level2"));
        Do("wait 1.1");
        Assert.False(On("Map"));
        Assert.True(On("Ready"));
        Assert.Equal(1, GameSave.levelSelect);
        Assert.Equal(1, GameSave.ReadPlayerPrefebsInt("LEVEL_NORMAL"));
    }

    [Fact]
    public void MapScrollsUpAfterAWinAndDownAfterALoss()
    {
        Pref("LEVEL_NORMAL", 3);
        Do("Map SetActive true");
        // The expected y values fit 240 + 400 × (level − 1): 640 for level 2, 1040 for level 3,
        // 1440 for level 4, and 240 for level 1 in a later fact.
        Assert.Equal(640f, Y("ContentNormal"));
        Assert.Equal("LEVEL 2 PASSED", Text("Level2"));
        Do("wait 2.5");
        // After a win the map starts one level below the stored level 3 and must scroll up to near
        // 1040 within 2.5 seconds; the ready screen then opens with level 3.
        Assert.InRange(Y("ContentNormal"), 1034f, 1046f);
        Do("wait 1");
        Assert.True(On("Ready"));
        Assert.Equal(3, GameSave.levelSelect);

        GameSave.resultGame = "LOSE";
        Do("Ready SetActive false", "Map SetActive true");
        // After a loss the map starts one level above, at 1440, and must scroll down to near 1040,
        // with the ready screen opening by 3.1 seconds.
        Assert.Equal(1440f, Y("ContentNormal"));
        Do("wait 2.9");
        Assert.InRange(Y("ContentNormal"), 1040f, 1080f);
        Do("wait 0.2");
        Assert.True(On("Ready"));
        Assert.Equal(3, GameSave.levelSelect);
    }

    [Fact]
    public void MapStaysAfterALossWithNotDownLevelAndFallsBackToLevelOneFromZero()
    {
        Pref("LEVEL_NORMAL", 3);
        // With NOTDOWNLEVEL set, the map must stay at 1440 after a loss instead of scrolling down.
        Pref("NOTDOWNLEVEL", 1);
        GameSave.resultGame = "LOSE";
        Do("Map SetActive true", "wait 1.1");
        Assert.True(On("Ready"));
        Assert.Equal(1440f, Y("ContentNormal"));

        // A stored level of 0 must fall back to level 1, at y 240, both as the selection and as
        // the level to play.
        Pref("LEVEL_NORMAL", 0);
        Do("Ready SetActive false", "Map SetActive true", "wait 1.1");
        Assert.Equal(240f, Y("ContentNormal"));
        Assert.Equal(1, GameSave.levelSelect);
        Assert.Equal(1, GameSave.getLevelPlayNormal());
    }

    [Fact]
    public void MapGoesOnByItselfAfterThreeSecondsWhenPaused()
    {
        // After back, the ready screen must still open on its own, between 2.5 and 3.1 seconds
        // after the map opens.
        Do("Map SetActive true", "Map back", "wait 2.5");
        Assert.False(On("Ready"));
        Do("wait 0.6");
        Assert.True(On("Ready"));
        Assert.Equal(1, GameSave.levelSelect);
    }

    [Fact]
    public void MaxLevelWaitsForADoubleTapOnTheChosenLevel()
    {
        Pref("LEVEL_NORMAL", DEFINE.LEVELMAX);
        Pref("LV_SELECT_MAXLV", 2);
        // At the max level the map is expected to rest on the stored LV_SELECT_MAXLV level, 2 at y
        // 640, and not move on by itself.
        Do("Map SetActive true", "wait 3.1");
        Assert.Equal(640f, Y("ContentNormal"));
        Assert.False(On("Ready"));
        // A single pauseMove after choosing level 4 must not open the ready screen; two more
        // pauseMove steps open it with level 4. That choice is stored in LV_SELECT_MAXLV, while
        // the level to play stays at the max.
        Do("Map saveNumLevel 4", "Map pauseMove", "wait 1.1");
        Assert.False(On("Ready"));
        Do("Map pauseMove", "Map pauseMove", "wait 1.1");
        Assert.True(On("Ready"));
        Assert.Equal(4, GameSave.levelSelect);
        Assert.Equal(4, GameSave.ReadPlayerPrefebsInt("LV_SELECT_MAXLV"));
        Assert.Equal(DEFINE.LEVELMAX, GameSave.getLevelPlayNormal());
    }

    [Fact]
    public void ReadyShowsTheIconsAndTutorialThenPlayStartsTheMatch()
    {
        GameSave.levelSelect = 4;
        Do("Ready SetActive true");
        // For level 4, only the four-enemy layout is on, and its icons follow the level's enemy
        // list, which the started match must use too.
        Assert.Equal(new[] { false, false, false, true }, new[] { "Layout1", "Layout2", "Layout3", "Layout4" }.Select(On));
        Assert.Equal(new[] { "Robot", "Golem", "Ninja", "Brute" }, new[] { "Icon4_1", "Icon4_2", "Icon4_3", "Icon4_4" }.Select(Sprite));
        Assert.Contains("BGM plays ready music", output.ToString());
        Do("wait 1.1");
        Assert.True(On("TutStep3"));
        // play must store the finished tutorial and count one match; the loading panel must be
        // gone within 0.3 seconds, with the Game panel on.
        Do("Ready doneStepPlay", "Ready play");
        Assert.Equal("YES", GameSave.ReadPlayerPrefebsString("DONE_TUT_PLAY"));
        Assert.Equal(1, GameSave.ReadPlayerPrefebsInt("PLAY_MATCH"));
        Assert.True(On("Loading"));
        Do("wait 0.3");
        Assert.False(On("Loading"));
        Assert.True(On("Game"));
        Assert.Equal(new[] { "Robot", "Golem", "Ninja", "Brute" }, GameController.instance.listEnemy);
    }

    [Fact]
    public void ReadyShowsNoTutorialAfterTheFirstPlayAndNoMusicWhenOff()
    {
        GameSave.levelSelect = 1;
        Pref("PLAY_MATCH", 1);
        // PLAY_MATCH 1 must hide the tutorial, and clickMuci turns the music off first, so no
        // ready music may be logged.
        Do("Setting clickMuci", "Ready SetActive true", "wait 1.1");
        Assert.False(On("TutTrans"));
        Assert.DoesNotContain("ready music", output.ToString());
    }
}
