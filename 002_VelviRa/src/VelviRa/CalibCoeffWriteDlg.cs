/*
 * Shows six calibration coefficients in read-only text boxes and writes them either to the device
 * EEPROM through a CommUSB connection or to a file. Initialize must run before the form loads,
 * because the Load handler reads the stored array straight into the boxes. Each write button
 * parses the box texts into a new six-element array, in the same index order Load used. The End
 * button closes the form with an OK result.
 */
using System;
using System.IO;
using System.Windows.Forms;
using VelviRa.Properties;


namespace VelviRa
{
	public class CalibCoeffWriteDlg : Form
	{
		/// <summary>
		/// Set by Initialize and read only by Load, which uses indices 0 to 5. A null or shorter
		/// array throws when the form loads.
		/// </summary>
		private double[] m_arydblCoeff = null;
		/// <summary>
		/// Used only by the EEPROM write. If Initialize was never called, it stays null and that
		/// click throws.
		/// </summary>
		private CommUSB m_pCommUSB = null;

		private System.ComponentModel.IContainer components = null;
		private Button btnFileWrite;
		private Button btnEEPROMWrite;
		private Button btnEnd;
		private GroupBox groupBox1;
		/// <summary>
		/// All six coefficient boxes are read-only, so their text can only come from the Load
		/// handler.
		/// </summary>
		private TextBox edtB5;
		private TextBox edtB4;
		private TextBox edtB3;
		private TextBox edtB2;
		private TextBox edtB1;
		private TextBox edtA0;
		private Label label6;
		private Label label5;
		private Label label4;
		private Label label3;
		private Label label2;
		private Label label1;

		/// <summary>
		/// Class Constructor.
		/// </summary>
		public CalibCoeffWriteDlg()
		{
			// Creates the controls and wires the Load and click handlers. None of the handlers run
			// before this call.
			InitializeComponent();
		}


		/// <summary>
		/// Initialzier function.
		/// </summary>
		public void Initialize(ref CommUSB pCommUSB, double[] arydblCoeff)
		{
			// Both fields keep the caller's references. The array is an object reference, so it is
			// not copied.
			this.m_pCommUSB = pCommUSB;
			this.m_arydblCoeff = arydblCoeff;
		}

		
		/// <summary>
		/// Dialog Load event : Load default values.
		/// </summary>
		private void CalibCoeffWriteDlg_Load(object sender, EventArgs e)
		{
			// Index 0 maps to A0 and indices 1 to 5 map to B1 to B5. Both write handlers parse the
			// boxes back in this same order.
			edtA0.Text =  Utility.ParseCoeffDoubleToString(m_arydblCoeff[0]);
			edtB1.Text =  Utility.ParseCoeffDoubleToString(m_arydblCoeff[1]);
			edtB2.Text =  Utility.ParseCoeffDoubleToString(m_arydblCoeff[2]);
			edtB3.Text =  Utility.ParseCoeffDoubleToString(m_arydblCoeff[3]);
			edtB4.Text =  Utility.ParseCoeffDoubleToString(m_arydblCoeff[4]);
			edtB5.Text =  Utility.ParseCoeffDoubleToString(m_arydblCoeff[5]);
		}


