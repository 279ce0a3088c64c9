/*
 * Draws X/Y line series inside a WinForms panel, with a grid, an axis frame, a title, unit labels,
 * a live readout of the data value under the mouse, draggable cursor lines and right-drag zooming.
 * Every paint runs Draw, which rebuilds the plot rectangle from the client area minus the margins.
 * It then layers background and grid, series lines, frame and accessories, in that order. All
 * pixel/value conversions go through GetScale, which serves the auto range found by
 * SearchAutoScaleRange, the fixed range from SetScale, or the zoom range set by Zoom. The Y axis
 * can switch to a decade-based mapping handled by the ForLog conversion pair, while X stays
 * linear. Cursors keep data values and are re-placed in pixels on every paint, so they follow
 * scale and zoom changes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using System.Drawing.Drawing2D;


/// <summary>
/// Series are added with AddData and addressed by the returned ID; cursors are added with AddCursor
/// and addressed by their list index. Most setters call Invalidate(false), so the change shows on
/// the next paint. SetFrameStyle, SetGridStyle and SetLogScale do not call it, so their effect
/// waits for some other repaint.
/// </summary>
class CGraph : Panel
{
    /// <summary>
    /// Extended window style bit added in CreateParams; with it Windows paints the window and its
    /// children bottom-to-top with double buffering.
    /// </summary>
    protected const int WS_EX_COMPOSITED = 0x2000000;

    /* Inner Variable */
    protected int m_nNextID;
    /// <summary>
    /// When true, a right press, drag and release draw a region in m_objRoi and zoom to it, and a
    /// right double-click resets the zoom; SetRoiStyle also turns this on.
    /// </summary>
    protected bool m_bRoi;
    /// <summary>
    /// When true, GetScale returns the m_adblScaleZoom ranges instead of the auto or fixed ones;
    /// set by Zoom, cleared by SetScale and by a right double-click.
    /// </summary>
    protected bool m_bZoom;
    /// <summary>
    /// Enables cursor grabbing, dragging and drawing; AddCursor turns it on.
    /// </summary>
    protected bool m_bCursor;
    /// <summary>
    /// Cursor grabbed by the left button in OnMouseDown; it is non-null only during a drag and is
    /// reset to null on left release.
    /// </summary>
    protected CCursor m_pDragCur;
    /// <summary>
    /// Which lines of m_pDragCur the grab hit, as reported by IsOnCur; it decides whether a drag
    /// moves the vertical line, the horizontal line or both.
    /// </summary>
    protected CCursor.CursorType m_DragCurType;
    /// <summary>
    /// Selects the decade-based Y mapping (ValueToPositionForLog / PositionToValueForLog) for
    /// series lines, grid, cursors, readout and zoom; X always uses the linear mapping.
    /// </summary>
    protected bool m_bLogFlag;

    /* Inner Data */
    protected ArrayList m_aryGraph = new ArrayList();
    /// <summary>
    /// Plot area in client pixels: the client rectangle minus the m_anBlank margins, rebuilt by
    /// UpdateArea on each Draw and in SetBlankSpace and SetCursorData. The scale maps X min..max to
    /// Left..Right and Y min..max to Bottom..Top.
    /// </summary>
    protected Rectangle m_rcGraph = new Rectangle();

    /// <summary>
    /// Margins around the plot in pixels, indexed by PosType; 30 on every side until SetBlankSpace
    /// changes them.
    /// </summary>
    protected int[] m_anBlank = new int[(int)PosType.Count];
    /// <summary>
    /// Colours and pen widths for DrawBack, DrawGrid and DrawFrame. SetGridStyle keeps the grid
    /// width at 1 or more; the frame width is stored as given.
    /// </summary>
    protected Color m_colBackGraph = Color.White;
    protected Color m_colGrid = Color.Black;
    protected int m_nWidthGrid = 1;
    protected Color m_colFrame = Color.Black;
    protected int m_nWidthFrame = 1;
    /// <summary>
    /// Per-axis grid switch. DrawGrid tests it in its tick loops, so turning it off also drops that
    /// axis's tick labels.
    /// </summary>
    protected bool[] m_abGrid = new bool[(int)AxisType.Count];

    /// <summary>
    /// Fixed scale bounds from SetScale, read by GetScale only for an axis whose m_aScaleType is
    /// Fix.
    /// </summary>
    protected double[] m_adblScaleMin = new double[(int)AxisType.Count];
    protected double[] m_adblScaleMax = new double[(int)AxisType.Count];
    /// <summary>
    /// Auto range found by SearchAutoScaleRange over the shown series; in log mode the Y entries
    /// hold powers of ten.
    /// </summary>
    protected double[] m_adblDataMin = new double[(int)AxisType.Count];
    protected double[] m_adblDataMax = new double[(int)AxisType.Count];

    /// <summary>
    /// Per-axis scale mode; both axes default to Auto, the enum's zero value.
    /// </summary>
    protected ScaleType[] m_aScaleType = new ScaleType[(int)AxisType.Count];
    /// <summary>
    /// Axis unit labels; null until SetUnitStr is called.
    /// </summary>
    protected string[] m_astrUnit = new string[(int)AxisType.Count];
    protected string m_strTitle = "";
    /// <summary>
    /// Last pointer position, used for the coordinate readout; DrawMousePos treats (0,0) as no
    /// position.
    /// </summary>
    protected Point m_ptMousePos = new Point(0, 0);
    protected CRoi m_objRoi = new CRoi();
    /// <summary>
    /// Zoomed scale bounds. While not zoomed, GetScale points these fields at the arrays it last
    /// filled, so an axis that Zoom leaves alone keeps the scale last computed there.
    /// </summary>
    protected double[] m_adblScaleZoomMin = new double[(int)AxisType.Count];
    protected double[] m_adblScaleZoomMax = new double[(int)AxisType.Count];
    /// <summary>
    /// CCursor objects; a cursor's ID is its index in this list, as returned by AddCursor.
    /// </summary>
    protected ArrayList m_aryCursor = new ArrayList();


    /* Inner Enum */
    public enum AxisType
    {
        X = 0,
        Y = 1,
        /// <summary>
        /// Count is not an axis; it sizes every per-axis array.
        /// </summary>
        Count = 2
    }
    /// <summary>
    /// Index into m_anBlank; Count sizes that array.
    /// </summary>
    public enum PosType
    {
        Left = 0,
        Top = 1,
        Right = 2,
        Bottom = 3,
        Count = 4
    }
    /// <summary>
    /// Auto takes the axis range from the data; Fix uses the bounds passed to SetScale.
    /// </summary>
    public enum ScaleType
    {
        Auto = 0,
        Fix = 1
    }

    /* Constructor */
    public CGraph()
    {
        // The grey panel colour shows around the plot; m_colBackGraph fills the plot itself in
        // DrawBack.
        BackColor = Color.Gray;

        // The default margins are not checked against the client size, unlike values passed to
        // SetBlankSpace.
        m_anBlank[(int)PosType.Left] = 30;
        m_anBlank[(int)PosType.Top] = 30;
        m_anBlank[(int)PosType.Right] = 30;
        m_anBlank[(int)PosType.Bottom] = 30;

        m_abGrid[(int)AxisType.X] = true;
        m_abGrid[(int)AxisType.Y] = true;
    }

    /* Inner Function (Virtual) */
    protected override CreateParams CreateParams
    {
        get
        {
            // The getter is read when the window handle is created. Adding WS_EX_COMPOSITED and
            // enabling DoubleBuffered at that point reduces flicker from the frequent Invalidate
            // calls during mouse moves.
            CreateParams cp = base.CreateParams;
            cp.ExStyle |= WS_EX_COMPOSITED;
            DoubleBuffered = true;
            return cp;
        }
    }
    protected override void OnPaint(PaintEventArgs e)
    {
        // The whole graph is redrawn on every paint; the clip rectangle in e does not limit the
        // work.
        base.OnPaint(e);
        Draw(e.Graphics, ClientRectangle);
    }
    protected override void OnMouseMove(MouseEventArgs e)
    {
        // Each move is recorded for the coordinate readout, but a repaint is requested only if the
        // pointer is inside the plot, the ROI changed or a cursor was dragged.
        bool bRefresh = false;
        base.OnMouseMove(e);

        m_ptMousePos = e.Location;
        if (CUtility.ContainPt(m_rcGraph, m_ptMousePos))
        {
            bRefresh = true;
        }

        // Moves the ROI's second corner; SetSecondPosition gets the plot rectangle, and a true
        // result triggers a repaint.
        if (m_bRoi)
        {
            if (m_objRoi.SetSecondPosition(e.Location, m_rcGraph))
            {
                bRefresh = true;
            }
        }

        if (m_bCursor)
        {
            int pos = 0;
            // A drag needs both a cursor grabbed in OnMouseDown and the left button still held.
            // The pointer coordinate is checked against the plot edges by CUtility.CheckNumValue
            // and then converted to a data value, so the cursor gets both its pixel and its value.
            if (m_pDragCur != null & e.Button == MouseButtons.Left)
            {
                if (m_DragCurType == CCursor.CursorType.Cross ||
                    m_DragCurType == CCursor.CursorType.Vertical)
                {
                    pos = e.Location.X;
                    CUtility.CheckNumValue(ref pos, m_rcGraph.Left, m_rcGraph.Right, true);
                    m_pDragCur.Show(pos, PositionToValue(pos, AxisType.X), CCursor.VecType.Vertical);
                    bRefresh = true;
                }
                // The horizontal line uses the same conversion as the Y axis: the decade mapping
                // in log mode, linear otherwise.
                if (m_bLogFlag)
                {
                    if (m_DragCurType == CCursor.CursorType.Cross ||
                        m_DragCurType == CCursor.CursorType.Horizon)
                    {
                        pos = e.Location.Y;
                        CUtility.CheckNumValue(ref pos, m_rcGraph.Top, m_rcGraph.Bottom, true);
                        m_pDragCur.Show(pos, PositionToValueForLog(pos, AxisType.Y), CCursor.VecType.Horizon);
                        bRefresh = true;
                    }
                }
                else
                {
                    if (m_DragCurType == CCursor.CursorType.Cross ||
                        m_DragCurType == CCursor.CursorType.Horizon)
                    {
                        pos = e.Location.Y;
                        CUtility.CheckNumValue(ref pos, m_rcGraph.Top, m_rcGraph.Bottom, true);
                        m_pDragCur.Show(pos, PositionToValue(pos, AxisType.Y), CCursor.VecType.Horizon);
                        bRefresh = true;
                    }
                }
            }
            else
            {
                // With no drag in progress, only the pointer shape changes when it hovers over a
                // cursor line.
                ChangeMouseCursor(e);
            }
        }
        // Invalidate(false) repaints this panel without invalidating child controls.
        if (bRefresh)
        {
            Invalidate(false);
        }
    }
    protected override void OnMouseDown(MouseEventArgs e)
    {
        base.OnMouseDown(e);
        // A left press grabs the first cursor line under the pointer; a right press starts a ROI
        // at the pointer.
        if (e.Button == MouseButtons.Left)
        {
            if (m_bCursor)
            {
                ChangeMouseCursor(e, ref m_pDragCur, ref m_DragCurType);
            }
        }
        else if (e.Button == MouseButtons.Right)
        {
            if (m_bRoi)
            {
                m_objRoi.SetFirstPosition(e.Location, m_rcGraph);
            }
        }
    }
    protected override void OnMouseDoubleClick(MouseEventArgs e)
    {
        base.OnMouseDoubleClick(e);
        // A right double-click discards any ROI and returns to the unzoomed scale. UpdateCurPos
        // then re-places the cursors, whose pixels were computed for the zoomed scale.
        if (e.Button == MouseButtons.Right)
        {
            if (m_bRoi)
            {
                m_objRoi.Clear();
                m_bZoom = false;
                UpdateCurPos();
                Invalidate(false);
            }
        }
    }
    protected override void OnMouseUp(MouseEventArgs e)
    {
        base.OnMouseUp(e);
        if (e.Button == MouseButtons.Right)
        {
            if (m_bRoi)
            {
                // A ROI is applied only if it is shown and its rectangle is not empty. In every
                // case it is cleared afterwards, so it vanishes on release.
                if (m_objRoi.IsShow())
                {
                    Rectangle rc = m_objRoi.GetRoiRect();
                    if (rc != Rectangle.Empty)
                    {
                        Zoom(rc);
                    }
                }
                m_objRoi.Clear();
                Invalidate(false);
            }
        }
        else if (e.Button == MouseButtons.Left)
        {
            if (m_bCursor)
            {
                // Ends the drag; later moves only change the pointer shape.
                m_pDragCur = null;
                m_DragCurType = CCursor.CursorType.None;
            }
        }
    }

    /* Inner Function */
    protected bool Zoom(Rectangle rc)
    {
        // Turns a pixel rectangle into a data range under the current scale, which may already be
        // zoomed, so zooms nest. Screen Y grows downward, so rc.Bottom gives the Y minimum and
        // rc.Top the Y maximum.
        double[] aLeftTop = new double[(int)AxisType.Count];
        double[] aRightBottom = new double[(int)AxisType.Count];

        if (rc == Rectangle.Empty)
        {
            return false;
        }

        // The log branch converts Y through the decade mapping; X is linear in both branches.
        if (m_bLogFlag)
        {
            // LeftTop
            aLeftTop[(int)AxisType.X] = PositionToValue(rc.Left, AxisType.X);
            aLeftTop[(int)AxisType.Y] = PositionToValueForLog(rc.Bottom, AxisType.Y);
            // RightBottom
            aRightBottom[(int)AxisType.X] = PositionToValue(rc.Right, AxisType.X);
            aRightBottom[(int)AxisType.Y] = PositionToValueForLog(rc.Top, AxisType.Y);

            // An axis is zoomed only if the selected span is at least 0.5 data units; a narrower
            // axis keeps its current range. Example: X scale 0..100 on a 400-pixel plot with Left
            // 30 gives 4 px per unit, so rc.Left 130 and rc.Right 230 become 25 and 50. That is a
            // span of 25, so X zooms to 25..50.
            if (aRightBottom[(int)AxisType.X] - aLeftTop[(int)AxisType.X] >= 0.5)
            {
                m_adblScaleZoomMin[(int)AxisType.X] = aLeftTop[(int)AxisType.X];
                m_adblScaleZoomMax[(int)AxisType.X] = aRightBottom[(int)AxisType.X];
                m_bZoom = true;
            }
            if (aRightBottom[(int)AxisType.Y] - aLeftTop[(int)AxisType.Y] >= 0.5)
            {
                m_adblScaleZoomMin[(int)AxisType.Y] = aLeftTop[(int)AxisType.Y];
                m_adblScaleZoomMax[(int)AxisType.Y] = aRightBottom[(int)AxisType.Y];
                m_bZoom = true;
            }
        }
        else
        {
             // LeftTop
             aLeftTop[(int)AxisType.X] = PositionToValue(rc.Left, AxisType.X);
             aLeftTop[(int)AxisType.Y] = PositionToValue(rc.Bottom, AxisType.Y);
             // RightBottom
             aRightBottom[(int)AxisType.X] = PositionToValue(rc.Right, AxisType.X);
             aRightBottom[(int)AxisType.Y] = PositionToValue(rc.Top, AxisType.Y);
             
             // Same 0.5-unit rule as the log branch, with a linear Y conversion.
             if (aRightBottom[(int)AxisType.X] - aLeftTop[(int)AxisType.X] >= 0.5)
             {
                 m_adblScaleZoomMin[(int)AxisType.X] = aLeftTop[(int)AxisType.X];
                 m_adblScaleZoomMax[(int)AxisType.X] = aRightBottom[(int)AxisType.X];
                 m_bZoom = true;
             }
             if (aRightBottom[(int)AxisType.Y] - aLeftTop[(int)AxisType.Y] >= 0.5)
             {
                 m_adblScaleZoomMin[(int)AxisType.Y] = aLeftTop[(int)AxisType.Y];
                 m_adblScaleZoomMax[(int)AxisType.Y] = aRightBottom[(int)AxisType.Y];
                 m_bZoom = true;
             }
        }
        // Returns true even when neither axis met the 0.5 threshold; cursors are re-placed in
        // every case.
        UpdateCurPos();
        return true;
    }
    protected void UpdateCurPos()
    {
        // For every cursor, recomputes the pixel position from the stored data value under the
        // current scale, so each cursor stays on the same data value after a zoom change.
        CCursor.CursorType type = CCursor.CursorType.None;
        double dblVal = 0;
        int nPos = 0;

        foreach (CCursor cur in m_aryCursor)
        {
            type = cur.GetCurType();
            if (type == CCursor.CursorType.Cross ||
                type == CCursor.CursorType.Vertical)
            {
                dblVal = cur.GetData(CCursor.VecType.Vertical);
                nPos = ValueToPosition(dblVal, AxisType.X);
                cur.Show(nPos, dblVal, CCursor.VecType.Vertical);
            }
            // Horizontal lines follow the Y mapping selected by m_bLogFlag.
            if (m_bLogFlag)
            {
                if (type == CCursor.CursorType.Cross ||
                    type == CCursor.CursorType.Horizon)
                {
                    nPos = cur.GetPos(CCursor.VecType.Horizon);
                    dblVal = cur.GetData(CCursor.VecType.Horizon);
                    nPos = ValueToPositionForLog(dblVal, AxisType.Y);
                    cur.Show(nPos, dblVal, CCursor.VecType.Horizon);
                }
            }
            else
            {
                if (type == CCursor.CursorType.Cross ||
                    type == CCursor.CursorType.Horizon)
                {
                    nPos = cur.GetPos(CCursor.VecType.Horizon);
                    dblVal = cur.GetData(CCursor.VecType.Horizon);
                    nPos = ValueToPosition(dblVal, AxisType.Y);
                    cur.Show(nPos, dblVal, CCursor.VecType.Horizon);
                }
            }
        }
    }
    protected void ChangeMouseCursor(MouseEventArgs e, ref CCursor refCur,
        ref CCursor.CursorType refType)
    {
        // Scans cursors in list order and stops at the first one IsOnCur reports as hit, so
        // overlapping cursors resolve to the earliest added. The hit type sets the temporary
        // pointer shape (up-down, left-right or four-way) and is returned with the cursor through
        // the ref parameters, which stay unchanged when nothing is hit.
        CCursor.CursorType type = CCursor.CursorType.None;

        foreach (CCursor cur in m_aryCursor)
        {
            if (cur.IsOnCur(e.Location, m_rcGraph, ref type))
            {
                switch (type)
                {
                    case CCursor.CursorType.Horizon:
                        Cursor.Current = Cursors.SizeNS;
                        break;
                    case CCursor.CursorType.Vertical:
                        Cursor.Current = Cursors.SizeWE;
                        break;
                    case CCursor.CursorType.Cross:
                        Cursor.Current = Cursors.SizeAll;
                        break;
                }
                refCur = cur;
                refType = type;
                break;
            }
        }
    }
    protected void ChangeMouseCursor(MouseEventArgs e)
    {
        // Hover-only variant: it sets the pointer shape and drops the hit result.
        CCursor refCur = null;
        CCursor.CursorType refType = CCursor.CursorType.None;
        ChangeMouseCursor(e, ref refCur, ref refType);
    }

    /* Inner Function (The Public) */
    public void SetBackColor(Color colGraphBack, Color colAroundBack)
    {
        // The first colour fills the plot area; the second becomes the panel's BackColor around
        // it.
        m_colBackGraph = colGraphBack;
        BackColor = colAroundBack;
    }
    public void SetFrameStyle(Color colFrame, int nWidthFrame)
    {
        // Stored as given; DrawFrame uses the width both for the pen and to offset the axis lines.
        m_colFrame = colFrame;
        m_nWidthFrame = nWidthFrame;
    }
    public bool SetBlankSpace(int nLeft, int nTop, int nRight, int nBottom)
    {
        // Rejects negative margins and margins that leave no plot width or height. Example: with a
        // 200-pixel-wide client, nLeft 100 and nRight 100 are rejected because 200 >= 200.
        if (nLeft < 0 || nTop < 0 || nRight < 0 || nBottom < 0)
        {
            return false;
        }
        if (nLeft + nRight >= ClientRectangle.Width ||
            nTop + nBottom >= ClientRectangle.Height)
        {
            return false;
        }

        m_anBlank[(int)PosType.Left] = nLeft;
        m_anBlank[(int)PosType.Top] = nTop;
        m_anBlank[(int)PosType.Right] = nRight;
        m_anBlank[(int)PosType.Bottom] = nBottom;

        // Applies the margins at once, so m_rcGraph is current before the repaint.
        UpdateArea(ClientRectangle);
        Invalidate(false);
        return true;
    }
    public void SetGridStyle(Color colGrid, int nWidthGrid, bool bGridX, bool bGridY)
    {
        m_colGrid = colGrid;
        // The grid pen width is kept at 1 or more; no repaint is requested here.
        m_nWidthGrid = Math.Max(nWidthGrid, 1);
        m_abGrid[(int)AxisType.X] = bGridX;
        m_abGrid[(int)AxisType.Y] = bGridY;
    }
    public void SetLogScale(bool bLogFlag)
    {
        // Only switches the mapping. The log-rounded auto Y range comes from SearchAutoScaleRange,
        // which runs in AddData and UpdateGraph, not here.
        m_bLogFlag = bLogFlag;
    }
    public bool SetScale(AxisType axis, ScaleType type,
        double dblScaleMin, double dblScaleMax)
    {
        // Equal bounds are accepted. For a fixed axis, CalcStep then leaves that axis's step at 0,
        // and ValueToPosition returns 0 for every value on both axes.
        if (dblScaleMin > dblScaleMax)
        {
            return false;
        }

        m_aScaleType[(int)axis] = type;
        // Any zoom is dropped. For Auto the bound arguments are ignored, and the axis uses the
        // range SearchAutoScaleRange last computed, which is not refreshed here.
        m_bZoom = false;

        if (type == ScaleType.Fix)
        {
            m_adblScaleMin[(int)axis] = dblScaleMin;
            m_adblScaleMax[(int)axis] = dblScaleMax;
        }
        Invalidate(false);
        return true;
    }
    public void SetUnitStr(string strUnitX, string strUnitY)
    {
        m_astrUnit[(int)AxisType.X] = strUnitX;
        m_astrUnit[(int)AxisType.Y] = strUnitY;
        Invalidate(false);
    }
    public void SetTitleStr(string strTitle)
    {
        m_strTitle = strTitle;
        Invalidate(false);
    }
    public bool SetFontHeight(int nHeight)
    {
        try
        {
            // The new font keeps the family and uses the given size, at least 1; if creating it
            // throws, the old font stays and false is returned.
            Font = new Font(Font.FontFamily, Math.Max(nHeight, 1));
        }
        catch (Exception)
        {
            return false;
        }
        Invalidate(false);
        return true;
    }
    public bool SetDataStyle(int nID, Color colLine, int nWidthLine, DashStyle dashLineStyle)
    {
        CGraphData pData = null;
        // Fails for an unknown series ID; the style is written into the stored series object
        // itself.
        if (!GetGraphData(nID, ref pData))
        {
            return false;
        }

        pData.m_colLine = colLine;
        pData.m_nWidthLine = Math.Max(nWidthLine, 1);
        pData.m_LineDashStyle = dashLineStyle;
        Invalidate(false);
        return true;
    }
    public void SetRoi(bool bFlg)
    {
        // Turning ROI mode off stops drawing and dragging the region but leaves an active zoom in
        // place.
        m_bRoi = bFlg;
        Invalidate(false);
    }
    public bool SetRoiStyle(Color col, int nWidth, DashStyle style)
    {
        // ROI mode is turned on before the style is checked, so it stays on even when SetLineStyle
        // rejects the style.
        m_bRoi = true;
        if (!m_objRoi.SetLineStyle(col, nWidth, style))
        {
            Invalidate(false);
            return false;
        }

        Invalidate(false);
        return true;
    }
    public void SetCursor(bool bFlg)
    {
        // Turning cursor mode off hides the cursors and stops grabbing; the cursor list is kept.
        m_bCursor = bFlg;
        Invalidate(false);
    }
    public int AddCursor(CCursor.CursorType type, Color col, int nWidth, DashStyle style)
    {
        CCursor pCur = new CCursor();

        // Cursor mode is turned on even if the type or style is then rejected and -1 is returned.
        m_bCursor = true;
        if (!pCur.SetType(type))
        {
            Invalidate(false);
            return -1;
        }
        if (!pCur.SetLineStyle(col, nWidth, style))
        {
            Invalidate(false);
            return -1;
        }

        try
        {
            m_aryCursor.Add(pCur);
        }
        catch (Exception)
        {
            return -1;
        }

        Invalidate(false);
        // The new cursor's ID is its index in m_aryCursor.
        return (m_aryCursor.Count - 1);
    }
    public bool SetCursorData(int nID, double dblData, CCursor.VecType vType)
    {
        CCursor pCur = null;
        AxisType axis = AxisType.X;
        int pos = 0;

        // IDs at or past the cursor count are rejected.
        if (nID >= m_aryCursor.Count)
        {
            return false;
        }

        // Refreshes m_rcGraph so the conversion works before the first paint or after a resize.
        UpdateArea(ClientRectangle);
        // The value goes to a pixel through the linear mapping and back to a value, so the cursor
        // keeps the value its pixel stands for. Example: X scale 0..100 with Left 30 and width 400
        // turns 12.3 into pixel 79 and a stored value of 12.25.
        if (vType == CCursor.VecType.Vertical)
        {
            pos = ValueToPosition(dblData, AxisType.X);
            axis = AxisType.X;
        }
        else if (vType == CCursor.VecType.Horizon)
        {
            pos = ValueToPosition(dblData, AxisType.Y);
            axis = AxisType.Y;
        }

        pCur = (CCursor)m_aryCursor[nID];
        pCur.Show(pos, PositionToValue(pos, axis), vType);
        Invalidate(false);

        return true;
    }
    public double GetCursorData(int nID, CCursor.VecType vType)
    {
        double dblData = 0;
        int nPos = 0;
        CCursor pCur = null;

        // An unknown ID returns 0, which cannot be told apart from a cursor at value 0.
        if (nID >= m_aryCursor.Count)
        {
            return dblData;
        }

        pCur = (CCursor)m_aryCursor[nID];
        // The result comes from the cursor's pixel position, not its stored value, so it reflects
        // the current scale and pixel rounding.
        nPos = pCur.GetPos(vType);

        if (vType == CCursor.VecType.Vertical)
        {
            dblData = PositionToValue(nPos, AxisType.X);
        }
        else if (vType == CCursor.VecType.Horizon)
        {
            if (m_bLogFlag)
            {
                dblData = PositionToValueForLog(nPos, AxisType.Y);
            }
            else
            {
                dblData = PositionToValue(nPos, AxisType.Y);
            }
        }

        return dblData;
    }


    public int AddData(ref ArrayList pDataX, ref ArrayList pDataY)
    {
        CGraphData pData = null;

        // Both lists must exist and have equal length, and their elements are unboxed as doubles
        // later. They are stored by reference, so later edits show up in drawing, but m_nEndIndex
        // stays at the count given here. An empty pair gets end index -1 and draws nothing.
        if (pDataX == null || pDataY == null || pDataX.Count != pDataY.Count)
        {
            return -1;
        }

        try
        {
            pData = new CGraphData();
            pData.m_pAryDataX = pDataX;
            pData.m_pAryDataY = pDataY;
            pData.m_nStartIndex = 0;
            pData.m_nEndIndex = pData.m_pAryDataX.Count - 1;
            pData.m_nID = m_nNextID;
        }
        catch (Exception)
        {
            return -1;
        }

        try
        {
            m_aryGraph.Add(pData);
        }
        catch (Exception)
        {
            return -1;
        }

        // The ID counter advances only after the series is stored; the auto range is then
        // recomputed to include it.
        m_nNextID++;
        SearchAutoScaleRange();
        Invalidate(false);
        return pData.m_nID;
    }
    public bool UpdateGraph()
    {
        // Recomputes the auto range and repaints. Call it after editing series data, after
        // ShowGraph, or after switching a scale to Auto, none of which rescale on their own.
        SearchAutoScaleRange();
        Invalidate(false);
        return true;
    }
    public bool UpdateGraphData(int nID, ArrayList pDataX, ArrayList pDataY)
    {
        CGraphData rData = null;

        // The new lists may differ in length from the old ones as long as X and Y match; the end
        // index follows the new count.
        if (pDataX == null || pDataY == null || pDataX.Count != pDataY.Count)
        {
            return false;
        }

        // GetGraphData replaces this fresh object with the stored series, so the edits below
        // change that series in place, and SetGraphData writes the same reference back. Neither
        // the auto range nor the display is refreshed; UpdateGraph does both.
        rData = new CGraphData();
        if (!GetGraphData(nID, ref rData))
        {
            return false;
        }

        rData.m_nEndIndex = pDataX.Count - 1;
        rData.m_pAryDataX = pDataX;
        rData.m_pAryDataY = pDataY;

        if (!SetGraphData(nID, rData))
        {
            return false;
        }

        return true;
    }
    public bool UpdateGraphDataX(int nID, ArrayList pDataX)
    {
        CGraphData rData = null;

        if (pDataX == null)
        {
            return false;
        }

        rData = new CGraphData();
        if (!GetGraphData(nID, ref rData))
        {
            return false;
        }
        // The new X list must match the stored Y count, so the end index stays valid and is left
        // unchanged.
        if (pDataX.Count != rData.m_pAryDataY.Count)
        {
            return false;
        }
        rData.m_pAryDataX = pDataX;
        if (!SetGraphData(nID, rData))
        {
            return false;
        }

        return true;
    }
    public bool UpdateGraphDataY(int nID, ArrayList pDataY)
    {
        CGraphData rData = null;

        if (pDataY == null)
        {
            return false;
        }

        rData = new CGraphData();
        if (!GetGraphData(nID, ref rData))
        {
            return false;
        }
        // The Y list cannot change length: it is compared with the stored Y count.
        if (pDataY.Count != rData.m_pAryDataY.Count)
        {
            return false;
        }
        rData.m_pAryDataY = pDataY;
        if (!SetGraphData(nID, rData))
        {
            return false;
        }

        return true;
    }

    public void Draw(Graphics g, Rectangle rcClient)
    {
        // Public, so the graph can be rendered into any Graphics. It also resets m_rcGraph from
        // rcClient, which mouse handling then uses. The order matters: the grid lies under the
        // data, the frame over it, and title, readout, ROI and cursors go on top.
        UpdateArea(rcClient);

        DrawBack(g);
        DrawData(g);
        DrawFrame(g);
        DrawAccessories(g);
    }

    protected void UpdateArea(Rectangle rcClient)
    {
        // Example: a 400x300 client with the default 30-pixel margins gives a plot at (30,30)
        // sized 340x240.
        m_rcGraph = rcClient;
        m_rcGraph.X += m_anBlank[(int)PosType.Left];
        m_rcGraph.Width -= m_anBlank[(int)PosType.Left];
        m_rcGraph.Width -= m_anBlank[(int)PosType.Right];
        m_rcGraph.Y += m_anBlank[(int)PosType.Top];
        m_rcGraph.Height -= m_anBlank[(int)PosType.Top];
        m_rcGraph.Height -= m_anBlank[(int)PosType.Bottom];
    }
    protected void SearchAutoScaleRange()
    {
        CGraphData pData = null;
        int nIndex = 0;
        int nData = 0;

        double dblTmp = Double.MaxValue;
        double dblLog = 0;
        double dblLogMin = 0;
        double dblLogMax = 0;
        double nLogMin = 0;
        double nLogMax = 0;

        // There is nothing to find when both axes are fixed, and the stored data ranges then keep
        // their old values.
        if (m_aScaleType[(int)AxisType.X] == ScaleType.Fix &&
            m_aScaleType[(int)AxisType.Y] == ScaleType.Fix)
        {
            return;
        }

        // Max starts at Int32.MinValue and min at Int32.MaxValue, so all-negative data give their
        // own maximum. Both are left in place when no shown series has points.
        m_adblDataMin[(int)AxisType.X] = Int32.MaxValue;
        m_adblDataMin[(int)AxisType.Y] = Int32.MaxValue;
        m_adblDataMax[(int)AxisType.X] = Int32.MinValue;
        m_adblDataMax[(int)AxisType.Y] = Int32.MinValue;

        // Series are looked up by an ID equal to the loop index, which matches list positions
        // while IDs are handed out 0, 1, 2 in order. Each element is unboxed to double, so the
        // lists must hold boxed doubles.
        for (nIndex = 0; nIndex < m_aryGraph.Count; nIndex++)
        {
            if (GetGraphData(nIndex, ref pData))
            {
                if (!pData.m_bShow)
                {
                    continue;
                }
                for (nData = 0; nData <= pData.m_nEndIndex; nData++)
                {
                    if (m_adblDataMin[(int)AxisType.X] > (double)pData.m_pAryDataX[nData])
                    {
                        m_adblDataMin[(int)AxisType.X] = (double)pData.m_pAryDataX[nData];
                    }
                    if (m_adblDataMax[(int)AxisType.X] < (double)pData.m_pAryDataX[nData])
                    {
                        m_adblDataMax[(int)AxisType.X] = (double)pData.m_pAryDataX[nData];
                    }
                    if (m_adblDataMin[(int)AxisType.Y] > (double)pData.m_pAryDataY[nData])
                    {
                        m_adblDataMin[(int)AxisType.Y] = (double)pData.m_pAryDataY[nData];
                    }
                    if (m_adblDataMax[(int)AxisType.Y] < (double)pData.m_pAryDataY[nData])
                    {
                        m_adblDataMax[(int)AxisType.Y] = (double)pData.m_pAryDataY[nData];
                    }
                }

                // In log mode the Y range is widened to powers of ten after each shown series, so
                // later series are compared with bounds already rounded. The minimum becomes the
                // largest 10^n (n 0..9) not above the data minimum, or 1 if there is none. The
                // maximum becomes the smallest 10^n (n 1..10) at or above the data maximum.
                // Example: Y data 3..450 gives 1..1000.
                if (m_bLogFlag)
                {
                    for (nLogMin = 0; nLogMin < 10; nLogMin++)
                    {
                        dblLog = Math.Pow(10.0, nLogMin);
                        if (dblLog <= m_adblDataMin[(int)AxisType.Y])
                        {
                            if (Math.Abs(dblTmp) > Math.Abs(dblLog - m_adblDataMin[(int)AxisType.Y]))
                            {
                                dblTmp = dblLog - m_adblDataMin[(int)AxisType.Y];
                                dblLogMin = nLogMin;
                            }
                        }
                    }
                    dblTmp = Double.MaxValue;
                    // Of the powers at or above the data maximum, the loop keeps the one nearest
                    // the data minimum, which is the smallest of them.
                    for (nLogMax = 10; nLogMax > 0; nLogMax--)
                    {
                        dblLog = Math.Pow(10.0, nLogMax);
                        if (dblLog >= m_adblDataMax[(int)AxisType.Y])
                        {
                            if (Math.Abs(dblTmp) > Math.Abs(dblLog - m_adblDataMin[(int)AxisType.Y]))
                            {
                                dblTmp = dblLog - m_adblDataMin[(int)AxisType.Y];
                                dblLogMax = nLogMax;
                            }
                        }
                    }
                    m_adblDataMin[(int)AxisType.Y] = Math.Pow(10.0, dblLogMin);
                    m_adblDataMax[(int)AxisType.Y] = Math.Pow(10.0, dblLogMax);
                }
            }
        }
    }
    public bool IsZoom()
    {
        // True once Zoom has changed at least one axis, until SetScale or a right double-click
        // clears it.
        return m_bZoom;
    }

    protected bool GetGraphData(int nID, ref CGraphData pData)
    {
        // Linear search by m_nID; pData is left untouched when no series has that ID.
        bool f = false;
        foreach (CGraphData ele in m_aryGraph)
        {
            if (ele.m_nID == nID)
            {
                pData = ele;
                f = true;
                break;
            }
        }
        return f;
    }
    protected bool SetGraphData(int nID, CGraphData data)
    {
        // Replaces the list entry holding the series with this ID; returns false if there is none.
        bool f = false;
        CGraphData ele = null;
        int i = 0;

        for (i = 0; i < m_aryGraph.Count; i++)
        {
            ele = (CGraphData)m_aryGraph[i];
            if (ele.m_nID == nID)
            {
                m_aryGraph[i] = data;
                f = true;
                break;
            }
        }
        return f;
    }

    protected void DrawBack(Graphics g)
    {
        // One pixel wider and taller, so the fill reaches Right and Bottom, where the scale's
        // maximum X and minimum Y are drawn.
        Rectangle rc = m_rcGraph;
        rc.Width += 1;
        rc.Height += 1;

        using (SolidBrush brush = new SolidBrush(m_colBackGraph))
        {
            g.FillRectangle(brush, rc);
        }
        // The grid is drawn right after the fill, so the data lines go on top of it.
        DrawGrid(g);
    }
    protected void DrawTitle(Graphics g)
    {
        StringFormat sf = new StringFormat();
        Point pt = new Point(0, 0);
        // Nothing is drawn for an empty title; otherwise it is centred on the plot's width, 1.5
        // font heights above its top.
        if (m_strTitle == String.Empty)
        {
            return;
        }
        pt.X = (int)(m_rcGraph.Left + m_rcGraph.Width / 2.0);
        pt.Y = (int)(m_rcGraph.Top - Font.Height * 1.5);

        sf.Alignment = StringAlignment.Center;
        sf.LineAlignment = StringAlignment.Center;
        g.DrawString(m_strTitle, Font, Brushes.Black, pt, sf);
    }
    protected void DrawMousePos(Graphics g)
    {
        StringFormat sf = new StringFormat();
        Point pt = new Point(0, 0);
        double dblVal = 0;
        double dblValY = 0;
        string strVal = "";
        // There is no readout before the first mouse move, at (0,0), or while the pointer is
        // outside the plot.
        if (m_ptMousePos == Point.Empty)
        {
            return;
        }
        if (!CUtility.ContainPt(m_rcGraph, m_ptMousePos))
        {
            return;
        }
        dblVal = PositionToValue(m_ptMousePos.X, AxisType.X);
        if (m_bLogFlag)
        {
            dblValY = PositionToValueForLog(m_ptMousePos.Y, AxisType.Y);
        }
        else
        {
            dblValY = PositionToValue(m_ptMousePos.Y, AxisType.Y);
        }
        // Uses fixed-point "F" format with the culture's default decimals; the text is centred on
        // the plot's right edge, at the same height as the title.
        strVal = String.Format("({0:F}, {1:F})", dblVal, dblValY);

        pt.X = m_rcGraph.Right;
        pt.Y = (int)(m_rcGraph.Top - Font.Height * 1.5);

        sf.Alignment = StringAlignment.Center;
        sf.LineAlignment = StringAlignment.Center;
        using (SolidBrush brush = new SolidBrush(m_colFrame))
        {
            g.DrawString(strVal, Font, brush, pt, sf);
        }
    }
    protected void DrawAccessories(Graphics g)
    {
        // Drawn last, so the ROI rectangle and the cursors lie over the data and the frame.
        DrawTitle(g);
        DrawMousePos(g);
        if (m_bRoi)
        {
            m_objRoi.Draw(g);
        }
        if (m_bCursor)
        {
            DrawCursor(g);
        }
    }
    protected void DrawCursor(Graphics g)
    {
        CCursor.CursorType type = CCursor.CursorType.None;
        int nPos = 0;

        // Each paint re-derives cursor pixels from their stored values before drawing, as
        // UpdateCurPos does, so cursors stay on their data values across rescaling.
        foreach (CCursor cur in m_aryCursor)
        {
            type = cur.GetCurType();
            if (type == CCursor.CursorType.Cross ||
                type == CCursor.CursorType.Vertical)
            {
                nPos = ValueToPosition(cur.GetData(CCursor.VecType.Vertical),
                    AxisType.X);
                cur.Show(nPos, cur.GetData(CCursor.VecType.Vertical), CCursor.VecType.Vertical);
            }
            if (m_bLogFlag)
            {
                if (type == CCursor.CursorType.Cross ||
                    type == CCursor.CursorType.Horizon)
                {
                    nPos = ValueToPositionForLog(cur.GetData(CCursor.VecType.Horizon),
                        AxisType.Y);
                    cur.Show(nPos, cur.GetData(CCursor.VecType.Horizon), CCursor.VecType.Horizon);
                }
            }
            else
            {
                if (type == CCursor.CursorType.Cross ||
                    type == CCursor.CursorType.Horizon)
                {
                    nPos = ValueToPosition(cur.GetData(CCursor.VecType.Horizon),
                        AxisType.Y);
                    cur.Show(nPos, cur.GetData(CCursor.VecType.Horizon), CCursor.VecType.Horizon);
                }
            }
            cur.Draw(g, m_rcGraph);
        }
    }
    protected void DrawGrid(Graphics g)
    {
        double[] vMin = new double[(int)AxisType.Count];
        double[] vMax = new double[(int)AxisType.Count];
        double dblRange = 0;
        double dblStep = 0;
        Point pDraw = new Point(0, 0); // 目盛りと目盛り線の位置(実画面座標系)
        Point pt = new Point(0, 0);
        Pen pen = null;
        SolidBrush brush = null;
        StringFormat sf = null;
        string strVal = "";
        bool bFlg = false;
        ArrayList aryGridList = new ArrayList();
        double dblGridCount = 0;
        int nIndex = 0;
        double dblTmp = 0;
        double dblLogCount = 0;

        // Uses the scale in force (auto, fixed or zoomed). X ticks always come from CalcGrid; Y
        // ticks come from CalcGrid in linear mode and from the CalcGridForLog list in log mode.
        GetScale(ref vMin, ref vMax);

        pen = new Pen(m_colGrid, m_nWidthGrid);
        brush = new SolidBrush(Color.Black);

        if (m_bLogFlag)
        {
            // An axis with zero or negative span gets neither lines nor labels.
            if (vMax[(int)AxisType.X] - vMin[(int)AxisType.X] > 0)
            {
                sf = new StringFormat();
                sf.Alignment = StringAlignment.Center;
                CalcGrid(vMin[(int)AxisType.X], vMax[(int)AxisType.X], ref dblRange, ref dblStep);
                // Ticks start at the value CalcGrid returns and advance by its step until the
                // pixel passes Right. Each line runs from the top of the plot down to just below
                // it (frame width plus a fifth of the font height). Its label sits another fifth
                // of the font height lower.
                dblTmp = dblRange;

                pDraw.X = ValueToPosition(dblTmp, AxisType.X);
                while (pDraw.X <= m_rcGraph.Right &&
                       m_abGrid[(int)AxisType.X])
                {
                    pDraw.Y = m_rcGraph.Bottom + m_nWidthFrame + Font.Height / 5;
                    pt = pDraw;
                    pt.Y = m_rcGraph.Top;
                    if (CUtility.ContainLine(m_rcGraph, pDraw, pt))
                    {
                        g.DrawLine(pen, pDraw, pt);
                    }
                    pDraw.Y += Font.Height / 5;

                    // Labels lose trailing zeros and then a bare point: 12.50 becomes 12.5 and
                    // 10.00 becomes 10.
                    strVal = String.Format("{0:F}", dblTmp);
                    strVal = strVal.TrimEnd('0');
                    strVal = strVal.TrimEnd('.');
                    g.DrawString(strVal, Font, brush, pDraw, sf);
                    dblTmp += dblStep;

                    pDraw.X = ValueToPosition(dblTmp, AxisType.X);
                }
            }

            if (vMax[(int)AxisType.Y] - vMin[(int)AxisType.Y] > 0)
            {
                sf = new StringFormat();
                sf.Alignment = StringAlignment.Far;
                sf.LineAlignment = StringAlignment.Center;

                // An empty decade list ends all grid drawing here, after any X grid already drawn;
                // the pen and brush are released first.
                CalcGridForLog(ref aryGridList, ref dblGridCount);
                if (dblGridCount == 0)
                {
                    pen.Dispose();
                    brush.Dispose();
                    return;
                }

                // Every listed value gets a line, but only exact powers 10^0..10^9 are labelled,
                // found by comparing the value with Math.Pow results.
                dblTmp = (double)aryGridList[nIndex];
                pDraw.Y = ValueToPositionForLog(dblTmp, AxisType.Y);
                bFlg = false;
                for (dblLogCount = 0; dblLogCount < 10; dblLogCount++)
                {
                    if (Math.Pow(10.0, dblLogCount) == dblTmp)
                    {
                        bFlg = true;
                        break;
                    }
                }
                // Walks the ascending list upward until its last entry or until the pixel rises
                // above Top.
                while (pDraw.Y >= m_rcGraph.Top &&
                       m_abGrid[(int)AxisType.Y])
                {
                    // Lines start left of the plot by the frame width plus a fifth of the font
                    // height; the right-aligned labels sit a further fifth of the font height to
                    // the left.
                    pDraw.X = m_rcGraph.Left - (m_nWidthFrame + Font.Height / 5);
                    pt = pDraw;
                    pt.X = m_rcGraph.Right;
                    if (CUtility.ContainLine(m_rcGraph, pDraw, pt))
                    {
                        g.DrawLine(pen, pDraw, pt);
                    }
                    pDraw.X -= Font.Height / 5;

                    strVal = String.Format("{0:F}", dblTmp);
                    strVal = strVal.TrimEnd('0');
                    strVal = strVal.TrimEnd('.');
                    if (bFlg)
                    {
                        g.DrawString(strVal, Font, brush, pDraw, sf);
                    }

                    // Stops after the last entry; dblGridCount holds the number of entries.
                    if (nIndex + 1 > dblGridCount - 1)
                    {
                        break;
                    }
                    else
                    {
                        nIndex++;
                        dblTmp = (double)aryGridList[nIndex];
                    }

                    pDraw.Y = ValueToPositionForLog(dblTmp, AxisType.Y);
                    bFlg = false;
                    for (dblLogCount = 0; dblLogCount < 10; dblLogCount++)
                    {
                        if (Math.Pow(10.0, dblLogCount) == dblTmp)
                        {
                            bFlg = true;
                            break;
                        }
                    }
                }
            }
        }
        else
        {
            // Linear-mode X ticks, drawn the same way as in the log branch.
            if (vMax[(int)AxisType.X] - vMin[(int)AxisType.X] > 0)
            {
                sf = new StringFormat();
                sf.Alignment = StringAlignment.Center;
                CalcGrid(vMin[(int)AxisType.X], vMax[(int)AxisType.X], ref dblRange, ref dblStep);
                dblTmp = dblRange;

                pDraw.X = ValueToPosition(dblTmp, AxisType.X);
                while (pDraw.X <= m_rcGraph.Right &&
                       m_abGrid[(int)AxisType.X])
                {
                    pDraw.Y = m_rcGraph.Bottom + m_nWidthFrame + Font.Height / 5;
                    pt = pDraw;
                    pt.Y = m_rcGraph.Top;
                    if (CUtility.ContainLine(m_rcGraph, pDraw, pt))
                    {
                        g.DrawLine(pen, pDraw, pt);
                    }
                    pDraw.Y += Font.Height / 5;

                    strVal = String.Format("{0:F}", dblTmp);
                    strVal = strVal.TrimEnd('0');
                    strVal = strVal.TrimEnd('.');
                    g.DrawString(strVal, Font, brush, pDraw, sf);
                    dblTmp += dblStep;

                    pDraw.X = ValueToPosition(dblTmp, AxisType.X);
                }
            }

            // Linear Y ticks mirror the X loop, moving upward from Bottom until the pixel passes
            // Top.
            if (vMax[(int)AxisType.Y] - vMin[(int)AxisType.Y] > 0)
            {
                sf = new StringFormat();
                sf.Alignment = StringAlignment.Far;
                sf.LineAlignment = StringAlignment.Center;
                CalcGrid(vMin[(int)AxisType.Y], vMax[(int)AxisType.Y], ref dblRange, ref dblStep);
                dblTmp = dblRange;

                pDraw.Y = ValueToPosition(dblTmp, AxisType.Y);
                while (pDraw.Y >= m_rcGraph.Top &&
                       m_abGrid[(int)AxisType.Y])
                {
                    pDraw.X = m_rcGraph.Left - (m_nWidthFrame + Font.Height / 5);
                    pt = pDraw;
                    pt.X = m_rcGraph.Right;
                    if (CUtility.ContainLine(m_rcGraph, pDraw, pt))
                    {
                        g.DrawLine(pen, pDraw, pt);
                    }
                    pDraw.X -= Font.Height / 5;

                    strVal = String.Format("{0:F}", dblTmp);
                    strVal = strVal.TrimEnd('0');
                    strVal = strVal.TrimEnd('.');
                    g.DrawString(strVal, Font, brush, pDraw, sf);
                    dblTmp += dblStep;

                    pDraw.Y = ValueToPosition(dblTmp, AxisType.Y);
                }
            }
        }
        pen.Dispose();
        brush.Dispose();
    }
    protected bool CalcGrid(double dblMin, double dblMax, ref double dblStart, ref double dblStep)
    {
        // Picks a tick step of 0.01, 0.1, 0.25 or 0.5 times a power of ten so the span gives close
        // to nGridNum+1 = 11 steps, then a start value. Returns false and leaves the outputs
        // untouched when min is not below max.
        int nGridNum = 10;
        double[] adblGridStep = { 0.01, 0.1, 0.25, 0.50 };
        double dblRange = 0;
        int nRatio = 0;
        double dblGrid = 0;
        int nStep = 0;

        if (dblMin >= dblMax)
        {
            return false;
        }

        nGridNum++;
        dblRange = dblMax - dblMin;
        // Spans of 5 or more are cut down to a multiple of 5 before the step is chosen; smaller
        // spans are kept as they are.
        if (dblRange - dblRange % 5 != 0)
        {
            dblRange -= dblRange % 5;
        }
        // If even the 0.01 step gives fewer than 11 steps, the span is multiplied by 10 (ratio
        // down) until some table step gives 11 or more.
        dblGrid = dblRange / adblGridStep[0];
        if (dblGrid < nGridNum)
        {
            do
            {
                dblRange *= 10;
                nRatio--;
                for (nStep = adblGridStep.Length - 1; nStep >= 0; nStep--)
                {
                    if (dblRange / adblGridStep[nStep] >= nGridNum)
                    {
                        break;
                    }
                    dblGrid = dblRange / adblGridStep[nStep];
                }
            } while (nStep == -1);
            // Chooses whichever neighbouring step gives a count closer to 11, moving to the next
            // table entry and wrapping into the next power of ten at the table's end.
            if ((nGridNum - dblGrid) < (dblRange / adblGridStep[nStep] - nGridNum))
            {
                nStep++;
                if (nStep >= adblGridStep.Length)
                {
                    nStep = 0;
                    nRatio++;
                }
            }
        }
        else
        {
            // Otherwise the span is divided by 10 (ratio up) until some table step gives fewer
            // than 11; dblGrid keeps the count for the step just before it.
            while (true)
            {
                for (nStep = 0; nStep < adblGridStep.Length; nStep++)
                {
                    if (dblRange / adblGridStep[nStep] < nGridNum)
                    {
                        break;
                    }
                    dblGrid = dblRange / adblGridStep[nStep];
                }
                if (nStep != adblGridStep.Length)
                {
                    break;
                }
                dblRange /= 10;
                nRatio++;
            }
            // Picks the closer of the two neighbouring counts. Example: span 100 is divided twice
            // to 1 with ratio 2. There 0.01 gives 100 steps and 0.1 gives 10. Since 10 is closer
            // to 11, 0.1 stays, and the step is 0.1*10^2 = 10.
            if ((dblGrid - nGridNum) < (nGridNum - dblRange / adblGridStep[nStep]))
            {
                nStep--;
                if (nStep < 0)
                {
                    nStep = adblGridStep.Length - 1;
                    nRatio--;
                }
            }
        }

        // The start is min plus one step, rounded down to a multiple of 5, but never below min.
        // Example: min 0 with step 10 gives 10 - 10%5 = 10, so ticks fall at 10, 20, ... 100.
        dblStep = adblGridStep[nStep] * Math.Pow(10, nRatio);
        dblStart = dblMin + dblStep - ((dblMin + dblStep) % 5.0);

        if (dblMin > dblStart)
        {
            dblStart = dblMin;
        }

        return true;
    }
    protected bool CalcGridForLog(ref ArrayList aryGridList, ref double dblGridCount)
    {
        double[] vMin = new double[(int)AxisType.Count];
        double[] vMax = new double[(int)AxisType.Count];
        double dblTempCount = 0;
        double dblTmpLog = 0;
        double dblLog = 0;
        double dblLogCount = 0;
        double dblLogCount2 = 0;

        double dblMin = -1;
        double dblMax = -1;
        double dblMinLog = 0;
        double dblMaxLog = 0;

        // The caller supplies the list, and entries are appended to it without clearing it first.
        if (aryGridList == null)
        {
            return false;
        }
        if (!GetScale(ref vMin, ref vMax))
        {
            return false;
        }

        dblMinLog = -1;
        dblMaxLog = -1;
        // Finds dblMin, one less than the exponent of the first power of ten above the scale
        // minimum, and dblMaxLog, the exponent of the first power at or above the maximum. A
        // minimum below 1 makes dblMin -1, and so does a maximum above 10^10; both fail the check
        // below.
        for (dblLogCount = 0; dblLogCount < 11; dblLogCount++)
        {
            dblLog = Math.Pow(10.0, dblLogCount);
            if (dblLog > vMin[(int)AxisType.Y])
            {
                dblMin = dblLogCount - 1;
                dblMinLog = dblLogCount;
                break;
            }
        }
        for (dblLogCount = 0; dblLogCount < 11; dblLogCount++)
        {
            dblLog = Math.Pow(10.0, dblLogCount);
            if (dblLog >= vMax[(int)AxisType.Y])
            {
                dblMax = dblLogCount - 1;
                dblMaxLog = dblLogCount;
                break;
            }
        }
        if (dblMax == -1 || dblMin == -1 || dblMinLog == -1 || dblMaxLog == -1)
        {
            return false;
        }

        dblGridCount = 0;

        // Lists d*10^k for d 1..9 across those decades, keeping the values inside the scale.
        // Example: scale 1..1000 gives dblMin 0 and dblMaxLog 3, listing 1..9, 10..90, 100..900
        // and 1000, 28 ascending entries.
        for (dblLogCount = dblMin; dblLogCount <= dblMaxLog; dblLogCount++)
        {
            dblTmpLog = Math.Pow(10.0, dblLogCount);
            for (dblLogCount2 = 1; dblLogCount2 < 10; dblLogCount2++)
            {
                dblLog = dblTmpLog * dblLogCount2;
                if (dblLog >= vMin[(int)AxisType.Y] && dblLog <= vMax[(int)AxisType.Y])
                {
                    dblTempCount = 0;
                    dblTempCount = dblLog;
                    aryGridList.Add(dblTempCount);
                    dblGridCount++;
                }
            }
        }
        return true;
    }
    protected void DrawFrame(Graphics g)
    {
        Point pOriginX = new Point(0, 0);
        Point pEndX = new Point(0, 0);

        Pen pen = null;
        SolidBrush brush = null;
        StringFormat sf = new StringFormat();

        // Any exception during frame drawing is caught and ignored.
        try
        {
            pen = new Pen(m_colFrame, m_nWidthFrame);
            brush = new SolidBrush(Color.Black);

            // The X axis line is offset for the pen width: width 1 starts at (Left, Bottom), and
            // width 3 starts at (Left-1, Bottom+1).
            pOriginX = new Point((int)(m_rcGraph.Left - (m_nWidthFrame + (m_nWidthFrame % 2)) / 2 + 1),
                (int)(m_rcGraph.Bottom + Math.Floor((double)m_nWidthFrame / 2)));
            pEndX = new Point(m_rcGraph.Right, pOriginX.Y);

            g.DrawLine(pen, pOriginX, pEndX);
            // The X unit text is drawn two font heights below the axis, at half of the plot's
            // absolute Right coordinate.
            if (m_astrUnit[(int)AxisType.X] != String.Empty)
            {
                pEndX.X = m_rcGraph.Right / 2;
                pEndX.Y += Font.Height * 2;
                g.DrawString(m_astrUnit[(int)AxisType.X], Font, brush, pEndX, sf);
            }

            // For thicker frames the Y axis starts lower: with width 3 its start moves from
            // Bottom+1 to Bottom+3.
            if (m_nWidthFrame > 1)
            {
                pOriginX.Y += (int)(m_nWidthFrame - Math.Floor((double)m_nWidthFrame / 2));
            }
            pEndX.X = pOriginX.X;
            pEndX.Y = m_rcGraph.Top;
            g.DrawLine(pen, pOriginX, pEndX);
            // The Y unit is left-aligned at half the left margin, 1.5 font heights above the plot
            // top.
            if (m_astrUnit[(int)AxisType.Y] != String.Empty)
            {
                sf.Alignment = StringAlignment.Near;
                sf.LineAlignment = StringAlignment.Center;
                pEndX.X = m_anBlank[(int)PosType.Left] / 2;
                pEndX.Y -= (int)(Font.Height * 1.5);
                g.DrawString(m_astrUnit[(int)AxisType.Y], Font, brush, pEndX, sf);
            }
            pen.Dispose();
            brush.Dispose();
        }
        catch (Exception)
        {
        }
    }
    protected void DrawData(Graphics g)
    {
        int nIndex = 0;
        CGraphData pData = null;

        // Shown series are drawn in insertion order, so later ones lie on top.
        for (nIndex = 0; nIndex < m_aryGraph.Count; nIndex++)
        {
            pData = (CGraphData)m_aryGraph[nIndex];
            if (!pData.m_bShow)
            {
                continue;
            }
            DrawLine(g, ref pData);
        }
    }
    protected bool DrawLine(Graphics g, ref CGraphData pData)
    {
        int nIndex = 0;
        Point ptOrigin = new Point(0, 0);
        Point ptEnd = new Point(0, 0);

        Pen pen;
        Rectangle cliprect = m_rcGraph;

        // A series without points has nothing to draw.
        if (pData == null || pData.m_nEndIndex < pData.m_nStartIndex)
        {
            return false;
        }

        pen = new Pen(pData.m_colLine, pData.m_nWidthLine);
        pen.DashStyle = pData.m_LineDashStyle;

        // Clips to the plot minus its first pixel column, so series never paint the column at Left
        // where a 1-pixel Y axis is drawn; the clip is reset at the end.
        cliprect.X += 1;
        cliprect.Width -= 1;
        g.SetClip(cliprect);

        if (m_bLogFlag)
        {
            // Consecutive points are joined from m_nStartIndex to m_nEndIndex, and each end point
            // becomes the next start, so a one-point series draws nothing. Elements must be boxed
            // doubles.
            ptOrigin.X = ValueToPosition(
                (double)pData.m_pAryDataX[pData.m_nStartIndex], AxisType.X);
            ptOrigin.Y = ValueToPositionForLog(
                (double)pData.m_pAryDataY[pData.m_nStartIndex], AxisType.Y);
            for (nIndex = pData.m_nStartIndex + 1; nIndex <= pData.m_nEndIndex; nIndex++)
            {
                ptEnd.X = ValueToPosition(
                    (double)pData.m_pAryDataX[nIndex], AxisType.X);
                ptEnd.Y = ValueToPositionForLog(
                    (double)pData.m_pAryDataY[nIndex], AxisType.Y);
                // A segment is drawn only when CUtility.ContainLine accepts it for the plot
                // rectangle.
                if (CUtility.ContainLine(m_rcGraph, ptOrigin, ptEnd))
                {
                    g.DrawLine(pen, ptOrigin, ptEnd);
                }
                ptOrigin = ptEnd;
            }
        }
        else
        {
            ptOrigin.X = ValueToPosition(
                (double)pData.m_pAryDataX[pData.m_nStartIndex], AxisType.X);
            ptOrigin.Y = ValueToPosition(
                (double)pData.m_pAryDataY[pData.m_nStartIndex], AxisType.Y);
            for (nIndex = pData.m_nStartIndex + 1; nIndex <= pData.m_nEndIndex; nIndex++)
            {
                ptEnd.X = ValueToPosition(
                    (double)pData.m_pAryDataX[nIndex], AxisType.X);
                ptEnd.Y = ValueToPosition(
                    (double)pData.m_pAryDataY[nIndex], AxisType.Y);
                if (CUtility.ContainLine(m_rcGraph, ptOrigin, ptEnd))
                {
                    g.DrawLine(pen, ptOrigin, ptEnd);
                }
                ptOrigin = ptEnd;
            }
        }

        g.ResetClip();
        pen.Dispose();

        return true;
    }


    protected double PositionToValue(int nPos, AxisType type)
    {
        double dblData = 0;
        double[] adblStep = new double[(int)AxisType.Count];
        double[] adblScaleMin = new double[(int)AxisType.Count];
        double[] adblScaleMax = new double[(int)AxisType.Count];
        int nRange = 0;

        // The value is the scale minimum plus the pixel offset divided by pixels-per-unit, with X
        // measured from Left and Y measured up from Bottom. Example: X scale 0..100 on a 400-pixel
        // plot with Left 30 gives 4 px per unit, so pixel 130 maps to 25. A zero step returns 0.
        if (!GetScale(ref adblScaleMin, ref adblScaleMax))
        {
            return dblData;
        }
        if (!CalcStep(ref adblScaleMin, ref adblScaleMax, ref adblStep))
        {
            return dblData;
        }

        if (type == AxisType.X)
        {
            if (adblStep[(int)AxisType.X] != 0)
            {
                nRange = nPos - m_rcGraph.Left;
                dblData = adblScaleMin[(int)AxisType.X] + (nRange / adblStep[(int)AxisType.X]);
            }
        }
        else
        {
            if (adblStep[(int)AxisType.Y] != 0)
            {
                nRange = m_rcGraph.Bottom - nPos;
                dblData = adblScaleMin[(int)AxisType.Y] +
                    (nRange / adblStep[(int)AxisType.Y]);
            }
        }

        return dblData;
    }
    protected double PositionToValueForLog(int nPos, AxisType type)
    {
        double dblData = 0;
        double[] adblScaleMin = new double[(int)AxisType.Count];
        double[] adblScaleMax = new double[(int)AxisType.Count];

        double dblMin = -1;
        double dblMax = -1;
        double dblMinLog = -1;
        double dblMaxLog = -1;
        double dblLogCount = 0;
        double dblTmp = 0;
        double dblLog = 0;

        double dblAdd = 0;
        double dblUnit = 0;
        double dblLogUnit = 0;

        double dblUnitLog = 0;
        int nRange2 = 0;
        int nRange2Tmp = 0;
        int nRangeTmp = 0;
        double dblAddLog = 0;

        // Only the Y axis is converted; for any other axis the plot's Bottom pixel is returned as
        // the value.
        if (type != AxisType.Y)
        {
            dblData = m_rcGraph.Bottom;
            return (int)dblData;
        }

        if (!GetScale(ref adblScaleMin, ref adblScaleMax))
        {
            return (int)dblData;
        }

        // dblMaxLog becomes the exponent of the first power of ten (starting at 10^-1) above the
        // scale minimum, with dblMax one less. dblMinLog becomes the exponent of the first power
        // (starting at 10^0) at or above the maximum, with dblMin one less. A -1 left in any of
        // them means the scale falls outside 1 <= min and 1 < max <= 10^10, and 0 is returned.
        dblMinLog = -1;
        dblMaxLog = -1;
        for (dblLogCount = -1; dblLogCount < 11; dblLogCount++)
        {
            dblLog = Math.Pow(10.0, dblLogCount);
            if (dblLog > adblScaleMin[(int)AxisType.Y])
            {
                dblMax = dblLogCount - 1;
                dblMaxLog = dblLogCount;
                break;
            }
        }
        for (dblLogCount = 0; dblLogCount < 11; dblLogCount++)
        {
            dblLog = Math.Pow(10.0, dblLogCount);
            if (dblLog >= adblScaleMax[(int)AxisType.Y])
            {
                dblMin = dblLogCount - 1;
                dblMinLog = dblLogCount;
                break;
            }
        }
        if (dblMin == -1 || dblMinLog == -1 || dblMax == -1 || dblMaxLog == -1)
        {
            return (int)dblData;
        }

        // A pixel at or above Top gives the scale maximum; at or below Bottom it gives the
        // minimum.
        if (nPos <= m_rcGraph.Top)
        {
            dblData = adblScaleMax[(int)AxisType.Y];
            return dblData;
        }
        if (nPos >= m_rcGraph.Bottom)
        {
            dblData = adblScaleMin[(int)AxisType.Y];
            return dblData;
        }

        // When both bounds share a decade, the mapping is plain linear across the scale.
        if (dblMinLog == dblMaxLog && dblMin == dblMax)
        {
            dblTmp = adblScaleMax[(int)AxisType.Y] - adblScaleMin[(int)AxisType.Y];
            dblUnit = dblTmp / m_rcGraph.Height;
            dblData = (m_rcGraph.Bottom - nPos) * dblUnit +
                adblScaleMin[(int)AxisType.Y];

            if (dblData > adblScaleMax[(int)AxisType.Y])
            {
                dblData = adblScaleMax[(int)AxisType.Y];
            }
            else if (dblData < adblScaleMin[(int)AxisType.Y])
            {
                dblData = adblScaleMin[(int)AxisType.Y];
            }
        }
        else
        {
            // Sums the scale's extent decade by decade from the top, weighting decade k by
            // 10^(dblMinLog-k), so each full decade counts 9*10^(dblMinLog-1) and gets equal
            // height while values stay linear inside it. Example: scale 1..1000 sums 900+900+900 =
            // 2700, so on a 300-pixel plot each decade gets 100 pixels.
            for (dblLogCount = dblMinLog; dblLogCount >= dblMax; dblLogCount--)
            {
                if (dblLogCount == dblMinLog)
                {
                    dblTmp = adblScaleMax[(int)AxisType.Y] - Math.Pow(10.0, dblMin);
                    dblAdd += dblTmp;
                }
                else if (dblLogCount == dblMaxLog)
                {
                    dblTmp = Math.Pow(10.0, dblMaxLog) - adblScaleMin[(int)AxisType.Y];
                    dblTmp *= Math.Pow(10.0, dblMinLog - dblLogCount);
                    dblAdd += dblTmp;
                    break;
                }
                else
                {
                    dblLogUnit = Math.Pow(10.0, dblLogCount) - Math.Pow(10.0, dblLogCount - 1.0);
                    dblLogUnit *= Math.Pow(10.0, dblMinLog - dblLogCount);
                    dblAdd += dblLogUnit;
                }
            }
            // dblUnit is pixels per weighted unit, and dblUnitLog is its reciprocal.
            dblUnit = m_rcGraph.Height / dblAdd;
            dblUnitLog = dblAdd / m_rcGraph.Height;
            // Climbs from the bottom decade, adding weighted extents to dblAddLog until reaching
            // the decade whose top pixel lies above nPos, then interpolates inside it. Example,
            // scale 1..1000 on 300 pixels: a pixel 144 above Bottom passes the first decade (100
            // px), lands in the second, and gives 10 + 44 * (9 / 10) = 49.6.
            for (dblLogCount = dblMaxLog; dblLogCount <= dblMinLog; dblLogCount++)
            {
                if (dblLogCount == dblMaxLog)
                {
                    dblTmp = Math.Pow(10.0, dblMaxLog) - adblScaleMin[(int)AxisType.Y];
                    dblTmp *= Math.Pow(10.0, dblMinLog - dblLogCount);
                    nRange2Tmp = m_rcGraph.Bottom - (int)((dblTmp + dblAddLog) * dblUnit);

                    if (nRange2Tmp < nPos)
                    {
                        nRangeTmp = m_rcGraph.Bottom - (int)(dblAddLog * dblUnit);
                        nRange2 = nRangeTmp - nPos;
                        dblData = adblScaleMin[(int)AxisType.Y] +
                            nRange2 * (dblUnitLog /
                            Math.Pow(10.0, dblMinLog - dblLogCount));
                        break;
                    }
                    else
                    {
                        dblAddLog += dblTmp;
                    }
                }
                else if (dblLogCount == dblMinLog)
                {
                    dblTmp = adblScaleMax[(int)AxisType.Y] - Math.Pow(10.0, dblMin);
                    nRange2Tmp = m_rcGraph.Bottom - (int)((dblTmp + dblAddLog) * dblUnit);

                    if (nRange2Tmp >= nPos)
                    {
                        continue;
                    }
                    else
                    {
                        nRangeTmp = m_rcGraph.Bottom - (int)(dblAddLog * dblUnit);
                        nRange2 = nRangeTmp - nPos;
                        dblData = Math.Pow(10.0, dblMin) +
                            nRange2 * (dblUnitLog /
                            Math.Pow(10.0, dblMinLog - dblLogCount));
                        break;
                    }
                }
                else
                {
                    dblTmp = Math.Pow(10.0, dblLogCount) - Math.Pow(10.0, dblLogCount - 1.0);
                    dblTmp *= Math.Pow(10.0, dblMinLog - dblLogCount);
                    nRange2Tmp = m_rcGraph.Bottom - (int)((dblTmp + dblAddLog) * dblUnit);

                    if (nRange2Tmp < nPos)
                    {
                        nRangeTmp = m_rcGraph.Bottom - (int)(dblAddLog * dblUnit);
                        nRange2 = nRangeTmp - nPos;
                        dblData = Math.Pow(10.0, dblLogCount - 1.0) +
                            nRange2 * (dblUnitLog /
                            Math.Pow(10.0, dblMinLog - dblLogCount));
                        break;
                    }
                    else
                    {
                        dblAddLog += dblTmp;
                    }
                }
            }
        }
        // Final clamp to the scale bounds.
        if (dblData > adblScaleMax[(int)AxisType.Y])
        {
            dblData = adblScaleMax[(int)AxisType.Y];
        }
        else if (dblData < adblScaleMin[(int)AxisType.Y])
        {
            dblData = adblScaleMin[(int)AxisType.Y];
        }

        return dblData;
    }
    protected int ValueToPosition(double dblData, AxisType type)
    {
        int nPos = 0;
        double[] adblScaleMin = new double[(int)AxisType.Count];
        double[] adblScaleMax = new double[(int)AxisType.Count];
        double[] adblStep = new double[(int)AxisType.Count];

        // Pixel = Left + (value - min) * step for X, and Bottom - (value - min) * step for Y,
        // truncated toward zero by the int cast. Returns pixel 0 unless both axes have a positive
        // step, whichever axis is asked for. Values outside the scale give pixels outside the
        // plot.
        if (!GetScale(ref adblScaleMin, ref adblScaleMax))
        {
            return nPos;
        }
        if (!CalcStep(ref adblScaleMin, ref adblScaleMax, ref adblStep))
        {
            return nPos;
        }
        if (adblStep[(int)AxisType.X] > 0 &&
            adblStep[(int)AxisType.Y] > 0)
        {
            if (type == AxisType.X)
            {
                nPos = (int)(m_rcGraph.Left + (
                    (dblData - adblScaleMin[(int)AxisType.X]) *
                    adblStep[(int)AxisType.X]));
            }
            else
            {
                nPos = (int)(m_rcGraph.Bottom - (
                    (dblData - adblScaleMin[(int)AxisType.Y]) *
                    adblStep[(int)AxisType.Y]));
            }
        }

        return nPos;
    }
    protected int ValueToPositionForLog(double dblData, AxisType type)
    {
        double nPos = 0;
        double[] adblScaleMin = new double[(int)AxisType.Count];
        double[] adblScaleMax = new double[(int)AxisType.Count];

        double dblMin = -1;
        double dblMax = -1;
        double dblMinLog = -1;
        double dblMaxLog = -1;
        double dblLog = 0;
        double dblLogCount = 0;
        double dblTmp = 0;
        double dblAdd = 0;
        double dblAdd2 = 0;
        double dblUnit = 0;
        double dblBig = -1;
        double dblSmall = -1;

        // A zero value returns pixel 0 at once, before any scale check; other axes return the
        // plot's Bottom.
        if (dblData == 0)
        {
            nPos = 0;
            return (int)nPos;
        }

        if (type != AxisType.Y)
        {
            nPos = m_rcGraph.Bottom;
            return (int)nPos;
        }

        if (!GetScale(ref adblScaleMin, ref adblScaleMax))
        {
            return (int)nPos;
        }

        // Same decade search as PositionToValueForLog, except the minimum search starts at 10^0,
        // so a scale minimum below 1 makes dblMax -1 and returns 0.
        dblMinLog = -1;
        dblMaxLog = -1;
        for (dblLogCount = 0; dblLogCount < 11; dblLogCount++)
        {
            dblLog = Math.Pow(10.0, dblLogCount);
            if (dblLog > adblScaleMin[(int)AxisType.Y])
            {
                dblMax = dblLogCount - 1;
                dblMaxLog = dblLogCount;
                break;
            }
        }
        for (dblLogCount = 0; dblLogCount < 11; dblLogCount++)
        {
            dblLog = Math.Pow(10.0, dblLogCount);
            if (dblLog >= adblScaleMax[(int)AxisType.Y])
            {
                dblMin = dblLogCount - 1;
                dblMinLog = dblLogCount;
                break;
            }
        }
        if (dblMin == -1 || dblMinLog == -1 || dblMax == -1 || dblMaxLog == -1)
        {
            return (int)nPos;
        }

        // Values at or beyond the scale bounds pin to Top or Bottom.
        if (dblData >= adblScaleMax[(int)AxisType.Y])
        {
            nPos = m_rcGraph.Top;
            return (int)nPos;
        }
        if (dblData <= adblScaleMin[(int)AxisType.Y])
        {
            nPos = m_rcGraph.Bottom;
            return (int)nPos;
        }

        if (dblMinLog == dblMaxLog && dblMin == dblMax)
        {
            dblTmp = adblScaleMax[(int)AxisType.Y] - adblScaleMin[(int)AxisType.Y];
            dblAdd = m_rcGraph.Height / dblTmp;

            nPos = m_rcGraph.Bottom - 
                ((dblData - adblScaleMin[(int)AxisType.Y]) * dblAdd);
        }
        else
        {
            // Finds the decade holding the value: dblBig is the exponent of the first power of ten
            // above it, searched from exponent dblMax upward, and dblSmall is one less.
            for (dblLogCount = dblMax; dblLogCount <= dblMinLog; dblLogCount++)
            {
                dblLog = Math.Pow(10.0, dblLogCount);
                if (dblLog > dblData)
                {
                    dblSmall = dblLogCount - 1;
                    dblBig = dblLogCount;
                    break;
                }
            }

            if (dblSmall == -1 || dblBig == -1)
            {
                return (int)nPos;
            }
            // Total weighted extent of the scale, built the same way as in PositionToValueForLog
            // so the two mappings agree.
            for (dblLogCount = dblMinLog; dblLogCount >= dblMaxLog; dblLogCount--)
            {
                if (dblLogCount == dblMinLog)
                {
                    dblTmp = adblScaleMax[(int)AxisType.Y] - Math.Pow(10.0, dblMin);
                    dblAdd += dblTmp;
                }
                else if (dblLogCount == dblMaxLog)
                {
                    dblTmp = Math.Pow(10.0, dblMaxLog) - adblScaleMin[(int)AxisType.Y];
                    dblTmp *= Math.Pow(10.0, dblMinLog - dblLogCount);
                    dblAdd += dblTmp;
                    break;
                }
                else
                {
                    dblTmp = Math.Pow(10.0, dblLogCount) - Math.Pow(10.0, dblLogCount - 1.0);
                    dblTmp *= Math.Pow(10.0, dblMinLog - dblLogCount);
                    dblAdd += dblTmp;
                }
            }
            dblUnit = m_rcGraph.Height / dblAdd;

            // Weighted distance of the value above the scale minimum: the part of its own decade
            // plus every decade below it. Example, scale 1..1000 on 300 pixels: 50 lies in decade
            // 10..100 and adds (50-10)*10 = 400, the bottom decade adds 900, so the pixel is
            // Bottom - 1300/9, about 144 pixels up.
            for (dblLogCount = dblMinLog; dblLogCount >= dblMaxLog; dblLogCount--)
            {
                if (dblLogCount == dblBig)
                {
                    if (dblLogCount == dblMaxLog)
                    {
                        dblTmp = dblData - adblScaleMin[(int)AxisType.Y];
                    }
                    else
                    {
                        dblTmp = dblData - Math.Pow(10.0, dblSmall);
                    }
                    dblTmp *= Math.Pow(10.0, dblMinLog - dblLogCount);
                    dblAdd2 += dblTmp;
                }
                else if ((dblLogCount < dblBig) && (dblLogCount > dblMaxLog))
                {
                    dblTmp = Math.Pow(10.0, dblLogCount) - Math.Pow(10.0, dblLogCount - 1.0);
                    dblTmp *= Math.Pow(10.0, dblMinLog - dblLogCount);
                    dblAdd2 += dblTmp;
                }
                else if ((dblLogCount < dblBig) && (dblLogCount == dblMaxLog))
                {
                    dblTmp = Math.Pow(10.0, dblMaxLog) - adblScaleMin[(int)AxisType.Y];
                    dblTmp *= Math.Pow(10.0, dblMinLog - dblLogCount);
                    dblAdd2 += dblTmp;
                    break;
                }
            }
            nPos = m_rcGraph.Bottom - dblAdd2 * dblUnit;
        }
        return (int)nPos;
    }
    protected bool CalcStep(ref double[] adblScaleMin,
        ref double[]adblScaleMax, ref double[] adblStep)
    {
        if (adblScaleMin.Length != (int)AxisType.Count ||
            adblScaleMax.Length != (int)AxisType.Count ||
            adblStep.Length != (int)AxisType.Count)
        {
            return false;
        }

        // The step is pixels per data unit: plot width or height divided by the scale span. A zero
        // span leaves the entry as the caller set it, which is 0 for both callers here.
        if ((adblScaleMax[(int)AxisType.X] - adblScaleMin[(int)AxisType.X]) != 0)
        {
            adblStep[(int)AxisType.X] =
                m_rcGraph.Width / (adblScaleMax[(int)AxisType.X] - adblScaleMin[(int)AxisType.X]);
        }
        if ((adblScaleMax[(int)AxisType.Y] - adblScaleMin[(int)AxisType.Y]) != 0)
        {
            adblStep[(int)AxisType.Y] =
                m_rcGraph.Height / (adblScaleMax[(int)AxisType.Y] - adblScaleMin[(int)AxisType.Y]);
        }
        
        return true;
    }
    public bool GetScale(ref double[] adblScaleMin, ref double[]adblScaleMax)
    {
        // Fills the caller's two-element arrays with the scale in force: the zoom bounds while
        // zoomed, otherwise, per axis, the auto data range or the fixed bounds.
        if (adblScaleMin.Length != (int)AxisType.Count ||
            adblScaleMax.Length != (int)AxisType.Count)
        {
            return false;
        }

        if (!m_bZoom)
        {
            if (m_aScaleType[(int)AxisType.X] == ScaleType.Auto)
            {
                adblScaleMin[(int)AxisType.X] = m_adblDataMin[(int)AxisType.X];
                adblScaleMax[(int)AxisType.X] = m_adblDataMax[(int)AxisType.X];

                // min == max の場合
                if (adblScaleMin[(int)AxisType.X] == adblScaleMax[(int)AxisType.X])
                {
                    // A flat auto range is widened by 1 each way: data all at 5 gives 4..6.
                    adblScaleMin[(int)AxisType.X] += -1;
                    adblScaleMax[(int)AxisType.X] += 1;
                }
            }
            else
            {
                adblScaleMin[(int)AxisType.X] = m_adblScaleMin[(int)AxisType.X];
                adblScaleMax[(int)AxisType.X] = m_adblScaleMax[(int)AxisType.X];
            }

            if (m_aScaleType[(int)AxisType.Y] == ScaleType.Auto)
            {
                adblScaleMin[(int)AxisType.Y] = m_adblDataMin[(int)AxisType.Y];
                adblScaleMax[(int)AxisType.Y] = m_adblDataMax[(int)AxisType.Y];

                // min == max の場合
                if (adblScaleMin[(int)AxisType.Y] == adblScaleMax[(int)AxisType.Y])
                {
                    adblScaleMin[(int)AxisType.Y] += -1;
                    adblScaleMax[(int)AxisType.Y] += 1;
                }
            }
            else
            {
                adblScaleMin[(int)AxisType.Y] = m_adblScaleMin[(int)AxisType.Y];
                adblScaleMax[(int)AxisType.Y] = m_adblScaleMax[(int)AxisType.Y];
            }

            // The zoom fields now refer to the caller's arrays rather than copies, so they hold
            // the scale just computed; Zoom writes into these arrays for the axes it changes.
            m_adblScaleZoomMin = adblScaleMin;
            m_adblScaleZoomMax = adblScaleMax;
        }
        else
        {
            // While zoomed, the auto and fixed settings are ignored for both axes.
            adblScaleMin[(int)AxisType.X] = m_adblScaleZoomMin[(int)AxisType.X];
            adblScaleMin[(int)AxisType.Y] = m_adblScaleZoomMin[(int)AxisType.Y];
            adblScaleMax[(int)AxisType.X] = m_adblScaleZoomMax[(int)AxisType.X];
            adblScaleMax[(int)AxisType.Y] = m_adblScaleZoomMax[(int)AxisType.Y];
        }

        return true;
    }


    public bool ShowGraph(int nID, bool bShow)
    {
        // Hides or shows a series by ID. Hidden series are skipped in drawing, and in the auto
        // range after the next UpdateGraph or AddData.
        CGraphData pData = null;

        if (!GetGraphData(nID, ref pData))
        {
            return false;
        }

        pData.m_bShow = bShow;
        Invalidate(false);

        return true;
    }
}
