/*
 * Lays out and draws a block of text inside the control's rectangle. Update splits Text into lines
 * and computes one screen position per line from the alignment settings. When WrapText is set, the
 * split is by words against Size.Width. Draw only renders what Update last cached, so Update must
 * run before Draw for text or layout changes to appear. Draw paints the optional background image
 * tinted by Backcolor with Opacity as alpha, then each line with an optional one-pixel black
 * shadow, then the border.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace ShinobiStrikeGui
{
	public class Label : Control
	{
		public HorizontalAlignment HorizontalAlignment = HorizontalAlignment.Left;
		public VerticalAlignment VerticalAlignment = VerticalAlignment.Top;

		/// <summary>
		/// Parallel lists: entry l of text_positions is where entry l of text_lines is drawn, and
		/// both are rebuilt on every Update.
		/// </summary>
		List<string> text_lines = new List<string>();
		List<Vector2> text_positions = new List<Vector2>();

		public Texture2D BackgroundImage = null;

		public bool DropShadow = false;

		public bool WrapText = false;

		public Label ()
		{
			// Labels start with no border unless the caller sets a thickness.
			this.BorderThickness = 0;
		}

		public void Update()
		{
			base.Update();

			text_lines.Clear();

			if(this.WrapText)
			{
				string[] words=this.Text.Split(' ');

				string line="";

				foreach(string word in words)
				{
					// Wrapping measures the current line plus the next word; if that is wider than
					// the control, the current line is emitted and the word starts a fresh one, so
					// a word wider than the control still stays whole on its own line.
					string newline =line+" "+word;

					float size=this.Font.MeasureString(newline).X;

					if(size>this.Size.Width)
					{
						this.text_lines.Add(line);
						line="";
					}

					line+=word+" ";
				}

				if(line!="")
				{
					this.text_lines.Add(line);
				}
			}
			else
			{
				this.text_lines.Add(this.Text);
			}

			this.text_positions.Clear();

			for(int l=0;l<this.text_lines.Count;l++)
			{
				Vector2 measure=this.Font.MeasureString(this.text_lines[l]);
				// Each line sits below the previous one by its own measured height.
				Vector2 text_position=new Vector2(rectangle.X,rectangle.Y+(l*measure.Y));

				switch(this.HorizontalAlignment)
				{
				case ShinobiStrikeGui.HorizontalAlignment.Center:

					text_position.X+=(rectangle.Width/2.0f)-(measure.X/2.0f);

					break;

				case ShinobiStrikeGui.HorizontalAlignment.Right:

					text_position.X+=rectangle.Width-measure.X;

					break;
				}

				switch(this.VerticalAlignment)
				{
				case ShinobiStrikeGui.VerticalAlignment.Center:

					text_position.Y+=(rectangle.Height/2.0f)-(measure.Y/2.0f);

					break;

				case ShinobiStrikeGui.VerticalAlignment.Bottom:

					text_position.Y+=(rectangle.Height)-measure.Y;

					break;
				}

				this.text_positions.Add(text_position);
			}
		}

		public void Draw(SpriteBatch sprite_batch)
		{
			if(this.BackgroundImage!=null)
			{
				Color c=new Color(new Vector4(this.Backcolor.ToVector3(),this.Opacity));

				sprite_batch.Draw(this.BackgroundImage,this.rectangle,c);
			}

			for(int l=0;l<this.text_lines.Count;l++)
			{
				if(this.DropShadow)
				{
					sprite_batch.DrawString(this.Font,this.text_lines[l],this.text_positions[l]+new Vector2(1,1),Color.Black);
				}

				sprite_batch.DrawString(this.Font,this.text_lines[l],this.text_positions[l],this.Forecolor);
			}

			if(this.DropShadow)
			{
				// The shadow border is drawn one pixel down and right first so the real border
				// covers it.
				DrawBorder(sprite_batch,new Rectangle(rectangle.X+1,rectangle.Y+1,rectangle.Width,rectangle.Height),this.BorderThickness,Color.Black,this.Opacity);
			}

			DrawBorder(sprite_batch,rectangle,this.BorderThickness,this.BorderColor,this.Opacity);
		}
	}
}
