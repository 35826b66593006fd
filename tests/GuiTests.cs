/*
 * Checks the GUI controls one at a time on the fixture's game thread. Input arrives in two ways:
 * PanelTouch feeds TouchPanel so that Manager picks it up during a game frame, while Touch and
 * NoTouch set InputManager directly before a control's own Update. Drawing is checked by rendering
 * into the fixture's 800x480 target and reading pixels with At, and the constructor's Unscaled
 * call keeps touch and screen coordinates the same.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using ShinobiStrikeGui;
using Xunit;
using static GameFixture;

[Collection("game")]
public class GuiTests
{
	readonly GameFixture f;

	public GuiTests(GameFixture fixture)
	{
		f = fixture;
		Unscaled();
	}

	static T Field<T>(object o, string name) => (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);

	[Fact]
	public void Manager_UpdatesFormsFromThePanelAndDrawsThem() => f.Run(() =>
	{
		// Size takes height first: this form spans x 100–300 and y 100–200, so (250, 150) is form
		// only, and the 80-wide, 40-high button at (110, 110) covers both (120, 120) and the touch
		// at (130, 130).
		var form = new Form { FormStyle = FormStyle.None, Location = new Point(100, 100), Size = new Size(100, 200), Backcolor = Color.Red, BorderThickness = 0 };
		var button = new Button { Location = new Point(10, 10), Size = new Size(40, 80), Backcolor = Color.Blue, BorderThickness = 0 };
		int clicks = 0;
		button.LeftClicked += s => clicks++;
		form.AddControl(button);
		form.Show();
		PanelTouch(TouchLocationState.Pressed, 130, 130);
		// Panel events are taken in during a game frame, so one frame runs after the press and
		// another after the release.
		f.Game.RunOneFrame();
		PanelTouch(TouchLocationState.Released, 130, 130);
		f.Game.RunOneFrame();
		f.Game.RunOneFrame();
		Color[] pixels = f.Render(b => Manager.DrawChildren(new GameTime()), begin: false);
		form.Close();

		Assert.Equal(1, clicks);
		Assert.Equal(Color.Red, At(pixels, 250, 150));
		Assert.Equal(Color.Blue, At(pixels, 120, 120));
	});

	[Fact]
	public void Form_ShowHideClose_RaiseTheirEvents_AndLoadedOncePerClose() => f.Run(() =>
	{
		var form = new Form();
		var seen = new List<string>();
		form.Loaded += s => seen.Add("loaded");
		form.OnVisible += s => seen.Add("visible");
		form.OnHidden += s => seen.Add("hidden");
		form.Closed += s => seen.Add("closed");
		form.Show();
		form.Hide();
		form.Show();
		form.Close();
		// Loaded fires on the first Show and again on the first Show after Close, but not on a
		// Show after Hide.
		form.Show();
		form.Close();

		Assert.Equal(new[] { "loaded", "visible", "hidden", "visible", "closed", "loaded", "visible", "closed" }, seen);
	});

	[Fact]
	public void Form_OnlyADialogFollowsADragOnItsTitleBar() => f.Run(() =>
	{
		Point Drag(FormStyle style, float grabY)
		{
			var form = new Form { FormStyle = style, Location = new Point(100, 100), Size = new Size(200, 300) };
			form.Show();
			NoTouch();
			form.Update();
			Touch(TouchLocationState.Pressed, 150, grabY);
			form.Update();
			Touch(TouchLocationState.Moved, 170, grabY + 20);
			form.Update();
			Touch(TouchLocationState.Moved, 190, grabY + 40);
			form.Update();
			NoTouch();
			form.Close();
			return form.Location;
		}

		// A grab at y 110, near the dialog's top edge, follows the finger's (40, 40) move to (140,
		// 140); a grab at y 200 is below the title bar, and a None form does not move at all.
		Assert.Equal(new Point(140, 140), Drag(FormStyle.Dialog, 110));
		Assert.Equal(new Point(100, 100), Drag(FormStyle.Dialog, 200));
		Assert.Equal(new Point(100, 100), Drag(FormStyle.None, 110));
	});

	[Fact]
	public void Form_DrawsChildrenInListOrder() => f.Run(() =>
	{
		var form = new Form { FormStyle = FormStyle.None, Location = new Point(0, 0), Size = new Size(200, 200), BorderThickness = 0 };
		form.AddControl(new PictureBox { BackgroundImage = Manager.Resources.pixel, Backcolor = Color.Red, Location = new Point(10, 10), Size = new Size(50, 50), BorderThickness = 0 });
		form.AddControl(new PictureBox { BackgroundImage = Manager.Resources.pixel, Backcolor = Color.Blue, Location = new Point(30, 30), Size = new Size(50, 50), BorderThickness = 0 });
		form.Show();
		NoTouch();
		form.Update();
		Color[] pixels = f.Render(form.Draw);
		form.Close();

		// The blue box, added second, overlaps the red one from (30, 30) to (60, 60), so (40, 40)
		// shows the later child on top and (20, 20) shows only red.
		Assert.Equal(Color.Red, At(pixels, 20, 20));
		Assert.Equal(Color.Blue, At(pixels, 40, 40));
	});

	[Fact]
	public void Button_ShowsPressedColoursWhileHeld_AndClicksOnRelease() => f.Run(() =>
	{
		var button = new Button { Location = new Point(10, 10), Size = new Size(40, 80), BorderThickness = 0 };
		int clicks = 0;
		button.LeftClicked += s => clicks++;
		Touch(TouchLocationState.Pressed, 30, 30);
		button.Update();
		Touch(TouchLocationState.Moved, 32, 30);
		button.Update();
		Color held = At(f.Render(button.Draw), 15, 15);
		Touch(TouchLocationState.Released, 32, 30);
		button.Update();
		Color released = At(f.Render(button.Draw), 15, 15);
		NoTouch();

		Assert.Equal(button.PressedBackcolor, held);
		Assert.Equal(button.Backcolor, released);
		Assert.Equal(1, clicks);
	});

	[Fact]
	public void Label_BreaksWordsThatPassItsWidth_AndAlignsEachLine() => f.Run(() =>
	{
		// The width fits " aaa bbb" plus one pixel, so "ccc" goes to a second line; each line
		// keeps a trailing space after every word.
		int width = (int)f.Font.MeasureString(" aaa bbb").X + 1;
		var label = new Label { Text = "aaa bbb ccc", WrapText = true, Location = new Point(10, 10), Size = new Size(100, width), HorizontalAlignment = HorizontalAlignment.Right };
		NoTouch();
		label.Update();
		var lines = Field<List<string>>(label, "text_lines");
		var positions = Field<List<Vector2>>(label, "text_positions");
		// A word wider than the 10 px label is not split: it follows an empty first line.
		var single = new Label { Text = "abcdefghij", WrapText = true, Size = new Size(100, 10) };
		single.Update();

		Assert.Equal(new[] { "aaa bbb ", "ccc " }, lines);
		Assert.Equal(10 + width - f.Font.MeasureString("ccc ").X, positions[1].X, 3);
		Assert.Equal(10 + f.Font.MeasureString("aaa bbb ").Y, positions[1].Y, 3);
		Assert.Equal(new[] { "", "abcdefghij " }, Field<List<string>>(single, "text_lines"));
	});

	[Fact]
	public void CheckBox_DrawsItsCheckedImage_OrAWhiteBox() => f.Run(() =>
	{
		var box = new CheckBox { Checked = true, CheckboxSize = new Size(20, 20), Text = "x", Location = new Point(10, 10), Size = new Size(20, 100), BorderThickness = 0 };
		NoTouch();
		box.Update();
		// Point (20, 20) lies inside the 20x20 box drawn at (10, 10): when checked, it shows the
		// checked image, which is mostly green there; when unchecked, it shows a plain white box.
		Color checkedPixel = At(f.Render(box.Draw), 20, 20);
		box.Checked = false;
		Color uncheckedPixel = At(f.Render(box.Draw), 20, 20);

		Assert.True(checkedPixel.G > 150 && checkedPixel.R < 120, checkedPixel.ToString());
		Assert.Equal(Color.White, uncheckedPixel);
	});

	[Fact]
	public void Slider_DragStepsBySmallChange_SettlesWhileHeld_AndRaisesValueChanged() => f.Run(() =>
	{
		// With height given first, the bar is 200 px wide over values 0 to 100; only a change to a
		// new step raises ValueChanged, so three held updates at 110 give one 50, and the move to
		// 195 gives 100.
		var slider = new Slider { Location = new Point(0, 0), Size = new Size(40, 200), MaximumValue = 100, SmallChange = 25, SliderBarHeight = 8, SliderButtonHeight = 30, SliderButtonWidth = 16 };
		var values = new List<decimal>();
		slider.ValueChanged += s => values.Add(slider.CurrentValue);
		NoTouch();
		slider.Update();
		Touch(TouchLocationState.Pressed, 5, 20);
		slider.Update();
		// 110 maps to 55, between the steps 50 and 75: held there, the value stays on 50.
		for (int i = 0; i < 3; i++)
		{
			Touch(TouchLocationState.Moved, 110, 20);
			slider.Update();
		}
		Touch(TouchLocationState.Moved, 195, 20);
		slider.Update();
		NoTouch();

		Assert.Equal(new decimal[] { 50, 100 }, values);

		// Fractional steps hold on a locale that writes a decimal comma: 110 maps to 55.26.
		var culture = System.Globalization.CultureInfo.CurrentCulture;
		System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
		try
		{
			var fine = new Slider { Location = new Point(0, 0), Size = new Size(40, 200), MaximumValue = 100, SmallChange = 0.25m, SliderBarHeight = 8, SliderButtonHeight = 30, SliderButtonWidth = 16 };
			NoTouch();
			fine.Update();
			Touch(TouchLocationState.Pressed, 5, 20);
			fine.Update();
			Touch(TouchLocationState.Moved, 110, 20);
			fine.Update();
			NoTouch();
			// 55.26 lands on the 0.25 step below it, 55.25, with the decimal comma in force.
			Assert.Equal(55.25m, fine.CurrentValue);
		}
		finally
		{
			System.Globalization.CultureInfo.CurrentCulture = culture;
		}
	});

	[Fact]
	public void Spinner_TapCentresAnItem_AndADragScrollsIt() => f.Run(() =>
	{
		var spinner = new Spinner { Location = new Point(100, 100), Size = new Size(50, 250) };
		spinner.Items.AddRange(new[] { "A", "B", "C", "D", "E" });
		NoTouch();
		spinner.Update();
		// Centre finds the item under the strip's middle point (225, 125), which is half of the
		// 250 px strip past x 100; other is any different item lying wholly inside the strip.
		Spinner.DisplayItem Centre() => spinner.display_items.Find(d => spinner.RectangleContains(new Vector2(225, 125), d.DrawRectangle));
		Spinner.DisplayItem other = spinner.display_items.Find(d => d != Centre() && d.DrawRectangle.X >= 100 && d.DrawRectangle.Right <= 350);
		Vector2 tap = other.DrawRectangle.Center.ToVector2();
		Touch(TouchLocationState.Pressed, tap.X, tap.Y);
		spinner.Update();
		Touch(TouchLocationState.Released, tap.X, tap.Y);
		spinner.Update();
		NoTouch();
		spinner.Update();

		Assert.Same(other, Centre());
		Assert.Equal(other.Index, spinner.SelectedIndex);

		int before = other.DrawRectangle.X;
		Touch(TouchLocationState.Pressed, 225, 125);
		spinner.Update();
		Touch(TouchLocationState.Moved, 235, 125);
		spinner.Update();
		NoTouch();

		Assert.Equal(before + 10, other.DrawRectangle.X);

		// Items dragged past the strip's left end wrap to its right end, and the steps back right
		// put one exactly on the right end: all stay in [100, 350) and each item's right
		// neighbour is the next index.
		Touch(TouchLocationState.Pressed, 225, 125);
		spinner.Update();
		foreach (int x in new[] { 205, 185, 165, 145, 125, 145, 155 })
		{
			Touch(TouchLocationState.Moved, x, 125);
			spinner.Update();
			foreach (var d in spinner.display_items)
			{
				Assert.InRange(d.DrawRectangle.X, 100, 349);
				// Five 50 px items fill the 250 px strip, so an item's right neighbour starts 50
				// px further on, or 200 px back when that would reach x 350.
				int next = d.DrawRectangle.X + 50 >= 350 ? d.DrawRectangle.X - 200 : d.DrawRectangle.X + 50;
				Assert.Equal((d.Index + 1) % 5, spinner.display_items.Find(e => e.DrawRectangle.X == next)?.Index);
			}
		}
		NoTouch();

		// An emptied list leaves nothing to draw or tap.
		spinner.Items.Clear();
		spinner.Update();
		Assert.Empty(spinner.display_items);
	});

	[Fact]
	public void Dial_TurnsByThePointersTurnAboutItsCentre_WithinItsLimits_AndDrawsOnItself() => f.Run(() =>
	{
		using var knob = new Texture2D(f.Game.GraphicsDevice, 100, 100);
		var white = new Color[100 * 100];
		Array.Fill(white, Color.White);
		knob.SetData(white);
		// A white texture tinted by Backcolor makes the dial red where it draws; its centre is
		// (150, 150), and Sensitivity 4 divides the pointer's turn by 4 before the ±0.5 limits
		// apply.
		var dial = new Dial { BackgroundImage = knob, Backcolor = Color.Red, Location = new Point(100, 100), Size = new Size(100, 100), Sensitivity = 4f, MinimumAngle = -0.5f, MaximumAngle = 0.5f };
		var turns = new List<float>();
		// A straight drag to the right below the centre, on round to the top and past it.
		Touch(TouchLocationState.Pressed, 150, 190);
		dial.Update();
		// Relative to the centre, the pointer starts at (0, 40): (20, 40) is a turn of atan2(20,
		// 40) ≈ 0.464, giving −0.116; (40, 0) is a quarter turn, giving −π/8 ≈ −0.393; the half
		// turn and beyond would give −0.785 or more, so both clamp to −0.5.
		foreach (var (x, y) in new[] { (170, 190), (190, 150), (150, 110), (130, 110) })
		{
			Touch(TouchLocationState.Moved, x, y);
			dial.Update();
			turns.Add(dial.Rotation);
		}
		NoTouch();
		dial.Rotation = 0;
		Color[] pixels = f.Render(dial.Draw);

		Assert.Equal(new[] { -MathF.Atan2(20, 40) / 4f, -MathHelper.PiOver2 / 4f, -0.5f, -0.5f }, turns.ToArray(), new Close(0.0001f));
		// (175, 175) is inside the 100x100 dial at (100, 100), while (60, 60) is outside it and
		// keeps the clear colour, black.
		Assert.Equal(Color.Red, At(pixels, 175, 175));
		Assert.Equal(Color.Black, At(pixels, 60, 60));
	});

	[Fact]
	public void TextBoxPictureBoxAndKakuroCell_DrawInPlace() => f.Run(() =>
	{
		var form = new Form { FormStyle = FormStyle.None, Location = new Point(300, 200), Size = new Size(200, 400), Backcolor = Color.Black, BorderThickness = 0 };
		var text = new TextBox { BackgroundImage = Manager.Resources.checkbox, Location = new Point(0, 0), Size = new Size(40, 40), BorderThickness = 0 };
		var whole = new PictureBox { BackgroundImage = Manager.Resources.checkbox, Location = new Point(50, 0), Size = new Size(40, 40), BorderThickness = 0 };
		var cropped = new PictureBox { BackgroundImage = Manager.Resources.checkbox, CropImage = true, CropRectangle = new Rectangle(0, 0, 2, 2), Location = new Point(100, 0), Size = new Size(40, 40), BorderThickness = 0 };
		var cell = new KakuroCell { Text = "", NoteFont = f.Font, NoteColor = Color.Yellow, Notes = new[] { "1", "2", "3", "4", "5", "6", "7", "8", "9" }, Location = new Point(0, 60), Size = new Size(90, 90), BorderThickness = 0 };
		foreach (Control c in new Control[] { text, whole, cropped, cell }) form.AddControl(c);
		form.Show();
		NoTouch();
		form.Update();
		Color[] pixels = f.Render(form.Draw);
		form.Close();
		// NoteNear looks for a yellow pixel (red high, blue low) in a 12x18 box; one is expected
		// near the cell's top-left at (305, 264) and one near its bottom-right, since the cell
		// spans (300, 260) to (390, 350).
		bool NoteNear(int x, int y)
		{
			for (int i = x; i < x + 12; i++)
				for (int j = y; j < y + 18; j++)
					if (At(pixels, i, j).R > 200 && At(pixels, i, j).B < 80) return true;
			return false;
		}

		// Inside the form at (300, 200), the text box and the whole picture both show the checked
		// image's green at (320, 220) and (370, 220); the cropped picture stretches only its 2x2
		// top-left corner, so (420, 220) is not green.
		Assert.True(At(pixels, 320, 220).G > 150 && At(pixels, 320, 220).R < 120);
		Assert.True(At(pixels, 370, 220).G > 150 && At(pixels, 370, 220).R < 120);
		Assert.True(At(pixels, 420, 220).G < 60);
		Assert.True(NoteNear(305, 264));
		Assert.True(NoteNear(300 + 90 - 16, 260 + 90 - 25));
	});

	[Fact]
	public void InputManager_MapsBothPointersByOffsetAndScale_AndAHeldFingerIsTouched() => f.Run(() =>
	{
		Rectangle limit = InputManager.TouchLimit;
		float scale = InputManager.tscale;
		InputManager.TouchLimit = new Rectangle(0, 40, 1600, 960);
		InputManager.tscale = 2;
		// Each pointer is (touch − limit offset) / scale: (200, 140) maps to (200 / 2, (140 − 40)
		// / 2) = (100, 50), and (220, 160) maps to (110, 60); the second Touch moves the first
		// into OldTouches.
		Touch(TouchLocationState.Pressed, 200, 140);
		Touch(TouchLocationState.Moved, 220, 160);
		Vector2 current = InputManager.CurrentPointer, old = InputManager.OldPointer;
		bool touched = InputManager.MouseLeftButtonTouched();
		NoTouch();
		InputManager.TouchLimit = limit;
		InputManager.tscale = scale;

		Assert.Equal(new Vector2(110, 60), current);
		Assert.Equal(new Vector2(100, 50), old);
		Assert.True(touched);
	});
}
