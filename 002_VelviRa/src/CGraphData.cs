using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;

/// <summary>
/// One data series of CGraph: X and Y values (boxed double), the drawn index range and the line style.
/// </summary>
class CGraphData
{
    public int m_nID;
    public ArrayList m_pAryDataX;
    public ArrayList m_pAryDataY;
    public int m_nStartIndex;
    public int m_nEndIndex;
    public bool m_bShow = true;
    public Color m_colLine = Color.Black;
    public int m_nWidthLine = 1;
    public DashStyle m_LineDashStyle = DashStyle.Solid;
}
