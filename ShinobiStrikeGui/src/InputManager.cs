/*
 * InputManager keeps static mouse, keyboard and touch state for the current and previous frame and
 * answers edge queries from them; when any touch is present the first touch is used and the mouse
 * is ignored. The fields are only read here, so they must be refreshed once per frame before
 * controls update. The pointer is taken only from touches and falls back to (0,0).
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;

namespace ShinobiStrikeGui
{
	public class InputManager
	{
		public static Vector2 CurrentPointer
		{
			get
			{
				return GetCurrentTouchLocation();
			}
		}

		public static bool Handled;

		public static MouseState CurrentMouseState;

		public static MouseState OldMouseState;

		public static KeyboardState keyboard_state;

		public static KeyboardState previous_keyboard_state;

		public static TouchCollection CurrentTouches;

		public static TouchCollection OldTouches;

		public static float tscale;

		public static Rectangle TouchLimit;

		private static Vector2 GetCurrentTouchLocation()
		{
			if (CurrentTouches.Count > 0)
			{
				return ToGamePosition(CurrentTouches[0].Position);
			}
			return Vector2.Zero;
		}

		public static Vector2 OldPointer
		{
			get
			{
				return GetOldTouchLocation();
			}
		}

		private static Vector2 GetOldTouchLocation()
		{
			if (OldTouches.Count > 0)
			{
				return ToGamePosition(OldTouches[0].Position);
			}
			return Vector2.Zero;
		}

		public static bool MouseLeftButtonTouched()
		{
			if (CurrentTouches.Count > 0)
			{
				// With touches present the "left" and "right" checks read the same touch state, so
				// a touch acts as both buttons. A held finger is Moved after its first frame.
				return CurrentTouches[0].State == TouchLocationState.Pressed || CurrentTouches[0].State == TouchLocationState.Moved;
			}
			return CurrentMouseState.LeftButton == ButtonState.Pressed;
		}

		/// <summary>
		/// True only on the frame the button goes from released to pressed, or on a touch's first
		/// frame.
		/// </summary>
		public static bool MouseLeftButtonClick()
		{
			if (CurrentTouches.Count > 0)
			{
				return CurrentTouches[0].State == TouchLocationState.Pressed;
			}
			if (OldMouseState.LeftButton == ButtonState.Released)
			{
				return CurrentMouseState.LeftButton == ButtonState.Pressed;
			}
			return false;
		}

		/// <summary>
		/// True on the frame the button goes from pressed to released, or when the touch reports
		/// Released.
		/// </summary>
		public static bool MouseLeftButtonClickEnded()
		{
			if (CurrentTouches.Count > 0)
			{
				return CurrentTouches[0].State == TouchLocationState.Released;
			}
			if (CurrentMouseState.LeftButton == ButtonState.Released)
			{
				return OldMouseState.LeftButton == ButtonState.Pressed;
			}
			return false;
		}

		public static bool MouseLeftHeldDown()
		{
			if (CurrentTouches.Count > 0)
			{
				return CurrentTouches[0].State == TouchLocationState.Moved;
			}
			return CurrentMouseState.LeftButton == ButtonState.Pressed && OldMouseState.LeftButton == ButtonState.Pressed;
		}

		/// <summary>
		/// Unlike the left check, a touch counts here only on its first frame.
		/// </summary>
		public static bool MouseRightButtonTouched()
		{
			if (CurrentTouches.Count > 0)
			{
				return CurrentTouches[0].State == TouchLocationState.Pressed;
			}
			return CurrentMouseState.RightButton == ButtonState.Pressed;
		}

		private static Vector2 ToGamePosition(Vector2 p)
		{
			// Maps screen to game space by removing the TouchLimit origin and dividing by tscale,
			// which must be nonzero: with tscale 2 and TouchLimit at (40,0), (240,100) becomes
			// (100,50).
			Vector2 offset = new Vector2(TouchLimit.X, TouchLimit.Y);
			return Vector2.Transform(p - offset, Matrix.Invert(RecreateScaleMatrix()));
		}

		private static Matrix RecreateScaleMatrix()
		{
			return Matrix.CreateScale(tscale, tscale, 1f);
		}
	}
}
