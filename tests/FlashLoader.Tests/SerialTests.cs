/*
 * Drives Form2 as a user would while the far end of the serial link is either the BootLoader stub
 * or a SerialPort held by the test. Tests open and close the port, send a random file by button or
 * by a handler called through reflection, and let a silent loader end fail the transfer.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using protocol3KSim;
using Xunit;

namespace FlashLoader.Tests
{
    /// <summary>
    /// Form2 driven as a user drives it, over the cable that stubs/cable.sh lays.
    /// </summary>
    public class SerialTests
    {
        /// <summary>
        /// Form2 opens this end; the stub or the test opens LoaderEnd, and bytes written at one are
        /// read at the other.
        /// </summary>
        const string ProgramEnd = "/dev/ttyUSB0";
        const string LoaderEnd = "/tmp/loader-tty";

        /// <summary>The boot loader stand-in of stubs/, started afresh as a device is reset.</summary>
        class BootLoader : IDisposable
        {
            readonly Process process;
            /// <summary>
            /// Starts as an empty temp file; the stub recreates it at each Ready, so it holds the
            /// last transfer.
            /// </summary>
            public readonly string Received = Path.GetTempFileName();

            public BootLoader()
            {
                string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "BootLoader.exe");
                // Arguments follow the stub's Main: port first, output path second, both paths
                // quoted.
                process = Process.Start(new ProcessStartInfo("mono", "\"" + exe + "\" " + LoaderEnd + " \"" + Received + "\"")
                {
                    UseShellExecute = false
                });
            }

            public void Dispose()
            {
                // The stub loops forever, so it must be killed; waiting lets it release the port
                // before the next test.
                process.Kill();
                process.WaitForExit();
            }
        }

        static string BinaryFile(byte[] data)
        {
            // Seeding with the length gives the same bytes for a given size, filled into the
            // caller's array for later comparison.
            new Random(data.Length).NextBytes(data);
            string path = Path.GetTempFileName();
            File.WriteAllBytes(path, data);
            return path;
        }

        static void OpenPort(FormDriver ui)
        {
            ui.Get(() => ui.Find<ComboBox>("cmbPortName").Text = ProgramEnd);
            ui.Click("btnOpenPort");
            ui.WaitFor(() => ui.Find<Button>("btnOpenPort").Text == "Close Port", 5, "the port to open");
        }

        [Fact]
        public void OpenPortAnswersTheLoaderUntilReadyAndClosesAgain()
        {
            using (new BootLoader())
            using (FormDriver ui = new FormDriver())
            {
                OpenPort(ui);
                Assert.False(ui.Get(() => ui.Find<ComboBox>("cmbPortName").Enabled || ui.Find<ComboBox>("cmbBaudRate").Enabled));
                // Enabled only after Ready; the stub prompts with ? until a ? comes back, then
                // sends Ready.
                ui.WaitFor(() => ui.Find<Button>("BtnSendBinFile").Enabled, 10, "Ready");
                string shown = ui.Get(() => ui.Find<TextBox>("tbRcv").Text);
                Assert.StartsWith("Loader in air ", shown);
                Assert.EndsWith("Ready\r\n", shown);

                // A second click closes the port and must undo the locks set on opening.
                ui.Click("btnOpenPort");
                Assert.Equal("Open Port", ui.Get(() => ui.Find<Button>("btnOpenPort").Text));
                Assert.True(ui.Get(() => ui.Find<ComboBox>("cmbPortName").Enabled && ui.Find<ComboBox>("cmbBaudRate").Enabled));
                Assert.False(ui.Get(() => ui.Find<Button>("BtnSendBinFile").Enabled));
            }
        }

        [Theory]
        [InlineData(null)]
        // No control offers the text-file send: its handler is called as a control's click would.
        [InlineData("btnText_Click")]
        public void SendsAFileInPacketsThatTheLoaderStoresWhole(string handler)
        {
            // With the 500-byte payload checked in the last test, 1234 bytes go as packets 0, 1
            // and 2 of 500, 500 and 234 bytes.
            byte[] data = new byte[1234];
            string file = BinaryFile(data);
            using (BootLoader loader = new BootLoader())
            using (FormDriver ui = new FormDriver())
            {
                OpenPort(ui);
                ui.WaitFor(() => ui.Find<Button>("BtnSendBinFile").Enabled, 10, "Ready");
                // Do, not Get, since the handler opens a modal file dialog that would block
                // Invoke.
                if (handler == null)
                    ui.Click("BtnSendBinFile");
                else
                    ui.Do(() => typeof(Form2).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(ui.Form, new object[] { null, EventArgs.Empty }));
                ui.AnswerFileDialog(file);
                ui.WaitFor(() => ui.Find<Button>("btnOpenPort").Text == "Open Port", 30, "the port to close");

                Assert.True(ui.Get(() => ui.Find<GroupBox>("gbCom").Enabled && ui.Find<ComboBox>("cmbPortName").Enabled));
                // Each "OK" replaces the text: the last packet of payload is 2.
                Assert.StartsWith("OK 2\r\n", ui.Get(() => ui.Find<TextBox>("tbRcv").Text));
                // Polled for up to five seconds until the stored file matches the data byte for
                // byte.
                FormDriver.Eventually(() => File.ReadAllBytes(loader.Received).SequenceEqual(data), 5, "the whole file");
            }
        }

        [Fact]
        public void ALoaderThatStopsAnsweringFailsTheTransferAfterFiveSeconds()
        {
            string file = BinaryFile(new byte[1234]);
            using (SerialPort loader = new SerialPort(LoaderEnd))
            using (FormDriver ui = new FormDriver())
            {
                loader.Open();
                OpenPort(ui);
                // Drops what Form2 wrote on opening, so BytesToRead below counts only the
                // transfer.
                loader.DiscardInBuffer();
                // Answers Ready by hand; after that nothing answers, so no OK comes back.
                loader.Write("Ready\r\n");
                ui.WaitFor(() => ui.Find<Button>("BtnSendBinFile").Enabled, 5, "Ready");
                ui.Click("BtnSendBinFile");
                ui.AnswerFileDialog(file);
                DateTime sent = DateTime.Now;

                Assert.Equal("Comm failed, please try again", ui.CloseMessageBox(10));
                // Half a second of slack under the five-second wait.
                Assert.True(DateTime.Now - sent > TimeSpan.FromSeconds(4.5));
                ui.WaitFor(() => ui.Find<Button>("btnOpenPort").Text == "Open Port", 5, "the port to close");
                // Only the first packet went out: header, 500 bytes of payload and the CRC.
                Assert.Equal(4 + 500 + 2, loader.BytesToRead);
            }
        }
    }
}
