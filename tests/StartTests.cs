/*
 * Covers the first launch and theme selection: the seeded balance, the main menu and its music,
 * the interstitial call made during start, a locked theme that refuses to load, and an unlocked
 * theme's starting line, bet and credit display.
 */
using UnityEngine;
using Xunit;

namespace Tests
{
    public class StartTests
    {
        [Fact]
        public void FirstStartShowsMainMenuAndSeedsCoins()
        {
            // Game.Log returns the log written while its action runs.
            Assert.Contains("Chartboost showInterstitial", Game.Log(() => Game.Start()));
            Assert.Equal("MainMenu", Engine.loadedLevelName);
            Assert.Equal(250000, PlayerPrefs.GetInt(CONSTANT.GAME_MONEY_STRING));
            Assert.Contains("open: MainMenuPanel", Host.Screen());
            Assert.Equal("mainSceneSound", SoundManager.instance.musicSource.clip.name);
        }

        [Fact]
        public void LockedThemeShowsItsPriceAndStays()
        {
            Game.Start();
            Game.Run("MenuManager OnPlay", "MenuManager OnTheme2", "wait 1");
            Assert.Equal("MainMenu", Engine.loadedLevelName);
            // Theme 2 costs 500000, twice the starting 250000, so it stays locked and the scene
            // does not change.
            Assert.Contains("Message: Reach 500000 coins", Host.Screen());
        }

        [Fact]
        public void UnlockedThemeLoadsGameWithItsBets()
        {
            Game.Start();
            Game.Play(1);
            Assert.Contains("Lines: 10 | Bet: 100 | TotalBet: 1000 | Win: 0 | Credits: 250000", Host.Screen());
            Assert.Equal("slot_bg", SlotMachine.instance.GetComponent<SpriteRenderer>().sprite.name);
            Game.Run("MenuController OnBetIncrease");
            // In theme 1 the bet goes up from 100 to 150.
            Assert.Equal("150", MenuController.Instance.betText.text);
        }
    }
}
