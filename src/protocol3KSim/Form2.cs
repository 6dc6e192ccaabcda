using System;
using System.Net.Sockets;
using System.Net;
using System.Windows.Forms;
using System.Threading;
using System.IO;
using System.IO.Ports;

using CRC; 

namespace protocol3KSim
{
	  
	public partial class Form2 : Form
	{
        public class UdpState
        {
            public UdpClient u = null;
            public IPEndPoint e = null;
        }

        /// <summary>
        /// Boolean flag used to determine when a message has been received.
        /// </summary>
        public static Boolean messageReceived = false;

        public delegate void SetCursorCallback();
        public delegate void SetPbCallback(int val);

        enum MsgType
        {
            ASCII_MSG,
            BIN_MSG,
            END_BIN_MSG
        }

        enum FileType
        {
            HEX_FILE,
            TEXT_FILE, 
            BIN_FILE
        }

        const int RX_PCK_MAX_CNT = 512;
        const int NUM_BYTES_PER_SEND = 500;
        const int RX_PCK_HEADER_SIZE = 4;

        public SerialPort comport = new SerialPort();
        
        /// <summary>
        /// 512 bytes holds the largest packet: 4 header + 500 payload + 2 CRC = 506.
        /// </summary>
        byte[] BinMsg = new byte[RX_PCK_MAX_CNT]; 
        public SetCursorCallback CrsDelegate; 
        public SetPbCallback pbDelegate; 
        MsgType m_type;
        FileType f_type;

        UdpState s = new UdpState();
        
        StreamReader sr;
        StreamWriter sw;
        BinaryReader br;
        
        Crc16Ccitt crc16;
        UInt16 pckId;
        UInt16 size;
        String fln;  

        long one_step;
        public String dataRec = "";
        public bool isDataRec = false;

        public string[] logStack;
        public bool mutex = false; 

        public Form2()
        {
            // Create Our Form And Components
            InitializeComponent();
            
            try
            {
                logStack = new string[UInt16.MaxValue + 1];  

                CrsDelegate = new SetCursorCallback(Set_cursor);
                pbDelegate = new SetPbCallback(set_pb); 
                // Clear our combo box from previous entries.
                cmbPortName.Items.Clear();

                //the user last used. BaudRate
                cmbBaudRate.Text = Properties.Settings.Default.BaudRate.ToString();

                // Get an array of serial port names for the current system.
                string[] ports = SerialPort.GetPortNames();

                // Loop through the array and add each port to the combo box.
                foreach (string port in ports)
                    cmbPortName.Items.Add(port);
    
                // Opening A Port:
                // Check to see if the last used port name the user had selected 
                // is detected by the call to GetPortNames(), 
                if (cmbPortName.Items.Contains(Properties.Settings.Default.PortName))
                {
                    // If so, then just select that item from the list.
                    cmbPortName.Text = Properties.Settings.Default.PortName;
                }
                else //otherwise, just select the first item from the list.
                {
                    if (cmbPortName.Items.Count > 0)
                        cmbPortName.SelectedIndex = 0;
                    else //unless the count is 0, then the system has no serial ports installed
                    {
                        MessageBox.Show(this, "There are no COM Ports detected on this computer.\n" +
                             "Please install a COM Port and restart this app.", "No COM Ports Installed",
                             MessageBoxButtons.OK, MessageBoxIcon.Error);
                        // Closing inside the constructor happens before the form is shown.
                        this.Close();
                    }
                }

                // The checksum starts from zero, and the device must use the same initial value.
                crc16 = new Crc16Ccitt(InitialCrcValue.Zeros);
                // 200 steps gives half-percent resolution, and one_step is derived from this
                // maximum.
                pbrCom.Maximum = 200;                  
                pbrCom.Minimum = 0;                    
                pbrCom.Step = 1;                       
                pbrCom.Value = 0; 
            
            }
            catch (Exception Ex)
            {
                MessageBox.Show(this, Ex.Message);
            }
        }
      
        private void SaveSettings()
        {
            // Save As Settings 
            Properties.Settings.Default.PortName = cmbPortName.Text;
            // This throws if the baud-rate box holds non-numeric text.
            Properties.Settings.Default.BaudRate = int.Parse(cmbBaudRate.Text);

            //save to user.config
            Properties.Settings.Default.Save();
        }

        /// <summary>
        /// Called when the application is closing
        /// </summary>
        private void Form2_FormClosing(object sender, FormClosingEventArgs e)
        {
            //save current state of the application
            SaveSettings();
        }

        private void btnOpenPort_Click(object sender, EventArgs e)
        {

            
        }
        
