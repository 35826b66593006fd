/*
 * Shows the end-of-game popup: after a game ends it displays the score breakdown and Quit, Replay
 * and Next buttons. InitializeComponents builds the fixed layout once and hooks the show, hide and
 * close events. UpdateScreen reads the public Winner, Points, Bonus and TimePlayed fields, so a
 * caller must set them before calling it. On a win it computes the total, records the level in
 * GameMain.Settings and saves any new best. The buttons hide the popup and hand control back to
 * GameMain.scrGame or GameMain.frmLevels.
 */
using System;
using System.Linq;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using ShinobiStrikeGui;
using System.Globalization;

namespace ShinobiStrike
{
    public class GameOverPopUpScreen : ShinobiStrikeGui.Form
    {
        #region GameOverPopUpWindow

        /// <summary>
        /// Inputs to UpdateScreen for the game that just ended; nothing in this class sets them.
        /// </summary>
        public bool Winner;
        public int Points;
        public int Bonus;
        public int Top;
        public TimeSpan TimePlayed;


        /// <summary>
        /// The header is shown in both outcomes; lblMessage is shown only after a loss, in place of
        /// the score rows.
        /// </summary>
        ShinobiStrikeGui.Label lblHeader;
        ShinobiStrikeGui.Label lblMessage;

        /// <summary>
        /// Caption labels at x 0 pair by row with the value labels at x 150, at y 80, 110, 140, 170
        /// and 200. Both sets are shown or hidden together.
        /// </summary>
        ShinobiStrikeGui.Label lblPoints;
        ShinobiStrikeGui.Label lblBonus;
        ShinobiStrikeGui.Label lblTime;
        ShinobiStrikeGui.Label lblTotal;
        ShinobiStrikeGui.Label lblBest;

        ShinobiStrikeGui.Label lblPointsValue;
        ShinobiStrikeGui.Label lblBonusValue;
        ShinobiStrikeGui.Label lblTimeValue;
        ShinobiStrikeGui.Label lblTotalValue;
        ShinobiStrikeGui.Label lblBestValue;
        /// <summary>
        /// The gold star beside the Top row; UpdateScreen shows it only when this win set a new
        /// best score.
        /// </summary>
        ShinobiStrikeGui.PictureBox pbBest;
        ShinobiStrikeGui.Button cmdQuit;
        ShinobiStrikeGui.Button cmdReplay;
        ShinobiStrikeGui.Button cmdNext;

        public GameOverPopUpScreen()
        {
            InitializeComponents();
        }

        /// <summary>
        /// Guards EndGameMessage_OnVisible so an ad is requested once per showing of the popup. The
        /// hide, close and button handlers clear it so the next showing asks again.
        /// </summary>
        bool isShowingAd = false;

