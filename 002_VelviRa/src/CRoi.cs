using System;
using System.Drawing;

/// <summary>
/// Rubber-band rectangle dragged with the right mouse button to zoom the graph.
/// </summary>
class CRoi
{
    protected Pen m_pen;
    protected Point m_ptFirst;
    protected Point m_ptSecond;
    protected bool m_bDrag;

    public CRoi()
    {
        m_pen = new Pen(Color.Black, 1);
        m_pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
    }
    /// <summary>
    /// On failure the previous pen is kept.
    /// </summary>
    public bool SetLineStyle(Color col, int nWidth, System.Drawing.Drawing2D.DashStyle style)
    {
        try
        {
            Pen pen = new Pen(col, nWidth);
            pen.DashStyle = style;
            m_pen = pen;
        }
        catch (Exception)
        {
            return false;
        }
        return true;
    }
    /// <summary>
    /// Starts a drag at pt; a press outside the plot starts nothing.
    /// </summary>
    public bool SetFirstPosition(Point pt, Rectangle rcGraph)
    {
        if (!CUtility.ContainPt(rcGraph, pt))
        {
            return false;
        }
        m_ptFirst = pt;
        m_ptSecond = pt;
        m_bDrag = true;
        return true;
    }
    /// <summary>
    /// Moves the free corner, kept inside the plot; true when the rectangle changed.
    /// </summary>
    public bool SetSecondPosition(Point pt, Rectangle rcGraph)
    {
        if (!m_bDrag)
        {
            return false;
        }
        int nX = pt.X;
        int nY = pt.Y;
        CUtility.CheckNumValue(ref nX, rcGraph.Left, rcGraph.Right, true);
        CUtility.CheckNumValue(ref nY, rcGraph.Top, rcGraph.Bottom, true);
        Point ptNew = new Point(nX, nY);
        if (ptNew == m_ptSecond)
        {
            return false;
        }
        m_ptSecond = ptNew;
        return true;
    }
    public bool IsShow()
    {
        return m_bDrag;
    }
    /// <summary>
    /// The dragged rectangle with Left &lt; Right and Top &lt; Bottom, or Rectangle.Empty.
    /// </summary>
    public Rectangle GetRoiRect()
    {
        if (!m_bDrag)
        {
            return Rectangle.Empty;
        }
        return Rectangle.FromLTRB(Math.Min(m_ptFirst.X, m_ptSecond.X), Math.Min(m_ptFirst.Y, m_ptSecond.Y),
                                  Math.Max(m_ptFirst.X, m_ptSecond.X), Math.Max(m_ptFirst.Y, m_ptSecond.Y));
    }
    public void Clear()
    {
        m_bDrag = false;
    }
    public void Draw(Graphics g)
    {
        if (m_bDrag)
        {
            g.DrawRectangle(m_pen, GetRoiRect());
        }
    }
}