        private void ComPortDataRecTimer_Tick(object sender, EventArgs e)
        {
            if (comport.IsOpen)
            {
                if (comport.BytesToRead > 0)
                {
                    isDataRec = true;

                    string rxMsg = comport.ReadExisting(); 
                    dataRec = rxMsg;  
                    
                    // A reply starting with '?' is the loader's prompt. A single '?' is echoed
                    // back, and nothing more is done on this tick. An empty read would throw here.
                    if ((rxMsg[0] == '?') || (rxMsg == "\0?"))
                    {
                        BinMsg[0] = (byte)'?';
                        BinMsg[1] = (byte)'?';

                        tbRcv.Text += "Loader in air ";

                        // Only the first byte, a single '?', is sent.
                        comport.Write(BinMsg, 0, 1);
                        return;
                    }

                    // If dataRec doesn't have OK within it, it means something 
                    // is wrong. We have to display the rxMsg.
                    if (dataRec.Contains("OK") == false)
                        tbRcv.Text += dataRec;
                    else // Otherwise, just overwrite the existing text 
                        tbRcv.Text = dataRec; 

                    // Sending is only allowed after the loader reports Ready.
                    if (dataRec.Contains("Ready"))
                    {
                        BtnSendBinFile.Enabled = true;
                    }
                }

                // This runs on every tick once sending finishes. It restores the UI and calls the
                // toggle handler, which closes the open port and stops this timer.
                if (m_type == MsgType.END_BIN_MSG)
                {
                    if (dataRec.Contains("Protocol start"))
                    {
                        tbRcv.Text += "~Protocol Start";
                    }
                    this.Invoke(CrsDelegate);
                    gbCom.Enabled = true;
                    BtnSendBinFile.Enabled = true;
                    // With the port open, this closes it. The user must reopen it before the next
                    // transfer.
                    btnOpenPort_Click_1(null, null);
                }
            }
        }

        private void btnSendFile_Click(object sender, EventArgs e)
        {
            f_type = FileType.HEX_FILE;
            pbrCom.Value = 0;  
            send_file();
        }

        private void btnText_Click(object sender, EventArgs e)
        {
            f_type = FileType.TEXT_FILE;

            send_file();
        }

        private void SendBinFile()
        {
            int cnt = 1;
            int arrId; 
            byte[] crc = new byte[2]; 
            
            DateTime crtTime;
            DateTime endTime;

            Boolean isErr = false;

            try
            {
                while (cnt > 0)
                {
                    crtTime = DateTime.Now;
                    endTime = crtTime.AddSeconds(5.0);

                    arrId = 0;

                    // Progress is file position divided by one_step, which keeps the value within
                    // the bar's 0..200 range.
                    this.Invoke(pbDelegate, (int)(br.BaseStream.Position / one_step));
                    pbrCom.Value = (int)(br.BaseStream.Position / one_step);
                    // The payload starts at offset 4 so the header can be filled in front of it.
                    // At end of file this returns 0, which still sends one header-only packet with
                    // length 0 before the loop ends.
                    cnt = br.Read(BinMsg, RX_PCK_HEADER_SIZE, NUM_BYTES_PER_SEND);

                    size = (UInt16)cnt;

                    // The packet id is little-endian at bytes 0..1, and the payload length is
                    // little-endian at bytes 2..3.
                    BinMsg[1] = (byte)(pckId >> 8);
                    BinMsg[0] = (byte)pckId;

                    BinMsg[3] = (byte)(size >> 8);
                    BinMsg[2] = (byte)(size & 0xff);

                    size += RX_PCK_HEADER_SIZE;
                    // The id increments per packet and wraps at 65535. send_file resets it to 0
                    // for each file.
                    pckId++;

                    arrId = (UInt16)(pckId - 1);

                    // The checksum covers the 4-byte header plus payload; size already includes
                    // the header here. With a 500-byte read, bytes 0..503 are checked and the CRC
                    // lands at 504 and 505.
                    crc = crc16.ComputeChecksumBytes(BinMsg, 0, size);
                    // The CRC goes out high byte first, unlike the id and length fields, which are
                    // low byte first.
                    BinMsg[size] = crc[1];      // MSB
                    BinMsg[size + 1] = crc[0];  // LSB

                    // Save the last response received before this packet.
                    logStack[arrId] = dataRec;
                    // Clearing the flag before the write means that a reply to an earlier packet
                    // counts only if it arrives after this reset.
                    isDataRec = false; 
                    comport.Write(BinMsg, 0, size + 2);

                    // The cnt > 0 test skips the wait for the final empty packet, so its reply is
                    // never awaited.
                    while (isDataRec == false && cnt > 0)
                    {  
                        // Wait for the response, but if it's past 5 seconds from the crtTime
                        // then something wrong happened. Just exit. 
                        if (endTime < DateTime.Now)
                        {
                            isErr = true;
                            break;    
                        }
                        // Waiting procedure. 
                        Thread.Sleep(50);
                        // The reply is read by the timer tick on the UI thread, so pumping
                        // messages here is what lets isDataRec become true. Without it every
                        // packet would time out.
                        Application.DoEvents(); // Allow serial port to get data from serial port
                    }

                    if (isErr)
                    {
                        MessageBox.Show("Comm failed, please try again");
                        break;    
                    }
                }
            }
            catch (Exception Ex)
            {
                MessageBox.Show(this, Ex.Message);
            }
            // This marks the end so the next timer tick can restore the UI, after an error too.
            m_type = MsgType.END_BIN_MSG;
            br.Close(); 

            pbrCom.Value = 0; 
        }
        
