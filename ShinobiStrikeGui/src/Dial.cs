using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace ShinobiStrikeGui
{
	/// <summary>
	/// A rotary control. While it is pressed, the pointer's turn about its centre between frames
	/// turns it, clamped to MinimumAngle..MaximumAngle.
	/// </summary>
	public class Dial : Control
	{
		public Texture2D BackgroundImage;

		public float Rotation;

		public float MinimumAngle;

		public float MaximumAngle;

		public float Sensitivity;

		private Vector2 twist_start;

		private bool twisting;

		public new void Update()
		{
			base.Update();
			if (twisting)
			{
				Vector2 pointer = InputManager.CurrentPointer;
				// A larger Sensitivity gives slower turning. Sensitivity must not be zero, or the
				// result becomes infinity or NaN.
				Vector2 center = rectangle.Center.ToVector2();
				float rotation = Rotation + MathHelper.WrapAngle(RadianAngle(center, pointer) - RadianAngle(center, twist_start)) / Sensitivity;
				if (rotation > MaximumAngle)
				{
					rotation = MaximumAngle;
				}
				else if (rotation < MinimumAngle)
				{
					rotation = MinimumAngle;
				}
				Rotation = rotation;
				// The start point moves each frame, so each step adds only the latest turn.
				twist_start = pointer;
			}
			else if (mouse_pressed && !twisting)
			{
				twist_start = InputManager.CurrentPointer;
				twisting = true;
			}
			if (!mouse_pressed)
			{
				twisting = false;
			}
		}

		private static float RadianAngle(Vector2 v1, Vector2 v2)
		{
			// Atan2 takes the arguments as (dx, dy) and the result is negated, so straight down
			// gives 0.
			return -(float)System.Math.Atan2(v2.X - v1.X, v2.Y - v1.Y);
		}

		public new void Draw(SpriteBatch sprite_batch)
		{
			if (BackgroundImage != null)
			{
				Color color = new Color(Backcolor.R, Backcolor.G, Backcolor.B, Opacity);
				// The origin is in texture pixels, so it only lands on the centre when the texture
				// size matches the control size. It is drawn at the destination's position, which is
				// therefore the control's centre.
				Vector2 origin = new Vector2(rectangle.Width / 2f, rectangle.Height / 2f);
				sprite_batch.Draw(BackgroundImage, new Rectangle(rectangle.Center, rectangle.Size), null, color, Rotation, origin, SpriteEffects.None, 0);
			}
		}
	}
}
