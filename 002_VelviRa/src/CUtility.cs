using System;
using System.Drawing;

/// <summary>
/// Geometry and range helpers for CGraph and CCursor; rectangle edges count as inside.
/// </summary>
static class CUtility
{
    public static bool ContainPt(Rectangle rc, Point pt)
    {
        return rc.Left <= pt.X && pt.X <= rc.Right && rc.Top <= pt.Y && pt.Y <= rc.Bottom;
    }
    /// <summary>
    /// True when the segment p1-p2 touches or crosses the rectangle.
    /// </summary>
    public static bool ContainLine(Rectangle rc, Point p1, Point p2)
    {
        if (Math.Max(p1.X, p2.X) < rc.Left || Math.Min(p1.X, p2.X) > rc.Right ||
            Math.Max(p1.Y, p2.Y) < rc.Top || Math.Min(p1.Y, p2.Y) > rc.Bottom)
        {
            return false;
        }
        if (ContainPt(rc, p1) || ContainPt(rc, p2) || p1.X == p2.X || p1.Y == p2.Y)
        {
            return true;
        }
        // A slanted segment whose box overlaps the rectangle: it crosses when the corners do not
        // all lie on one side of its line.
        int nSide = 0;
        Point[] aryCorner = { new Point(rc.Left, rc.Top), new Point(rc.Right, rc.Top),
                              new Point(rc.Left, rc.Bottom), new Point(rc.Right, rc.Bottom) };
        foreach (Point pt in aryCorner)
        {
            long lCross = (long)(p2.X - p1.X) * (pt.Y - p1.Y) - (long)(p2.Y - p1.Y) * (pt.X - p1.X);
            nSide |= (lCross > 0) ? 1 : (lCross < 0) ? 2 : 3;
        }
        return nSide == 3;
    }
    /// <summary>
    /// Clamps nValue into [nMin, nMax] when bAdjust is set; true when it was already inside.
    /// </summary>
    public static bool CheckNumValue(ref int nValue, int nMin, int nMax, bool bAdjust)
    {
        bool bInside = (nMin <= nValue && nValue <= nMax);
        if (!bInside && bAdjust)
        {
            nValue = Math.Max(nMin, Math.Min(nMax, nValue));
        }
        return bInside;
    }
}