        public void Set_cursor()
        {
            Cursor = Cursors.Default;
        }

        public void set_pb(int val)
        {
            pbrCom.Value = val;
        }
        private void send_file()
        {
            openFileDialog1.Filter = "bin files|*.tbl;*.kmr;*.hex|All files(*.*)|*.*";

            openFileDialog1.FilterIndex = 0;
            openFileDialog1.RestoreDirectory = true;

            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                if (f_type == FileType.TEXT_FILE)
                {
                    sr = new StreamReader(openFileDialog1.FileName);
                    br = new BinaryReader(sr.BaseStream);
                }
                else
                    br = new BinaryReader(File.Open(openFileDialog1.FileName, FileMode.Open));
                
                fln = openFileDialog1.FileName;

                pckId = 0;  
                tbRcv.Text = ""; 
                // The port settings stay locked while a transfer runs, and they are unlocked again
                // at END_BIN_MSG.
                gbCom.Enabled = false; 
                BtnSendBinFile.Enabled = false;

                System.IO.FileInfo fi = new System.IO.FileInfo(fln);
                long sz = fi.Length;
                // Ceiling division sets the number of bytes per progress step. A 1000-byte file
                // gives (1000+199)/200 = 5, so the bar reaches 200 at the end. Empty or tiny files
                // use 1.
                one_step = Math.Max(1, (sz + pbrCom.Maximum - 1) / pbrCom.Maximum);
             
                Cursor = Cursors.WaitCursor;
                // This call blocks until the whole file is sent or the transfer fails.
                SendBinFile();
            }
        }

        public static byte[] StrToByteArray(string str)
        {
            System.Text.ASCIIEncoding encoding = new System.Text.ASCIIEncoding();

            return encoding.GetBytes(str);
        }
        private void BtnBinFile_Click(object sender, EventArgs e)
        {
                    
        }

        private void gbCom_Enter(object sender, EventArgs e)
        {

        }

        private void btnOpenPort_Click_1(object sender, EventArgs e)
        {
            // If the port is open, close it.
            if (comport.IsOpen)
            {
                // The port is open, so close the port
                try
                {
                    comport.Close();
                }
                catch (Exception Ex)
                {
                    {
                        MessageBox.Show(this, Ex.Message);
                    }
                }
            }
            else
            {
                // The port is Closed, so open the serial port specified by the user

                //Set the baudrate and port from UI combo-boxes
                comport.BaudRate = int.Parse(cmbBaudRate.Text);
                // The link is fixed at 8 data bits, no parity and 1 stop bit. Only the speed and
                // port name come from the UI.
                comport.DataBits = 8; 
                comport.StopBits = StopBits.One; 
                comport.Parity = Parity.None;
                comport.PortName = cmbPortName.Text;
                
                try
                {
                    //Open our serial port
                    comport.Open();
                }
                catch (Exception Ex)
                {
                    MessageBox.Show(this, Ex.Message);
                }
            }
       
            // If the port is open, configure the UI for open port.
            if (comport.IsOpen)
            {
                // Clear out any garbage data that may have been in the input buffer.
                comport.DiscardInBuffer();

                // Start watching for input on the serial port.
                ComPortDataRecTimer.Start();

                // Show that the port has opened
                btnOpenPort.Text = "Close Port";
                // Disable the sub items that cannot be changed while the port is opened
                cmbBaudRate.Enabled = false;
                cmbPortName.Enabled = false;
                // Earlier output is cleared so that a stale "Ready" or "OK" is not matched after
                // reopening.
                tbRcv.Text = ""; //clear
                dataRec = "";  
                // Set the state
                m_type = MsgType.ASCII_MSG;
            }
            else
            {
                //Stop watching for input on the serial port.
                ComPortDataRecTimer.Stop();

                // The port is closed, configure the UI for closed port
                btnOpenPort.Text = "Open Port";
  
                // Sending is re-enabled only by a new "Ready" reply.
                BtnSendBinFile.Enabled = false;
                // Enable the sub items that can only be changed when the port is closed.
                cmbBaudRate.Enabled = true;
                cmbPortName.Enabled = true;
            }

        }

        private void BtnSendBinFile_Click(object sender, EventArgs e)
        {
            f_type = FileType.BIN_FILE;
            // The state is reset so that a leftover END_BIN_MSG does not end the new transfer at
            // once.
            m_type = MsgType.ASCII_MSG;
            send_file(); 
        }

        private void Form2_Load(object sender, EventArgs e)
        {
            BtnSendBinFile.Enabled = false;
        }
    }
}
