using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Xunit;

// One window and one sound device at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Sample.Tests
{
    /// <summary>
    /// Runs the real Game1 and, after each of its updates, one step of a test's script; the
    /// script presses keys through the game's own KeyboardPad. The game ends with the script, and
    /// an exception from either is thrown to the test.
    /// </summary>
    class Harness : GameComponent
    {
        readonly IEnumerator<bool> script;
        Exception error;

        public Game1 Game1 { get; }

        Harness(Game1 game, Func<Harness, IEnumerable<bool>> script)
            : base(game)
        {
            Game1 = game;
            UpdateOrder = 1; // after the pad stand-in has read the keyboard
            this.script = script(this).GetEnumerator();
        }

        /// <summary>
        /// Plays a script in a new game, with saves in a folder of its own and trial mode on
        /// unless the script's test switches it off.
        /// </summary>
        public static void Play(Func<Harness, IEnumerable<bool>> script, bool trial = true)
        {
            string saves = Path.Combine(Path.GetTempPath(), "saves-" + Guid.NewGuid());
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", saves);
            Guide.SimulateTrialMode = trial;
            Harness harness;
            using (Game1 game = new Game1())
            {
                harness = new Harness(game, script);
                game.Components.Add(harness);
                game.Run();
            }
            if (harness.error != null)
                throw new Exception("The game or the script failed", harness.error);
        }

        public override void Update(GameTime gameTime)
        {
            try
            {
                if (!script.MoveNext())
                    Game.Exit();
            }
            catch (Exception e)
            {
                error = e;
                Game.Exit();
            }
        }

        public static T Get<T>(object target, string field)
        {
            return (T)target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);
        }

        public static void Set(object target, string field, object value)
        {
            target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);
        }

        public Map Map
        {
            get { return Get<Map>(Game1, "map"); }
        }

        public MonsterCards MC
        {
            get { return Get<MonsterCards>(Game1, "MC"); }
        }

        KeyboardPad Pad
        {
            get
            {
                foreach (IGameComponent c in Game1.Components)
                    if (c is KeyboardPad pad)
                        return pad;
                throw new InvalidOperationException("Game1 has no pad stand-in");
            }
        }

        /// <summary>Holds the keys' buttons down for a frame, then lets them go for one.</summary>
        public IEnumerable<bool> Press(params Keys[] keys)
        {
            Pad.Press(new KeyboardState(keys));
            yield return true;
            yield return true;
            Pad.Press(new KeyboardState());
            yield return true;
            yield return true;
        }

        /// <summary>Waits, a frame at a time, until the condition holds.</summary>
        public IEnumerable<bool> Until(Func<bool> condition, int frames = 2000)
        {
            for (int i = 0; !condition(); i++)
            {
                if (i == frames)
                    throw new TimeoutException("Still waiting after " + frames + " frames");
                yield return true;
            }
        }

        public IEnumerable<bool> Wait(int frames)
        {
            for (int i = 0; i < frames; i++)
                yield return true;
        }

        /// <summary>Waits for the title menu, after the intro and the title animation.</summary>
        public IEnumerable<bool> Title()
        {
            return Until(() => Get<bool>(Game1, "isTitle") && Get<int>(Game1, "delay") == 20);
        }

        /// <summary>From the title menu: New game, and through the opening talk to the map.</summary>
        public IEnumerable<bool> NewGame()
        {
            foreach (bool f in Title()) yield return f;
            foreach (bool f in Press(Keys.Z)) yield return f;
            foreach (bool f in Until(() => !Get<bool>(Game1, "isTitle"))) yield return f;
        }
    }
}
