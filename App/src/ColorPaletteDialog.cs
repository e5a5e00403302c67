/*
 * Shows a tappable palette of 255 swatches whose colors come from ItemListView.CustomColors, and
 * returns the chosen index. The swatches sit in three bands: a top row of nine (indices 0..8), a
 * 24-column by 10-row grid (9..248), and a bottom row of six under columns 3..8 (249..254).
 * OnPaint, OnMouseDown and GetRectangle all use the origins and pitches set in InitializeControl,
 * so a layout change must be made in all three. A hit stores the index in MaxColor and closes the
 * dialog with DialogResult.OK, and the caller then reads it through ksnSelectedColor.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;

namespace App
{
    sealed class ColorPaletteDialog : ScreenBase
    {
        /// <summary>
        /// Index of the selected swatch; it starts as the constructor's value, and OnPaint passes
        /// it to GetColor, which indexes CustomColors with it.
        /// </summary>
        private int MaxColor;

        public int ksnSelectedColor
        {
            get { return MaxColor; }
        }

        /// <summary>
        /// iTop and iTopA are the vertical and horizontal layout origins in pixels; iSqWidth and
        /// iSqWidthA are unscaled widths of row swatches and grid cells, multiplied by
        /// DisplayMetrics.Factor wherever used.
        /// </summary>
        private int iTop, iTopA, iSqWidth, iSqWidthA;
        Rectangle cClientRect;
        string[] sWords;

        public ColorPaletteDialog(int initColor)
        {
            MaxColor = initColor;

            sWords = ResourceStrings.GetWordsText(2);

            InitializeControl();
        }
        private void InitializeControl()
        {
            this.bThinButtonBar = false;
            this.sTitleBarText = sWords[1];
            cClientRect = this.ClientRect;

            // Small screens get 24-unit swatches at a 27-unit pitch (9 × 27 = 243) and 9-unit
            // cells at a 10-unit pitch (24 × 10 = 240); other screens get 35 × 9 = 315 and 13 × 24
            // = 312, all times Factor.
            if (DisplayMetrics.IsSmallScreen)
            {
                iTop = cClientRect.Top + 6 * DisplayMetrics.Factor;
                iTopA = 0;
                iSqWidth = 24;
                iSqWidthA = 9;
            }
            else
            {
                iTop = cClientRect.Top - 6 * DisplayMetrics.Factor;
                if (DisplayMetrics.Mode == DeviceModel.Landscape320)
                    iTopA = 42 * DisplayMetrics.Factor;
                else
                    iTopA = 4 * DisplayMetrics.Factor;
                iSqWidth = 32;
                iSqWidthA = 12;
            }
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.OnPaint);
            this.MouseDown += new MouseEventHandler(this.OnMouseDown);
        }

        /// <summary>
        /// Converts the tap into layout coordinates and tests the bands from top to bottom; each
        /// band divides the offset by its pitch to get a column and rejects columns outside its
        /// range.
        /// </summary>
        void OnMouseDown(Object sender, MouseEventArgs e)
        {
            int x;
            int y;

            bool bRes = false;

            x = e.X - iTopA;

            y = e.Y - iTop - 8 * DisplayMetrics.Factor;

            // Top band: it starts 8 units below iTop and is iSqWidth units tall; anything outside
            // it falls through to the grid and bottom tests.
            if (y >= 0 && y < iSqWidth * DisplayMetrics.Factor)
            {
                // Only columns 0..8 hold top-row swatches; taps beyond them leave the dialog open.
                int column = x / ((iSqWidth + 3) * DisplayMetrics.Factor);
                if (column >= 0 && column <= 8)
                {
                    MaxColor = column;
                    Invalidate();
                    bRes = true;
                }
            }
            else
            {
                // The grid band starts 40 units below iTop and spans 10 screen rows of 10 units.
                // Example: column 2, screen row 3 maps to logical row 2, giving 2*10 + 2 + 9 = 31.
                y = e.Y - iTop - 40 * DisplayMetrics.Factor;

                if (y >= 0 && y < 100 * DisplayMetrics.Factor)
                {
                    int residue;
                    int second;
                    residue = x / ((iSqWidthA + 1) * DisplayMetrics.Factor);

                    second = y / (10 * DisplayMetrics.Factor);
                    // Screen rows are not in logical order, so the row under the tap is converted
                    // back before the index is built.
                    second = ScreenToRow(second);
                    if (residue >= 0 && residue < 24)
                    {
                        MaxColor = residue * 10 + second + 9;
                        Invalidate();
                        bRes = true;
                    }
                }
                else
                {
                    // The bottom band starts 146 units down; its six swatches use columns 3..8, so
                    // column 3 gives 249 and column 8 gives 254.
                    y = e.Y - iTop - 146 * DisplayMetrics.Factor;

                    if (y >= 0 && y < 24 * DisplayMetrics.Factor)
                    {
                        int result = x / ((iSqWidth + 3) * DisplayMetrics.Factor);

                        if (result >= 3 && result <= 8)
                        {
                            MaxColor = result - 3 + 249;
                            Invalidate();
                            bRes = true;
                        }
                    }
                }
            }
            // A tap that misses every swatch leaves the dialog open with the earlier selection.
            if (bRes)
            {
                this.DialogResult = DialogResult.OK;
                Close();
            }
        }

        /// <summary>
        /// Draws the swatches in index order, keeping icolor equal to the index each rectangle
        /// stands for, so positions here must match what OnMouseDown decodes.
        /// </summary>
        private void OnPaint(object sender, PaintEventArgs e)
        {
            int icolor = 8;
            int wy;
            int wx;

            SolidBrush MyBrush = new SolidBrush(Color.Red);
            Rectangle MyRectangle = new Rectangle(0, 0, iSqWidth * DisplayMetrics.Factor, 24 * DisplayMetrics.Factor);

            icolor = -1;
            wy = 0;
            for (wx = 0; wx < 9; wx++)
            {
                icolor++;
                MyBrush.Color = GetColor(icolor);

                MyRectangle.X = wx * (iSqWidth + 3) * DisplayMetrics.Factor + iTopA;
                MyRectangle.Y = wy * 10 * DisplayMetrics.Factor + iTop + 8 * DisplayMetrics.Factor;

                e.Graphics.FillRectangle(MyBrush, MyRectangle);
            }

            MyRectangle.Width = iSqWidthA * DisplayMetrics.Factor;
            MyRectangle.Height = 9 * DisplayMetrics.Factor;
            // The grid is filled column by column, ten entries each, so index 9 + column*10 + row
            // lands on the screen row that RowToScreen gives.
            for (wx = 0; wx < 24; wx++)
            {
                for (int j = 0; j < 10; j++)
                {
                    wy = RowToScreen(j);

                    icolor++;
                    MyBrush.Color = GetColor(icolor);

                    MyRectangle.X = wx * (iSqWidthA + 1) * DisplayMetrics.Factor + iTopA;
                    MyRectangle.Y = wy * 10 * DisplayMetrics.Factor + iTop + 40 * DisplayMetrics.Factor;

                    e.Graphics.FillRectangle(MyBrush, MyRectangle);
                }
            }

            MyRectangle.Width = iSqWidth * DisplayMetrics.Factor;
            MyRectangle.Height = 24 * DisplayMetrics.Factor;

            // Resumes at 249 for the bottom row, after the grid's last index, 248.
            icolor = 248;

            wy = 0;
            for (wx = 3; wx < 9; wx++)
            {
                icolor++;
                MyBrush.Color = GetColor(icolor);

                MyRectangle.X = wx * (iSqWidth + 3) * DisplayMetrics.Factor + iTopA;
                MyRectangle.Y = wy * 10 * DisplayMetrics.Factor + iTop + 146 * DisplayMetrics.Factor;

                e.Graphics.FillRectangle(MyBrush, MyRectangle);
            }

            // selected window frame

            MyBrush.Color = GetColor(MaxColor);

            int wl0, wt, rw, rh;
            // The selected swatch is drawn last, enlarged and outlined in black, so it covers the
            // edges of its neighbours.
            GetRectangle(MaxColor, out wl0, out wt, out rw, out rh);

            MyRectangle.X = wl0;
            MyRectangle.Y = wt;
            MyRectangle.Width = rw;
            MyRectangle.Height = rh;
            e.Graphics.FillRectangle(MyBrush, MyRectangle);
            Pen Mypen = new Pen(Color.Black);
            e.Graphics.DrawRectangle(Mypen, MyRectangle);
        }
        /// <summary>
        /// Returns the enlarged highlight rectangle for an index. A row swatch is shifted 6 units
        /// left and up and sized (iSqWidth + 8) by 36 units. A grid cell is shifted 4 units and
        /// sized (iSqWidthA + 8) by 17.
        /// </summary>
        private void GetRectangle(int imax, out int x, out int y, out int width, out int height)
        {
            if (imax >= 0)
            {
                if (imax <= 8)
                {
                    x = imax * (iSqWidth + 3) * DisplayMetrics.Factor - 3 * DisplayMetrics.Factor - 3 * DisplayMetrics.Factor + iTopA;
                    y = iTop + 8 * DisplayMetrics.Factor - 3 * DisplayMetrics.Factor - 3 * DisplayMetrics.Factor;

                    width = (iSqWidth + 8) * DisplayMetrics.Factor;
                    height = 4 * 9 * DisplayMetrics.Factor;
                    return;
                }
            }
            if (imax >= 9 && imax <= 248)
            {
                imax -= 9;

                int ix = imax / 10;

                x = ix * (iSqWidthA + 1) * DisplayMetrics.Factor - 4 * DisplayMetrics.Factor + iTopA;


                int iy = imax % 10;

                y = RowToScreen(iy) * 10 * DisplayMetrics.Factor + iTop + 40 * DisplayMetrics.Factor - 4 * DisplayMetrics.Factor;

                width = (iSqWidthA + 8) * DisplayMetrics.Factor;
                height = 17 * DisplayMetrics.Factor;
                return;
            }
            // The remaining indices map back to columns 3..8; for example, 251 becomes column 5.
            imax = imax - 249 + 3;
            x = imax * (iSqWidth + 3) * DisplayMetrics.Factor - 3 * DisplayMetrics.Factor - 3 * DisplayMetrics.Factor + iTopA;
            y = iTop + 146 * DisplayMetrics.Factor - 3 * DisplayMetrics.Factor - 3 * DisplayMetrics.Factor;
            width = (iSqWidth + 8) * DisplayMetrics.Factor;
            height = 4 * 9 * DisplayMetrics.Factor;
        }

        /// <summary>
        /// Unpacks the stored value byte by byte. Color.FromArgb(r, g, b) takes the lowest byte as
        /// red, the next as green and the third as blue, whatever the local names say.
        /// </summary>
        private Color GetColor(int colnr)
        {
            int ctmp1 = (int)ItemListView.CustomColors[colnr];

            int iBlue = ctmp1 & 255;
            ctmp1 = ctmp1 >> 8;

            int iGreen = ctmp1 & 255;
            ctmp1 = ctmp1 >> 8;

            int iRed = ctmp1 & 255;

            return Color.FromArgb(iBlue, iGreen, iRed);
        }
        /// <summary>
        /// Places logical grid rows outward from screen row 4: rows 0..8 go to screen rows 4, 5, 3,
        /// 6, 2, 7, 1, 8, 0, and row 9 stays at 9. Values out of range give 0.
        /// </summary>
        private int RowToScreen(int index)
        {
            int i = index;
            switch (i)
            {
                case 0:
                    return 4;
                case 1:
                    return 5;
                case 2:
                    return 3;
                case 3:
                    return 6;
                case 4:
                    return 2;
                case 5:
                    return 7;
                case 6:
                    return 1;
                case 7:
                    return 8;
                case 8:
                    return 0;
                case 9:
                    return 9;
            }
            return 0;
        }
        /// <summary>
        /// Inverse of RowToScreen for screen rows 0..9; for example, screen row 0 holds logical row
        /// 8. Other values give 0.
        /// </summary>
        private int ScreenToRow(int index)
        {
            int i = index;
            switch (i)
            {
                case 0:
                    return 8;
                case 1:
                    return 6;
                case 2:
                    return 4;
                case 3:
                    return 2;
                case 4:
                    return 0;
                case 5:
                    return 1;
                case 6:
                    return 3;
                case 7:
                    return 5;
                case 8:
                    return 7;
                case 9:
                    return 9;
            }
            return 0;
        }
    }
} // end of namespace 
