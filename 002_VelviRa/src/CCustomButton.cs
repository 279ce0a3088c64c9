/*
 * Paints a WinForms button itself, either as flat color fills or as bitmaps, and picks one of
 * three looks (normal, pressed, hovered) each time it paints. SetColors or SetImages chooses the
 * mode and stores its three looks. Until one of them is called the mode stays NONE and painting is
 * left to the base Button. OnPaint works out the look from the left-button flag kept by the mouse
 * handlers and the live cursor position, fills the face, optionally adds a bevel, then centers the
 * caption on top. DrawImage cuts the source region to match narrower target rectangles, which
 * CCustomButtonEx uses for its progress strip.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

/*--------------------------------*/
/* カスタムボタンクラス           */
/*--------------------------------*/
public class CCustomButton : Button
{
    /// <summary>
    /// TYPE selects the painting mode; NONE hands painting back to Button.
    /// </summary>
    public enum TYPE { NONE, COLOR, IMAGE };
    /// <summary>
    /// STATE is the look chosen on each paint; PUSH wins over HOVER when both apply.
    /// </summary>
    public enum STATE { NORMAL, PUSH, HOVER };

    protected TYPE m_type;

    protected Image m_ImgNormal;
    protected Image m_ImgPush;
    protected Image m_ImgHover;

    protected Color m_colorNormal;
    protected Color m_colorPush;
    protected Color m_colorHover;
    /// <summary>
    /// True only while the left button is held down; OnPaint still shows PUSH only while the cursor
    /// is also inside the control.
    /// </summary>
    protected bool m_bPush;
    /// <summary>
    /// When true, a black frame and white highlight lines are drawn over the face. The constructor
    /// does not set it, so it stays false until SetImages or SetColors is called.
    /// </summary>
    protected bool m_bSolid;

    public CCustomButton()
    {
        m_type = TYPE.NONE;
        m_ImgNormal = null;
        m_ImgPush = null;
        m_ImgHover = null;
        m_colorNormal = Color.Black;
        m_colorPush = Color.Black;
        m_colorHover = Color.Black;
        m_bPush = false;
    }

    /// <summary>
    /// Switches to image mode and keeps the three images by reference. Push and hover images may be
    /// null and then fall back to the normal image, but a null normal image means no face is drawn.
    /// Always returns true, and whichever of SetImages or SetColors runs last decides the mode.
    /// </summary>
    public bool SetImages(Image ImgNormal, Image ImgPush, Image ImgHover, bool bSolid)
    {
        m_type = TYPE.IMAGE;
        
        m_ImgNormal = ImgNormal;
        m_ImgPush = ImgPush;
        m_ImgHover = ImgHover;
        
        m_bSolid = bSolid;

        return true;
    }

    /// <summary>
    /// Switches to color mode with one fill color per look; it always returns true and does not
    /// repaint by itself.
    /// </summary>
    public bool SetColors(Color colorNormal, Color colorPush, Color colorHover, bool bSolid)
    {
        m_type = TYPE.COLOR;

        m_colorNormal = colorNormal;
        m_colorPush = colorPush;
        m_colorHover = colorHover;

        m_bSolid = bSolid;

        return true;
    }

    /// <summary>
    /// Only the left button counts as a press; other buttons leave the flag alone before the base
    /// handler runs.
    /// </summary>
    protected override void OnMouseDown(MouseEventArgs e)
    {
        switch ( e.Button)
        {
            case System.Windows.Forms.MouseButtons.Left:
                m_bPush = true;
                break;
            default:
                break;
        }
        base.OnMouseDown(e);
    }

    protected override void OnMouseUp(MouseEventArgs e)
    {
        switch (e.Button)
        {
            case System.Windows.Forms.MouseButtons.Left:
                m_bPush = false;
                break;
            default:
                break;
        }
        base.OnMouseUp(e);
    }

    protected override void OnClick(EventArgs e)
    {
        base.OnClick(e);
    }