        /// <summary>
        /// Reads Images and Fonts fields, so those must already be loaded. GameMain creates this
        /// popup only after all of its Images, Fonts and Sounds loading steps have run in Update.
        /// </summary>
        public void InitializeComponents()
        {
            isShowingAd = false;
            Closed += new Form.ClosedHandler(PopUpclosed);
            OnHidden += new Form.OnHiddenHandler(PopUpHidden);
            OnVisible += new Form.OnVisibleHandler(EndGameMessage_OnVisible);
            lblHeader = new ShinobiStrikeGui.Label();
            lblHeader.Location = new Point(0, 20);
            lblHeader.Size = new Size(80, 600);
            lblHeader.HorizontalAlignment = ShinobiStrikeGui.HorizontalAlignment.Center;
            lblHeader.Font = Fonts.SelectLevelFont;
            lblHeader.Forecolor = Color.Black;
            // Placeholder only; UpdateScreen always replaces this text with the win or loss
            // header.
            lblHeader.Text = "CONGRATULATIONS";

            lblMessage = new ShinobiStrikeGui.Label();
            lblMessage.Location = new Point(50, 20);
            lblMessage.Size = new Size(200, 500);
            lblMessage.HorizontalAlignment = ShinobiStrikeGui.HorizontalAlignment.Center;
            lblMessage.VerticalAlignment = ShinobiStrikeGui.VerticalAlignment.Top;
            lblMessage.Font = Fonts.SelectLevelFont;
            lblMessage.Forecolor = Color.Black;
            lblMessage.WrapText = true;
            lblMessage.Text = "";


            lblPoints = new ShinobiStrikeGui.Label();
            lblPoints.Location = new Point(0, 80);
            lblPoints.Size = new Size(80, 200);
            lblPoints.HorizontalAlignment = ShinobiStrikeGui.HorizontalAlignment.Right;
            lblPoints.Font = Fonts.GeneralFont;
            lblPoints.Forecolor = Color.Black;
            lblPoints.Text = "Points:";

            lblBonus = new ShinobiStrikeGui.Label();
            lblBonus.Location = new Point(0, 110);
            lblBonus.Size = new Size(80, 200);
            lblBonus.HorizontalAlignment = ShinobiStrikeGui.HorizontalAlignment.Right;
            lblBonus.Font = Fonts.GeneralFont;
            lblBonus.Forecolor = Color.Black;
            lblBonus.Text = "Bonus:";

            lblTime = new ShinobiStrikeGui.Label();
            lblTime.Location = new Point(0, 140);
            lblTime.Size = new Size(80, 200);
            lblTime.HorizontalAlignment = ShinobiStrikeGui.HorizontalAlignment.Right;
            lblTime.Font = Fonts.GeneralFont;
            lblTime.Forecolor = Color.Black;
            lblTime.Text = "Time:";


            lblTotal = new ShinobiStrikeGui.Label();
            lblTotal.Location = new Point(0, 170);
            lblTotal.Size = new Size(80, 200);
            lblTotal.HorizontalAlignment = ShinobiStrikeGui.HorizontalAlignment.Right;
            lblTotal.Font = Fonts.GeneralFont;
            lblTotal.Forecolor = Color.Black;
            lblTotal.Text = "Total:";

            lblBest = new ShinobiStrikeGui.Label();
            lblBest.Location = new Point(0, 200);
            lblBest.Size = new Size(80, 200);
            lblBest.HorizontalAlignment = ShinobiStrikeGui.HorizontalAlignment.Right;
            lblBest.Font = Fonts.GeneralFont;
            lblBest.Forecolor = Color.Black;
            lblBest.Text = "Top:";


            lblPointsValue = new ShinobiStrikeGui.Label();
            lblPointsValue.Location = new Point(150, 80);
            lblPointsValue.Size = new Size(80, 140);
            lblPointsValue.HorizontalAlignment = ShinobiStrikeGui.HorizontalAlignment.Right;
            lblPointsValue.Font = Fonts.GeneralFont;
            lblPointsValue.Forecolor = Color.Black;
            lblPointsValue.Text = "";

            lblBonusValue = new ShinobiStrikeGui.Label();
            lblBonusValue.Location = new Point(150, 110);
            lblBonusValue.Size = new Size(80, 140);
            lblBonusValue.HorizontalAlignment = ShinobiStrikeGui.HorizontalAlignment.Right;
            lblBonusValue.Font = Fonts.GeneralFont;
            lblBonusValue.Forecolor = Color.Black;
            lblBonusValue.Text = "";

            lblTimeValue = new ShinobiStrikeGui.Label();
            lblTimeValue.Location = new Point(150, 140);
            lblTimeValue.Size = new Size(80, 140);
            lblTimeValue.HorizontalAlignment = ShinobiStrikeGui.HorizontalAlignment.Right;
            lblTimeValue.Font = Fonts.GeneralFont;
            lblTimeValue.Forecolor = Color.Black;
            lblTimeValue.Text = "";


            lblTotalValue = new ShinobiStrikeGui.Label();
            lblTotalValue.Location = new Point(150, 170);
            lblTotalValue.Size = new Size(80, 140);
            lblTotalValue.HorizontalAlignment = ShinobiStrikeGui.HorizontalAlignment.Right;
            lblTotalValue.Font = Fonts.GeneralFont;
            lblTotalValue.Forecolor = Color.Black;
            lblTotalValue.Text = "";

            lblBestValue = new ShinobiStrikeGui.Label();
            lblBestValue.Location = new Point(150, 200);
            lblBestValue.Size = new Size(80, 140);
            lblBestValue.HorizontalAlignment = ShinobiStrikeGui.HorizontalAlignment.Right;
            lblBestValue.Font = Fonts.GeneralFont;
            lblBestValue.Forecolor = Color.Black;
            lblBestValue.Text = "";

            pbBest = new PictureBox();
            pbBest.Size = new Size(32, 32);
            pbBest.Location = new Point(350, 200);
            pbBest.BackgroundImage = Images.imgStar;
            pbBest.Backcolor = Color.Gold;
            pbBest.BorderThickness = 0;




            cmdQuit = new ShinobiStrikeGui.Button();
            cmdQuit.Size = new Size(80, 120);
            cmdQuit.Location = new Point(70, 240);
            cmdQuit.UpImage = Images.imgButtonUp;
            cmdQuit.PressedImage = Images.imgButtonUp;
            cmdQuit.Forecolor = Color.Black;
            cmdQuit.Text = "Quit";
            cmdQuit.Font = Fonts.GeneralFont;
            cmdQuit.BorderThickness = 0;
            cmdQuit.LeftClicked += new Control.LeftClickHandler(cmdQuit_LeftClicked);

            
            cmdReplay = new ShinobiStrikeGui.Button();
            cmdReplay.Size = new Size(80, 140);
            cmdReplay.Location = new Point(230, 240);
            cmdReplay.UpImage = Images.imgButtonUp;
            cmdReplay.PressedImage = Images.imgButtonUp;
            cmdReplay.Forecolor = Color.Khaki;
            cmdReplay.Text = "Replay";
            cmdReplay.Font = Fonts.GeneralFont;
            cmdReplay.BorderThickness = 0;
            cmdReplay.LeftClicked += new Control.LeftClickHandler(cmdReplay_LeftClicked);

            
            cmdNext = new ShinobiStrikeGui.Button();
            cmdNext.Size = new Size(80, 120);
            cmdNext.Location = new Point(410, 240);
            cmdNext.UpImage = Images.imgButtonUp;
            cmdNext.PressedImage = Images.imgButtonUp;
            cmdNext.Forecolor = Color.Black;
            cmdNext.Text = "Next";
            cmdNext.Font = Fonts.GeneralFont;
            cmdNext.BorderThickness = 0;
            cmdNext.LeftClicked += new Control.LeftClickHandler(Next_LeftClicked);


            // add the controls
            AddControl(lblHeader);
            AddControl(lblPoints);
            AddControl(lblTime);
            AddControl(lblBonus);
            AddControl(lblTotal);
            AddControl(lblBest);
            AddControl(lblMessage);
            AddControl(lblPointsValue);
            AddControl(lblBonusValue);
            AddControl(lblTimeValue);
            AddControl(lblTotalValue);
            AddControl(lblBestValue);
            AddControl(pbBest);
            AddControl(cmdQuit);
            AddControl(cmdReplay);
            AddControl(cmdNext);

            // our background image
            BackgroundImage = Images.imgParchment;

            BorderThickness = 0;
            BorderColor = Color.Khaki;

            Backcolor = Color.Black;

            // give it a default location
            Location = new Point(100, 100);

            // make the form display normally
            FormStyle = ShinobiStrikeGui.FormStyle.None;

            // give it a size
            Size = new Size(350, 600);
        }

