using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>Starts the program afresh, as the host does, and drives it with its commands.</summary>
    public static class Game
    {
        public static void Start(bool firstRun = true)
        {
            if (firstRun)
            {
                PlayerPrefs.DeleteAll();
                GLOBAL.selectedbetIndex = GLOBAL.freeSpin = GLOBAL.autoSpin = 0;
            }
            Prime31.Billing.paysForTest = false;
            UnityEngine.Random.InitState(7);
            Host.Start();
        }

        public static void Run(params string[] commands)
        {
            foreach (string command in commands) Assert.Null(Host.Run(command));
        }

        /// <summary>From the main menu into the game scene of that theme.</summary>
        public static void Play(int theme)
        {
            Run("MenuManager OnPlay", "MenuManager OnTheme" + theme, "wait 1");
            Assert.Equal("GameScene", Engine.loadedLevelName);
        }

        /// <summary>Spins, then sets the visible grid (rows top first) once the reels have
        /// stopped and before SlotMachine reads it; returns after the read.</summary>
        public static void Spin(params int[][] topFirst)
        {
            Run("SlotMachine SpinSlotMachine", "wait 4.5");
            for (int row = 0; row < topFirst.Length; row++)
                for (int reel = 0; reel < 5; reel++)
                    Reel(reel).objectList[2 - row].GetComponent<ReelObject>().objectType = topFirst[row][reel];
            Run("wait 1");
        }

        public static readonly int[][] NoWin = { new[] { 0, 3, 6, 0, 3 }, new[] { 1, 4, 7, 1, 4 }, new[] { 2, 5, 8, 2, 5 } };
        /// <summary>Line 1 (the middle row) holds five of symbol 0: 30 × bet, and no other line pays.</summary>
        public static readonly int[][] MiddleWin = { new[] { 3, 4, 5, 6, 8 }, new[] { 0, 0, 0, 0, 0 }, new[] { 5, 6, 8, 1, 3 } };

        public static Reel Reel(int index) { return SlotMachine.instance.allReel[index].GetComponent<Reel>(); }

        public static GameObject Find(string name) { return Engine.liveObjects.Last(o => o.name == name); }

        public static string Log(Action action)
        {
            TextWriter console = Console.Out;
            StringWriter log = new StringWriter();
            Console.SetOut(log);
            try { action(); } finally { Console.SetOut(console); }
            return log.ToString();
        }
    }
}
