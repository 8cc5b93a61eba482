/*
 * Drives bonus rounds through the game's own commands and checks the screen and the credit totals.
 * Game.Spin forces the grid once the reels stop. A top row of ThreeBonus opens the theme's bonus
 * game: odd or even for theme 1, a card pick for theme 2 and eggs for theme 3. A middle row from
 * MiddleWin adds a 3000 line win, which is scored only after the bonus ends. Random.InitState
 * after the setup fixes the draws that the asserted numbers depend on. In the asserts, 249000 is
 * the balance once one spin's stake is taken.
 */
using UnityEngine;
using Xunit;

namespace Tests
{
    public class BonusTests
    {
        /// <summary>
        /// Symbol 11 on the first, third and fifth reels of the top row.
        /// </summary>
        static readonly int[] ThreeBonus = { 11, 3, 11, 4, 11 };

        static string Text(string name) { return Game.Find(name).GetComponent<tk2dTextMesh>().text; }

        /// <summary>A spin that starts the bonus game of the theme; the middle row wins 3000 once scored.</summary>
        static void StartBonus(int theme)
        {
            Game.Start();
            // Stored before Play(theme) runs; for theme 3 the value is 2.
            PlayerPrefs.SetInt(CONSTANT.UNLOCKE_THEME_STRING, theme - 1);
            Game.Play(theme);
            Game.Spin(ThreeBonus, Game.MiddleWin[1], Game.MiddleWin[2]);
            Game.Run("wait 5");
        }

        [Fact]
        public void BonusSymbolsOpenThemeBonusGameAndLinesAreScoredAfterIt()
        {
            Game.Start();
            Game.Play(1);
            Game.Spin(ThreeBonus, Game.MiddleWin[1], Game.MiddleWin[2]);
            Assert.Contains("BonusPopup", Host.Screen());
            // The line win is not yet scored while the popup shows.
            Assert.Equal(0f, GLOBAL.CurrentWin);
            Game.Run("wait 5");
            Assert.Contains("OddOrEvenPanel", Host.Screen());
            Game.Run("esc", "wait 4");
            Assert.DoesNotContain("OddOrEvenPanel", Host.Screen());
            Assert.Equal(249000 + 3000, GLOBAL.totalCredit);
        }

        [Fact]
        public void OddOrEvenPaysEachRightGuessAndCreditsOnWrongGuess()
        {
            StartBonus(1);
            // With seed 0 the drawn number is 27, so OnOdd is right and the bonus shows 2000; a
            // second right guess raises it to 3000.
            Random.InitState(0);
            Game.Run("OddOrEven OnOdd", "wait 3");
            Assert.Equal("27", Text("OddOrEvenNumber"));
            Assert.Equal("2000", Text("OddOrEvenBonus"));
            Game.Run("OddOrEven OnOdd", "wait 3");
            Assert.Equal("3000", Text("OddOrEvenBonus"));
            // Seed 4 makes the third guess wrong and closes the panel; the 3000 bonus reached so
            // far is still paid on top of the 3000 line win.
            Random.InitState(4);
            Game.Run("OddOrEven OnOdd", "wait 3");
            Assert.False(Game.Find("OddOrEvenPanel").activeSelf);
            Game.Run("wait 4");
            Assert.Equal(249000 + 3000 + 3000, GLOBAL.totalCredit);
        }

        [Fact]
        public void PickedCardPaysItsFaceAndEscapeBeforePickPaysNothing()
        {
            StartBonus(2);
            Game.Run("esc", "wait 6");
            Assert.DoesNotContain("PickCardPanel", Host.Screen());
            // Escape before a pick pays no bonus: 252000 is 249000 plus the line win, and the next
            // spin's stake leaves 251000 before the card's bonus.
            Assert.Equal(252000, GLOBAL.totalCredit);
            Game.Spin(ThreeBonus, Game.NoWin[1], Game.NoWin[2]);
            Game.Run("wait 5", "tap Card2", "wait 1");
            // The twelfth character of the sprite name is read as a digit: face 0 pays 1500, and
            // any other face f pays (f + 1) × 100, so face 4 pays 500.
            int face = Game.Find("Card2").GetComponent<SpriteRenderer>().sprite.name[11] - '0';
            int bonus = (face == 0 ? 15 : face + 1) * 100;
            Assert.Equal("" + bonus, Text("CardBonus"));
            Game.Run("wait 2");
            Assert.DoesNotContain("PickCardPanel", Host.Screen());
            Assert.Contains("txtMessage: Congratulations!!! /  You Win " + bonus + " Extra Credits", Host.Screen());
            Assert.Equal(251000 + bonus, GLOBAL.totalCredit);
        }

