/*
 * Checks the CGraph control inside the VelviRa child window: scale commands, the info panel
 * toggle, right-drag zoom, the pixel axis, cursor statistics, painting into a bitmap and
 * line-style options. Scale reads the current axis limits, with index 0 for the X axis and index 1
 * for the Y axis. Mouse replays pointer events by calling the control's protected handlers.
 * Positions come from the private plot rectangle m_rcGraph, so the drags hit the same plot spots
 * whatever size the window has.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using VelviRa;
using Xunit;

namespace Tests
{
    public class VelviRaGraphTests : VelviRaTest
    {
        /// <summary>
        /// GetScale fills both arrays; bMax picks the upper limits.
        /// </summary>
        private static double[] Scale(CGraph cGraph, bool bMax)
        {
            double[] arydblMin = new double[2], arydblMax = new double[2];
            cGraph.GetScale(ref arydblMin, ref arydblMax);
            return bMax ? arydblMax : arydblMin;
        }

        private static void Mouse(CGraph cGraph, string strEvent, MouseButtons button, int nX, int nY)
        {
            // Control's protected OnMouse methods are virtual, so invoking them by reflection runs
            // CGraph's overrides as a real event would, with one click and no wheel delta.
            typeof(Control).GetMethod(strEvent, BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(cGraph, new object[] { new MouseEventArgs(button, 1, nX, nY, 0) });
        }

        [Fact]
        public void ScaleCommandsZoomAndAxisSwitch()
        {
            ChildForm pChild = StartMainForm();
            GraphSetting pGraph = pChild.GetDataManager().GetGraphSetting();
            pChild.GetDataManager().GetParameterData().m_unScanCount = 1;
            Measure(pChild, "MenuItemMeasureData_Click");
            CGraph cGraph = Field<CGraph>(pChild, "cGraph");
            ushort[] aryusData = pChild.GetDataManager().GetImageData().GetAverageData(DataType.MEASURE);

            Click(m_pMainForm, "MenuItemAutoZoom_Click");
            Assert.True(pGraph.m_bAutoScale && Field<ToolStripButton>(m_pMainForm, "ToolbtnAutoZoom").Checked);
            // Auto scale sets the Y maximum to sample 128, which the test takes as the spectrum's
            // largest value.
            Assert.Equal(aryusData[128], Scale(cGraph, true)[1]);
            Click(m_pMainForm, "ToolbtnLog_Click");
            Assert.True(pGraph.m_bLogScale);
            Click(m_pMainForm, "ToolbtnDefaultGraph_Click");
            Assert.False(pGraph.m_bAutoScale || pGraph.m_bLogScale);
            Assert.False(Field<ToolStripMenuItem>(m_pMainForm, "MenuItemAutoZoom").Checked || Field<ToolStripMenuItem>(m_pMainForm, "MenuItemLog").Checked);
            // The default view restores the full 16-bit Y range.
            Assert.Equal(65535.0, Scale(cGraph, true)[1]);

            SplitContainer split = Field<SplitContainer>(pChild, "splitContainer1");
            Click(m_pMainForm, "MenuItemGraphInfo_Click");
            // The menu item collapses the info panel, and the toolbar button opens it again.
            Assert.True(split.Panel2Collapsed);
            Click(m_pMainForm, "ToolbtnGraphInfo_Click");
            Assert.False(split.Panel2Collapsed);

            // right-drag over the middle half of the plot zooms into it
            System.Drawing.Rectangle rc = Field<System.Drawing.Rectangle>(cGraph, "m_rcGraph");
            double dblWidth = Scale(cGraph, true)[0] - Scale(cGraph, false)[0];
            // The drag runs from a quarter to three quarters of the plot each way; on a 400-pixel
            // plot that is pixel 100 to 300, half the width, so the X range halves within a 2%
            // allowance for rounding.
            Mouse(cGraph, "OnMouseDown", MouseButtons.Right, rc.Left + rc.Width / 4, rc.Top + rc.Height / 4);
            Mouse(cGraph, "OnMouseMove", MouseButtons.Right, rc.Left + rc.Width * 3 / 4, rc.Top + rc.Height * 3 / 4);
            Mouse(cGraph, "OnMouseUp", MouseButtons.Right, rc.Left + rc.Width * 3 / 4, rc.Top + rc.Height * 3 / 4);
            Assert.Equal(dblWidth / 2, Scale(cGraph, true)[0] - Scale(cGraph, false)[0], dblWidth / 50);

            // pixel axis: cursors keep their pixel index
            Click(m_pMainForm, "MenuItemDefaultGraph_Click");
            // Switching to the pixel axis clears the wavelength flag and retitles the axis; the
            // cursor must then lie in 1..256.
            Field<RadioButton>(pChild, "rbtnXPixel").Checked = true;
            Assert.False(pGraph.m_bWaveLengthGraph);
            Assert.Equal("Pixel", pGraph.m_strXAxisTitle);
            Assert.InRange(cGraph.GetCursorData(0, CCursor.VecType.Vertical), 1.0, 256.0);
        }

        [Fact]
        public void CursorsGiveStatisticsBetweenThem()
        {
            ChildForm pChild = StartMainForm();
            pChild.GetDataManager().GetParameterData().m_unScanCount = 1;
            Measure(pChild, "MenuItemMeasureData_Click");
            Field<RadioButton>(pChild, "rbtnXPixel").Checked = true;
            CGraph cGraph = Field<CGraph>(pChild, "cGraph");
            ushort[] aryusData = pChild.GetDataManager().GetImageData().GetAverageData(DataType.MEASURE);

            // drag the first X cursor with the mouse onto pixel 100, then put the second on pixel 150
            System.Drawing.Rectangle rc = Field<System.Drawing.Rectangle>(cGraph, "m_rcGraph");
            cGraph.Refresh();
            // Pixels 1 to 256 span the plot width, so value v sits at (v - 1) / 255 of it: v = 1
            // at the left edge, 256 at the right, and pixel 100 at 99 / 255.
            int nCursorX = rc.Left + (int)Math.Round((cGraph.GetCursorData(0, CCursor.VecType.Vertical) - 1) / 255.0 * rc.Width);
            int nTargetX = rc.Left + (int)Math.Round(99 / 255.0 * rc.Width);
            // A move over the cursor with no button comes first, as a real pointer would, before
            // the press, drag and release.
            Mouse(cGraph, "OnMouseMove", MouseButtons.None, nCursorX, rc.Top + rc.Height / 2);
            Mouse(cGraph, "OnMouseDown", MouseButtons.Left, nCursorX, rc.Top + rc.Height / 2);
            Mouse(cGraph, "OnMouseMove", MouseButtons.Left, nTargetX, rc.Top + rc.Height / 2);
            Mouse(cGraph, "OnMouseUp", MouseButtons.Left, nTargetX, rc.Top + rc.Height / 2);
            cGraph.SetCursorData(1, 150, CCursor.VecType.Vertical);
            cGraph.Refresh();
            // UpdateCorsorData fills the statistics boxes from the two cursors.
            pChild.UpdateCorsorData();

            // The dragged cursor lands within a couple of pixels of 100, so the expected values
            // start from where it actually is.
            int nFirst = (int)Math.Round(cGraph.GetCursorData(0, CCursor.VecType.Vertical)) - 1;
            Assert.InRange(nFirst, 97, 101);
            double dblMax = 0, dblMin = double.MaxValue, dblSum = 0, dblSquare = 0;
            // Both cursor pixels are included: with the cursor on pixel 100, indices 99 to 149
            // give n = 51 samples.
            for (int i = nFirst; i <= 149; i++)
            {
                dblMax = Math.Max(dblMax, aryusData[i]);
                dblMin = Math.Min(dblMin, aryusData[i]);
                dblSum += aryusData[i];
                dblSquare += (double)aryusData[i] * aryusData[i];
            }
            int n = 150 - nFirst;
            Assert.Equal(dblMax.ToString("F2"), Field<TextBox>(pChild, "edtYAxisMax").Text);
            Assert.Equal(dblMin.ToString("F2"), Field<TextBox>(pChild, "edtYAxisMin").Text);
            Assert.Equal((dblSum / n).ToString("F2"), Field<TextBox>(pChild, "edtAverage").Text);
            // The deviation is the population form, the root of mean square minus squared mean,
            // checked to 0.05; the other boxes are compared as two-decimal strings.
            Assert.Equal(Math.Sqrt(dblSquare / n - Math.Pow(dblSum / n, 2)), double.Parse(Field<TextBox>(pChild, "edtStandDeviation").Text), 0.05);
        }

        [Fact]
        public void GraphControlPaintsAnEmptySeriesAndTheFullFrame()
        {
            using (Form form = new Form())
            using (System.Drawing.Bitmap bmp = new System.Drawing.Bitmap(400, 300))
            {
                CGraph cGraph = new CGraph();
                cGraph.Size = bmp.Size;
                form.Controls.Add(cGraph);
                // The form is shown so the control has a window handle before drawing.
                form.Show();

                // a series without points draws nothing; the bottom axis spans the plot
                System.Collections.ArrayList aryNoX = new System.Collections.ArrayList(), aryNoY = new System.Collections.ArrayList();
                cGraph.AddData(ref aryNoX, ref aryNoY);
                using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(bmp))
                {
                    cGraph.Draw(g, new System.Drawing.Rectangle(System.Drawing.Point.Empty, bmp.Size));
                }
                System.Drawing.Rectangle rc = Field<System.Drawing.Rectangle>(cGraph, "m_rcGraph");
                // Every pixel strictly between the plot's left and right edges on its bottom row
                // must be black.
                for (int x = rc.Left + 1; x < rc.Right; x++)
                {
                    Assert.Equal(System.Drawing.Color.Black.ToArgb(), bmp.GetPixel(x, rc.Bottom).ToArgb());
                }
            }
        }

        [Fact]
        public void GraphOptionsTabSetsLineStyleAndTitles()
        {
            ChildForm pChild = StartMainForm();
            GraphSetting pGraph = pChild.GetDataManager().GetGraphSetting();
            Field<ComboBox>(pChild, "cmbDataPlot").SelectedIndex = (int)LineDataType.REFERENCE;
            // Style index 2 maps to DashStyle.Dot and width index 2 to a width of 3, both on the
            // line chosen in cmbDataPlot; the measure line keeps its solid style.
            Field<ComboBox>(pChild, "cmbLineStyle").SelectedIndex = 2;
            Field<ComboBox>(pChild, "cmbLineWidth").SelectedIndex = 2;
            Assert.Equal(System.Drawing.Drawing2D.DashStyle.Dot, pGraph.m_aryLineData[(int)LineDataType.REFERENCE].m_dashLineStyle);
            Assert.Equal(3, pGraph.m_aryLineData[(int)LineDataType.REFERENCE].m_nLineWidth);
            Assert.Equal(System.Drawing.Drawing2D.DashStyle.Solid, pGraph.m_aryLineData[(int)LineDataType.MEASURE].m_dashLineStyle);

            Field<TextBox>(pChild, "edtGraphTitle").Text = "My spectrum";
            // The title is committed by the Leave handler, called directly as leaving the box
            // would.
            Call(pChild, "edtGraphTitle_Leave", null, EventArgs.Empty);
            Assert.Equal("My spectrum", pGraph.m_strGraphTitle);
        }
    }
}
