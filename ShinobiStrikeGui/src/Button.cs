/*
 * Button adds a pressed look to Control: Update picks the pressed or normal colours and image from
 * mouse_pressed and centres the text, and Draw renders those choices, so Update must run before
 * Draw each frame.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace ShinobiStrikeGui
{
	public class Button : Control
	{
		public Color HoverBackcolor = Color.Black;

		public Color HoverForecolor = Color.White;

		public Texture2D UpImage;

		public Texture2D HoverImage;

		public Texture2D PressedImage;

		public Color PressedBackcolor = Color.Yellow;

		public Color PressedForecolor = Color.Black;

		private Color draw_backcolor;

		private Color draw_forecolor;

		private Texture2D draw_image;

		private Vector2 TextPosition = new Vector2(0f, 0f);

		public new void Update()
		{
			base.Update();
			// Centres the text in the bounds; bounds (10,20,100,40) and text measuring 30x10 give
			// (10+50-15, 20+20-5) = (45,35).
			TextPosition = new Vector2(rectangle.X, rectangle.Y) + new Vector2(rectangle.Width / 2f, rectangle.Height / 2f) - Font.MeasureString(Text) / 2f;
			if (mouse_pressed)
			{
				draw_backcolor = PressedBackcolor;
				draw_forecolor = PressedForecolor;
				draw_image = PressedImage;
			}
			else
			{
				draw_backcolor = Backcolor;
				draw_forecolor = Forecolor;
				draw_image = UpImage;
			}
		}

		public new void Draw(SpriteBatch sprite_batch)
		{
			if (draw_image != null)
			{
				// The image tint comes from Backcolor with Opacity as alpha, not from the pressed
				// colour.
				Color color = new Color(Backcolor.R, Backcolor.G, Backcolor.B, Opacity);
				sprite_batch.Draw(draw_image, rectangle, color);
			}
			else
			{
				DrawRectangle(sprite_batch, Manager.Resources.pixel, rectangle, draw_backcolor, Opacity);
			}
			DrawBorder(sprite_batch, rectangle, BorderThickness, BorderColor, Opacity);
			if (Font != null)
			{
				sprite_batch.DrawString(Font, Text, TextPosition, draw_forecolor);
			}
		}
	}
}
