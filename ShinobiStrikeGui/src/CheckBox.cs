/*
 * CheckBox places a box on the left edge with its label beside it, picks the label colour from
 * hover and press state in Update, and draws from that layout in Draw.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace ShinobiStrikeGui
{
	public class CheckBox : Control
	{
		public Size CheckboxSize;

		public Color HoverForecolor;

		public Color PressedForecolor;

		public bool Checked;

		private Rectangle checkbox_area;

		private Vector2 TextPosition;

		private Color draw_forecolor;

		private Texture2D checked_image;

		public new void Update()
		{
			base.Update();
			checkbox_area.X = rectangle.X;
			// Centres the box vertically: with the control at Y 0, height 30 and a 16x16 box, the
			// box top is 0+15-8 = 7.
			checkbox_area.Y = rectangle.Y + rectangle.Height / 2 - CheckboxSize.Height / 2;
			checkbox_area.Height = CheckboxSize.Height;
			checkbox_area.Width = CheckboxSize.Width;
			Vector2 text_size = Font.MeasureString(Text);
			// The label starts 5 pixels to the right of the box.
			TextPosition.X = rectangle.X + CheckboxSize.Width + 5;
			TextPosition.Y = rectangle.Y + rectangle.Height / 2 - text_size.Y / 2f;
			if (mouse_inside)
			{
				if (mouse_pressed)
				{
					draw_forecolor = PressedForecolor;
				}
				else
				{
					draw_forecolor = HoverForecolor;
				}
			}
			else
			{
				draw_forecolor = Forecolor;
			}
		}

		public new void Draw(SpriteBatch sprite_batch)
		{
			if (Checked)
			{
				sprite_batch.Draw(Manager.Resources.checkbox, checkbox_area, Color.White);
			}
			else
			{
				// Unchecked shows a plain white square.
				DrawRectangle(sprite_batch, Manager.Resources.pixel, checkbox_area, Color.White, Opacity);
			}

			// Only the box gets a border, not the whole control.
			DrawBorder(sprite_batch, checkbox_area, BorderThickness, BorderColor, Opacity);
			sprite_batch.DrawString(Font, Text, TextPosition, draw_forecolor);
		}
	}
}
