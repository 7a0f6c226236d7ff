namespace MotornoiseAnalyzeHelper
{
    partial class Form1
    {
        /// <summary>
        /// Variable nécessaire au concepteur.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Nettoyage des ressources utilisées.
        /// </summary>
        /// <param name="disposing">true si les ressources managées doivent être supprimées ; sinon, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Code généré par le Concepteur Windows Form

        /// <summary>
        /// Méthode requise pour la prise en charge du concepteur - ne modifiez pas
        /// le contenu de cette méthode avec l'éditeur de code.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.wavFilenameLabel = new System.Windows.Forms.Label();
            this.listenButton = new System.Windows.Forms.Button();
            this.reloadButton = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label4 = new System.Windows.Forms.Label();
            this.endMagneFreqNud = new ExtendedControls.SafeNumericUpDown();
            this.label3 = new System.Windows.Forms.Label();
            this.bgnMagneFreqNud = new ExtendedControls.SafeNumericUpDown();
            this.label2 = new System.Windows.Forms.Label();
            this.bgnGearFreqNud = new ExtendedControls.SafeNumericUpDown();
            this.endGearFreqNud = new ExtendedControls.SafeNumericUpDown();
            this.label5 = new System.Windows.Forms.Label();
            this.profileFilenameLabel = new System.Windows.Forms.Label();
            this.showSpectrogramButton = new System.Windows.Forms.Button();
            this.copyCommonProfileButton = new System.Windows.Forms.Button();
            this.slipLabel = new System.Windows.Forms.Label();
            this.enableMotorNoiseCheckBox = new System.Windows.Forms.CheckBox();
            this.enableGearNoiseCheckBox = new System.Windows.Forms.CheckBox();
            this.enableSyncMagnetoneCheckBox = new System.Windows.Forms.CheckBox();
            this.lineGroupBox = new System.Windows.Forms.GroupBox();
            this.enableAsyncMagnetoneCheckBox = new System.Windows.Forms.CheckBox();
            this.label6 = new System.Windows.Forms.Label();
            this.syncCheckBox = new System.Windows.Forms.CheckBox();
            this.exportSvgButton = new System.Windows.Forms.Button();
            this.bgnSlipNud = new ExtendedControls.SafeNumericUpDown();
            this.endSlipNud = new ExtendedControls.SafeNumericUpDown();
            this.smallTeethNud = new ExtendedControls.SafeNumericUpDown();
            this.listView = new ExtendedControls.DoubleBufferedDetailListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader9 = new System.Windows.Forms.ColumnHeader();
            this.groupBox1.SuspendLayout();
            this.endMagneFreqNud.BeginInit();
            this.bgnMagneFreqNud.BeginInit();
            this.bgnGearFreqNud.BeginInit();
            this.endGearFreqNud.BeginInit();
            this.lineGroupBox.SuspendLayout();
            this.bgnSlipNud.BeginInit();
            this.endSlipNud.BeginInit();
            this.smallTeethNud.BeginInit();
            this.SuspendLayout();
            // 
            // wavFilenameLabel
            // 
            resources.ApplyResources(this.wavFilenameLabel, "wavFilenameLabel");
            this.wavFilenameLabel.Name = "wavFilenameLabel";
            // 
            // listenButton
            // 
            resources.ApplyResources(this.listenButton, "listenButton");
            this.listenButton.Name = "listenButton";
            this.listenButton.UseVisualStyleBackColor = true;
            this.listenButton.Click += new System.EventHandler(this.listenButton_Click);
            // 
            // reloadButton
            // 
            resources.ApplyResources(this.reloadButton, "reloadButton");
            this.reloadButton.Name = "reloadButton";
            this.reloadButton.UseVisualStyleBackColor = true;
            this.reloadButton.Click += new System.EventHandler(this.reloadButton_Click);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.endMagneFreqNud);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.bgnMagneFreqNud);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.bgnGearFreqNud);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.endGearFreqNud);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // endMagneFreqNud
            // 
            this.endMagneFreqNud.DecimalPlaces = 1;
            resources.ApplyResources(this.endMagneFreqNud, "endMagneFreqNud");
            this.endMagneFreqNud.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.endMagneFreqNud.Name = "endMagneFreqNud";
            this.endMagneFreqNud.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.endMagneFreqNud.ValueChanged += new System.EventHandler(this.valueChanged);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // bgnMagneFreqNud
            // 
            this.bgnMagneFreqNud.DecimalPlaces = 1;
            resources.ApplyResources(this.bgnMagneFreqNud, "bgnMagneFreqNud");
            this.bgnMagneFreqNud.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.bgnMagneFreqNud.Name = "bgnMagneFreqNud";
            this.bgnMagneFreqNud.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.bgnMagneFreqNud.ValueChanged += new System.EventHandler(this.valueChanged);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // bgnGearFreqNud
            // 
            this.bgnGearFreqNud.DecimalPlaces = 1;
            resources.ApplyResources(this.bgnGearFreqNud, "bgnGearFreqNud");
            this.bgnGearFreqNud.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.bgnGearFreqNud.Name = "bgnGearFreqNud";
            this.bgnGearFreqNud.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.bgnGearFreqNud.ValueChanged += new System.EventHandler(this.valueChanged);
            // 
            // endGearFreqNud
            // 
            this.endGearFreqNud.DecimalPlaces = 1;
            resources.ApplyResources(this.endGearFreqNud, "endGearFreqNud");
            this.endGearFreqNud.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.endGearFreqNud.Name = "endGearFreqNud";
            this.endGearFreqNud.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.endGearFreqNud.ValueChanged += new System.EventHandler(this.valueChanged);
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // profileFilenameLabel
            // 
            resources.ApplyResources(this.profileFilenameLabel, "profileFilenameLabel");
            this.profileFilenameLabel.Name = "profileFilenameLabel";
            // 
            // showSpectrogramButton
            // 
            resources.ApplyResources(this.showSpectrogramButton, "showSpectrogramButton");
            this.showSpectrogramButton.Name = "showSpectrogramButton";
            this.showSpectrogramButton.UseVisualStyleBackColor = true;
            this.showSpectrogramButton.Click += new System.EventHandler(this.showSpectrogramButton_Click);
            // 
            // copyCommonProfileButton
            // 
            resources.ApplyResources(this.copyCommonProfileButton, "copyCommonProfileButton");
            this.copyCommonProfileButton.Name = "copyCommonProfileButton";
            this.copyCommonProfileButton.UseVisualStyleBackColor = true;
            this.copyCommonProfileButton.Click += new System.EventHandler(this.copyCommonProfileButton_Click);
            // 
            // slipLabel
            // 
            resources.ApplyResources(this.slipLabel, "slipLabel");
            this.slipLabel.Name = "slipLabel";
            // 
            // enableMotorNoiseCheckBox
            // 
            resources.ApplyResources(this.enableMotorNoiseCheckBox, "enableMotorNoiseCheckBox");
            this.enableMotorNoiseCheckBox.Checked = true;
            this.enableMotorNoiseCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.enableMotorNoiseCheckBox.Name = "enableMotorNoiseCheckBox";
            this.enableMotorNoiseCheckBox.UseVisualStyleBackColor = true;
            this.enableMotorNoiseCheckBox.CheckedChanged += new System.EventHandler(this.enabledCheckBox_CheckedChanged);
            // 
            // enableGearNoiseCheckBox
            // 
            resources.ApplyResources(this.enableGearNoiseCheckBox, "enableGearNoiseCheckBox");
            this.enableGearNoiseCheckBox.Checked = true;
            this.enableGearNoiseCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.enableGearNoiseCheckBox.Name = "enableGearNoiseCheckBox";
            this.enableGearNoiseCheckBox.UseVisualStyleBackColor = true;
            this.enableGearNoiseCheckBox.CheckedChanged += new System.EventHandler(this.enabledCheckBox_CheckedChanged);
            // 
            // enableSyncMagnetoneCheckBox
            // 
            resources.ApplyResources(this.enableSyncMagnetoneCheckBox, "enableSyncMagnetoneCheckBox");
            this.enableSyncMagnetoneCheckBox.Checked = true;
            this.enableSyncMagnetoneCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.enableSyncMagnetoneCheckBox.Name = "enableSyncMagnetoneCheckBox";
            this.enableSyncMagnetoneCheckBox.UseVisualStyleBackColor = true;
            this.enableSyncMagnetoneCheckBox.CheckedChanged += new System.EventHandler(this.enabledCheckBox_CheckedChanged);
            // 
            // lineGroupBox
            // 
            this.lineGroupBox.Controls.Add(this.enableAsyncMagnetoneCheckBox);
            this.lineGroupBox.Controls.Add(this.enableMotorNoiseCheckBox);
            this.lineGroupBox.Controls.Add(this.enableSyncMagnetoneCheckBox);
            this.lineGroupBox.Controls.Add(this.enableGearNoiseCheckBox);
            resources.ApplyResources(this.lineGroupBox, "lineGroupBox");
            this.lineGroupBox.Name = "lineGroupBox";
            this.lineGroupBox.TabStop = false;
            // 
            // enableAsyncMagnetoneCheckBox
            // 
            resources.ApplyResources(this.enableAsyncMagnetoneCheckBox, "enableAsyncMagnetoneCheckBox");
            this.enableAsyncMagnetoneCheckBox.Checked = true;
            this.enableAsyncMagnetoneCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.enableAsyncMagnetoneCheckBox.Name = "enableAsyncMagnetoneCheckBox";
            this.enableAsyncMagnetoneCheckBox.UseVisualStyleBackColor = true;
            this.enableAsyncMagnetoneCheckBox.CheckedChanged += new System.EventHandler(this.enabledCheckBox_CheckedChanged);
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // syncCheckBox
            // 
            resources.ApplyResources(this.syncCheckBox, "syncCheckBox");
            this.syncCheckBox.Checked = true;
            this.syncCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.syncCheckBox.Name = "syncCheckBox";
            this.syncCheckBox.UseVisualStyleBackColor = true;
            this.syncCheckBox.CheckedChanged += new System.EventHandler(this.syncCheckBox_CheckedChanged);
            // 
            // exportSvgButton
            // 
            resources.ApplyResources(this.exportSvgButton, "exportSvgButton");
            this.exportSvgButton.Name = "exportSvgButton";
            this.exportSvgButton.UseVisualStyleBackColor = true;
            this.exportSvgButton.Click += new System.EventHandler(this.exportSvgButton_Click);
            // 
            // bgnSlipNud
            // 
            this.bgnSlipNud.DecimalPlaces = 3;
            this.bgnSlipNud.Increment = new decimal(new int[] {
            1,
            0,
            0,
            196608});
            resources.ApplyResources(this.bgnSlipNud, "bgnSlipNud");
            this.bgnSlipNud.Maximum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.bgnSlipNud.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            -2147483648});
            this.bgnSlipNud.Name = "bgnSlipNud";
            this.bgnSlipNud.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.bgnSlipNud.ValueChanged += new System.EventHandler(this.bgnSlipNud_ValueChanged);
            // 
            // endSlipNud
            // 
            this.endSlipNud.DecimalPlaces = 3;
            this.endSlipNud.Increment = new decimal(new int[] {
            1,
            0,
            0,
            196608});
            resources.ApplyResources(this.endSlipNud, "endSlipNud");
            this.endSlipNud.Maximum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.endSlipNud.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            -2147483648});
            this.endSlipNud.Name = "endSlipNud";
            this.endSlipNud.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.endSlipNud.ValueChanged += new System.EventHandler(this.endSlipNud_ValueChanged);
            // 
            // smallTeethNud
            // 
            resources.ApplyResources(this.smallTeethNud, "smallTeethNud");
            this.smallTeethNud.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.smallTeethNud.Name = "smallTeethNud";
            this.smallTeethNud.Value = new decimal(new int[] {
            16,
            0,
            0,
            0});
            this.smallTeethNud.ValueChanged += new System.EventHandler(this.valueChanged);
            // 
            // listView
            // 
            resources.ApplyResources(this.listView, "listView");
            this.listView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader6,
            this.columnHeader2,
            this.columnHeader3,
            this.columnHeader4,
            this.columnHeader5,
            this.columnHeader9});
            this.listView.GridLines = true;
            this.listView.HideSelection = false;
            this.listView.Name = "listView";
            this.listView.UseCompatibleStateImageBehavior = false;
            this.listView.View = System.Windows.Forms.View.Details;
            this.listView.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.listView_ItemChecked);
            // 
            // columnHeader1
            // 
            resources.ApplyResources(this.columnHeader1, "columnHeader1");
            // 
            // columnHeader6
            // 
            resources.ApplyResources(this.columnHeader6, "columnHeader6");
            // 
            // columnHeader2
            // 
            resources.ApplyResources(this.columnHeader2, "columnHeader2");
            // 
            // columnHeader3
            // 
            resources.ApplyResources(this.columnHeader3, "columnHeader3");
            // 
            // columnHeader4
            // 
            resources.ApplyResources(this.columnHeader4, "columnHeader4");
            // 
            // columnHeader5
            // 
            resources.ApplyResources(this.columnHeader5, "columnHeader5");
            // 
            // columnHeader9
            // 
            resources.ApplyResources(this.columnHeader9, "columnHeader9");
            // 
            // Form1
            // 
            this.AllowDrop = true;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.exportSvgButton);
            this.Controls.Add(this.syncCheckBox);
            this.Controls.Add(this.lineGroupBox);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.slipLabel);
            this.Controls.Add(this.bgnSlipNud);
            this.Controls.Add(this.endSlipNud);
            this.Controls.Add(this.copyCommonProfileButton);
            this.Controls.Add(this.showSpectrogramButton);
            this.Controls.Add(this.profileFilenameLabel);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.smallTeethNud);
            this.Controls.Add(this.reloadButton);
            this.Controls.Add(this.listenButton);
            this.Controls.Add(this.wavFilenameLabel);
            this.Controls.Add(this.listView);
            this.KeyPreview = true;
            this.Name = "Form1";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form1_FormClosing);
            this.Click += new System.EventHandler(this.Form1_Click);
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.Form1_DragDrop);
            this.DragEnter += new System.Windows.Forms.DragEventHandler(this.Form1_DragEnter);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.Form1_Paint);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Form1_KeyDown);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.endMagneFreqNud.EndInit();
            this.bgnMagneFreqNud.EndInit();
            this.bgnGearFreqNud.EndInit();
            this.endGearFreqNud.EndInit();
            this.lineGroupBox.ResumeLayout(false);
            this.lineGroupBox.PerformLayout();
            this.bgnSlipNud.EndInit();
            this.endSlipNud.EndInit();
            this.smallTeethNud.EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
        private System.Windows.Forms.Label wavFilenameLabel;
        private System.Windows.Forms.Button listenButton;
        private System.Windows.Forms.Button reloadButton;
        private ExtendedControls.SafeNumericUpDown smallTeethNud;
        private ExtendedControls.SafeNumericUpDown bgnGearFreqNud;
        private ExtendedControls.SafeNumericUpDown endGearFreqNud;
        private ExtendedControls.DoubleBufferedDetailListView listView;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private System.Windows.Forms.ColumnHeader columnHeader5;
        private ExtendedControls.SafeNumericUpDown endMagneFreqNud;
        private ExtendedControls.SafeNumericUpDown bgnMagneFreqNud;
        private System.Windows.Forms.ColumnHeader columnHeader9;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ColumnHeader columnHeader6;
        private System.Windows.Forms.Label profileFilenameLabel;
        private System.Windows.Forms.Button showSpectrogramButton;
        private System.Windows.Forms.Button copyCommonProfileButton;
        private System.Windows.Forms.Label slipLabel;
        private ExtendedControls.SafeNumericUpDown endSlipNud;
        private System.Windows.Forms.CheckBox enableMotorNoiseCheckBox;
        private System.Windows.Forms.CheckBox enableGearNoiseCheckBox;
        private System.Windows.Forms.CheckBox enableSyncMagnetoneCheckBox;
        private System.Windows.Forms.GroupBox lineGroupBox;
        private ExtendedControls.SafeNumericUpDown bgnSlipNud;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.CheckBox syncCheckBox;
        private System.Windows.Forms.CheckBox enableAsyncMagnetoneCheckBox;
        private System.Windows.Forms.Button exportSvgButton;
    }
}
