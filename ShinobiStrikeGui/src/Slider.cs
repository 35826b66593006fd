/*
 * Implements a horizontal slider. Update lays out a bar inset five pixels on each side and centred
 * vertically, and creates an inner Button as the thumb. While dragging, it maps the pointer's X to
 * a value snapped to SmallChange steps and clamped to the range. The thumb's position is then
 * derived from CurrentValue. ValueChanged fires once each time CurrentValue differs from the value
 * seen on the previous Update, including values set from outside. Draw paints the bar, its border,
 * and then the thumb.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace ShinobiStrikeGui
{
	public class Slider : Control
	{
		public decimal CurrentValue = 0;

		/// <summary>
		/// Last value reported through ValueChanged; comparing against it detects any change,
		/// whether made by dragging or by code.
		/// </summary>
		private decimal LastValue=0;

		public decimal MinimumValue=0;
		public decimal MaximumValue=0;

		public int SliderBarHeight=0;
		public int SliderButtonHeight=0;
		public int SliderButtonWidth=0;

		public decimal SmallChange=0;

		public delegate void ValueChangedHandler (Control sender);

		Rectangle slider_bar;

		public Texture2D SliderBarImage=null;
		public Texture2D SliderButtonUpImage=null;
		public Texture2D SliderButtonHoverImage=null;
		public Texture2D SliderButtonPressImage=null;

		Button slider_button=null;

		public event ValueChangedHandler ValueChanged;

		bool drag_handled=false;
		bool dragging=false;

		public void Update()
		{
			base.Update();

			slider_bar.X=rectangle.X+5;
			slider_bar.Y=rectangle.Y+(rectangle.Height/2)-(this.SliderBarHeight/2);
			slider_bar.Width=rectangle.Width-10;
			slider_bar.Height=this.SliderBarHeight;

			if(slider_button==null)
			{
				// The thumb is created on the first Update, so its colours and images are copied
				// only once; later changes to the SliderButton image fields do not reach it.
				slider_button=new Button();

				slider_button.Parent=this.Parent;

				slider_button.Font=this.Font;

				slider_button.Backcolor=Color.LightGray;
				slider_button.BorderColor=Color.Black;
				slider_button.PressedBackcolor=Color.DimGray;

				slider_button.UpImage=SliderButtonUpImage;
				slider_button.HoverImage=SliderButtonHoverImage;
				slider_button.PressedImage=SliderButtonPressImage;
			}

			slider_button.Opacity=Opacity;

			if(InputManager.Handled==false)
			{
				// A drag starts when the thumb is pressed and continues while either the thumb or
				// the slider itself is pressed, so the pointer may leave the thumb; it ends only
				// when neither is pressed.
				if(slider_button.mouse_pressed && dragging==false)
				{
					dragging=true;
				}
				else if(slider_button.mouse_pressed==false && mouse_pressed==false)
				{
					dragging=false;
				}

				if(dragging)
				{
					int pos=(int)InputManager.CurrentPointer.X;

					if(pos<slider_bar.X)
					{
						pos=slider_bar.X;
					}
					else if(pos>slider_bar.X+slider_bar.Width)
					{
						pos=slider_bar.X+slider_bar.Width;
					}

					// Pointer offset along the bar scaled to the range: with Min 0, Max 100, bar X
					// 105 and width 200, a pointer at 205 gives 100*100/200 = 50.
					decimal value=((MaximumValue-MinimumValue)*(pos-slider_bar.X))/(decimal)slider_bar.Width;

					value+=this.MinimumValue;

					int length=0;

					// The value is rounded to as many decimals as SmallChange has in invariant
					// form: 0.25 gives 2 places, 5 gives 0.
					int index=this.SmallChange.ToString(System.Globalization.CultureInfo.InvariantCulture).IndexOf('.');

					if(index>-1)
					{
						length=this.SmallChange.ToString(System.Globalization.CultureInfo.InvariantCulture).Substring(index+1).Length;
					}

					value=Math.Round(value,length);

					decimal stepped=this.CurrentValue;

					// The value moves from CurrentValue in SmallChange steps to the last step at or
					// below the target, so it settles while the pointer rests, then is clamped to
					// the range.
					if(value<stepped)
					{
						// Stepping example: CurrentValue 20, SmallChange 5 and target 12 step down
						// to 15, then 10, and stop at 10; an upward target of 23 from 10 stops at
						// 20.
						while(stepped>value)
						{
							stepped-=this.SmallChange;
						}
					}
					else if(value>stepped)
					{
						while(stepped+this.SmallChange<=value)
						{
							stepped+=this.SmallChange;
						}
					}

					if(stepped<this.MinimumValue)
					{
						stepped=this.MinimumValue;
					}
					else if(stepped>this.MaximumValue)
					{
						stepped=this.MaximumValue;
					}

					this.CurrentValue=stepped;
					
					drag_handled=true;
				}
			}

			slider_button.Size=new ShinobiStrikeGui.Size(this.SliderButtonHeight,this.SliderButtonWidth);

			// Thumb is centred vertically on the control.
			float y=Location.Y+(rectangle.Height/2)-slider_button.Size.Height/2;

			decimal range=MaximumValue-MinimumValue;

			decimal offset=this.CurrentValue;

			// Both branches give CurrentValue minus MinimumValue, and with a minimum of 0 that is
			// CurrentValue itself, so offset is always the distance from the minimum.
			if(this.MinimumValue>0)
			{
				offset=this.CurrentValue-this.MinimumValue;
			}
			else if(this.MinimumValue<0)
			{
				offset=this.CurrentValue-this.MinimumValue;
			}

			// MaximumValue must differ from MinimumValue, since decimal division by a zero range
			// throws. Example: bar width 200, range 100, offset 50 puts the thumb centre 100+5
			// pixels from the control's left edge.
			slider_button.Location=new Point((int)(Location.X+(float)(((decimal)slider_bar.Width*offset)/range)+5-slider_button.Size.Width/2.0f),(int)y);

			// The thumb is updated after it is placed, so its own update sees the new location.
			slider_button.Update();

			if(LastValue!=CurrentValue)
			{
				if(ValueChanged!=null)ValueChanged(this);

				this.LastValue=this.CurrentValue;
			}
		}

		public void Draw(SpriteBatch sprite_batch)
		{
			if(this.SliderBarImage!=null)
			{
				sprite_batch.Draw(this.SliderBarImage,slider_bar,new Color(new Vector4(Color.White.ToVector3(),this.Opacity)));
			}
			else
			{
				// Without an image, the bar is filled with Backcolor using the one-pixel texture.
				DrawRectangle(sprite_batch,Manager.Resources.pixel,slider_bar,Backcolor,Opacity);
			}

			DrawBorder(sprite_batch,slider_bar,BorderThickness,BorderColor,Opacity);

			slider_button.Draw(sprite_batch);
		}
	}
}
