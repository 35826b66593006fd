/*
 * Runs the GUI as a single game component. The static Initialize builds one Manager, stores it in
 * Internal.Manager, sets the default font and registers it with the game's components. Each Update
 * samples mouse, keyboard and touch into InputManager's static fields, updates every form, then
 * copies the current state into the previous-frame fields so controls can detect presses and
 * releases. Drawing goes through DrawChildren, which draws all visible forms inside one
 * SpriteBatch Begin/End pair. Resources holds textures read from embedded assembly resources when
 * the Manager is constructed.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;

namespace ShinobiStrikeGui
{
	public class Internal
	{
		public static Manager Manager;
	}

	public class Manager: DrawableGameComponent
	{
		private GraphicsDevice _graphics;
		private SpriteBatch _spritebatch;

		/// <summary>
		/// Forms are updated and drawn in the order added, so later forms paint over earlier ones.
		/// </summary>
		private List<Form> children=new List<Form>();

		public Manager (Game game,SpriteBatch spriteBatch,Rectangle touchArea,float touchScale): base(game)
		{
			this.Initialize();

			this._graphics=game.GraphicsDevice;
			this._spritebatch=spriteBatch;

			InputManager.TouchLimit=touchArea;
			InputManager.tscale=touchScale;

			Manager.Resources.Load(_graphics);
		}

		public void AddForm(Form form)
		{
			// A form added twice is ignored, which keeps it from being updated and drawn twice per
			// frame.
			if(children.Contains(form))return;

			children.Add(form);
		}

		public void SetDefaultFont(SpriteFont font)
		{
			Resources.default_font=font;
		}

		public override void Update(GameTime gameTime)
		{
			// Cleared at the start of every frame so a control that claimed input last frame does
			// not block input in this one.
			InputManager.Handled=false;
			InputManager.CurrentMouseState=Mouse.GetState();
			InputManager.keyboard_state=Keyboard.GetState();
			InputManager.CurrentTouches=TouchPanel.GetState();

			for(int i=0;i<children.Count;i++)
			{
				children[i].Update();
			}

			// The snapshot must be taken after all forms have updated, so that during the next
			// frame the previous state really is last frame's input.
			InputManager.OldMouseState=InputManager.CurrentMouseState;
			InputManager.previous_keyboard_state=InputManager.keyboard_state;
			InputManager.OldTouches=InputManager.CurrentTouches;

			base.Update(gameTime);
		}

		public void DrawForms(GameTime gameTime)
		{
			_spritebatch.Begin();

			for(int i=0;i<children.Count;i++)
			{
				if(children[i].Visible==false) continue;

				children[i].Draw(_spritebatch);
			}

			_spritebatch.End();

			base.Draw(gameTime);
		}

		/// <summary>
		/// DrawForms is not an override of Draw, so the game must call DrawChildren itself.
		/// </summary>
		public static void DrawChildren(GameTime dt)
		{
			// Initialize must have run first; otherwise Internal.Manager is null and this throws a
			// NullReferenceException.
			Internal.Manager.DrawForms(dt);
		}

		public static void Initialize(Game game,SpriteFont defaultFont, SpriteBatch spriteBatch,Rectangle touchArea, float touchScale)
		{
			Internal.Manager=new Manager(game,spriteBatch,touchArea,touchScale);
			Internal.Manager.SetDefaultFont(defaultFont);
			game.Components.Add(Internal.Manager);
		}

		public class Resources
		{
			public static Texture2D pixel;
			public static Texture2D gradient;

			public static Texture2D checkbox;

			public static SpriteFont default_font;

			public static void Load(GraphicsDevice graphics)
			{
				string prefix="ShinobiStrikeGui.embeddedfiles";

				System.Reflection.Assembly a=System.Reflection.Assembly.GetCallingAssembly();

				// Each texture is found by the resource name prefix plus its file name, decoded
				// into a texture, and the stream is then disposed.
				System.IO.Stream fileStream=a.GetManifestResourceStream(prefix+".pixel.jpg");
				pixel=Texture2D.FromStream(graphics,fileStream);
				fileStream.Dispose();

				fileStream=a.GetManifestResourceStream(prefix+".gradient.jpg");
				gradient=Texture2D.FromStream(graphics,fileStream);
				fileStream.Dispose();

				fileStream=a.GetManifestResourceStream(prefix+".checkbox.jpg");
				checkbox=Texture2D.FromStream(graphics,fileStream);
				fileStream.Dispose();
			}
		}
	}

	public enum FormStyle
	{
		None,
		Dialog
	}

	public enum DialogResult
	{
		/// <summary>
		/// None is -1 so that Ok numbers from 0.
		/// </summary>
		None=-1,
		Ok,
		Cancel,
		Yes,
		No
	}

	public enum HorizontalAlignment
	{
		Left,
		Center,
		Right
	}

	public enum VerticalAlignment
	{
		Top,
		Center,
		Bottom
	}
}
