// Stand-in for the phone's touchscreen and Back key, which MonoGame for Android feeds from its view.
// On the desktop the left mouse button is a finger (through MonoGame's own TouchPanel) and Escape
// is the Back key (a virtual game controller's Back button), read the same way as on a phone.
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using Microsoft.Xna.Framework.Input.Touch;

namespace Microsoft.Xna.Framework
{
	public static class AndroidDevice
	{
		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		delegate int EventFilter(IntPtr userdata, IntPtr sdlEvent);
		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		delegate int IntFn(uint value);
		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		delegate void WatchFn(IntPtr filter, IntPtr userdata);
		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		delegate int AttachFn(int type, int axes, int buttons, int hats);
		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		delegate IntPtr OpenFn(int index);
		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		delegate int SetButtonFn(IntPtr joystick, int button, byte value);
		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		delegate void VoidFn();
		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		delegate IntPtr WindowFn(uint id);
		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		delegate void SizeFn(IntPtr window, out int width, out int height);

		const int BackButton = 4;

		// Kept in statics so the collector never frees what SDL calls back into.
		static EventFilter watch;
		static SetButtonFn setButton;
		static VoidFn joystickUpdate;
		static WindowFn getWindowFromId;
		static SizeFn getWindowSize;
		static IntPtr joystick;
		static bool fingerDown;
		static BackRelease release;
		static MethodInfo addTouchEvent;

		public static bool Installed => watch != null;

		/// <summary>Wires the mouse and Escape key into touches and the Back button, once.</summary>
		public static void Install()
		{
			if (Installed) return;
			Assembly monoGame = typeof(Game).Assembly;
			IntPtr sdl = (IntPtr)monoGame.GetType("Sdl").GetField("NativeLibrary").GetValue(null);
			T Fn<T>(string name) => Marshal.GetDelegateForFunctionPointer<T>(NativeLibrary.GetExport(sdl, name));
			addTouchEvent = typeof(TouchPanel).GetMethod("AddEvent", BindingFlags.NonPublic | BindingFlags.Static, new[] { typeof(int), typeof(TouchLocationState), typeof(Vector2), typeof(bool) });
			setButton = Fn<SetButtonFn>("SDL_JoystickSetVirtualButton");
			joystickUpdate = Fn<VoidFn>("SDL_JoystickUpdate");
			getWindowFromId = Fn<WindowFn>("SDL_GetWindowFromID");
			getWindowSize = Fn<SizeFn>("SDL_GetWindowSize");

			Fn<IntFn>("SDL_InitSubSystem")(0x200 | 0x2000);
			int index = Fn<AttachFn>("SDL_JoystickAttachVirtual")(1, 6, 15, 0);
			joystick = Fn<OpenFn>("SDL_JoystickOpen")(index);

			watch = OnEvent;
			Fn<WatchFn>("SDL_AddEventWatch")(Marshal.GetFunctionPointerForDelegate(watch), IntPtr.Zero);
		}

		static int OnEvent(IntPtr userdata, IntPtr e)
		{
			uint type = (uint)Marshal.ReadInt32(e);
			if (type == 0x401 || type == 0x402 || (type == 0x400 && fingerDown))
			{
				// Button events carry the button at byte 16, every mouse event x and y at 20 and 24.
				if (type != 0x400 && Marshal.ReadByte(e, 16) != 1) return 1;
				var position = new Vector2(Marshal.ReadInt32(e, 20), Marshal.ReadInt32(e, 24));
				TouchLocationState state = type == 0x401 ? TouchLocationState.Pressed
					: type == 0x402 ? TouchLocationState.Released : TouchLocationState.Moved;
				fingerDown = type != 0x402;
				// MonoGame scales a touch by the window size it believes in, which misses a resize to
				// full screen, so the position is put in terms of that size.
				getWindowSize(getWindowFromId((uint)Marshal.ReadInt32(e, 8)), out int width, out int height);
				Rectangle client = RunningGame().Window.ClientBounds;
				position *= new Vector2((float)client.Width / width, (float)client.Height / height);
				addTouchEvent.Invoke(null, new object[] { 1, state, position, false });
			}
			else if (type == 0x300 && Marshal.ReadInt32(e, 20) == 27 && Marshal.ReadByte(e, 13) == 0)
			{
				PressBack();
			}
			return 1;
		}

		/// <summary>
		/// A phone reports one Back press as pressed in one frame only, so the button is let go
		/// after the game's next Update.
		/// </summary>
		public static void PressBack()
		{
			setButton(joystick, BackButton, 1);
			joystickUpdate();
			if (release == null)
			{
				release = new BackRelease(RunningGame());
				release.Game.Components.Add(release);
			}
			release.Pending = true;
		}

		static Game RunningGame()
		{
			return (Game)typeof(Game).GetProperty("Instance", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
		}

		class BackRelease : GameComponent
		{
			public bool Pending;

			public BackRelease(Game game) : base(game) { }

			public override void Update(GameTime gameTime)
			{
				if (!Pending) return;
				Pending = false;
				setButton(joystick, BackButton, 0);
				joystickUpdate();
			}
		}
	}
}