        [Fact]
        public void ThreeEggsPayTheProductOfTheirNumbers()
        {
            StartBonus(3);
            Game.Run("wait 1", "tap Egg1", "tap Egg5", "tap Egg9");
            // The bonus is the product of the three tapped eggs' GeneratedNo values, so 2, 3 and 4
            // would pay 24.
            int bonus = 1;
            foreach (string egg in new[] { "Egg1", "Egg5", "Egg9" }) bonus *= Game.Find(egg).GetComponent<Egg>().GeneratedNo;
            Game.Run("wait 2");
            Assert.Equal("" + bonus, Text("EggBonus"));
            // Egg2 was not tapped, yet its number is shown too.
            Assert.Equal("" + Game.Find("Egg2").GetComponent<Egg>().GeneratedNo, Text("Egg2Number"));
            Game.Run("wait 2");
            Assert.DoesNotContain("EggPanel", Host.Screen());
            Assert.Contains("You Win " + bonus + " Extra", Host.Screen());
            Assert.Equal(249000 + bonus, GLOBAL.totalCredit);
        }

        /// <summary>A counted win of 3000 put at stake.</summary>
        static void StartDoubleUp()
        {
            Game.Start();
            Game.Play(1);
            Game.Spin(Game.MiddleWin);
            Game.Run("wait 4", "GuiManager OnShowDoubleUpGamePlay", "wait 1");
            // The 3000 is at stake and not yet added to the balance.
            Assert.Equal(249000, GLOBAL.totalCredit);
            Assert.Equal("3000", Text("DoubleUpWin"));
        }

        [Fact]
        public void RightColourDoublesRightSuitQuadruplesAndTakeWinKeepsIt()
        {
            StartDoubleUp();
            // Seed 12 makes both guesses right: red doubles 3000 to 6000, then the suit guess
            // quadruples 6000 to 24000.
            Random.InitState(12);
            Game.Run("CardManager OnRedButtonClicked", "wait 1.5");
            Assert.Equal("6000", Text("DoubleUpWin"));
            Game.Run("CardManager OnRed1ButtonClicked", "wait 1.5");
            Assert.Equal("24000", Text("DoubleUpWin"));
            Game.Run("GuiManager OnTakeWin", "wait 4");
            Assert.DoesNotContain("DoubleUpPanel", Host.Screen());
            Assert.Equal(249000 + 24000, GLOBAL.totalCredit);
            Assert.Contains("SpinBtn", Host.Screen());
        }

        [Fact]
        public void WrongColourLosesTheWin()
        {
            StartDoubleUp();
            Random.InitState(4);
            Game.Run("CardManager OnBlackButtonClicked", "wait 2.5");
            Assert.Contains("You Loose your initial 3000 Credits", Host.Screen());
            Game.Run("wait 4");
            Assert.DoesNotContain("DoubleUpPanel", Host.Screen());
            Assert.Equal(249000, GLOBAL.totalCredit);
        }

        [Fact]
        public void InstructionPagesStepAndCloseAndReopen()
        {
            Game.Start();
            Game.Play(1);
            for (int round = 0; round < 2; round++)
            {
                Game.Run("SlotMachine OnInstruction");
                Assert.Contains("open: GamePanel InstructionPanel InstructionPage1", Host.Screen());
                Assert.Equal("instruction_bg", Game.Find("InstructionBG").GetComponent<tk2dSpriteFromTexture>().texture.name);
                // Host.Run returns text instead of null when a button cannot be clicked: Previous
                // on page 1, and Next on page 3, the last page.
                Assert.Equal("cannot be clicked now (PreviousBtn): InstructionManager OnPrevoius", Host.Run("InstructionManager OnPrevoius"));
                Game.Run("InstructionManager OnNext", "InstructionManager OnNext");
                Assert.Contains("InstructionPage3", Host.Screen());
                Assert.Equal("ways_to_win_lable", Game.Find("Label").GetComponent<SpriteRenderer>().sprite.name);
                Assert.Equal("cannot be clicked now (NextBtn): InstructionManager OnNext", Host.Run("InstructionManager OnNext"));
                // Escape steps back: from page 2 it returns to page 1, and only the next escape
                // closes the panel, staying in GameScene.
                Game.Run("InstructionManager OnPrevoius", "esc");
                Assert.Contains("InstructionPage1", Host.Screen());
                Assert.Equal("instruction", Game.Find("Label").GetComponent<SpriteRenderer>().sprite.name);
                Game.Run("esc");
                Assert.DoesNotContain("Instruction", Host.Screen());
                Assert.Equal("GameScene", Engine.loadedLevelName);
            }
        }

        [Fact]
        public void LineListGetsTenButtons()
        {
            Game.Start();
            Game.Play(1);
            Game.Run("GuiManager onLine");
            Assert.Equal(10, GuiManager.instance.highScoreListAnchor.childCount);
            // The last argument is a precision: 2.32 must match to 4 decimal places.
            Assert.Equal(2.32f, GuiManager.instance.scrollArea.ContentLength, 4);
        }
    }
}
