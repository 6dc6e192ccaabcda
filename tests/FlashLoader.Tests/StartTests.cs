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
            Settings.Default.BaudRate = 57600;
            using (FormDriver ui = new FormDriver())
            {
                Assert.Equal("FlashLoader V1.3", ui.Get(() => ui.Form.Text));
                Assert.NotNull(ui.Get(() => ui.Form.Icon));
                Assert.Equal(SerialPort.GetPortNames(),
                    ui.Get(() => ui.Find<ComboBox>("cmbPortName").Items.Cast<string>().ToArray()));
                Assert.Equal("57600", ui.Get(() => ui.Find<ComboBox>("cmbBaudRate").Text));
            }
        }
    }
}
