/*
 * Drives the slot game through the Game test host and checks how it behaves after entering a
 * theme: line and bet wrapping, spin charging and scoring, wilds, the shop on low credit, auto
 * spin, free spins, the theme progress bar and leaving to the theme panel. Each test calls
 * Game.Start and then Game.Play before spinning or running menu commands. Results are read from
 * GLOBAL, PlayerPrefs, the Host.Screen text dump and the two helpers that read UI state.
 */
using UnityEngine;
using Xunit;

namespace Tests
{
    public class SpinTests
    {
        /// <summary>
        /// Reads the balance as it is shown on screen, so it only changes once the game updates the
        /// credits text.
        /// </summary>
        static long Credits() { return long.Parse(SlotMachine.instance.txttotalCredits.text); }
        /// <summary>
        /// The progress bar's fill is its background's horizontal scale, from 0 to 1.
        /// </summary>
        static float Progress() { return ProgressBar.instance.ProgressBg.transform.localScale.x; }

        [Fact]
        public void LinesAndBetWrapAndShowTheTotal()
        {
            Game.Start();
            Game.Play(1);
            Game.Run("MenuController OnBetDecrease", "MenuController OnLineDecrease");
            // From 10 lines at bet 100, one decrease each wraps lines to 9 and bet to its top
            // value, 1000, so TotalBet is 9 × 1000 = 9000.
            Assert.Contains("Lines: 9 | Bet: 1000 | TotalBet: 9000", Host.Screen());
            Game.Run("MenuController OnBetIncrease");
            // From 9 lines, eleven increases reach 20 and the twelfth wraps to 1, while the single
            // bet increase wraps 1000 back to 100.
            for (int i = 0; i < 12; i++) Game.Run("MenuController OnLineIncrease");
            Assert.Contains("Lines: 1 | Bet: 100 | TotalBet: 100", Host.Screen());
            // Decreasing from 1 line wraps around to the maximum of 20.
            Game.Run("MenuController OnLineDecrease");
            Assert.Contains("Lines: 20 |", Host.Screen());
        }

        [Fact]
        public void SpinChargesScoresShowsLinesAndPaysTheWin()
        {
            Game.Start();
            Game.Play(1);
            Game.Spin(new[] { 3, 4, 5, 6, 8 }, new[] { 7, 7, 7, 7, 7 }, new[] { 5, 6, 8, 1, 3 });
            // Only the 1000 stake (10 lines × 100) is taken at once: 250000 − 1000 = 249000; the
            // win is not paid yet.
            Assert.Equal(249000, Credits());
            Assert.Equal(20000f, GLOBAL.CurrentWin);
            Assert.Contains("lines shown: 1", Host.Screen());
            Assert.Contains("SuperWinPopup", Host.Screen());
            Game.Run("wait 4");
            // After the count-up the 20000 win is added, 249000 + 20000, and the same amount is
            // saved to PlayerPrefs.
            Assert.Equal(269000, Credits());
            Assert.Equal(269000, PlayerPrefs.GetInt(CONSTANT.GAME_MONEY_STRING));
            // Once the win is paid, the Double Up button appears alongside the normal controls.
            Assert.Contains("buttons: DoubleUpBtn LineBtn BetBtn AutoSpinBtn InfoBtn SpinBtn", Host.Screen());
        }

        [Fact]
        public void WildMatchesFromTheLeftButALineStartingOnItPaysNothing()
        {
            Game.Start();
            Game.Play(1);
            Game.Spin(Game.NoWin[0], new[] { 2, 9, 2, 5, 2 }, Game.NoWin[2]);
            Assert.Equal(500f, GLOBAL.CurrentWin);
            // A 500 win is too small to show a win popup.
            Assert.DoesNotContain("WinPopup", Host.Screen());
            // The next spin comes while the 500 is still counting up, and the 500 is kept.
            Game.Spin(Game.NoWin[0], new[] { 9, 9, 9, 9, 9 }, Game.NoWin[2]);
            // Line 10 (top 0, then three wilds) pays 4 × symbol 0; line 1, all wilds, pays nothing.
            Assert.Equal(1500f, GLOBAL.CurrentWin);
            Assert.Contains("lines shown: 1 10", Host.Screen());
            Game.Run("wait 4");
            // Two stakes of 1000 each, plus both wins.
            Assert.Equal(250000 - 2000 + 500 + 1500, Credits());
        }

        [Fact]
        public void NotEnoughCreditOpensShopAndEscapeClosesOnlyIt()
        {
            Game.Start();
            PlayerPrefs.SetInt(CONSTANT.GAME_MONEY_STRING, 900);
            Game.Play(1);
            Game.Run("SlotMachine SpinSlotMachine");
            // 900 is below the 1000 total bet, so no spin happens and nothing is charged.
            Assert.Equal(900, Credits());
            Assert.True(InAppManager.Instance.gameObject.activeSelf);
            Game.Run("esc", "wait 1");
            Assert.False(InAppManager.Instance.gameObject.activeSelf);
            // Escape closes the shop without leaving the game scene.
            Assert.Equal("GameScene", Engine.loadedLevelName);
        }

