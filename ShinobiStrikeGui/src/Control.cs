/*
 * Control is the widgets' base class: Update rebuilds the screen rectangle from Location offset by
 * the parent form's Location, then hit-tests InputManager's pointer and raises the mouse events,
 * while DrawBorder and DrawRectangle draw tinted strips of a shared texture. The shown subclasses
 * hide Update with their own and call it first, so the rectangle and mouse flags are fresh before
 * they lay out and draw.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace ShinobiStrikeGui
{
	public class Control
	{
		public delegate void LeftClickHandler(Control sender);
		public delegate void MousePressedHandler(Control sender);
		public delegate void MouseReleasedHandler(Control sender);
		public delegate void RightClickHandler(Control sender);

		public Form Parent;

		public Point Location = new Point(0, 0);

		public Size Size = new Size(300, 300);

		public bool Visible = true;

		public Color Backcolor = Color.White;

		public Color Forecolor = Color.Black;

		public Color BorderColor = Color.DimGray;

		public int BorderThickness = 1;

		public string Text = "";

		public SpriteFont Font;

		public object Value;

		public bool Enabled = true;

		protected Rectangle rectangle = new Rectangle(0, 0, 0, 0);

		protected bool mouse_inside;

		public bool mouse_pressed;

		public float Opacity = 1f;

		public event MousePressedHandler MousePressed;

		public event MouseReleasedHandler MouseReleased;

		public event RightClickHandler RightClicked;

		public event LeftClickHandler LeftClicked;

		public void Update()
		{
			if (Font == null)
			{
				Font = Manager.Resources.default_font;
			}
			rectangle.X = Location.X;
			rectangle.Y = Location.Y;
			if (Parent != null)
			{
				rectangle.X += Parent.Location.X;
				rectangle.Y += Parent.Location.Y;
			}
			rectangle.Width = Size.Width;
			rectangle.Height = Size.Height;
			// A disabled control still tracks its bounds but skips input, leaving mouse_inside and
			// mouse_pressed at their last values.
			if (!Enabled)
			{
				return;
			}
			if (IsPointInMe(InputManager.CurrentPointer.X, InputManager.CurrentPointer.Y) && !InputManager.Handled)
			{
				if (!mouse_inside)
				{
					mouse_inside = true;
				}
				// MousePressed fires on every frame the button or touch is down inside, not just
				// on the first one.
				if (InputManager.MouseLeftButtonTouched() || InputManager.MouseRightButtonTouched())
				{
					mouse_pressed = true;
					if (MousePressed != null)
					{
						MousePressed(this);
					}
				}else{
					mouse_pressed = false;
				}
				if (InputManager.MouseLeftButtonClickEnded())
				{
					if (MouseReleased != null)
					{
						MouseReleased(this);
					}
					if (LeftClicked != null)
					{
						LeftClicked(this);
					}
				}
				if (InputManager.OldMouseState.RightButton == ButtonState.Pressed && InputManager.MouseRightButtonTouched() && RightClicked != null)
				{
					RightClicked(this);
				}
			}
			else
			{
				// Leaving the bounds raises MouseReleased once, even when nothing was pressed.
				if (mouse_inside && MouseReleased != null)
				{
					MouseReleased(this);
				}
				mouse_pressed = false;
				mouse_inside = false;
			}
		}

		private bool IsPointInMe(float x, float y)
		{
			// With no touch CurrentPointer is (0,0), and this test keeps that from hitting a
			// control placed at the origin. Edges are inclusive, so X 10 with width 100 accepts x
			// from 10 to 110.
			if (x < 1f || y < 1f)
			{
				return false;
			}
			if (x >= rectangle.X && x <= rectangle.X + rectangle.Width && y >= rectangle.Y && y <= rectangle.Y + rectangle.Height)
			{
				return true;
			}
			return false;
		}

		protected void DrawBorder(SpriteBatch sprite_batch, Rectangle bounds, int thickness, Color color, float opacity)
		{
			Color tint = new Color(new Vector4(color.ToVector3(), opacity));
			// Each strip lies inside bounds; for (0,0,100,50) and thickness 2 they are
			// (0,0,100,2), (0,48,100,2), (0,0,2,50) and (98,0,2,50).
			sprite_batch.Draw(Manager.Resources.pixel, new Rectangle(bounds.X, bounds.Y, bounds.Width, thickness), tint);
			sprite_batch.Draw(Manager.Resources.pixel, new Rectangle(bounds.X, bounds.Y + bounds.Height - thickness, bounds.Width, thickness), tint);
			sprite_batch.Draw(Manager.Resources.pixel, new Rectangle(bounds.X, bounds.Y, thickness, bounds.Height), tint);
			sprite_batch.Draw(Manager.Resources.pixel, new Rectangle(bounds.X + bounds.Width - thickness, bounds.Y, thickness, bounds.Height), tint);
		}

		protected void DrawRectangle(SpriteBatch sprite_batch, Texture2D image, Rectangle bounds, Color color, float opacity)
		{
			Color tint = new Color(new Vector4(color.ToVector3(), opacity));
			sprite_batch.Draw(image, bounds, tint);
		}
	}
}
