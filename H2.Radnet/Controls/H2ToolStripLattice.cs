/*
 * Draws a drop-down grid of cells and reports the cell the user picks. Each mouse move maps the
 * pointer through CellAt to a column and row counted from 1 and stores them as the active cell,
 * repainting only when that cell changes. OnPaint places every cell with CellRectangle, fills the
 * cells up to the active one with ActivedBackColor, draws the outer frame and prints the size as
 * "columns x rows". Releasing the mouse raises OnXbyX with the cell under the pointer, worked out
 * again from the release point. Each change of visibility clears the active cell, so the highlight
 * and the label start empty.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace H2.Radnet.Controls
{
    /// <summary>
    /// A drop-down lattice of XLength by YLength cells: the cells from the top left one to the one
    /// under the mouse are lit, and a click picks that many columns and rows.
    /// </summary>
    public class H2ToolStripLattice : ToolStripDropDown
    {
        public delegate void XByXEventHandler(int x, int y);
        public event XByXEventHandler OnXbyX;

        private int m_nXLength = 1;
        private int m_nYLength = 1;
        /// <summary>
        /// A value of 0 means no active cell. Cells count from 1, so none is lit and no label is
        /// drawn.
        /// </summary>
        private int m_nActiveX = 0;
        private int m_nActiveY = 0;

        public H2ToolStripLattice()
        {
            // AutoSize is off, so the drop-down keeps the Width and Height it is given, and the
            // layout splits them into cells. Double buffering keeps down the flicker of the
            // repaint that a mouse move can cause.
            AutoSize = false;
            DoubleBuffered = true;
        }

        public int XLength
        {
            get
            {
                return m_nXLength;
            }
            set
            {
                m_nXLength = value;
                Invalidate();
            }
        }

        public int YLength
        {
            get
            {
                return m_nYLength;
            }
            set
            {
                m_nYLength = value;
                Invalidate();
            }
        }

        /// <summary>The gap between cells.</summary>
        public int InBorderWidth { get; set; }

        /// <summary>The width of the frame.</summary>
        public int OutBorderWidth { get; set; }

        public Color BorderColor { get; set; } = Color.Black;
        public Color ActivedBackColor { get; set; } = Color.LightSkyBlue;

        /// <summary>The cell (from 1) of one axis that nPos falls in, along nSize split into nLength cells.</summary>
        private int CellAt(int nPos, int nSize, int nLength)
        {
            // Splits the inner span evenly and ignores the inner gaps; nInner is at least 1, so
            // the division never has a zero divisor. Example: size 100, frame 5, 4 cells gives
            // nInner 90. A position of 50 gives 45*4/90+1 = 3. A position of 2 gives -12/90, which
            // truncates to 0, then +1 = 1. A position of 99 gives 376/90+1 = 5, which is clamped
            // to 4.
            int nInner = Math.Max(1, nSize - 2 * OutBorderWidth);
            int nCell = (nPos - OutBorderWidth) * nLength / nInner + 1;
            return Math.Min(Math.Max(nCell, 1), nLength);
        }

        private Rectangle CellRectangle(int x, int y)
        {
            // Each cell gets an equal share of what is left after the frame and the XLength+1
            // gaps. Example: Width 100, frame 5, gap 2, 4 columns gives (100-10-10)/4 = 20. Column
            // 3 then starts at 5+2+(int)(2*22) = 51 and is 20 wide.
            float fWidth = (Width - 2 * OutBorderWidth - (XLength + 1) * InBorderWidth) / (float)XLength;
            float fHeight = (Height - 2 * OutBorderWidth - (YLength + 1) * InBorderWidth) / (float)YLength;
            int nLeft = OutBorderWidth + InBorderWidth + (int)((x - 1) * (fWidth + InBorderWidth));
            int nTop = OutBorderWidth + InBorderWidth + (int)((y - 1) * (fHeight + InBorderWidth));
            return new Rectangle(nLeft, nTop, (int)fWidth, (int)fHeight);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.Clear(BackColor);
            using (Pen oPen = new Pen(BorderColor))
            using (SolidBrush oBack = new SolidBrush(BackColor))
            using (SolidBrush oActive = new SolidBrush(ActivedBackColor))
            {
                for (int y = 1; y <= YLength; y++)
                {
                    for (int x = 1; x <= XLength; x++)
                    {
                        Rectangle oCell = CellRectangle(x, y);
                        // A cell is lit when it lies in the rectangle from (1,1) to the active
                        // cell.
                        g.FillRectangle(x <= m_nActiveX && y <= m_nActiveY ? oActive : oBack, oCell);
                        g.DrawRectangle(oPen, oCell);
                    }
                }
                if (OutBorderWidth > 0)
                {
                    // The same pen is reused for the frame. A pen is centred on its path, so inset
                    // by half its width, the whole thick line stays inside the control.
                    oPen.Width = OutBorderWidth;
                    g.DrawRectangle(oPen, OutBorderWidth / 2f, OutBorderWidth / 2f, Width - OutBorderWidth, Height - OutBorderWidth);
                }
            }
            if (m_nActiveX > 0)
            {
                // The label is centred on the whole client area, over the cells.
                TextRenderer.DrawText(g, string.Format("{0} x {1}", m_nActiveX, m_nActiveY), Font, ClientRectangle, ForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            int x = CellAt(e.X, Width, XLength);
            int y = CellAt(e.Y, Height, YLength);
            if (x != m_nActiveX || y != m_nActiveY)
            {
                m_nActiveX = x;
                m_nActiveY = y;
                Invalidate();
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            // The stored active cell is not used, so a release with no move before it still
            // reports the cell under the pointer.
            OnXbyX?.Invoke(CellAt(e.X, Width, XLength), CellAt(e.Y, Height, YLength));
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            // A reopened drop-down shows no lit cell until the mouse moves.
            m_nActiveX = 0;
            m_nActiveY = 0;
        }
    }
}
