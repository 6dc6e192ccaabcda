/*
 * Checks Form2's start-up state and that the baud rate persists through Settings between runs.
 */
using System.IO.Ports;
using System.Linq;
using System.Windows.Forms;
using protocol3KSim.Properties;
using Xunit;

namespace FlashLoader.Tests
{
    public class StartTests
    {
        [Fact]
        public void FillsThePortListAndTakesTheBaudRateFromTheSettings()
        {
            // Set in memory without Save, so the form must read the live setting.
            Settings.Default.BaudRate = 57600;
            using (FormDriver ui = new FormDriver())
            {
                Assert.Equal("FlashLoader V1.3", ui.Get(() => ui.Form.Text));
                Assert.NotNull(ui.Get(() => ui.Form.Icon));
                // Compared in order, so the list must match GetPortNames element for element.
                Assert.Equal(SerialPort.GetPortNames(),
                    ui.Get(() => ui.Find<ComboBox>("cmbPortName").Items.Cast<string>().ToArray()));
                Assert.Equal("57600", ui.Get(() => ui.Find<ComboBox>("cmbBaudRate").Text));
            }
        }

        [Fact]
        public void BaudRateChosenBeforeClosingComesBackAtTheNextStart()
        {
            Settings.Default.BaudRate = 115200;
            // Saved so the run starts from a known 115200 that differs from the 9600 picked below.
            Settings.Default.Save();
            using (FormDriver ui = new FormDriver())
            {
                // The choice must be saved by the time the form closes, since Reload below
                // discards unsaved values.
                ui.Get(() => ui.Find<ComboBox>("cmbBaudRate").SelectedItem = "9600");
            }
            // Read back from user.config, as the next start does.
            Settings.Default.Reload();
            using (FormDriver ui = new FormDriver())
            {
                Assert.Equal("9600", ui.Get(() => ui.Find<ComboBox>("cmbBaudRate").Text));
            }
        }
    }
}
