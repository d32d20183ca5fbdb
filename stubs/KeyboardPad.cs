// Stand-in for a game pad (a device these machines lack): a virtual game controller attached
// through SDL, which MonoGame's DesktopGL runs on, whose buttons, triggers and left stick are
// set from the keyboard each frame. The game reads it through GamePad.GetState as it would a
// real pad; a real pad that is plugged in keeps working beside it.
using System;
using System.Runtime.InteropServices;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace Sample
{
    public class KeyboardPad : GameComponent
    {
        const string Sdl = "libSDL2-2.0.so.0";

        [DllImport(Sdl)]
        static extern int SDL_JoystickAttachVirtual(int type, int naxes, int nbuttons, int nhats);
        [DllImport(Sdl)]
        static extern IntPtr SDL_JoystickOpen(int deviceIndex);
        [DllImport(Sdl)]
        static extern int SDL_JoystickSetVirtualButton(IntPtr joystick, int button, byte value);
        [DllImport(Sdl)]
        static extern int SDL_JoystickSetVirtualAxis(IntPtr joystick, int axis, short value);

        // Keys to buttons, numbered in SDL's game-controller order.
        static readonly Keys[] buttonKeys =
        {
            Keys.Z,         // A
            Keys.X,         // B
            Keys.C,         // X
            Keys.V,         // Y
            Keys.Back,      // Back
            Keys.None,      // Guide
            Keys.Enter,     // Start
            Keys.None,      // left stick
            Keys.None,      // right stick
            Keys.Q,         // left shoulder
            Keys.E,         // right shoulder
            Keys.Up,        // d-pad up
            Keys.Down,      // d-pad down
            Keys.Left,      // d-pad left
            Keys.Right      // d-pad right
        };

        IntPtr joystick;

        public KeyboardPad(Game game)
            : base(game)
        {
        }

        public override void Initialize()
        {
            // SDL_JOYSTICK_TYPE_GAMECONTROLLER, with six axes: the two sticks and two triggers.
            int device = SDL_JoystickAttachVirtual(1, 6, buttonKeys.Length, 0);
            if (device >= 0)
                joystick = SDL_JoystickOpen(device);
        }

        public override void Update(GameTime gameTime)
        {
            Press(Keyboard.GetState());
        }

        /// <summary>
        /// Sets the pad from the given keys; the game sees it from the next frame on.
        /// </summary>
        public void Press(KeyboardState keys)
        {
            if (joystick == IntPtr.Zero)
                return;

            for (int i = 0; i < buttonKeys.Length; i++)
                SDL_JoystickSetVirtualButton(joystick, i, (byte)(buttonKeys[i] != Keys.None && keys.IsKeyDown(buttonKeys[i]) ? 1 : 0));

            // Left stick on J/L and I/K (SDL's y axis points down); triggers on 1 and 3.
            SDL_JoystickSetVirtualAxis(joystick, 0, Axis(keys, Keys.J, Keys.L));
            SDL_JoystickSetVirtualAxis(joystick, 1, Axis(keys, Keys.I, Keys.K));
            SDL_JoystickSetVirtualAxis(joystick, 4, (short)(keys.IsKeyDown(Keys.D1) ? short.MaxValue : 0));
            SDL_JoystickSetVirtualAxis(joystick, 5, (short)(keys.IsKeyDown(Keys.D3) ? short.MaxValue : 0));
        }

        static short Axis(KeyboardState keys, Keys negative, Keys positive)
        {
            return (short)((keys.IsKeyDown(positive) ? short.MaxValue : 0) - (keys.IsKeyDown(negative) ? short.MaxValue : 0));
        }
    }
}
