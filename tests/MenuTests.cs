/*
 * Drives the main menu and its panels through the game's commands, checking the screen,
 * PlayerPrefs and Engine. Game.Start(firstRun: false) restarts without wiping PlayerPrefs, so
 * those tests check what survives a restart. Game.Log catches the console lines that some calls
 * only print.
 */
using UnityEngine;
using Xunit;

namespace Tests
{
    public class MenuTests
    {
        static string Music() { return SoundManager.instance.musicSource.clip.name; }

        [Fact]
        public void PlayShowsThemesAndBackShowsMenuWithAd()
        {
            Game.Start();
            Game.Run("MenuManager OnPlay");
            Assert.Contains("open: ThemeSelectionPanel", Host.Screen());
            Assert.Equal("themeSelectionSceneSound", Music());
            // The ad request is checked through the console output that Game.Log captures.
            string log = Game.Log(() => Game.Run("MenuManager OnBack"));
            Assert.Contains("open: MainMenuPanel", Host.Screen());
            Assert.Contains("Chartboost showInterstitial", log);
        }

        [Fact]
        public void SoundToggleIsStoredAndKeptAcrossRestart()
        {
            Game.Start();
            // A click flips the toggle and sends its message; sound off is stored as 0.
            Game.Run("tk2dUIToggleButton OnClick");
            Assert.Equal(0, PlayerPrefs.GetInt("SLOT_GAME_SOUND"));
            // The restart keeps PlayerPrefs, so the stored 0 comes back as a toggle that is off
            // and muted music.
            Game.Start(firstRun: false);
            Assert.False(Game.Find("SoundButton").GetComponent<tk2dUIToggleButton>().IsOn);
            Assert.True(SoundManager.instance.musicSource.mute);
            Game.Run("tk2dUIToggleButton OnClick");
            Assert.Equal(1, PlayerPrefs.GetInt("SLOT_GAME_SOUND"));
            Assert.False(SoundManager.instance.effectSource.mute);
        }

        [Fact]
        public void CoinShopRefusesUnpaidAndCreditsPaidPack()
        {
            Game.Start();
            Game.Run("MenuManager OnInApp", "InAppManager Purchase25000Coins");
            Assert.Contains("ConnectionMessage: Purchase of com.slot.coins25000 failed", Host.Screen());
            Assert.Equal(250000, PlayerPrefs.GetInt(CONSTANT.GAME_MONEY_STRING));
            // Game.Start set paysForTest to false, so the first purchase failed and the balance
            // stayed at 250000; now the purchase pays, giving 250000 + 25000 = 275000.
            Prime31.Billing.paysForTest = true;
            Game.Run("InAppManager Purchase25000Coins");
            Assert.Equal(275000, PlayerPrefs.GetInt(CONSTANT.GAME_MONEY_STRING));
            Assert.True(InAppManager.Instance.IapPurchased.activeSelf);
            Assert.False(InAppManager.Instance.gameObject.activeSelf);
            // Leaving the shop resets autoSpin, here from 5 to 0.
            GLOBAL.autoSpin = 5;
            Game.Run("MenuManager OnInApp", "InAppManager OnBack");
            Assert.False(InAppManager.Instance.gameObject.activeSelf);
            Assert.Equal(0, GLOBAL.autoSpin);
        }

        [Fact]
        public void QuitAsksForConfirmation()
        {
            Game.Start();
            Game.Run("MenuManager ShowConfirmationWindow");
            Assert.Contains("ConfirmationPanel", Host.Screen());
            Game.Run("MenuManager HideConfirmationWindow", "MenuManager ShowConfirmationWindow");
            Assert.False(Engine.quitRequested);
            Game.Run("MenuManager OnOkButtonClick");
            Assert.True(Engine.quitRequested);
        }

        [Fact]
        public void LeaderboardSaysServiceIsNotAvailable()
        {
            Game.Start();
            // The expected words come from the message that Social.ShowLeaderboardUI logs.
            Assert.Contains("leaderboard service is not available", Game.Log(() => Game.Run("MenuManager LeaderBoard")));
        }

        [Fact]
        public void BackFromGameOpensThemePanelOnceWithSingletonsKept()
        {
            Game.Start();
            Game.Play(1);
            Game.Run("GuiManager OnBack", "wait 1");
            Assert.Equal("MainMenu", Engine.loadedLevelName);
            Assert.Contains("open: ThemeSelectionPanel", Host.Screen());
            foreach (string single in new[] { "InAppManager", "MessagePopupScript", "SoundManager" })
                Assert.Single(Engine.liveObjects, o => o.GetComponent(single) != null);
            // After a restart the main menu panel opens, not the theme panel, so the theme panel
            // is shown only once after leaving the game.
            Game.Start(firstRun: false);
            Assert.Contains("open: MainMenuPanel", Host.Screen());
        }
    }
}
