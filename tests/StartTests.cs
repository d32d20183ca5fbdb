/*
 * Start-up tests covering the title menu and a new game. The first runs the built game as its own
 * process under `dotnet` and sends real key presses to its window with the `xdotool` command. It
 * relies on timing, because it can only sleep while the intro plays. The second runs inside
 * `Harness.Play` and walks from the title's New Game choice through the town's opening talk to the
 * map.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using EasyStorage;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace Sample.Tests
{
    public class StartTests
    {
        /// <summary>
        /// Runs a command to completion and returns its trimmed standard output. The output is read
        /// fully before `WaitForExit`, so a full output pipe cannot stall the child.
        /// </summary>
        static string Run(string file, string arguments)
        {
            using (Process p = Process.Start(new ProcessStartInfo(file, arguments) { RedirectStandardOutput = true }))
            {
                string output = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                return output.Trim();
            }
        }

        /// <summary>
        /// Focuses the window, waiting for focus with `--sync`, then holds the key for 200 ms
        /// before releasing it. The 300 ms pause afterwards keeps consecutive calls apart as
        /// separate presses.
        /// </summary>
        static void Key(string window, string key)
        {
            Run("xdotool", "windowfocus --sync " + window);
            Run("xdotool", "keydown " + key);
            Thread.Sleep(200);
            Run("xdotool", "keyup " + key);
            Thread.Sleep(300);
        }

        // The program as a player starts it: keys go to its window, and Exit on the title menu
        // ends it.
        [Fact]
        public void TheProgramPlaysTheIntroAndTitleAndExitsFromItsMenu()
        {
            string dir = AppContext.BaseDirectory;
            // Standard error is redirected so a crash during start-up can be reported in the
            // assertion message.
            using (Process game = Process.Start(new ProcessStartInfo("dotnet", "Sample.dll") { WorkingDirectory = dir, RedirectStandardError = true }))
            {
                try
                {
                    // `--sync` waits until the process has a window; if it has several, the first
                    // id is used.
                    string window = Run("xdotool", "search --sync --pid " + game.Id).Split('\n')[0];
                    // Six seconds of intro, then the title animation, before the menu takes input.
                    Thread.Sleep(15000);
                    // The error stream is read only after an exit, since `ReadToEnd` on a running
                    // process would block until it ended.
                    Assert.False(game.HasExited, game.HasExited ? game.StandardError.ReadToEnd() : "");
                    Key(window, "Down");
                    Key(window, "Down");
                    // Two Downs move past New Game and Load to Exit.
                    Key(window, "z");
                    Assert.True(game.WaitForExit(10000), "Exit on the title menu did not end the game");
                    Assert.Equal(0, game.ExitCode);
                }
                finally
                {
                    // Kills the game if a failed assertion left it running, so it does not outlive
                    // the test.
                    if (!game.HasExited)
                        game.Kill();
                }
            }
        }

        [Fact]
        public void NewGameChoosesTheSaveDeviceAndTalksInTownBeforeTheMap()
        {
            Harness.Play(Script);

            IEnumerable<bool> Script(Harness h)
            {
                // One Down moves the selection from 0 to 1, and Up returns it to 0, which keeps
                // New Game selected for the next step.
                foreach (bool f in h.Press(Keys.Down)) yield return f;
                Assert.Equal(1, Harness.Get<int>(h.Game1, "numSelect"));
                foreach (bool f in h.Press(Keys.Up)) yield return f;
                Assert.Equal(0, Harness.Get<int>(h.Game1, "numSelect"));
                foreach (bool f in h.NewGame()) yield return f;
                // Starting a new game leaves a save device ready.
                Assert.True(Harness.Get<IAsyncSaveDevice>(h.Game1, "saveDevice").IsReady);

                Map map = h.Map;
                // A new game opens in the town level, with the map marked as playing a level until
                // the talk ends.
                Assert.IsType<Town>(h.Level);
                Assert.True(map.PLAYINGLEVEL);
                foreach (bool f in h.TownTalk()) yield return f;
                foreach (bool f in h.Until(h.MapIdle)) yield return f;
                // Once the map is idle, `FIRST` is set and the map's selection starts at 0.
                Assert.True(map.FIRST);
                Assert.Equal(0, Harness.Get<int>(map, "numberSelected"));
            }
        }
    }
}
