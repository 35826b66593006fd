// The widget library's example: one Dialog form holding one of each control, on the device
// stand-in (a mouse click is a tap, a drag is a finger moving).
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using ShinobiStrikeGui;

class ExampleGame : Game
{
	GraphicsDeviceManager graphics;
	SpriteBatch spriteBatch;

	/// <summary>
	/// The GraphicsDeviceManager has to be created here, before Run, because MonoGame builds the
	/// graphics device from it when the game starts.
	/// </summary>
	ExampleGame()
	{
		graphics = new GraphicsDeviceManager(this) { PreferredBackBufferWidth = 800, PreferredBackBufferHeight = 480 };
		Content.RootDirectory = "Content";
		IsMouseVisible = true;
		// AndroidDevice.Install turns left-button presses, drags and releases into TouchPanel
		// touches and Escape into a Back button press; a second call returns at once.
		AndroidDevice.Install();
	}

	/// <summary>
	/// LoadContent runs once the graphics device exists, which the SpriteBatch and the Texture2D
	/// below both need.
	/// </summary>
	protected override void LoadContent()
	{
		spriteBatch = new SpriteBatch(GraphicsDevice);
		SpriteFont font = Content.Load<SpriteFont>("font");
		// Manager is given the same 800 by 480 area as the back buffer requested in the
		// constructor.
		Manager.Initialize(this, font, spriteBatch, new Rectangle(0, 0, 800, 480), 1f);

		Form form = new Form { Text = "Widgets", Location = new Point(40, 20), Size = new Size(440, 720), Backcolor = Color.LightSteelBlue };
		Button button = new Button { Text = "Tap me", Location = new Point(20, 40), Size = new Size(40, 120) };
		button.LeftClicked += sender => Console.WriteLine("button clicked");
		Label label = new Label { Text = "A label wraps its words onto new lines and aligns them.", WrapText = true, DropShadow = true, Forecolor = Color.White, HorizontalAlignment = HorizontalAlignment.Center, Location = new Point(160, 40), Size = new Size(60, 220), BorderThickness = 1 };
		CheckBox check = new CheckBox { Text = "Checked", Checked = true, CheckboxSize = new Size(20, 20), Location = new Point(400, 40), Size = new Size(30, 150) };
		Slider slider = new Slider { Location = new Point(20, 110), Size = new Size(40, 300), MaximumValue = 100, SmallChange = 5, SliderBarHeight = 8, SliderButtonHeight = 30, SliderButtonWidth = 16 };
		slider.ValueChanged += sender => Console.WriteLine("slider value " + slider.CurrentValue);
		Spinner spinner = new Spinner { Location = new Point(360, 110), Size = new Size(50, 300) };
		spinner.Items.AddRange(new[] { "A", "B", "C", "D", "E" });
		spinner.SelectedIndexChanged += (sender, index) => Console.WriteLine("spinner selected " + index);
		// A dial texture the size of the dial, half dark so its turn shows.
		Texture2D knob = new Texture2D(GraphicsDevice, 100, 100);
		Color[] pixels = new Color[100 * 100];
		// The array runs row by row with 100 pixels per row, so i % 100 is the column: i = 149 is
		// column 49 of row 1 and DarkRed, and i = 150 is column 50 and Orange.
		for (int i = 0; i < pixels.Length; i++) pixels[i] = i % 100 < 50 ? Color.DarkRed : Color.Orange;
		// SetData needs exactly 100 × 100 colours, one for each texel.
		knob.SetData(pixels);
		// The dial's limits span one full turn, from -π to π.
		Dial dial = new Dial { BackgroundImage = knob, Location = new Point(40, 190), Size = new Size(100, 100), Sensitivity = 2f, MinimumAngle = -MathHelper.Pi, MaximumAngle = MathHelper.Pi };
		TextBox text = new TextBox { Text = "A text box", Location = new Point(180, 200), Size = new Size(30, 160) };
		PictureBox picture = new PictureBox { BackgroundImage = Manager.Resources.gradient, Location = new Point(370, 190), Size = new Size(80, 80) };
		PictureBox cropped = new PictureBox { BackgroundImage = Manager.Resources.checkbox, CropImage = true, CropRectangle = new Rectangle(0, 0, 8, 8), Location = new Point(470, 190), Size = new Size(80, 80) };
		KakuroCell cell = new KakuroCell { Text = "", NoteFont = font, NoteColor = Color.DarkBlue, Notes = new[] { "1", "2", "3", "4", "5", "6", "7", "8", "9" }, Location = new Point(580, 190), Size = new Size(90, 90), BorderThickness = 2 };
		foreach (Control control in new Control[] { button, label, check, slider, spinner, dial, text, picture, cropped, cell })
		{
			form.AddControl(control);
		}
		form.Show();
	}

	protected override void Draw(GameTime gameTime)
	{
		// The screen is cleared first, so the widgets Manager draws next appear on the cleared
		// background.
		GraphicsDevice.Clear(Color.DarkSlateGray);
		Manager.DrawChildren(gameTime);
		// base.Draw then draws any drawable game components, after the widgets and so on top of
		// them.
		base.Draw(gameTime);
	}

	static void Main()
	{
		// The using block disposes the game once Run returns, which is when its window has closed.
		using (var game = new ExampleGame())
		{
			game.Run();
		}
	}
}
