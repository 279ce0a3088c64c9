/*
 * Keeps a plot cursor made of a vertical line, a horizontal line or both, and draws and hit-tests
 * it against a plot rectangle. SetType picks which lines exist, and Show stores a pixel position
 * and a data value for one axis. Draw and IsOnCur read the same position slots, so positions
 * should be set with Show before the cursor is drawn. Hide only resets the type, so stored
 * positions and data stay readable through GetPos and GetData.
 */
using System;
using System.Drawing;

class CCursor
{
    /// <summary>
    /// Chooses which lines are drawn and hit-tested; Count only bounds the check in SetType.
    /// </summary>
    public enum CursorType
    {
        None = 0,
        Vertical = 1,   //수직
        Horizon = 2,    //수평
        Cross = 3,   //십자
        Count
    };
    /// <summary>
    /// Indexes m_anPos and m_adblData; Count sizes both arrays.
    /// </summary>
    public enum VecType
    {
        Vertical = 0,   //수직
        Horizon = 1,    //수평
        Count
    };

    protected CursorType m_CurType;
    protected Pen m_pen;
    /// <summary>
    /// Pixel position per axis: the X of the vertical line and the Y of the horizontal line.
    /// </summary>
    protected int[] m_anPos = new int[(int)VecType.Count];
    /// <summary>
    /// Data value paired with each position; it is only stored and returned, never used for
    /// drawing.
    /// </summary>
    protected double[] m_adblData = new double[(int)VecType.Count];
    public Color   m_col = Color.Black;

    public CCursor()
    {
        m_pen = new Pen(m_col, 1);
        m_pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
    }
    public bool SetType(CursorType type)
    {
        if (type >= CursorType.Count)
            return false;

        m_CurType = type;

        return true;
    }
    public bool SetLineStyle(Color col, int nWidth, System.Drawing.Drawing2D.DashStyle style)
    {
        try
        {
            // The new pen is built before the old one is disposed, so if construction throws, the
            // cursor keeps its previous pen and colour.
            Pen pen = new Pen(col, nWidth);
            pen.DashStyle = style;
            m_pen.Dispose();
            m_pen = pen;
        }
        catch (Exception)
        {
	        return false;
        }

        m_col = col;

        return true;
    }
    /// <summary>
    /// Does not change m_CurType, so a line appears only once SetType selects a matching type.
    /// </summary>
    public bool Show(int nPos, double dblData, VecType type)
    {
        if (type >= VecType.Count)
            return false;

        m_anPos[(int)type] = nPos;
        m_adblData[(int)type] = dblData;

        return true;
    }

    public bool Hide(VecType type)
    {
        if (type >= VecType.Count)
            return false;

        // Either axis argument clears the whole type, which hides both lines.
        m_CurType = CursorType.None;

        return true;
    }

    public bool Hide()
    {
        if (!(Hide(VecType.Vertical) && (Hide(VecType.Horizon))))
            return false;

        return true;
    }

    public void Draw(System.Drawing.Graphics g, Rectangle rc)
    {
	    Point pt1 = new Point(0, 0);
	    Point pt2 = new Point(0, 0);

        if (m_CurType == CursorType.Cross || m_CurType == CursorType.Vertical)
	    {
		    // The vertical line spans the full rectangle height at the stored X; the horizontal
		    // branch overwrites both coordinates, so no value carries over.
		    pt1.X = m_anPos[(int)VecType.Vertical];
		    pt1.Y = rc.Bottom;

		    pt2.X = pt1.X;
		    pt2.Y = rc.Top;

		    if(CUtility.ContainLine(rc, pt1, pt2))
			    g.DrawLine(m_pen, pt1, pt2);
	    }

	    if (m_CurType == CursorType.Cross || m_CurType == CursorType.Horizon)
	    {
		    pt1.Y = m_anPos[(int)VecType.Horizon];
		    pt1.X = rc.Left;

		    pt2.Y = pt1.Y;
		    pt2.X =	rc.Right;

		    if(CUtility.ContainLine(rc, pt1, pt2))
			    g.DrawLine(m_pen, pt1, pt2);
	    }
    }

    public int GetPos(VecType type)
    {
        if (type >= VecType.Count)
            return 0;

        return m_anPos[(int)type];
    }

    public double GetData(VecType type)
    {
        if (type >= VecType.Count)
            return 0;

        return m_adblData[(int)type];
    }

    public CursorType GetCurType()
    {
        return m_CurType;
    }

    /// <summary>
    /// Reports which line was hit through type and returns false only when nothing was hit.
    /// </summary>
    public bool IsOnCur(Point pt, Rectangle rc, ref CursorType type)
    {
        bool bret1 = false; //세로
	    bool bret2 = false; //가로
	    Point ptTmp = new Point(0, 0);

        if (m_CurType == CursorType.Cross || m_CurType == CursorType.Vertical)
	    {
		    ptTmp.X = m_anPos[(int)VecType.Vertical];

		    // Uses a tolerance of ±1 pixel, so a position of 50 accepts pt.X from 49 to 51 within
		    // the rectangle's vertical span.
		    if ((pt.X >= ptTmp.X - 1 && pt.X <= ptTmp.X + 1) &&
			    (pt.Y >= rc.Top && pt.Y <= rc.Bottom))
		    {
			    bret1 = true;
		    }

		    // A cursor outside the rectangle is still hit within 1 pixel of the nearest edge. For
		    // example, with rc.Left 10 and position 3, pt.X 11 counts as a hit.
		    if (pt.X == rc.Left || pt.X - 1 == rc.Left || pt.X + 1 == rc.Left)
		    {
			    if (pt.Y >= rc.Top && pt.Y <= rc.Bottom)
			    {
				    if (ptTmp.X < rc.Left)
					    bret1 = true;
			    }
		    }
		    else if (pt.X == rc.Right || pt.X - 1 == rc.Right || pt.X + 1 == rc.Right)
		    {
                if ((pt.Y >= rc.Top && pt.Y <= rc.Bottom) && (ptTmp.X > rc.Right))
				    bret1 = true;
		    }
	    }

	    if (m_CurType == CursorType.Cross || m_CurType == CursorType.Horizon)
	    {
		    ptTmp.Y = m_anPos[(int)VecType.Horizon];

		    if ((pt.Y >= ptTmp.Y - 1 && pt.Y <= ptTmp.Y + 1) &&
			    (pt.X >= rc.Left && pt.X <= rc.Right))
		    {
			    bret2 = true;
		    }

		    // Applies the same edge rule to the horizontal line at the top and bottom edges.
		    if (pt.Y == rc.Top || pt.Y - 1 == rc.Top || pt.Y + 1 == rc.Top)
		    {
			    if (pt.X >= rc.Left && pt.X <= rc.Right)
			    {
				    if (ptTmp.Y < rc.Top)
					    bret2 = true;
			    }
		    }
		    else if (pt.Y == rc.Bottom || pt.Y - 1 == rc.Bottom || pt.Y + 1 == rc.Bottom)
		    {
                if ((pt.X >= rc.Left && pt.X <= rc.Right) && (ptTmp.Y > rc.Bottom))
				    bret2 = true;
		    }
	    }

        // Both flags can be true only for a Cross cursor.
        if (bret1 && bret2)
		    type = CursorType.Cross;
        else if (bret1)
            type = CursorType.Vertical;
        else if(bret2)
            type = CursorType.Horizon;
        else
            type = CursorType.None;

        if (type == CursorType.None)
            return false;

        return true;
    }
};
