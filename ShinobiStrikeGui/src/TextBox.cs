/*
 * Shows one line of Text, left-aligned just inside the border and centred vertically. Update
 * computes where the text goes, and Draw paints the background image or a Backcolor fill, then the
 * border, then the text at that position.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace ShinobiStrikeGui
{
	public class TextBox : Control
	{
		Vector2 TextPosition;

		public Texture2D BackgroundImage=null;

		public void Update()
		{
			base.Update();

			// Null or empty text skips layout, leaving TextPosition as the last computed value.
			if(string.IsNullOrEmpty(this.Text))return;

			Vector2 textstart=new Vector2(rectangle.X,rectangle.Y);
			Vector2 measure=this.Font.MeasureString(this.Text);
			// The text starts one pixel inside the border: a thickness of 2 places it 3 pixels
			// from the left edge.
			textstart.X+=this.BorderThickness+1;
			textstart.Y+=(rectangle.Height/2)-(measure.Y/2);

			TextPosition=textstart;

		}

		public void Draw(SpriteBatch sprite_batch)
		{
			if(this.BackgroundImage!=null)
			{
				Color c=new Color(new Vector4(this.Backcolor.ToVector3(),this.Opacity));

				sprite_batch.Draw(this.BackgroundImage,this.rectangle,c);
			}
			else
			{
				DrawRectangle(sprite_batch,Manager.Resources.pixel,rectangle,Backcolor,Opacity);
			}

			DrawBorder(sprite_batch,rectangle,BorderThickness,BorderColor,Opacity);

			// Empty text stops after the background and border are drawn.
			if(this.Text=="")return;

			sprite_batch.DrawString(this.Font,Text,TextPosition,Forecolor);
		}
	}
}