		/// <summary>
		/// EEPROM Write button click event : Write calibration coefficient to EEPROM.
		/// </summary>
		private void btnEEPROMWrite_Click(object sender, EventArgs e)
		{
			//--------------------------------------------------
			//	Declare variables
			//--------------------------------------------------
			long lRes = 1;
			double[] arydblCoeff = null;

			string strErrorMsg;
			string strErrorTitle;

			//--------------------------------------------------
			//	Set calibration coefficients
			//--------------------------------------------------
		    arydblCoeff = new double[6];
			// If parsing fails, TryParse leaves the element at 0.0. Unparsable text is therefore
			// written as zero and no error is shown.
			double.TryParse(edtA0.Text, out arydblCoeff[0]);
			double.TryParse(edtB1.Text, out arydblCoeff[1]);
			double.TryParse(edtB2.Text, out arydblCoeff[2]);
			double.TryParse(edtB3.Text, out arydblCoeff[3]);
			double.TryParse(edtB4.Text, out arydblCoeff[4]);
			double.TryParse(edtB5.Text, out arydblCoeff[5]);

			// To EEPROM.
			lRes = m_pCommUSB.SetCalibrationCoefficient(arydblCoeff);

			//--------------------------------------------------
			//	Alert for EEPROM write error.
			//--------------------------------------------------
			if (lRes != 0)
			{
				// Any nonzero result from SetCalibrationCoefficient counts as a failure. On
				// success no message is shown.
				strErrorMsg  = Resources.STR_CALIB_COEFF_EEPROMWRITE_ERROR;
				strErrorTitle= Resources.STR_TITLE_WRITE_ERROR;
				System.Windows.Forms.MessageBox.Show(strErrorMsg, strErrorTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}


		/// <summary>
		/// File Write button click event : Write calibration coefficient to File.
		/// </summary>
		private void btnFileWrite_Click(object sender, EventArgs e)
		{
			//--------------------------------------------------
			//	Declare variables
			//--------------------------------------------------
			double[] arydblCoeff = null;

			//--------------------------------------------------
			//	Set calibration coefficients
			//--------------------------------------------------
			arydblCoeff = new double[6];
			// Same parsing as the EEPROM handler, with the same zero-on-failure rule. The array
			// exists only for this click.
			double.TryParse(edtA0.Text, out arydblCoeff[0]);
			double.TryParse(edtB1.Text, out arydblCoeff[1]);
			double.TryParse(edtB2.Text, out arydblCoeff[2]);
			double.TryParse(edtB3.Text, out arydblCoeff[3]);
			double.TryParse(edtB4.Text, out arydblCoeff[4]);
			double.TryParse(edtB5.Text, out arydblCoeff[5]);

			// To File.
			Utility.WriteFileCalibCoefficient(ref arydblCoeff);
		}


		/// <summary>
		/// End button Click event.
		/// </summary>
		private void btnEnd_Click(object sender, EventArgs e)
		{
			// Gives ShowDialog callers an OK result before the form closes.
			DialogResult  = DialogResult.OK;
			this.Close();
		}


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// The designer's component container is released only on an explicit dispose, not from
			// a finalizer.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}


		/// <summary>
		/// Designer layout.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CalibCoeffWriteDlg));
			this.btnFileWrite = new Button();
			this.btnEEPROMWrite = new Button();
			this.btnEnd = new Button();
			this.groupBox1 = new GroupBox();
			this.edtB5 = new TextBox();
			this.edtB4 = new TextBox();
			this.edtB3 = new TextBox();
			this.edtB2 = new TextBox();
			this.edtB1 = new TextBox();
			this.edtA0 = new TextBox();
			this.label6 = new Label();
			this.label5 = new Label();
			this.label4 = new Label();
			this.label3 = new Label();
			this.label2 = new Label();
			this.label1 = new Label();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			//
			// btnFileWrite
			//
			resources.ApplyResources(this.btnFileWrite, "btnFileWrite");
			this.btnFileWrite.Name = "btnFileWrite";
			this.btnFileWrite.UseVisualStyleBackColor = true;
			this.btnFileWrite.Click += new EventHandler(this.btnFileWrite_Click);
			//
			// btnEEPROMWrite
			//
			resources.ApplyResources(this.btnEEPROMWrite, "btnEEPROMWrite");
			this.btnEEPROMWrite.Name = "btnEEPROMWrite";
			this.btnEEPROMWrite.UseVisualStyleBackColor = true;
			this.btnEEPROMWrite.Click += new EventHandler(this.btnEEPROMWrite_Click);
			//
			// btnEnd
			//
			this.btnEnd.DialogResult = DialogResult.OK;
			resources.ApplyResources(this.btnEnd, "btnEnd");
			this.btnEnd.Name = "btnEnd";
			this.btnEnd.UseVisualStyleBackColor = true;
			this.btnEnd.Click += new EventHandler(this.btnEnd_Click);
			//
			// groupBox1
			//
			this.groupBox1.Controls.Add(this.edtB5);
			this.groupBox1.Controls.Add(this.edtB4);
			this.groupBox1.Controls.Add(this.edtB3);
			this.groupBox1.Controls.Add(this.edtB2);
			this.groupBox1.Controls.Add(this.edtB1);
			this.groupBox1.Controls.Add(this.edtA0);
			this.groupBox1.Controls.Add(this.label6);
			this.groupBox1.Controls.Add(this.label5);
			this.groupBox1.Controls.Add(this.label4);
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.label1);
			resources.ApplyResources(this.groupBox1, "groupBox1");
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.TabStop = false;
			//
			// edtB5
			//
			resources.ApplyResources(this.edtB5, "edtB5");
			this.edtB5.Name = "edtB5";
			this.edtB5.ReadOnly = true;
			//
			// edtB4
			//
			resources.ApplyResources(this.edtB4, "edtB4");
			this.edtB4.Name = "edtB4";
			this.edtB4.ReadOnly = true;
			//
			// edtB3
			//
			resources.ApplyResources(this.edtB3, "edtB3");
			this.edtB3.Name = "edtB3";
			this.edtB3.ReadOnly = true;
			//
			// edtB2
			//
			resources.ApplyResources(this.edtB2, "edtB2");
			this.edtB2.Name = "edtB2";
			this.edtB2.ReadOnly = true;
			//
			// edtB1
			//
			resources.ApplyResources(this.edtB1, "edtB1");
			this.edtB1.Name = "edtB1";
			this.edtB1.ReadOnly = true;
			//
			// edtA0
			//
			resources.ApplyResources(this.edtA0, "edtA0");
			this.edtA0.Name = "edtA0";
			this.edtA0.ReadOnly = true;
			//
			// label6
			//
			resources.ApplyResources(this.label6, "label6");
			this.label6.Name = "label6";
			//
			// label5
			//
			resources.ApplyResources(this.label5, "label5");
			this.label5.Name = "label5";
			//
			// label4
			//
			resources.ApplyResources(this.label4, "label4");
			this.label4.Name = "label4";
			//
			// label3
			//
			resources.ApplyResources(this.label3, "label3");
			this.label3.Name = "label3";
			//
			// label2
			//
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			//
			// label1
			//
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			//
			// CalibCoeffWriteDlg
			//
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.btnFileWrite);
			this.Controls.Add(this.btnEEPROMWrite);
			this.Controls.Add(this.btnEnd);
			this.Controls.Add(this.groupBox1);
			this.FormBorderStyle = FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "CalibCoeffWriteDlg";
			this.ShowIcon = false;
			this.Load += new EventHandler(this.CalibCoeffWriteDlg_Load);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);
		}
	}
}
