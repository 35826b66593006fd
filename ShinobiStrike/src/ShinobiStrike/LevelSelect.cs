/*
 * Level-selection screen built from GameLevels.listlvl. Level buttons are laid out seven to a row
 * and three rows to a page, with each page 800 pixels to the right of the one before. A flick
 * moves all buttons 40 pixels per UpdateScreen call until the first button of the new page reaches
 * x = 20. Button colours show which levels are locked, and clicking an unlocked one closes this
 * form and starts that level.
 */
using System;
using System.Collections.Generic;
using ShinobiStrikeGui;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input.Touch;


namespace ShinobiStrike
{
    public class LevelSelect : Form
    {
        Label lblHeader = new Label();
        List<PictureBox> lstPages = new List<PictureBox>();
        List<Label> lstLevels = new List<Label>();
        int pages;

        public bool Animating;
        public int CurrentPage;
        /// <summary>
        /// Pixels added to every button's X on each animation step: -40 moves to the next page and
        /// +40 to the previous one.
        /// </summary>
        public int ShiftDirection;
        /// <summary>
        /// Index of the first level on each page; entry 0 always exists.
        /// </summary>
        List<int> PageReference = new List<int>();

        public LevelSelect()
        {
            InitializeComponents();
        }

        public void InitializeComponents()
        {
            lblHeader = new Label { Location = new Point(0,10), Size = new Size(80, 800), 
                HorizontalAlignment = HorizontalAlignment.Center, Font = Fonts.SelectLevelFont, Forecolor = Color.Red, DropShadow = true, Text = "Select A Level\n swipe left or right for more levels !!! " };

            // create the actual levels to play ...
            // starting position
            int x = 0;
            // widths counts the rows filled on the current page.
            int widths = 0;
            int placex = 20;
            int placey = 150;

            PageReference.Add(0);

            for (int i = 0; i < GameLevels.listlvl.Count; i++)
            {
                Label lblLevel = new Label
                {
                    Size = new Size(80, 80),
                    Location = new Point(x * 800 + placex, placey),
                    Font = Fonts.SelectLevelFont,
                    Forecolor = Color.Khaki,
                    DropShadow = true,
                    Text = (i + 1).ToString(),
                    HorizontalAlignment = HorizontalAlignment.Center,
                    VerticalAlignment = VerticalAlignment.Center,
                    BackgroundImage = Images.imgBlock,
                    Value = i.ToString(),
                };

                lblLevel.LeftClicked += new Control.LeftClickHandler(lbl_LeftClicked);

                lstLevels.Add(lblLevel);
                AddControl(lblLevel);
                // Each button takes 110 pixels (80 wide plus a 30 gap). After the seventh button
                // placex reaches 20+7*110 = 790 > 760, so a new row starts, and buttons sit at x =
                // 20, 130, ..., 680.
                placex += lblLevel.Size.Width + 30;

                if (placex > 760)
                {
                    placex = 20;
                    widths += 1;
                    placey += lblLevel.Size.Height + 30;
                }

                // After three rows (y = 150, 260, 370) a new page starts 800 pixels to the right.
                // It is recorded in PageReference only if another level follows, so 21 levels make
                // one page and 22 make two.
                if (widths >= 3)
                {
                    if (i < GameLevels.listlvl.Count - 1)
                    {
                        PageReference.Add(i + 1);
                    }
                    placey = 150;
                    x += 1;
                    widths = 0;
                    pages += 1;
                }

            }

            // piece together the PAGEs at bottom of levels ...
            int starx = (400) - ((PageReference.Count * 40) / 2);

            for (int i = 0; i < PageReference.Count; i++)
            {
                PictureBox pg = new PictureBox { Size = new Size(32, 32), Location = new Point(starx, 80), BackgroundImage = Images.imgStar, Backcolor = Color.DimGray, BorderThickness = 0 };
                AddControl(pg);
                lstPages.Add(pg);

                starx += 32 + 8;
            }
            // Page 0 is marked as current at first; PageReference always has an entry, so lstPages
            // is never empty here.
            lstPages[0].Backcolor = Color.Yellow;




            AddControl(lblHeader);
            this.BackgroundImage = Images.imgBackground;
            this.Backcolor = Color.Black;
            this.Location = new Point (0,0);
            this.BorderThickness = 0;
            this.FormStyle = FormStyle.None;
            this.Size = new Size(480, 800);

            this.OnVisible += new OnVisibleHandler(LevelSelect_OnVisible);
            // Only flicks are reported, and UpdateScreen reads them to change pages.
            TouchPanel.EnabledGestures = GestureType.Flick;
        }

