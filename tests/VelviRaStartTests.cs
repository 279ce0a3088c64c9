using System.Windows.Forms;
using VelviRa;
using Xunit;

namespace Tests
{
    public class VelviRaStartTests : VelviRaTest
    {
        [Fact]
        public void DeviceWindowIsFilledFromTheDevice()
        {
            ChildForm pChild = StartMainForm();
            Assert.StartsWith("SI0000001", Field<TextBox>(pChild, "edtSerialNumber").Text);
            Assert.Equal("100", Field<TextBox>(pChild, "edtIntegrationTime").Text);
            Assert.Equal("2.982352941E+002", Field<TextBox>(pChild, "edtAppA0").Text);
            Assert.Equal("1.764705882E+000", Field<TextBox>(pChild, "edtWavelengthCoeffA1").Text);
            Assert.True(Field<RadioButton>(pChild, "rbtnXWavelength").Checked);
            // device open, nothing measured: measuring is offered, saving is not
            Assert.True(Field<ToolStripMenuItem>(m_pMainForm, "MenuItemMonitor").Enabled);
            Assert.False(Field<ToolStripMenuItem>(m_pMainForm, "MenuItemTextDataSave").Enabled);
        }
    }
}
