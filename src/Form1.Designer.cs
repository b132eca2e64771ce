namespace InitiativeTracker {
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    
    
    public partial class Form1 : Form {
        private IContainer components;

        private ToolStrip toolStrip1;

        private ToolStripLabel toolStripLabel1;

        private ToolStripTextBox txtNameAdd;

        private ToolStripLabel toolStripLabel2;

        private ToolStripTextBox txtInitAdd;

        private ToolStripButton toolstripAdd;

        private ToolStripSeparator toolStripSeparator1;

        private ToolStripButton toolstripRemove;

        private ToolStrip toolStrip2;

        private ToolStripButton toolstripDelay;

        private ToolStripButton toolstripReady;

        private ToolStripComboBox cmbPCAdd;

        private ToolStripSeparator toolStripSeparator3;

        private ToolStripTextBox txtReady;

        private ToolStripButton toolstripSetInit;

        private ToolStripSeparator toolStripSeparator2;

        private ToolStripTextBox txtNewInit;

        private ToolStripButton toolstripClear;
        private Panel thePanel;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripButton toolstripAbout;
        private ToolStripButton toolstripServer;
        private ToolStripSeparator toolStripSeparator5;

        /// <summary>
        ///Clean up any resources being used.
        ///</summary>
        protected override void Dispose(bool disposing) {
            if (_client != null) _client.Close();
            if (disposing && (this.components != null)) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        
        #region Windows Form Designer generated code
        
        /// <summary>
        ///Required method for Designer support - do not modify
        ///the contents of this method with the code editor.
        ///</summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.txtNameAdd = new System.Windows.Forms.ToolStripTextBox();
            this.toolStripLabel2 = new System.Windows.Forms.ToolStripLabel();
            this.txtInitAdd = new System.Windows.Forms.ToolStripTextBox();
            this.cmbPCAdd = new System.Windows.Forms.ToolStripComboBox();
            this.toolstripAdd = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolstripRemove = new System.Windows.Forms.ToolStripButton();
            this.toolstripClear = new System.Windows.Forms.ToolStripButton();
            this.toolStrip2 = new System.Windows.Forms.ToolStrip();
            this.txtNewInit = new System.Windows.Forms.ToolStripTextBox();
            this.toolstripSetInit = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolstripDelay = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.txtReady = new System.Windows.Forms.ToolStripTextBox();
            this.toolstripReady = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.toolstripServer = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.toolstripAbout = new System.Windows.Forms.ToolStripButton();
            this.thePanel = new System.Windows.Forms.Panel();
            this.toolStrip1.SuspendLayout();
            this.toolStrip2.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabel1,
            this.txtNameAdd,
            this.toolStripLabel2,
            this.txtInitAdd,
            this.cmbPCAdd,
            this.toolstripAdd,
            this.toolStripSeparator1,
            this.toolstripRemove,
            this.toolstripClear});
            this.toolStrip1.Location = new System.Drawing.Point(0, 614);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(688, 28);
            this.toolStrip1.TabIndex = 2;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Size = new System.Drawing.Size(52, 25);
            this.toolStripLabel1.Text = "Name:";
            // 
            // txtNameAdd
            // 
            this.txtNameAdd.Name = "txtNameAdd";
            this.txtNameAdd.Size = new System.Drawing.Size(132, 28);
            // 
            // toolStripLabel2
            // 
            this.toolStripLabel2.Name = "toolStripLabel2";
            this.toolStripLabel2.Size = new System.Drawing.Size(69, 25);
            this.toolStripLabel2.Text = "Initiative:";
            // 
            // txtInitAdd
            // 
            this.txtInitAdd.Name = "txtInitAdd";
            this.txtInitAdd.Size = new System.Drawing.Size(39, 28);
            // 
            // cmbPCAdd
            // 
            this.cmbPCAdd.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbPCAdd.Items.AddRange(new object[] {
            "PC",
            "NPC"});
            this.cmbPCAdd.Name = "cmbPCAdd";
            this.cmbPCAdd.Size = new System.Drawing.Size(99, 28);
            // 
            // toolstripAdd
            // 
            this.toolstripAdd.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolstripAdd.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolstripAdd.Name = "toolstripAdd";
            this.toolstripAdd.Size = new System.Drawing.Size(41, 25);
            this.toolstripAdd.Text = "Add";
            this.toolstripAdd.Click += new System.EventHandler(this.ToolstripAdd_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 28);
            // 
            // toolstripRemove
            // 
            this.toolstripRemove.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolstripRemove.Enabled = false;
            this.toolstripRemove.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolstripRemove.Name = "toolstripRemove";
            this.toolstripRemove.Size = new System.Drawing.Size(67, 25);
            this.toolstripRemove.Text = "Remove";
            this.toolstripRemove.Click += new System.EventHandler(this.ToolstripRemove_Click);
            // 
            // toolstripClear
            // 
            this.toolstripClear.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolstripClear.Enabled = false;
            this.toolstripClear.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolstripClear.Name = "toolstripClear";
            this.toolstripClear.Size = new System.Drawing.Size(47, 25);
            this.toolstripClear.Text = "Clear";
            this.toolstripClear.Click += new System.EventHandler(this.ToolstripClear_Click);
            // 
            // toolStrip2
            // 
            this.toolStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.txtNewInit,
            this.toolstripSetInit,
            this.toolStripSeparator2,
            this.toolstripDelay,
            this.toolStripSeparator3,
            this.txtReady,
            this.toolstripReady,
            this.toolStripSeparator4,
            this.toolstripServer,
            this.toolStripSeparator5,
            this.toolstripAbout});
            this.toolStrip2.Location = new System.Drawing.Point(0, 0);
            this.toolStrip2.Name = "toolStrip2";
            this.toolStrip2.Size = new System.Drawing.Size(688, 27);
            this.toolStrip2.TabIndex = 3;
            this.toolStrip2.Text = "toolStrip2";
            // 
            // txtNewInit
            // 
            this.txtNewInit.Name = "txtNewInit";
            this.txtNewInit.Size = new System.Drawing.Size(39, 27);
            // 
            // toolstripSetInit
            // 
            this.toolstripSetInit.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolstripSetInit.Enabled = false;
            this.toolstripSetInit.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolstripSetInit.Name = "toolstripSetInit";
            this.toolstripSetInit.Size = new System.Drawing.Size(59, 24);
            this.toolstripSetInit.Text = "Set Init";
            this.toolstripSetInit.Click += new System.EventHandler(this.ToolstripSetInit_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 27);
            // 
            // toolstripDelay
            // 
            this.toolstripDelay.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolstripDelay.Enabled = false;
            this.toolstripDelay.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolstripDelay.Name = "toolstripDelay";
            this.toolstripDelay.Size = new System.Drawing.Size(51, 24);
            this.toolstripDelay.Text = "Delay";
            this.toolstripDelay.Click += new System.EventHandler(this.ToolstripDelay_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 27);
            // 
            // txtReady
            // 
            this.txtReady.Name = "txtReady";
            this.txtReady.Size = new System.Drawing.Size(159, 27);
            // 
            // toolstripReady
            // 
            this.toolstripReady.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolstripReady.Enabled = false;
            this.toolstripReady.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolstripReady.Name = "toolstripReady";
            this.toolstripReady.Size = new System.Drawing.Size(101, 24);
            this.toolstripReady.Text = "Ready Action";
            this.toolstripReady.Click += new System.EventHandler(this.ToolstripReady_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 27);
            // 
            // toolstripServer
            // 
            this.toolstripServer.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolstripServer.Image = ((System.Drawing.Image)(resources.GetObject("toolstripServer.Image")));
            this.toolstripServer.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolstripServer.Name = "toolstripServer";
            this.toolstripServer.Size = new System.Drawing.Size(89, 24);
            this.toolstripServer.Text = "Start Server";
            this.toolstripServer.Click += new System.EventHandler(this.ToolstripServer_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(6, 27);
            // 
            // toolstripAbout
            // 
            this.toolstripAbout.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolstripAbout.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolstripAbout.Name = "toolstripAbout";
            this.toolstripAbout.Size = new System.Drawing.Size(54, 24);
            this.toolstripAbout.Text = "About";
            this.toolstripAbout.Click += new System.EventHandler(this.ToolstripAbout_Click);
            // 
            // thePanel
            // 
            this.thePanel.AutoScroll = true;
            this.thePanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.thePanel.Location = new System.Drawing.Point(0, 27);
            this.thePanel.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.thePanel.Name = "thePanel";
            this.thePanel.Size = new System.Drawing.Size(688, 587);
            this.thePanel.TabIndex = 4;
            this.thePanel.Click += new System.EventHandler(this.ThePanel_Click);
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(688, 642);
            this.Controls.Add(this.thePanel);
            this.Controls.Add(this.toolStrip2);
            this.Controls.Add(this.toolStrip1);
            this.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.Name = "Form1";
            this.Text = "tabletop.example Initiative Tracker";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form1_FormClosing);
            this.Load += new System.EventHandler(this.Form1_Load);
            this.Click += new System.EventHandler(this.Form1_Click);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.toolStrip2.ResumeLayout(false);
            this.toolStrip2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
