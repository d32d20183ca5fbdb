using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Xunit;

// One game, and one script at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Sample.Tests
{
    /// <summary>
    /// Runs the real Game1 for the whole test run (MonoGame cannot start a second game in one
    /// process) and, after each of its updates, one step of the current test's script; scripts
    /// press keys through the game's own KeyboardPad. Each script begins on the title menu, with
    /// a new map behind it.
    /// </summary>
    class Harness : GameComponent
    {
        static Harness running;
        static Exception crash;
        public static readonly string Saves = Path.Combine(Path.GetTempPath(), "saves-" + Guid.NewGuid());

        volatile IEnumerator<bool> script;
        Exception error;
        readonly AutoResetEvent done = new AutoResetEvent(false);

        public Game1 Game1 { get; }

        Harness(Game1 game)
            : base(game)
        {
            Game1 = game;
            UpdateOrder = 1; // after the pad stand-in has read the keyboard
        }

        /// <summary>
        /// Plays a script in the running game, trial mode on unless the test switches it off.
        /// </summary>
        public static void Play(Func<Harness, IEnumerable<bool>> script, bool trial = true)
        {
            if (running == null)
                Start();
            if (crash != null)
                throw new Exception("The game failed in an earlier test", crash);
            Guide.SimulateTrialMode = trial;
            Harness h = running;
            h.error = null;
            h.script = All(h.Reset(), script(h)).GetEnumerator();
            if (!h.done.WaitOne(TimeSpan.FromMinutes(3)))
                throw new TimeoutException("The script did not finish");
            if (crash != null)
                throw new Exception("The game failed", crash);
            if (h.error != null)
                throw new Exception("The script failed", h.error);
        }

        static void Start()
        {
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Saves);
            ManualResetEvent started = new ManualResetEvent(false);
            Thread thread = new Thread(() =>
            {
                try
                {
                    Game1 game = new Game1();
                    running = new Harness(game);
                    game.Components.Add(running);
                    game.IsFixedTimeStep = false;
                    started.Set();
                    game.Run();
                }
                catch (Exception e)
                {
                    crash = e;
                    running?.done.Set();
                }
            });
            thread.IsBackground = true;
            thread.Start();
            started.WaitOne();
        }

        public override void Update(GameTime gameTime)
        {
            IEnumerator<bool> current = script;
            if (current == null)
                return;
            try
            {
                if (current.MoveNext())
                    return;
            }
            catch (Exception e)
            {
                error = e;
            }
            PadStandIn.Press(new KeyboardState());
            script = null;
            done.Set();
        }

        /// <summary>Back to the title menu, with a new map, as Quit does.</summary>
        IEnumerable<bool> Reset()
        {
            foreach (bool f in Get<bool>(Game1, "isTitle") ? Title() : Quit()) yield return f;
            if (Get<bool>(Game1, "DATANOTFOUND"))
                foreach (bool f in Press(Keys.Z)) yield return f;
            while (Get<int>(Game1, "numSelect") != 0)
                foreach (bool f in Press(Keys.Up)) yield return f;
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

        public Meadow Level
        {
            get { return Get<Meadow>(Map, "level"); }
        }

        public MonsterCards MC
        {
            get { return Get<MonsterCards>(Game1, "MC"); }
        }

        KeyboardPad PadStandIn
        {
            get
            {
                foreach (IGameComponent c in Game1.Components)
                    if (c is KeyboardPad pad)
                        return pad;
                throw new InvalidOperationException("Game1 has no pad stand-in");
            }
        }

        /// <summary>Holds the keys' buttons down for two frames, then lets them go for two.</summary>
        public IEnumerable<bool> Press(params Keys[] keys)
        {
            PadStandIn.Press(new KeyboardState(keys));
            yield return true;
            yield return true;
            PadStandIn.Press(new KeyboardState());
            yield return true;
            yield return true;
        }

        /// <summary>Sets the pad from the keys for the coming frame.</summary>
        public void Pad(params Keys[] keys)
        {
            PadStandIn.Press(new KeyboardState(keys));
        }

        /// <summary>Presses the keys' buttons one after the other.</summary>
        public IEnumerable<bool> Presses(params Keys[] keys)
        {
            foreach (Keys key in keys)
                foreach (bool f in Press(key))
                    yield return f;
        }

        /// <summary>Holds the keys' buttons down for the given frames.</summary>
        public IEnumerable<bool> Hold(int frames, params Keys[] keys)
        {
            for (int i = 0; i < frames; i++)
            {
                PadStandIn.Press(new KeyboardState(keys));
                yield return true;
            }
            PadStandIn.Press(new KeyboardState());
            yield return true;
        }

        /// <summary>Waits, a frame at a time, until the condition holds.</summary>
        public IEnumerable<bool> Until(Func<bool> condition, int frames = 3000)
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

        /// <summary>Quits the map as its pause menu does, and waits for the title menu.</summary>
        public IEnumerable<bool> Quit()
        {
            Set(Map, "endGame", true);
            foreach (bool f in Until(() => Get<bool>(Game1, "isTitle"))) yield return f;
            foreach (bool f in Title()) yield return f;
        }

        /// <summary>From the title menu: New game, which opens in the town's opening talk.</summary>
        public IEnumerable<bool> NewGame()
        {
            foreach (bool f in Press(Keys.Z)) yield return f;
            foreach (bool f in Until(() => !Get<bool>(Game1, "isTitle"))) yield return f;
        }

        /// <summary>Pages through the opening talk in town, which then leaves for the map.</summary>
        public IEnumerable<bool> TownTalk()
        {
            foreach (bool f in Until(() => Get<int>(Level, "x2") == 100)) yield return f;
            foreach (bool f in Press(Keys.Z)) yield return f;
            foreach (bool f in Press(Keys.Z)) yield return f;
        }

        /// <summary>True while the world map waits for input, with no fade, move or panel.</summary>
        public bool MapIdle()
        {
            Map map = Map;
            return !map.PLAYINGLEVEL && !Get<bool>(map, "inbattle") && !Get<bool>(map, "battleIntro")
                && Get<int>(map, "transitionColor") == 0 && !Get<bool>(map, "transitionGoing")
                && Get<int>(map, "indieTextX") >= 154 && !Get<bool>(map, "newArea")
                && !Get<bool>(map, "moving") && !Get<bool>(map, "movingBack");
        }

        /// <summary>A new game, through the opening talk and the welcome panel to the idle map.</summary>
        public IEnumerable<bool> ToMap()
        {
            foreach (bool f in NewGame()) yield return f;
            foreach (bool f in TownTalk()) yield return f;
            foreach (bool f in Until(MapIdle)) yield return f;
            foreach (bool f in Press(Keys.Enter)) yield return f;
            foreach (bool f in Press(Keys.Z)) yield return f;
        }

        /// <summary>From the idle map: picks an area as the map's cursor would and enters it with A.</summary>
        public IEnumerable<bool> Enter(int area)
        {
            foreach (bool f in Wait(2)) yield return f;
            Set(Map, "numberSelected", area);
            foreach (bool f in Press(Keys.Z)) yield return f;
            foreach (bool f in Until(() => Map.PLAYINGLEVEL && Get<int>(Map, "transitionColor") == 0)) yield return f;
            foreach (bool f in Wait(2)) yield return f;
        }

        /// <summary>The map's battle, once its stripes have opened and it takes input.</summary>
        public IEnumerable<bool> InBattle()
        {
            return Until(() => Get<bool>(Map, "inbattle") && !Get<bool>(Map, "battleIntro"));
        }

        public Battle Battle
        {
            get { return Get<Battle>(Map, "battle"); }
        }

        /// <summary>A battle built as Map builds it, with the game's own content.</summary>
        public Battle NewBattle(string area)
        {
            return new Battle(Map.thePlayer, Get<Microsoft.Xna.Framework.Graphics.Texture2D[]>(Game1, "allTexs"), area, PlayerIndex.One,
                new Random(), MC, Get<Microsoft.Xna.Framework.Audio.SoundBank>(Game1, "soundBank"), 0, 5, false);
        }

        /// <summary>Runs the steps one after the other.</summary>
        public static IEnumerable<bool> All(params IEnumerable<bool>[] steps)
        {
            foreach (IEnumerable<bool> step in steps)
                foreach (bool f in step)
                    yield return f;
        }
    }
}
