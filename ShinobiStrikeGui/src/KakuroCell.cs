/*
 * KakuroCell is a text cell. In Update it optionally word-wraps Text to its width and works out
 * each line's aligned position. In Draw it renders those lines, or a 3x3 grid of note strings when
 * the text is a single empty line, plus a border with an optional offset shadow.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace ShinobiStrikeGui
{
	public class KakuroCell : Control
	{
		public Color NoteColor;

		public string[] Notes;

		private List<string> text_lines = new List<string>();

		private List<Vector2> text_positions = new List<Vector2>();

		public HorizontalAlignment HorizontalAlignment;

		public VerticalAlignment VerticalAlignment;

		public Texture2D BackgroundImage;

		public bool DropShadow;

		public bool WrapText;

		public SpriteFont NoteFont;

		public new void Update()
		{
			base.Update();
			text_lines.Clear();
			if (WrapText)
			{
				string[] words = Text.Split(' ');
				string line = "";
				foreach (string word in words)
				{
					// line already ends with a space, so the measured string has an extra one;
					// with words ab and cd, ab fits, then if "ab  cd" is too wide "ab " is stored
					// and cd starts the next line. Stored lines keep their trailing space, which
					// counts in alignment.
					string newline = line + " " + word;
					if (Font.MeasureString(newline).X > Size.Width)
					{
						text_lines.Add(line);
						line = "";
					}
					line = line + word + " ";
				}
				if (line != "")
				{
					text_lines.Add(line);
				}
			}
			else
			{
				text_lines.Add(Text);
			}
			text_positions.Clear();
			for (int j = 0; j < text_lines.Count; j++)
			{
				Vector2 measure = Font.MeasureString(text_lines[j]);
				// Lines stack by index times their own height, and alignment uses only each line's
				// size, so with Center, height 60 and 20-pixel lines they land at offsets 20, 40
				// and so on, not as a centred block.
				Vector2 text_position = new Vector2(rectangle.X, rectangle.Y + j * measure.Y);
				switch (HorizontalAlignment)
				{
				case HorizontalAlignment.Center:
					text_position.X += rectangle.Width / 2f - measure.X / 2f;
					break;
				case HorizontalAlignment.Right:
					text_position.X += rectangle.Width - measure.X;
					break;
				}
				switch (VerticalAlignment)
				{
				case VerticalAlignment.Center:
					text_position.Y += rectangle.Height / 2f - measure.Y / 2f;
					break;
				case VerticalAlignment.Bottom:
					text_position.Y += rectangle.Height - measure.Y;
					break;
				}
				text_positions.Add(text_position);
			}
		}

		public new void Draw(SpriteBatch sprite_batch)
		{
			if (BackgroundImage != null)
			{
				sprite_batch.Draw(BackgroundImage, rectangle, new Color(new Vector4(Backcolor.ToVector3(), Opacity)));
			}
			for (int i = 0; i < text_lines.Count; i++)
			{
				if (DropShadow)
				{
					sprite_batch.DrawString(Font, text_lines[i], text_positions[i] + new Vector2(1f, 1f), Color.Black);
				}
				sprite_batch.DrawString(Font, text_lines[i], text_positions[i], Forecolor);
			}
			// With WrapText off, an empty Text gives this single empty line; Notes then needs at
			// least nine entries and NoteFont must be set. For a 60x60 cell the columns sit at x
			// 5, 23 and 43 or 44, and the rows at y 4, 18 and 35.
			if (text_lines.Count == 1 && text_lines[0] == "")
			{
				Vector2 cell = new Vector2(rectangle.X, rectangle.Y);
				sprite_batch.DrawString(NoteFont, Notes[0], new Vector2(5f, 4f) + cell, NoteColor);
				sprite_batch.DrawString(NoteFont, Notes[1], new Vector2(Size.Width / 2 - 7f, 4f) + cell, NoteColor);
				sprite_batch.DrawString(NoteFont, Notes[2], new Vector2(Size.Width - 17, 4f) + cell, NoteColor);
				sprite_batch.DrawString(NoteFont, Notes[3], new Vector2(5f, Size.Height / 2 - 12) + cell, NoteColor);
				sprite_batch.DrawString(NoteFont, Notes[4], new Vector2(Size.Width / 2 - 7f, Size.Height / 2 - 12) + cell, NoteColor);
				sprite_batch.DrawString(NoteFont, Notes[5], new Vector2(Size.Width - 16, Size.Height / 2 - 12) + cell, NoteColor);
				sprite_batch.DrawString(NoteFont, Notes[6], new Vector2(5f, Size.Height - 25) + cell, NoteColor);
				sprite_batch.DrawString(NoteFont, Notes[7], new Vector2(Size.Width / 2 - 7f, Size.Height - 25) + cell, NoteColor);
				sprite_batch.DrawString(NoteFont, Notes[8], new Vector2(Size.Width - 16, Size.Height - 25) + cell, NoteColor);
			}
			if (DropShadow)
			{
				DrawBorder(sprite_batch, new Rectangle(rectangle.X + 1, rectangle.Y + 1, rectangle.Width, rectangle.Height), BorderThickness, Color.Black, Opacity);
			}
			DrawBorder(sprite_batch, rectangle, BorderThickness, BorderColor, Opacity);
		}
	}
}