        /// <summary>
        /// Clearing the flag on close lets the popup request an ad again the next time it becomes
        /// visible.
        /// </summary>
        private void PopUpclosed(Form sender)
        {
            isShowingAd = false;
        }

        /// <summary>
        /// Same reset as PopUpclosed, for when the popup is hidden rather than closed.
        /// </summary>
        private void PopUpHidden(Form sender)
        {
            isShowingAd = false;
        }

        /// <summary>
        /// Sets the flag before calling GameAppServices.ShowIAD, so a repeated OnVisible during the
        /// same showing does not request a second ad.
        /// </summary>
        private void ShowAd()
        {
            isShowingAd = true;
            GameAppServices.ShowIAD();
        }

        /// <summary>
        /// Fires each time the form becomes visible; the isShowingAd check limits it to one ad
        /// request per showing.
        /// </summary>
        void EndGameMessage_OnVisible(Form sender)
        {
            if (!isShowingAd)
            {
                ShowAd();
            }
        }


        /// <summary>
        /// Recomputes the whole popup from the public fields and the current level index. On a win
        /// it may change and save GameMain.Settings, so each win writes its result once per call.
        /// </summary>
        public void UpdateScreen()
        {
            // Both the high-score slot and the Next check depend on this index, so scrGame must
            // already hold the level that just ended.
            int cIDX = GameMain.scrGame.LevelIDX;

            
            if (Winner)
            {
                // Time bonus: 10 points for every second left under 60. For example, 42.7 s played
                // gives 60-42 = 18 and TimeBonus = 180; 60 s or more gives 0.
                int Time = 60 - (int)TimePlayed.TotalSeconds;
                if (Time < 0)
                {
                    Time = 0;
                }
                int TimeBonus = Time * 10;
                // For example, Points 500, Bonus 50 and 42.7 s played give TimeBonus 180 and a
                // Total of 730.
                int Total = Bonus + Points + TimeBonus;
                
                bool NewScore = false;
                long Best;

                // On a replay of a completed level the stored best is replaced only when strictly
                // beaten. With a stored 800 and a Total of 730, Best stays 800, nothing is saved
                // and the star is hidden.
                if (GameMain.Settings.Completed.Contains(cIDX))
                {
                    Best = GameMain.Settings.HighScores[cIDX];
                    if (Total > Best)
                    {
                        Best = Total;
                        GameMain.Settings.HighScores[cIDX] = Best;
                        Serializers.SaveConfig(GameMain.Settings);
                        NewScore = true;
                    }
                }
                else
                {
                    // First win on this level: the Total becomes the best and the level counts as
                    // completed. Writing HighScores[cIDX] needs the list to be long enough, which
                    // GameMain ensures at startup by padding it to the level count.
                    Best = Total;
                    GameMain.Settings.Completed.Add(cIDX);
                    GameMain.Settings.HighScores[cIDX] = Best;
                    Serializers.SaveConfig(GameMain.Settings);
                    NewScore = true;
                }
                

                lblHeader.Text = "Congratulations!";

                lblPointsValue.Text = Points.ToString(CultureInfo.InvariantCulture);
                lblBonusValue.Text = Bonus.ToString(CultureInfo.InvariantCulture);
                lblTimeValue.Text = TimeBonus.ToString(CultureInfo.InvariantCulture);
                lblTotalValue.Text = Total.ToString(CultureInfo.InvariantCulture);
                lblBestValue.Text = Best.ToString(CultureInfo.InvariantCulture);
                if (lblBonusValue.Text == "")
                {
                    lblBonusValue.Text = "0";
                }
                if (lblTimeValue.Text == "")
                {
                    lblTimeValue.Text = "0";
                }
                

                // The star marks either a first completion or a beaten record.
                if (NewScore)
                {
                    pbBest.Visible = true;
                }
                else
                {
                    pbBest.Visible = false;
                }

                // A win swaps the loss message for the five score rows; the loss branch below does
                // the reverse.
                lblMessage.Visible = false;
                lblPoints.Visible = true;
                lblBonus.Visible = true;
                lblTime.Visible = true;
                lblTotal.Visible = true;
                lblBest.Visible = true;
                lblPointsValue.Visible = true;
                lblBonusValue.Visible = true;
                lblTimeValue.Visible = true;
                lblTotalValue.Visible = true;
                lblBestValue.Visible = true;


            }
            else
            {
                // A loss changes neither the Completed list nor the high scores, and nothing is
                // saved.
                lblHeader.Text = "Sorry...";
                lblMessage.Text = "Perhaps you will have better luck next time.";
                lblMessage.Visible = true;
                lblPoints.Visible = false;
                lblBonus.Visible = false;
                lblTime.Visible = false;
                lblTotal.Visible = false;
                lblBest.Visible = false;
                lblPointsValue.Visible = false;
                lblBonusValue.Visible = false;
                lblTimeValue.Visible = false;
                lblTotalValue.Visible = false;
                lblBestValue.Visible = false;

                pbBest.Visible = false;
            }

            // Next appears only if the next level can be played. For example, after winning level
            // 2, Completed contains 2, so level 3 is playable. After a first loss on level 2, Next
            // appears only if level 3 is already completed. Past the last level it is always
            // hidden.
            if (GameMain.IsLevelPlayable(GameMain.scrGame.LevelIDX + 1))
            {
                cmdNext.Visible = true;
            }
            else
            {
                cmdNext.Visible = false;
            }
        }