        [Fact]
        public void AutoSpinRunsItsPaidSpinsAndStopEndsThem()
        {
            Game.Start();
            Game.Play(1);
            Game.Run("MenuController OnAutoSpin");
            Assert.Contains("AutoSpinPanel", Host.Screen());
            Game.Run("MenuController onAutoSpin5", "wait 60");
            // Five paid spins at 0.004 each give 0.02, and the spin button comes back afterwards.
            Assert.Equal(0.02f, Progress(), 4);
            Assert.Contains("SpinBtn", Host.Screen());
            Game.Run("MenuController OnAutoSpin", "MenuController onAutoSpin10", "wait 1", "SlotMachine StopSlotMachine", "wait 20");
            // Stopping right after a ten-spin auto run starts leaves only one more 0.004 step, and
            // the remaining count is reset to 0.
            Assert.Equal(0.024f, Progress(), 4);
            Assert.Equal(0, GLOBAL.autoSpin);
            Assert.Contains("SpinBtn", Host.Screen());
        }

        [Fact]
        public void ThreeScattersGiveFreeSpinsThatChargeNothing()
        {
            Game.Start();
            // After the paid spin the balance, 500, is below the bet: free spins still run.
            PlayerPrefs.SetInt(CONSTANT.GAME_MONEY_STRING, 1500);
            Game.Play(1);
            // Symbol 10 lands on reels 1, 3 and 5 of the top row.
            Game.Spin(new[] { 10, 3, 10, 4, 10 }, Game.NoWin[1], Game.NoWin[2]);
            Assert.Equal(5, GLOBAL.freeSpin);
            Assert.Contains("FreeSpinPopup", Host.Screen());
            long credits = Credits();
            float progress = Progress();
            // One free spin runs during the wait, and neither the balance nor the progress bar
            // changes.
            Game.Run("wait 7");
            Assert.Equal(4, GLOBAL.freeSpin);
            Assert.Equal(credits, Credits());
            Assert.Equal(progress, Progress());
        }

        [Fact]
        public void FullProgressBarPaysThemePriceAndIsKeptPerTheme()
        {
            Game.Start();
            PlayerPrefs.SetInt(CONSTANT.UNLOCKE_THEME_STRING, 3);
            // Progress is stored per theme; here it is set just below full for the theme opened by
            // Play(4).
            PlayerPrefs.SetFloat(CONSTANT.CURRENT_DIAMOND_SCALE_STRING[3], 0.9995f);
            Game.Play(4);
            Game.Spin(Game.NoWin);
            Game.Run("wait 1");
            // One 1000 stake fills the bar, and the theme price of 80000 is paid at once.
            Assert.Equal(250000 - 1000 + 80000, GLOBAL.totalCredit);
            Assert.Contains("ProgressText: Congratulation ! /  You won  / 80000 coins", Host.Screen());
            Game.Spin(Game.NoWin);
            Game.Run("esc", "wait 1", "MenuManager OnTheme4", "wait 1");
            // After the bar fills it starts again from empty; the next spin adds 0.001, and that
            // value is still there when the theme is reopened.
            Assert.Equal(0.001f, Progress(), 4);
        }

        [Fact]
        public void EscapeReturnsToThemePanelWithMoneyKept()
        {
            Game.Start();
            Game.Play(1);
            Game.Spin(Game.MiddleWin);
            Game.Run("wait 4", "esc", "wait 1");
            Assert.Equal("MainMenu", Engine.loadedLevelName);
            Assert.Contains("open: ThemeSelectionPanel", Host.Screen());
            // 250000 − 1000 stake + 3000 win; the money is saved when leaving the scene.
            Assert.Equal(252000, PlayerPrefs.GetInt(CONSTANT.GAME_MONEY_STRING));
        }

        [Fact]
        public void WinPastThemePriceUnlocksTheNextTheme()
        {
            Game.Start();
            PlayerPrefs.SetInt(CONSTANT.GAME_MONEY_STRING, 499000);
            Game.Play(1);
            Game.Spin(Game.MiddleWin);
            Game.Run("wait 4", "esc", "wait 1", "MenuManager OnTheme2", "wait 1");
            Assert.Equal("GameScene", Engine.loadedLevelName);
            // 499000 − 1000 + 3000 = 501000, which passes the 500000 needed for theme 2, so it now
            // opens.
            Assert.Contains("Credits: 501000", Host.Screen());
        }
    }
}
