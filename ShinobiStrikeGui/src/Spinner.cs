/*
 * Implements a horizontal carousel of string items, each drawn as a square as tall as the control.
 * Pressing and dragging sets a scroll rate from the pointer's movement, capped at maximum_rate.
 * After release, the rate shrinks by deceleration each frame. A short tap snaps the tapped item to
 * the centre, and once motion stops, the centre item is realigned. Every frame, items shift by the
 * rate and wrap between bounds spanning all items around the centre. The item under the centre
 * point becomes SelectedIndex, which raises SelectedIndexChanged.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;

namespace ShinobiStrikeGui
{
	public class Spinner : Control
	{
		public int SelectedIndex=0;

		public List<string> Items=new List<string>();

		/// <summary>
		/// LastSelected is updated only when a handler is attached, so after subscribing the event
		/// fires for the current index on the next frame.
		/// </summary>
		int LastSelected=-1;

		public delegate void SelectedIndexChangedHandler (Control sender,int Index);

		public class DisplayItem
		{
			public Rectangle DrawRectangle;

			public string Value="";

			public int Index=-1;

			public Color color=Color.White;
		}

		public List<DisplayItem> display_items=new List<DisplayItem>();

		/// <summary>
		/// Display items are rebuilt only when the item count changes; replacing items with the
		/// same count leaves the old strings shown.
		/// </summary>
		int last_items=0;

		public Texture2D EntryImage=null;
		public Texture2D SelectorImage=null;

		// Pixels per frame: a drag scrolls at most this fast, and a flick loses this much a frame.
		float maximum_rate=20;

		int item_size;

		float deceleration=0.5f;

		bool is_dragging=false;

		long tapped_down=0;

		Rectangle center_selected;

		Vector2 center_position;

		float rate;

		DisplayItem center_item;

		public event SelectedIndexChangedHandler SelectedIndexChanged;

		public void Update()
		{
			base.Update();

			center_position=new Vector2(rectangle.X+rectangle.Width/2,rectangle.Y+rectangle.Height/2);

			item_size=rectangle.Height;

			if(last_items!=Items.Count)
			{
				display_items.Clear();

				for(int i=0;i<Items.Count;i++)
				{
					// Items start side by side from x=0; the Y given here is overwritten with
					// rectangle.Y in the per-frame loop below.
					display_items.Add(new DisplayItem{Value=this.Items[i],Index=i,DrawRectangle=new Rectangle((i*item_size),9,item_size,item_size),});
				}

				last_items=Items.Count;
			}

			if(mouse_pressed)
			{
				if(InputManager.Handled==false)
				{
					if(InputManager.MouseLeftButtonClick())
					{
						is_dragging=true;

						// Press time in milliseconds, used to tell a tap from a drag on release.
						tapped_down=Environment.TickCount;
					}
					else if(InputManager.MouseLeftHeldDown())
					{
						// Rate is this frame's pointer movement: a 35-pixel move is capped to 20,
						// and a move of -35 to -20.
						rate=InputManager.CurrentPointer.X-InputManager.OldPointer.X;

						if(rate>maximum_rate)
						{
							rate=maximum_rate;
						}
						else if(rate<-maximum_rate)
						{
							rate=-maximum_rate;
						}
					}
				}
			}
			else if(rate!=0)
			{
				// Decay example: a rate of 1.2 becomes 0.7, then 0.2, and then is below the
				// deceleration of 0.5, so it is zeroed.
				if(rate<0)
				{
					rate+=this.deceleration;
				}
				else if(rate>0)
				{
					rate-=this.deceleration;
				}

				if(Math.Abs(rate)<this.deceleration)
				{
					rate=0;
				}
			}
			else if(InputManager.MouseLeftButtonClickEnded())
			{
				// Only a release within 500 ms of the press counts as a tap that selects an item.
				if(Environment.TickCount-tapped_down<500)
				{
					var v=new Vector2(InputManager.CurrentPointer.X,InputManager.CurrentPointer.Y);

					for(int i=0;i<display_items.Count;i++)
					{
						if(RectangleContains(v,display_items[i].DrawRectangle))
						{
							this.center_item=display_items[i];

							// Moves all items so the tapped one is centred: with centre X 200 and
							// item size 50, its right edge must be 225; an item at X 300 (right
							// edge 350) gives -125 and ends at 175 to 225.
							int distance=((int)this.center_position.X+(this.item_size/2))-(center_item.DrawRectangle.X+center_item.DrawRectangle.Width);

							if(distance==0)break;

							foreach(var w in display_items)
							{
								w.DrawRectangle.X+=distance;
							}

							break;

						}
					}
				}

				tapped_down=0;
			}
			else if(rate==0 && center_item!=null)
			{
				// When idle, the same alignment keeps the centre item snapped; once aligned, the
				// distance is 0 and nothing moves.
				int distance=((int)this.center_position.X+(this.item_size/2))-(center_item.DrawRectangle.X+center_item.DrawRectangle.Width);

				if(distance!=0)
				{
					foreach(var w in display_items)
					{
						w.DrawRectangle.X+=distance;
					}
				}
			}

			int center_x=rectangle.X+rectangle.Width/2;

			// Wrap bounds: 6 items of size 50 around centre 200 give left 50 and right 350, so an
			// item pushed to 360 reappears at 60.
			int left=center_x-((this.display_items.Count*this.item_size)/2);
			int right=center_x+((this.display_items.Count*this.item_size)/2);

			foreach(var w in display_items)
			{
				w.DrawRectangle.X+=(int)rate;
				w.DrawRectangle.Y=rectangle.Y;

				if(w.DrawRectangle.X>=right)
				{
					int distance=w.DrawRectangle.X-right;

					w.DrawRectangle.X=left+distance;
				}

				if(w.DrawRectangle.X<left)
				{
					int distance=left-w.DrawRectangle.X;

					w.DrawRectangle.X=right-distance;
				}

				// The centre item is whichever rectangle contains the centre point after this
				// frame's move.
				if(RectangleContains(this.center_position,w.DrawRectangle))
				{
					this.center_item=w;
				}
			}

			this.center_selected.X=(rectangle.X+rectangle.Width/2)-this.item_size/2;
			this.center_selected.Y=rectangle.Y;
			this.center_selected.Width=this.item_size;
			this.center_selected.Height=this.item_size;

			if(center_item==null)return;

			this.SelectedIndex=center_item.Index;

			if(SelectedIndex!=LastSelected)
			{
				if(this.SelectedIndexChanged!=null)
				{
					this.SelectedIndexChanged(this,this.SelectedIndex);

					this.LastSelected=SelectedIndex;
				}
			}
		}

		/// <summary>
		/// Containment is half-open, excluding the right and bottom edges, so two touching items
		/// never both contain the same point.
		/// </summary>
		public bool RectangleContains(Vector2 point,Rectangle rect)
		{
			return(point.X>=rect.X && point.X<rect.X+rect.Width && point.Y>=rect.Y && point.Y<rect.Y+rect.Height);
		}

		public void Draw(SpriteBatch sprite_batch)
		{
			foreach(var d in display_items)
			{
				if(this.EntryImage!=null)
				{
					sprite_batch.Draw(this.EntryImage,d.DrawRectangle,d.color);
				}
				else
				{
					DrawRectangle(sprite_batch,Manager.Resources.pixel,d.DrawRectangle,Color.White,Opacity);
				}

				DrawBorder(sprite_batch,d.DrawRectangle,1,Color.Black,Opacity);

				Vector2 m=this.Font.MeasureString(d.Value);
				Vector2 p=new Vector2(d.DrawRectangle.X+(d.DrawRectangle.Width/2)-(m.X/2),d.DrawRectangle.Y+(d.DrawRectangle.Height/2)-(m.Y/2));

				sprite_batch.DrawString(this.Font,d.Value,p,Color.Black);
			}

			if(this.SelectorImage!=null)
			{
				sprite_batch.Draw(this.SelectorImage,this.center_selected,Color.White);
			}
			else
			{
				// Without a selector image, the centre square is marked in lime at half alpha.
				DrawRectangle(sprite_batch,Manager.Resources.pixel,this.center_selected,Color.Lime,0.5f);
			}

			DrawBorder(sprite_batch,rectangle,BorderThickness,this.BorderColor,this.Opacity);
		}
	}
}
