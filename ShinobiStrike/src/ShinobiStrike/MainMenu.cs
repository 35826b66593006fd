/*
 * Builds the full-screen start menu and routes its two buttons: Play closes this form and opens
 * the level picker, while Sound flips the saved sound setting, writes the settings to disk and
 * relabels the button. The Sound label is read from GameMain.Settings during construction, so
 * those settings must be loaded before the menu is created.
 */
using System;
using Microsoft.Xna.Framework;
using ShinobiStrikeGui;

namespace ShinobiStrike
{
    /// <summary>
    /// Full-screen start menu: Play opens the level picker, Sound turns the game's sounds on and
    /// off and saves the choice.
    /// </summary>
    public class MainMenu : ShinobiStrikeGui.Form
    {
        ShinobiStrikeGui.Label lblTitle;
        ShinobiStrikeGui.Button cmdPlay;
        ShinobiStrikeGui.Button cmdSound;

        public MainMenu()
        {
            InitializeComponents();
        }

        public void InitializeComponents()
        {
            lblTitle = new ShinobiStrikeGui.Label();
            lblTitle.Location = new Point(0, 100);
            // Size is height then width, so the title is 80 high and spans the full 800-wide form.
            lblTitle.Size = new Size(80, 800);
            lblTitle.HorizontalAlignment = ShinobiStrikeGui.HorizontalAlignment.Center;
            lblTitle.Font = Fonts.SelectLevelFont;
            lblTitle.Forecolor = Color.Red;
            lblTitle.DropShadow = true;
            lblTitle.Text = "Shinobi Strike";

            cmdPlay = new ShinobiStrikeGui.Button();
            cmdPlay.Size = new Size(80, 160);
            // With buttons 160 wide, x = 320 centres them on the 800-wide form (320 + 80 = 400);
            // Sound sits 100 below Play.
            cmdPlay.Location = new Point(320, 220);
            cmdPlay.UpImage = Images.imgButtonUp;
            cmdPlay.PressedImage = Images.imgButtonUp;
            cmdPlay.Forecolor = Color.Black;
            cmdPlay.Text = "Play";
            cmdPlay.Font = Fonts.GeneralFont;
            cmdPlay.BorderThickness = 0;
            cmdPlay.LeftClicked += new Control.LeftClickHandler(cmdPlay_LeftClicked);

            cmdSound = new ShinobiStrikeGui.Button();
            cmdSound.Size = new Size(80, 160);
            cmdSound.Location = new Point(320, 320);
            cmdSound.UpImage = Images.imgButtonUp;
            cmdSound.PressedImage = Images.imgButtonUp;
            cmdSound.Forecolor = Color.Black;
            cmdSound.Font = Fonts.GeneralFont;
            cmdSound.BorderThickness = 0;
            cmdSound.LeftClicked += new Control.LeftClickHandler(cmdSound_LeftClicked);
            // Must run after cmdSound exists, since it writes that button's Text; nothing else
            // gives the button text.
            ShowSoundState();

            AddControl(lblTitle);
            AddControl(cmdPlay);
            AddControl(cmdSound);

            BackgroundImage = Images.imgBackground;
            Backcolor = Color.Black;
            BorderThickness = 0;
            Location = new Point(0, 0);
            FormStyle = ShinobiStrikeGui.FormStyle.None;
            Size = new Size(480, 800);
        }

        void ShowSoundState()
        {
            cmdSound.Text = GameMain.Settings.SoundEnabled ? "Sound: On" : "Sound: Off";
        }

        void cmdPlay_LeftClicked(Control sender)
        {
            Sounds.PlaySound(Sounds.sndClick);
            // Consumes the tap so it does not fall through to the level picker shown next.
            InputManager.Handled = true;
            Close();
            GameMain.frmLevels.Show();
        }

        void cmdSound_LeftClicked(Control sender)
        {
            InputManager.Handled = true;
            GameMain.Settings.SoundEnabled = !GameMain.Settings.SoundEnabled;
            Serializers.SaveConfig(GameMain.Settings);
            ShowSoundState();
            // The click plays after the toggle, so it is heard when sound is switched on and stays
            // silent when switched off.
            Sounds.PlaySound(Sounds.sndClick);
        }
    }
}