    protected override void OnPaint(PaintEventArgs e)
    {
        Rectangle rect;
        // Cursor.Position is in screen coordinates, so the client rectangle is converted before
        // the test; the look follows where the pointer is at paint time.
        Point ptCursor = System.Windows.Forms.Cursor.Position;
        STATE drawstate;

        rect = RectangleToScreen(ClientRectangle);

        if (m_bPush && rect.Contains(ptCursor))
        {
            drawstate = STATE.PUSH;
        }
        else if ( rect.Contains( ptCursor))
        {
            drawstate = STATE.HOVER;
        }
        else
        {
            drawstate = STATE.NORMAL;
        }

        // NONE returns right after base painting, so neither the bevel nor the custom caption is
        // drawn in that mode.
        switch (m_type)
        {
            case TYPE.COLOR:
                this.DrawBtnColor(e, drawstate, ClientRectangle);
                break;

            case TYPE.IMAGE:
                this.DrawBtnImage(e, drawstate, ClientRectangle);
                break;

            default:
                base.OnPaint(e);
                return;
        }

        // A false result from DrawSolid skips the caption.
        if (!this.DrawSolid(e, drawstate, ClientRectangle))
        {
            return;
        }
        
        this.DrawText(e, drawstate, ClientRectangle);
    }

    /// <summary>
    /// Centers the caption by its measured size and always draws it with a black brush; an empty
    /// Text draws nothing. Example: a 100x30 client with text measuring 40x12 starts at (30,9), and
    /// at (31,10) when pressed, so the label seems to sink.
    /// </summary>
    protected bool DrawText(PaintEventArgs e, STATE state, Rectangle rcClient)
    {
        Point ptTextpos = new Point();
        Size sizeFont = new Size();

        /*--------------------------------*/
        /* 表示内容が空の場合は以下の処理 */
        /*  スキップ                      */
        /*--------------------------------*/
        if ( Text == String.Empty)
        {
            return true;
        }

        sizeFont = e.Graphics.MeasureString(Text, Font).ToSize();
        ptTextpos.X = (  rcClient.Width - sizeFont.Width)/2;
        ptTextpos.Y = ( rcClient.Height - sizeFont.Height)/2;

        if (state == STATE.PUSH)
        {
            ptTextpos.X += 1;
            ptTextpos.Y += 1;
        }

        e.Graphics.DrawString(Text, Font, Brushes.Black, ptTextpos.X, ptTextpos.Y);

        return true;
    }

    /// <summary>
    /// Returns true without drawing when m_bSolid is false. Otherwise it frames rcClient with a
    /// 6-pixel black pen and adds two 1-pixel white lines per side: on the left and top for NORMAL
    /// and HOVER, which looks raised, and on the right and bottom for PUSH, which looks sunken.
    /// </summary>
    protected bool DrawSolid(PaintEventArgs e, STATE state, Rectangle rcClient)
    {
        Point ptLineStart = new Point(), ptLineEnd = new Point();

        Pen pen1 = null;
        Pen pen2 = null;

        if ( !m_bSolid)
        {
            return true;
        }

        pen1 = new Pen( Color.Black, 6);
        if ( pen1 == null)
        {
            return false;
        }

        pen2 = new Pen( Color.White, 1);
        if ( pen2 == null)
        {
            return false;
        }

        e.Graphics.DrawRectangle( pen1, rcClient);
        switch (state)
        {
            case STATE.NORMAL:
            case STATE.HOVER:
                // Bottom and Right lie one past the last pixel, hence the -2 and -3 offsets that
                // keep the paired lines inside the frame.
                ptLineStart.X = rcClient.Left + 1;
                ptLineStart.Y = rcClient.Bottom - 2;
                ptLineEnd.X = rcClient.Left + 1;
                ptLineEnd.Y = rcClient.Top + 1;
                e.Graphics.DrawLine(pen2, ptLineStart, ptLineEnd);

                ptLineStart.X = rcClient.Left + 2;
                ptLineStart.Y = rcClient.Bottom - 3;
                ptLineEnd.X = rcClient.Left + 2;
                ptLineEnd.Y = rcClient.Top + 2;
                e.Graphics.DrawLine(pen2, ptLineStart, ptLineEnd);

                ptLineStart.X = rcClient.Left + 1;
                ptLineStart.Y = rcClient.Top + 1;
                ptLineEnd.X = rcClient.Right - 2;
                ptLineEnd.Y = rcClient.Top + 1;
                e.Graphics.DrawLine(pen2, ptLineStart, ptLineEnd);

                ptLineStart.X = rcClient.Left + 2;
                ptLineStart.Y = rcClient.Top + 2;
                ptLineEnd.X = rcClient.Right - 3;
                ptLineEnd.Y = rcClient.Top + 2;
                e.Graphics.DrawLine(pen2, ptLineStart, ptLineEnd);
                break;

            case STATE.PUSH:
                ptLineStart.X = rcClient.Right - 2;
                ptLineStart.Y = rcClient.Top + 1;
                ptLineEnd.X = rcClient.Right - 2;
                ptLineEnd.Y = rcClient.Bottom - 3;
                e.Graphics.DrawLine(pen2, ptLineStart, ptLineEnd);

                ptLineStart.X = rcClient.Right - 3;
                ptLineStart.Y = rcClient.Top + 2;
                ptLineEnd.X = rcClient.Right - 3;
                ptLineEnd.Y = rcClient.Bottom - 3;
                e.Graphics.DrawLine(pen2, ptLineStart, ptLineEnd);

                ptLineStart.X = rcClient.Right - 2;
                ptLineStart.Y = rcClient.Bottom - 2;
                ptLineEnd.X = rcClient.Left + 2;
                ptLineEnd.Y = rcClient.Bottom - 2;
                e.Graphics.DrawLine(pen2, ptLineStart, ptLineEnd);

                ptLineStart.X = rcClient.Right - 3;
                ptLineStart.Y = rcClient.Bottom - 3;
                ptLineEnd.X = rcClient.Left + 3;
                ptLineEnd.Y = rcClient.Bottom - 3;
                e.Graphics.DrawLine(pen2, ptLineStart, ptLineEnd);
                break;
            default:
                return false;
        }

        pen1.Dispose();
        pen2.Dispose();
        return true;
    }

