namespace protocol3KSim {
    partial class Form2 {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form2));
            this.pbrCom = new System.Windows.Forms.ProgressBar();
            this.cmbBaudRate = new System.Windows.Forms.ComboBox();
            this.gbCom = new System.Windows.Forms.GroupBox();
            this.cmbPortName = new System.Windows.Forms.ComboBox();
            this.btnOpenPort = new System.Windows.Forms.Button();
            this.BtnSendBinFile = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.tbRcv = new System.Windows.Forms.TextBox();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.openFileDialog2 = new System.Windows.Forms.OpenFileDialog();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.serialPort1 = new System.IO.Ports.SerialPort(this.components);
            this.ComPortDataRecTimer = new System.Windows.Forms.Timer(this.components);
            this.gbCom.SuspendLayout();
            this.SuspendLayout();
            // 
            // pbrCom
            // 
            this.pbrCom.Location = new System.Drawing.Point(12, 190);
            this.pbrCom.Name = "pbrCom";
            this.pbrCom.Size = new System.Drawing.Size(268, 15);
            this.pbrCom.TabIndex = 11;
            // 
            // cmbBaudRate
            // 
            this.cmbBaudRate.FormattingEnabled = true;
            this.cmbBaudRate.Items.AddRange(new object[] {
            "300",
            "600",
            "1200",
            "2400",
            "4800",
            "9600",
            "19200",
            "38400",
            "57600",
            "115200",
            "230400",
            "460800"});
            this.cmbBaudRate.Location = new System.Drawing.Point(87, 19);
            this.cmbBaudRate.Name = "cmbBaudRate";
            this.cmbBaudRate.Size = new System.Drawing.Size(89, 21);
            this.cmbBaudRate.TabIndex = 1;
            // 
            // gbCom
            // 
            this.gbCom.BackColor = System.Drawing.SystemColors.ControlDark;
            this.gbCom.Controls.Add(this.cmbBaudRate);
            this.gbCom.Controls.Add(this.cmbPortName);
            this.gbCom.Controls.Add(this.btnOpenPort);
            this.gbCom.Location = new System.Drawing.Point(12, 137);
            this.gbCom.Name = "gbCom";
            this.gbCom.Size = new System.Drawing.Size(268, 47);
            this.gbCom.TabIndex = 12;
            this.gbCom.TabStop = false;
            this.gbCom.Text = "COM Port";
            this.gbCom.Enter += new System.EventHandler(this.gbCom_Enter);
            // 
            // cmbPortName
            // 
            this.cmbPortName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbPortName.FormattingEnabled = true;
            this.cmbPortName.Location = new System.Drawing.Point(13, 19);
            this.cmbPortName.Name = "cmbPortName";
            this.cmbPortName.Size = new System.Drawing.Size(68, 21);
            this.cmbPortName.TabIndex = 0;
            // 
            // btnOpenPort
            // 
            this.btnOpenPort.Location = new System.Drawing.Point(182, 18);
            this.btnOpenPort.Name = "btnOpenPort";
            this.btnOpenPort.Size = new System.Drawing.Size(75, 23);
            this.btnOpenPort.TabIndex = 1;
            this.btnOpenPort.Text = "Open Port";
            this.btnOpenPort.UseVisualStyleBackColor = true;
            this.btnOpenPort.Click += new System.EventHandler(this.btnOpenPort_Click_1);
            // 
            // BtnSendBinFile
            // 
            this.BtnSendBinFile.Location = new System.Drawing.Point(12, 211);
            this.BtnSendBinFile.Name = "BtnSendBinFile";
            this.BtnSendBinFile.Size = new System.Drawing.Size(268, 24);
            this.BtnSendBinFile.TabIndex = 15;
            this.BtnSendBinFile.Text = "Send Binary File";
            this.BtnSendBinFile.UseVisualStyleBackColor = true;
            this.BtnSendBinFile.Click += new System.EventHandler(this.BtnSendBinFile_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.label1.Location = new System.Drawing.Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(55, 13);
            this.label1.TabIndex = 14;
            this.label1.Text = "Response";
            // 
            // tbRcv
            // 
            this.tbRcv.Location = new System.Drawing.Point(12, 25);
            this.tbRcv.Multiline = true;
            this.tbRcv.Name = "tbRcv";
            this.tbRcv.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.tbRcv.Size = new System.Drawing.Size(268, 95);
            this.tbRcv.TabIndex = 13;
            // 
            // openFileDialog2
            // 
            this.openFileDialog2.FileName = "openFileDialog1";
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // ComPortDataRecTimer
            // 
            this.ComPortDataRecTimer.Interval = 10;
            this.ComPortDataRecTimer.Tick += new System.EventHandler(this.ComPortDataRecTimer_Tick);
            // 
            // Form2
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ButtonShadow;
            this.ClientSize = new System.Drawing.Size(292, 254);
            this.Controls.Add(this.pbrCom);
            this.Controls.Add(this.gbCom);
            this.Controls.Add(this.BtnSendBinFile);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.tbRcv);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "Form2";
            this.Text = "FlashLoader V1.3";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form2_FormClosing);
            this.Load += new System.EventHandler(this.Form2_Load);
            this.gbCom.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.ProgressBar pbrCom;
        private System.Windows.Forms.ComboBox cmbBaudRate;
        private System.Windows.Forms.GroupBox gbCom;
        private System.Windows.Forms.ComboBox cmbPortName;
        private System.Windows.Forms.Button btnOpenPort;
        private System.Windows.Forms.Button BtnSendBinFile;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox tbRcv;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private System.Windows.Forms.OpenFileDialog openFileDialog2;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.IO.Ports.SerialPort serialPort1;
        private System.Windows.Forms.Timer ComPortDataRecTimer;
    }
}
