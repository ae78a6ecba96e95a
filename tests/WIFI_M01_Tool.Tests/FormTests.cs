/*
 * Checks the form's state at start and how its menu items and radio buttons switch what is
 * visible. Each test uses its own FormDriver, disposed at the end, and groups control reads inside
 * UiHost.Run calls.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace WIFI_M01_Tool.Tests
{
    public class FormTests
    {
        [Fact]
        public void J1_StartShowsPresetCombosGridsAndPcAddresses()
        {
            using (var d = new FormDriver())
            {
                UiHost.Run(() =>
                {
                    Assert.Equal("9600", d.Get<ComboBox>("setUartBaudCb").Text);
                    Assert.Equal("COM1", d.Get<ComboBox>("setUartNumCb").Text);
                    Assert.Equal("9600", d.Get<ComboBox>("comboBox_BUAD").Text);
                    Assert.Equal(0, d.Get<ComboBox>("comboBox_MODE").SelectedIndex);
                    // The cloud grid starts with 17 rows and the device grid with 4; the Modbus
                    // grid stays empty until rows are inserted or read.
                    Assert.Equal(17, d.Get<DataGridView>("dataGridView_cloudParm").Rows.Count);
                    Assert.Equal(4, d.Get<DataGridView>("dataGridView_deviceParm").Rows.Count);
                    Assert.Equal(0, d.Get<DataGridView>("dataGridView_modbusParm").Rows.Count);
                    // The PC address list must include loopback and have it selected at start.
                    Assert.Contains("127.0.0.1", d.Get<ComboBox>("comboBox_pcIp").Items.Cast<string>());
                    Assert.Equal("127.0.0.1", d.Get<ComboBox>("comboBox_pcIp").Text);
                    Assert.True(d.Get<Panel>("panel_commParm").Visible && d.Get<Panel>("panel_AIOT").Visible);
                    // Only the common page shows at start; the MQTT and update panels are hidden.
                    Assert.False(d.Get<Panel>("panel_mqtt").Visible || d.Get<Panel>("panel_update").Visible);
                    Assert.Equal("启动连接", d.Get<Button>("button_startServerA").Text);
                });
            }
        }

        [Fact]
        public void J2_RefreshRefillsPcAddresses()
        {
            using (var d = new FormDriver())
            {
                // The list is emptied first so the refresh, not the startup fill, has to supply
                // the entries.
                UiHost.Run(() => d.Get<ComboBox>("comboBox_pcIp").Items.Clear());
                d.Click("button_getPcIP");
                UiHost.Run(() =>
                {
                    Assert.Contains("127.0.0.1", d.Get<ComboBox>("comboBox_pcIp").Items.Cast<string>());
                    // After refilling, the first entry is selected.
                    Assert.Equal(0, d.Get<ComboBox>("comboBox_pcIp").SelectedIndex);
                });
            }
        }

        [Fact]
        public void J23_MenuSwitchesPagesAndRadiosSwitchGrids()
        {
            using (var d = new FormDriver())
            {
                d.ClickMenu("mqtt_ToolStripMenuItem_Mqtt");
                UiHost.Run(() =>
                {
                    Assert.True(d.Get<Panel>("panel_mqtt").Visible);
                    // The MQTT page hides the common panels and the common read button.
                    Assert.False(d.Get<Panel>("panel_commParm").Visible || d.Get<Panel>("panel_AIOT").Visible || d.Get<Button>("button_RdCommPara").Visible);
                    // Each radio shows its own grid and hides the others; only the Modbus grid
                    // brings up the insert row button.
                    d.Get<RadioButton>("radioButton_deviceParm").Checked = true;
                    Assert.True(d.Get<DataGridView>("dataGridView_deviceParm").Visible);
                    Assert.False(d.Get<DataGridView>("dataGridView_cloudParm").Visible);
                    d.Get<RadioButton>("radioButton_modbusParm").Checked = true;
                    Assert.True(d.Get<DataGridView>("dataGridView_modbusParm").Visible && d.Get<Button>("button_insertRow").Visible);
                    Assert.False(d.Get<DataGridView>("dataGridView_deviceParm").Visible);
                    d.Get<RadioButton>("radioButton_cloudParm").Checked = true;
                    Assert.True(d.Get<DataGridView>("dataGridView_cloudParm").Visible);
                    // Leaving the Modbus grid hides the insert button again.
                    Assert.False(d.Get<Button>("button_insertRow").Visible);
                });
                d.ClickMenu("toolStripMenuItem_Updata");
                // The update menu shows its panel and hides the MQTT one.
                UiHost.Run(() => Assert.True(d.Get<Panel>("panel_update").Visible && !d.Get<Panel>("panel_mqtt").Visible));
                d.ClickMenu("commParm_ToolStripMenuItem");
                // Returning to the common page shows its panels and the reset button and hides the
                // update panel.
                UiHost.Run(() => Assert.True(d.Get<Panel>("panel_commParm").Visible && d.Get<Panel>("panel_AIOT").Visible
                    && d.Get<Button>("button_RstParm").Visible && !d.Get<Panel>("panel_update").Visible));
            }
        }

        [Fact]
        public void J24_AboutWindowOpens()
        {
            using (var d = new FormDriver())
            {
                d.ClickMenu("ToolStripMenuItem_about");
                UiHost.Run(() =>
                {
                    // Single fails unless exactly one about form is open.
                    var about = Application.OpenForms.OfType<myCommonLib.aboutForm>().Single();
                    Assert.True(about.Visible);
                    // Closed here so the window does not outlive the test's form.
                    about.Close();
                });
            }
        }
    }
}