    /// <summary>
    /// Fills rcClient with the color of the given look. rcClient may be narrower than the control,
    /// which the progress strip of CCustomButtonEx relies on.
    /// </summary>
    protected bool DrawBtnColor(PaintEventArgs e, STATE state, Rectangle rcClient)
    {
        Color colorBtn = Color.Black;
        SolidBrush brushBtn = null;

        if (e == null)
        {
            return false;
        }

        switch (state)
        {
            case STATE.NORMAL:
                colorBtn = m_colorNormal;
                break;

            case STATE.PUSH:
                colorBtn = m_colorPush;
                break;

            case STATE.HOVER:
                colorBtn = m_colorHover;
                break;

            default:
                return false;
        }

        brushBtn = new SolidBrush(colorBtn);
        if (brushBtn == null)
        {
            return false;
        }

        e.Graphics.FillRectangle(brushBtn, rcClient);
        brushBtn.Dispose();

        return true;
    }

    protected bool DrawBtnImage(PaintEventArgs e, STATE state, Rectangle rcClient)
    {
        Image imgBtn = null;

        if (e == null)
        {
            return false;
        }

        // Without a normal image there is nothing to fall back to, so false is returned and
        // nothing is drawn.
        if (m_ImgNormal == null)
        {
            return false;
        }

        switch (state)
        {
            case STATE.NORMAL:
                imgBtn = m_ImgNormal;
                break;

            case STATE.PUSH:
                imgBtn = m_ImgPush;
                break;

            case STATE.HOVER:
                imgBtn = m_ImgHover;
                break;

            default:
                return false;
        }

        if (imgBtn == null)
        {
            imgBtn = m_ImgNormal;
        }

        if (!DrawImage(e.Graphics, imgBtn, rcClient))
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Stretches a source region of Img into rcClient. When rcClient equals the client area the
    /// whole image is used; otherwise the source is cut by the same width and height ratios.
    /// Example: a 200-pixel-wide image on a 100-pixel-wide button drawn into a 40-pixel rectangle
    /// uses source width 200*0.4 = 80, so only the left part of the image shows.
    /// </summary>
    public bool DrawImage( Graphics Graphics, Image Img, Rectangle rcClient)
    {
        Rectangle rcSrc;
        int iWidth = 0;
        int iHeight = 0;
        double dRate = 0;

        if (Graphics == null || Img == null)
        {
            return false;
        }

        iWidth = Img.Width;
        iHeight = Img.Height;
        if (rcClient != ClientRectangle)
        {
            dRate = (double)rcClient.Width / (double)ClientRectangle.Width;
            iWidth = (int)( iWidth * dRate);
            dRate = (double)rcClient.Height / (double)ClientRectangle.Height;
            iHeight = (int)( iHeight * dRate);
        }

        rcSrc = new Rectangle( 0, 0, iWidth, iHeight);
        Graphics.DrawImage(Img, rcClient, rcSrc, GraphicsUnit.Pixel);

        return true;
    }
}