        public void ShowPage()
        {
 
        }



        /// <summary>
        /// The label colour doubles as the lock state: Black is locked, Yellow is the level
        /// Gameplay last started, and Gold is any other playable level. lbl_LeftClicked relies on
        /// Black.
        /// </summary>
        void LevelSelect_OnVisible(Form sender)
        {
            for (int i = 0; i < lstLevels.Count; i++)
            {
                if (GameMain.IsLevelPlayable(i) == true)
                {
                    if (GameMain.scrGame.LevelIDX == i)
                    {
                        lstLevels[i].Forecolor = Color.Yellow;
                    }
                    else
                    {
                        lstLevels[i].Forecolor = Color.Gold;
                    }
                }
                else
                {
                    lstLevels[i].Forecolor = Color.Black;
                }
            }
        }

        void lbl_LeftClicked(Control sender)
        {
            // Black is the lock marker set in LevelSelect_OnVisible.
            if (sender.Forecolor == Color.Black)
            {
                // if level is not unlocked yet ...
                return;
            }
            // Value holds the level index as text, not the displayed 1-based number.
            int selected = Convert.ToInt32(sender.Value);
            InputManager.Handled = true;
            this.Close();

            GameMain.scrGame.StartGame(selected);
            GameMain.scrGame.Show();
        }

        public void UpdateScreen()
        {

            //if we clicked on a selection , lets do our animtion ...
            if (Animating)
            {
                // get and object to look at its X cordinate
                Label lbl1 = lstLevels[PageReference[CurrentPage]];
                // The check runs before the move, so a page whose first button starts at 820 takes
                // 20 moves to reach 20, and the next call snaps it with a fix of 0 and ends the
                // animation.
                if (ShiftDirection < 0 && lbl1.Location.X <= 20)
                {
                    // this will correct any left and right movement to 0
                    int fix = 20 - lbl1.Location.X;

                    foreach (Label t in lstLevels)
                    {
                        // The same correction is added to every button, so overshoot from steps
                        // that do not land exactly on 20 is removed and the whole row stays
                        // aligned.
                        t.Location.X += fix;
                    }
                    Animating = false; // turn off the left or right movement ..
                }
                else if (ShiftDirection > 0 && lbl1.Location.X >= 20)
                {
                    // this will correct any left and right movement to 0
                    int fix = lbl1.Location.X - 20;

                    foreach (Label t in lstLevels)
                    {
                        t.Location.X -= fix;
                    }
                    Animating = false; // turn off the left or right movement ..

                }
                else
                {
                    // else it has more to move ...
                    foreach (Label t in lstLevels)
                    {
                        t.Location.X += ShiftDirection;
                    }
                }
            }  // IF ANIMATING TO END 
            else
            {
                // start checking for swipes here ...
                // not animating ... so 
                if (TouchPanel.IsGestureAvailable == false)
                {
                    return;
                }

                // One gesture is read per call, and any gesture that is not a flick is dropped.
                GestureSample sample = TouchPanel.ReadGesture();
                if (sample.GestureType != GestureType.Flick)
                {
                    return;
                }

                // set to handled
                InputManager.Handled = true;
                int direction = (int)sample.Delta.X;

                // A negative flick moves to the next page and a positive one to the previous page;
                // a zero X delta changes nothing. A flick past the first or last page is ignored.
                if (direction < 0)
                {
                    // SWIP LEFT .. decreasing X points
                    if (CurrentPage < (PageReference.Count - 1))
                    {
                        ShiftDirection = -40;
                        CurrentPage += 1;

                        for (int i = 0; i < lstPages.Count; i++)
                        {
                            lstPages[i].Backcolor = Color.DimGray;
                        }
                        lstPages[CurrentPage].Backcolor = Color.Yellow;
                        Animating = true;

                    }
                }
                else if (direction > 0)
                {// SWIP RIGHT .. increasing X points 
                    if (CurrentPage > 0)
                    {
                        CurrentPage -= 1;

                        ShiftDirection = 40;

                        for (int i = 0; i < lstPages.Count; i++)
                        {
                            lstPages[i].Backcolor = Color.DimGray;
                        }
                        lstPages[CurrentPage].Backcolor = Color.Yellow;
                        Animating = true;
                    }
                }
            }
        }
    }
}
