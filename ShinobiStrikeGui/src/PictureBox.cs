/*
 * Draws an optional texture stretched over the control rectangle, tinted by Backcolor with Opacity
 * as alpha. It draws either the whole texture or only the CropRectangle part when CropImage is
 * set, then draws the border on top.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace ShinobiStrikeGui
{
	public class PictureBox : Control
	{
		public Texture2D BackgroundImage = null;

		public bool CropImage=false;

		/// <summary>
		/// Source area in texture pixels, read only while CropImage is true.
		/// </summary>
		public Rectangle CropRectangle;

		public void Update()
		{
			base.Update();
		}

		public void Draw(SpriteBatch sprite_batch)
		{
			if(this.BackgroundImage!=null)
			{
				if(CropImage)
				{
					Color c=new Color(new Vector4(this.Backcolor.ToVector3(),this.Opacity));

					sprite_batch.Draw(this.BackgroundImage,this.rectangle,CropRectangle,c);
				}
				else
				{
					Color c=new Color(new Vector4(this.Backcolor.ToVector3(),this.Opacity));

					sprite_batch.Draw(this.BackgroundImage,this.rectangle,c);
				}
			}

			DrawBorder(sprite_batch,rectangle,BorderThickness,BorderColor,Opacity);
		}
	}
}
