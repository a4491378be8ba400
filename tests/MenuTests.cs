/*
 * Checks the menu panels against stored PlayerPrefs values. This covers the profile's stat texts,
 * the setting toggles with their stored ON and OFF strings, the button click sound and the
 * player-name dialog. It also covers the rate and free-coin rewards and the daily and trophy
 * missions. Facts seed values with Pref or GameSave calls, drive the scene with Do, and read
 * texts, sprites, active panels, stored values and the captured console output.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// Jobs 4-10: profile, settings, button sound, player name, rate, free coins and missions.
/// </summary>
public class MenuTests : SceneTest
{
    [Fact]
    public void ProfileShowsTheStoredStats()
    {
        Pref("SSJ", 2);
        Pref("GOLD", 50);
        Pref("KILL", 7);
        Pref("LEVEL_NORMAL", 3);
        Pref("DAMAGE", 10);
        Pref("LEVEL_HERO", 4);
        Do("Profile SetActive true");
        Assert.Equal("SSJ2", Sprite("ProfileHero"));
        Assert.Equal("SSJ 2", Text("SSJ"));
        Assert.Equal("Gold 50", Text("Gold"));
        Assert.Equal("Kill 7", Text("Kill"));
        // No HP value is stored, yet the profile must show HP 100.
        Assert.Equal("HP 100", Text("HP"));
        // A stored DAMAGE of 10 with LEVEL_HERO 4 must show as 13, so the shown damage is not the
        // stored value alone.
        Assert.Equal("DAMAGE 13", Text("Damage"));
        Assert.Equal("LEVEL PLAY 3", Text("LevelPlay"));
        Pref("LEVEL_NORMAL", DEFINE.LEVELMAX);
        // The panel is reopened so that the new LEVEL_NORMAL is read; at LEVELMAX the text must
        // read LEVEL MAX instead of a number.
        Do("Profile SetActive false", "Profile SetActive true");
        Assert.Equal("LEVEL MAX", Text("LevelPlay"));
    }

    [Fact]
    public void SettingTogglesFlipTheSettingIconAndStoredValue()
    {
        Do("Setting clickSetting", "Setting clickMuci", "Setting clickSound", "Setting clickVibrate");
        Assert.Contains("Setting plays animation open", output.ToString());
        Assert.Contains("BGM stops", output.ToString());
        // After one click of each toggle only vibrate reads on, so for a new player music and
        // sound start on and vibrate starts off.
        Assert.Equal(new[] { "music off", "sound off", "vibrate on" }, new[] { Sprite("MusicIcon"), Sprite("SoundIcon"), Sprite("VibrateIcon") });
        Assert.Equal("OFF", GameSave.ReadPlayerPrefebsString("CONTROL_MUSIC"));
        Assert.Equal("ON", GameSave.ReadPlayerPrefebsString("CONTROL_VIBRATE"));
        Assert.False(GameSave.isMusicON);
        // A second clickMuci must turn the music back on and restart the menu music, and the
        // second clickSetting must play the close animation.
        Do("Setting clickMuci", "Setting clickSetting");
        Assert.Contains("BGM plays menu music", output.ToString());
        Assert.Contains("Setting plays animation close", output.ToString());
        Assert.True(GameSave.isMusicON);
    }

    [Fact]
    public void SettingTogglesStartFromTheStoredStatesAfterARestart()
    {
        Do("Setting clickMuci", "Setting clickSound");
        // After Restart the toggles must start from the stored OFF values, so one more click of
        // each turns both back to ON.
        Restart();
        Assert.Equal("music off", Sprite("MusicIcon"));
        Assert.False(GameSave.isSoundON);
        Do("Setting clickMuci", "Setting clickSound");
        Assert.Equal("ON", GameSave.ReadPlayerPrefebsString("CONTROL_MUSIC"));
        Assert.Equal("ON", GameSave.ReadPlayerPrefebsString("CONTROL_SOUND"));
        Assert.True(GameSave.isMusicON);
        Assert.Contains("BGM plays menu music", output.ToString());
    }

    [Fact]
    public void ButtonSoundPlaysOnlyWhileSoundIsOn()
    {
        Do("Sound runButtonClick");
        Assert.Contains("Sound plays button click", output.ToString());
        Do("Setting clickSound");
        // The captured output is cleared so that the empty check sees only what the click logs
        // with sound off.
        output.GetStringBuilder().Clear();
        Do("Sound runButtonClick");
        Assert.Empty(output.ToString());
    }

    [Fact]
    public void SetNameSavesTheNameAndCancelStoresTheDefault()
    {
        Do("SetNamePanel SetActive true", "type NameInput Son Kai", "SetName setName");
        Assert.Equal("Son Kai", GameSave.ReadPlayerPrefebsString("NAMEPLAYER"));
        Assert.Equal("YES", GameSave.ReadPlayerPrefebsString("DONE_TUT_SETNAME"));
        Assert.False(On("SetNamePanel"));
        Assert.True(On("SetNameSuccessDialog"));
        // Cancelling after a save must still store the default name KOKU over the typed one.
        Do("SetName calcelSetName");
        Assert.Equal("KOKU", GameSave.ReadPlayerPrefebsString("NAMEPLAYER"));
    }

    [Fact]
    public void AnEmptyNameShowsTheErrorAndSavesNothing()
    {
        // With nothing typed, setName must show the error and keep the panel open, and NAMEPLAYER
        // must still read NO.
        Do("SetNamePanel SetActive true", "type NameInput", "SetName setName");
        Assert.True(On("NameError"));
        Assert.True(On("SetNamePanel"));
        Assert.Equal("NO", GameSave.ReadPlayerPrefebsString("NAMEPLAYER"));
    }

    [Fact]
    public void RateThanksCountsAndOpensTheStore()
    {
        Do("Rate Rate");
        Assert.True(On("ThankyouDialog"));
        Assert.Contains("Analytics event click_rate_dialog", output.ToString());
        Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=com.example.fighter", output.ToString());
        Assert.Equal(1, GameSave.ReadPlayerPrefebsInt("NUM_RATE"));
        Assert.Equal("YES", GameSave.ReadPlayerPrefebsString("CLICK_RATE"));
    }

    [Fact]
    public void FreeCoinGrantsTheLikeRewardOnceAndFollowsTheRating()
    {
        Do("FreeCoin SetActive true");
        Assert.True(On("RateFirst"));
        // LikePage runs twice but must pay 100 gold only once; the like option then shows in its
        // done form.
        Do("FreeCoin LikePage", "FreeCoin LikePage");
        Assert.Equal(100, GameSave.getGold());
        Assert.True(On("FreeCoinDialog"));
        Assert.True(On("LikeBehind"));
        Assert.False(On("LikeFirst"));
        // After rating, the reopened panel must show the rate option in its done form, and like
        // stays done.
        Do("Rate Rate", "FreeCoin SetActive false", "FreeCoin SetActive true");
        Assert.False(On("RateFirst"));
        Assert.True(On("RateBehind"));
        Assert.True(On("LikeBehind"));
    }

    [Fact]
    public void MissionsShowDailyAndTrophyProgress()
    {
        Pref("PLAY_MATCH", 2);
        Pref("KILL", 60);
        Application.internetReachability = NetworkReachability.NotReachable;
        // Offline, the panel must show its error but still list the daily progress, 2 of 3
        // matches.
        Do("Mission SetActive true");
        Assert.True(On("MissionError"));
        Assert.Equal("tab on", Sprite("BtnDaily"));
        Assert.Equal("PLAY_MATCH 2/3", Text("Daily1"));
        Assert.False(On("Trophy"));
        Do("network on", "Mission SetActive false", "Mission SetActive true");
        Assert.False(On("MissionError"));
        Do("Mission select 1");
        Assert.Equal("tab on", Sprite("BtnTrophy"));
        Assert.False(On("Daily"));
        // A stored KILL of 60 must show as 50/50, capped at the goal, and ARCHIVEMENT must become
        // 1.
        Assert.Equal("KILL 50/50", Text("Trophy3"));
        Assert.Equal(1, GameSave.ReadPlayerPrefebsInt("ARCHIVEMENT"));
    }

    [Fact]
    public void DailyProgressCountsFromTheResetAndIsRebuiltAfterARestore()
    {
        Pref("PLAY_MATCH", 2);
        Do("Mission SetActive true", "Mission btnReset");
        // After btnReset, daily progress counts from 0 even though PLAY_MATCH was 2; one more
        // match must then show 1/3.
        Assert.Equal("PLAY_MATCH 0/3", Text("Daily1"));
        GameSave.addPlayMatch(1);
        Pref("WIN", 5);
        GameSave.isClickRestore = true;
        // With isClickRestore set, reopening the daily tab must show WIN capped at 2/2 from the
        // stored 5 and clear the flag.
        Do("Mission select 0");
        Assert.Equal("PLAY_MATCH 1/3", Text("Daily1"));
        Assert.Equal("WIN 2/2", Text("Daily2"));
        Assert.False(GameSave.isClickRestore);
    }
}
