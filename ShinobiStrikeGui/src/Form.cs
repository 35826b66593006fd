/*
 * Form is a draggable window that owns child controls: the constructor registers it hidden with
 * the manager, Show, Hide and Close toggle visibility and raise lifecycle events, Update moves the
 * form by its title bar and then updates each visible child, and Draw paints the frame and then
 * the children in list order, so later ones sit on top. Children compute their position from the
 * form's Location, so the form moves before they update.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace ShinobiStrikeGui
{
	public class Form : Control
	{
		public delegate void ClosedHandler(Form sender);

		public delegate void LoadedHandler(Form sender);

		public delegate void OnHiddenHandler(Form sender);

		public delegate void OnVisibleHandler(Form sender);

		public Texture2D BackgroundImage;

		public List<Control> Controls = new List<Control>();

		public FormStyle FormStyle = FormStyle.Dialog;

		public DialogResult DialogResult = DialogResult.None;

		private Rectangle title_bar = new Rectangle(0, 0, 0, 0);

		private Vector2 grab_offset = new Vector2(0f, 0f);

		private bool form_grabbed;

		private bool Active;

		public event LoadedHandler Loaded;

		public event OnVisibleHandler OnVisible;

		public event OnHiddenHandler OnHidden;

		public event ClosedHandler Closed;

		public Form()
		{
			Visible = false;
			// A new form stays hidden until Show.
			Internal.Manager.AddForm(this);
		}

		public void Show()
		{
			Visible = true;
			// Loaded fires only on the first Show after construction or Close; Hide keeps Active,
			// so a later Show raises only OnVisible.
			if (!Active)
			{
				Active = true;
				if (Loaded != null)
				{
					Loaded(this);
				}
			}
			if (OnVisible != null)
			{
				OnVisible(this);
			}
		}

		public void Close()
		{
			Visible = false;
			Active = false;
			if (Closed != null)
			{
				Closed(this);
			}
		}

		public void Hide()
		{
			Visible = false;
			if (OnHidden != null)
			{
				OnHidden(this);
			}
		}

		public void AddControl(Control control)
		{
			// Adding a control twice is ignored; the form becomes its Parent, so the control's
			// position follows the form.
			if (!Controls.Contains(control))
			{
				control.Parent = this;
				Controls.Add(control);
			}
		}

		public new void Update()
		{
			if (!Visible || !Enabled)
			{
				return;
			}
			// Dragging works only for Dialog style forms and only while the left button or a touch
			// is down; releasing drops the grab.
			if (InputManager.MouseLeftButtonTouched() && FormStyle == FormStyle.Dialog)
			{
				Vector2 pointer = InputManager.CurrentPointer;
				if (form_grabbed)
				{
					// Keeps the pointer's grab offset: Location (100,50) grabbed at (130,60) gives
					// offset (30,10), and the pointer at (200,90) then puts Location at (170,80).
					Location = new Point((int)(pointer.X - (int)grab_offset.X), (int)(pointer.Y - grab_offset.Y));
				}
				else if (pointer.X >= title_bar.X && pointer.X <= title_bar.X + title_bar.Width && pointer.Y >= title_bar.Y && pointer.Y <= title_bar.Y + title_bar.Height)
				{
					form_grabbed = true;
					grab_offset = pointer - Location.ToVector2();
				}
			}
			else
			{
				form_grabbed = false;
			}
			base.Update();
			// The title bar is rebuilt after the drag step, so that step tests last frame's bar;
			// it is 20 pixels tall and spans the width inside the border.
			title_bar.X = rectangle.X + BorderThickness;
			title_bar.Y = rectangle.Y + BorderThickness;
			title_bar.Width = rectangle.Width - BorderThickness * 2;
			title_bar.Height = 20;
			for (int i = 0; i < Controls.Count; i++)
			{
				Control control = Controls[i];
				if (!control.Visible)
				{
					continue;
				}
				// Children are dispatched by exact type to their hiding Update; a control of any
				// other type, subclasses included, is skipped.
				if (control.GetType() == typeof(Button))
				{
					((Button)control).Update();
				}
				else if (control.GetType() == typeof(Label))
				{
					((Label)control).Update();
				}
				else if (control.GetType() == typeof(Slider))
				{
					((Slider)control).Update();
				}
				else if (control.GetType() == typeof(CheckBox))
				{
					((CheckBox)control).Update();
				}
				else if (control.GetType() == typeof(Spinner))
				{
					((Spinner)control).Update();
				}
				else if (control.GetType() == typeof(PictureBox))
				{
					((PictureBox)control).Update();
				}
				else if (control.GetType() == typeof(TextBox))
				{
					((TextBox)control).Update();
				}
				else if (control.GetType() == typeof(KakuroCell))
				{
					((KakuroCell)control).Update();
				}
				else if (control.GetType() == typeof(Dial))
				{
					((Dial)control).Update();
				}
			}
		}

		public void Draw(SpriteBatch sprite_batch)
		{
			if (!Visible)
			{
				return;
			}
			if (BackgroundImage != null)
			{
				// A background image is tinted white, so only Opacity changes how it looks.
				sprite_batch.Draw(BackgroundImage, rectangle, new Color(new Vector4(Color.White.ToVector3(), Opacity)));
			}
			else
			{
				DrawRectangle(sprite_batch, Manager.Resources.pixel, rectangle, Backcolor, Opacity);
			}
			DrawBorder(sprite_batch, rectangle, BorderThickness, BorderColor, Opacity);
			if (FormStyle == FormStyle.Dialog)
			{
				DrawRectangle(sprite_batch, Manager.Resources.gradient, title_bar, Color.DimGray, Opacity);
				// The title text sits 3 pixels inside the border, over the gradient bar.
				Vector2 position = new Vector2(rectangle.X + BorderThickness + 3, rectangle.Y + BorderThickness + 3);
				sprite_batch.DrawString(Font, Text, position, Forecolor);
			}
			for (int i = 0; i < Controls.Count; i++)
			{
				Control control = Controls[i];
				if (!control.Visible)
				{
					continue;
				}
				if (control.GetType() == typeof(Button))
				{
					((Button)control).Draw(sprite_batch);
				}
				else if (control.GetType() == typeof(Label))
				{
					((Label)control).Draw(sprite_batch);
				}
				else if (control.GetType() == typeof(Slider))
				{
					((Slider)control).Draw(sprite_batch);
				}
				else if (control.GetType() == typeof(CheckBox))
				{
					((CheckBox)control).Draw(sprite_batch);
				}
				else if (control.GetType() == typeof(Spinner))
				{
					((Spinner)control).Draw(sprite_batch);
				}
				else if (control.GetType() == typeof(PictureBox))
				{
					((PictureBox)control).Draw(sprite_batch);
				}
				else if (control.GetType() == typeof(TextBox))
				{
					((TextBox)control).Draw(sprite_batch);
				}
				else if (control.GetType() == typeof(KakuroCell))
				{
					((KakuroCell)control).Draw(sprite_batch);
				}
				else if (control.GetType() == typeof(Dial))
				{
					((Dial)control).Draw(sprite_batch);
				}
			}
		}
	}
}
