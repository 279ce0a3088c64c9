/*
 * Turns a click into a timed progress run. The first click starts a background worker that steps a
 * shared counter from 0 to 100 every 30 ms, and the Click event is raised only after the run
 * finishes without being cancelled. A click during the run cancels it instead, so no Click is
 * raised. While the worker is busy, painting switches to a progress view whose width follows the
 * counter, and each repaint is requested through BeginInvoke so that Invalidate runs on the
 * control's thread.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Threading;

/*--------------------------------*/
/* カスタマイズ可能ボタンEXクラス */
/*--------------------------------*/
internal class CCustomButtonEx : CCustomButton
{
    private BackgroundWorker m_BkgWorker;
    /// <summary>
    /// Progress from 0 to 100, written by the worker thread and read by DrawProcing on the UI
    /// thread.
    /// </summary>
    private int m_nUpdateCounter;

    public CCustomButtonEx()
    {
        m_BkgWorker = null;
        m_nUpdateCounter = 0;

        Initialize();
    }

    protected bool Initialize()
    {
        try
        {
            /*--------------------------------------*/
            /* バックグラウンドワーカインスタンス生 */
            /* 成                                   */
            /*--------------------------------------*/
            m_BkgWorker = new BackgroundWorker();

            /*--------------------------------------*/
            /* イベントハンドラ登録                 */
            /*--------------------------------------*/
            m_BkgWorker.DoWork += new DoWorkEventHandler(DoWork);
            m_BkgWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(RunWorkerCompleted);

            /*--------------------------------------*/
            /* 処理中止可能に設定                   */
            /*--------------------------------------*/
            m_BkgWorker.WorkerSupportsCancellation = true;
        }
        catch (Exception)
        {
            return false;

        }
        return true;
    }

    /// <summary>
    /// Starts or cancels the worker instead of raising Click at once. base.OnClick is not called
    /// here, so Click subscribers hear only from RunWorkerCompleted.
    /// </summary>
    protected override void OnClick(EventArgs e)
    {
        if ( e == null)
        {
            return;
        }
        /*--------------------------------------*/
        /* ボタンが押されたときに非同期処理中は */
        /* その処理を止める                     */
        /*--------------------------------------*/
        if (this.m_BkgWorker.IsBusy)
        {
            this.m_BkgWorker.CancelAsync();
            return;
        }

        /*--------------------------------------*/
        /* ボタンが押されたときに非同期処理     */
        /*--------------------------------------*/
        this.m_BkgWorker.RunWorkerAsync();
    }

    protected void DoWork(object sender, DoWorkEventArgs e)
    {
        BackgroundWorker worker = null;

        if ( sender == null || e == null)
        {
            return;
        }

        worker = sender as BackgroundWorker;
        e.Result = UpdateProc( worker,e);
    }

    /// <summary>
    /// BackgroundWorker raises this on the thread that started it, here the UI thread, so the
    /// control can be touched directly. The final Invalidate repaints the normal look now that
    /// IsBusy is false.
    /// </summary>
    protected void RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
    {
        if (sender == null || e == null )
        {
            return;
        }
        /*--------------------------------------*/
        /* キャンセルされなかった場合はイベント */
        /*  送信                                */
        /*--------------------------------------*/
        if (e.Cancelled == false)
        {
            base.OnClick(e);
        }
        Invalidate();
    }

    /// <summary>
    /// Runs about 3 seconds (100 steps of 30 ms) unless cancellation is seen at the top of a step.
    /// Setting e.Cancel makes the completion report Cancelled, which suppresses the Click. The
    /// counter keeps its last value afterwards and is reset to 0 at the next run.
    /// </summary>
    protected bool UpdateProc( BackgroundWorker worker, DoWorkEventArgs e)
    {
        m_nUpdateCounter = 0;
        while (m_nUpdateCounter < 100)
        {
            if (worker.CancellationPending == true)
            {
                e.Cancel = true;
                break;
            }

            // The worker thread asks the button's own thread to repaint it.
            BeginInvoke(new MethodInvoker(Invalidate));
            Thread.Sleep(30);
            m_nUpdateCounter++;
        }

        return true;
    }

    protected override void OnPaint(PaintEventArgs e)
    {
        if ( e == null)
        {
            return;
        }

        if (this.m_BkgWorker.IsBusy)
        {
            /*--------------------------------------*/
            /* 処理中の場合は専用の表示を行う       */
            /*--------------------------------------*/
            DrawProcing( e);
        }
        else
        {
            /*--------------------------------------*/
            /* 通常のボタンを表示する               */
            /*--------------------------------------*/
            base.OnPaint(e);
        }
    }

    protected bool DrawProcing(PaintEventArgs e)
    {
        if (e == null)
        {
            return false;
        }

        Rectangle rectLeft, rect;
        Point ptCursor = System.Windows.Forms.Cursor.Position;
        STATE btnstate;

        switch (m_type)
        {
            case TYPE.COLOR:
                DrawBtnColor(e, STATE.PUSH, ClientRectangle);
                break;

            case TYPE.IMAGE:
                DrawBtnImage(e, STATE.PUSH, ClientRectangle);
                break;

            default:
                // A button without colors or images is painted as usual.
                base.OnPaint(e);
                return false;
        }

        // 進行度合いを表現する四角の幅変更
        rectLeft = ClientRectangle;
        // Example: a 120-pixel-wide button at step 25 gets a 30-pixel strip in the current look
        // over the pressed-look background.
        rectLeft.Width = (int)(rectLeft.Width * (double)m_nUpdateCounter/100.0);
       
        rect = this.RectangleToScreen(this.ClientRectangle);

        if (this.m_bPush && rect.Contains(ptCursor))
        {
            btnstate = STATE.PUSH;
        }
        else if (rect.Contains(ptCursor))
        {
            btnstate = STATE.HOVER;
        }
        else
        {
            btnstate = STATE.NORMAL;
        }

        switch (m_type)
        {
            case TYPE.COLOR:
                DrawBtnColor(e, btnstate, rectLeft);
                break;

            case TYPE.IMAGE:
                DrawBtnImage(e, btnstate, rectLeft);
                break;

            default:
                return false;
        }

        // The bevel is always drawn sunken during a run, and no caption is drawn.
        this.DrawSolid(e, STATE.PUSH, ClientRectangle);

        return true;
    }
}