        /// <summary>
        /// Only marks the input as handled; no control in this class subscribes it.
        /// </summary>
        private void lblPlay_LeftClicked(Control sender)
        {
            InputManager.Handled = true;
        }
        /// <summary>
        /// Hides the popup first, then starts the following level on the shared Gameplay screen.
        /// Next is only visible when IsLevelPlayable allowed that level.
        /// </summary>
        private void Next_LeftClicked(Control sender)
        {
            Hide();
            // The index must advance before StartGame, which is passed the new value. UpdateScreen
            // also reads it on the next game over.
            GameMain.scrGame.LevelIDX++;
            GameMain.scrGame.StartGame(GameMain.scrGame.LevelIDX);
            GameMain.scrGame.Show();
            InputManager.Handled = true;
            isShowingAd = false;
        }
        /// <summary>
        /// Restarts the same level index on the shared Gameplay screen and shows it again.
        /// </summary>
        void cmdReplay_LeftClicked(Control sender)
        {
            InputManager.Handled = true;
            Hide();
            GameMain.scrGame.StartGame(GameMain.scrGame.LevelIDX);
            GameMain.scrGame.Show();
            isShowingAd = false;
        }
        /// <summary>
        /// Hides both this popup and the game screen, then returns to level select. This matches
        /// what GameMain.Update does for the Back button while a game is visible.
        /// </summary>
        void cmdQuit_LeftClicked(Control sender)
        {
            InputManager.Handled = true;
            Hide();
            GameMain.scrGame.Hide();
            GameMain.frmLevels.Show();
            isShowingAd = false;
        }

        #endregion
    }
}
