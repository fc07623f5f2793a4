namespace WelbeTia.Integration.Server
{
    partial class FormComponent
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormComponent));
            this.btn_Component_Save = new System.Windows.Forms.Button();
            this.btn_Component_Cancel = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.numeric_Port = new System.Windows.Forms.NumericUpDown();
            this.panel_Component_Name = new System.Windows.Forms.Panel();
            this.textBox_Printer_Type = new System.Windows.Forms.TextBox();
            this.checkBox_AutoStart = new System.Windows.Forms.CheckBox();
            this.label4 = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.textBox_Comments = new System.Windows.Forms.TextBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.panel_NetfabbInputDirectory = new System.Windows.Forms.Panel();
            this.button_SlicingInputFolder = new System.Windows.Forms.Button();
            this.textBox_SlicingInputFolder = new System.Windows.Forms.TextBox();
            this.panel_NetfabbExecutable = new System.Windows.Forms.Panel();
            this.button_SlicingApplication = new System.Windows.Forms.Button();
            this.textBox_SlicingApplication = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.groupBox_Netfabb = new System.Windows.Forms.GroupBox();
            this.panel4 = new System.Windows.Forms.Panel();
            this.dataGridView_Indications = new System.Windows.Forms.DataGridView();
            this.colIndication = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colMaterial = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.panel3 = new System.Windows.Forms.Panel();
            this.comboBox_Printer_Name = new System.Windows.Forms.ComboBox();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numeric_Port)).BeginInit();
            this.panel_Component_Name.SuspendLayout();
            this.panel2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.panel_NetfabbInputDirectory.SuspendLayout();
            this.panel_NetfabbExecutable.SuspendLayout();
            this.groupBox_Netfabb.SuspendLayout();
            this.panel4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_Indications)).BeginInit();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // btn_Component_Save
            // 
            this.btn_Component_Save.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_Component_Save.ForeColor = System.Drawing.SystemColors.WindowText;
            this.btn_Component_Save.Location = new System.Drawing.Point(466, 449);
            this.btn_Component_Save.Margin = new System.Windows.Forms.Padding(0, 3, 12, 12);
            this.btn_Component_Save.Name = "btn_Component_Save";
            this.btn_Component_Save.Size = new System.Drawing.Size(97, 26);
            this.btn_Component_Save.TabIndex = 100;
            this.btn_Component_Save.Text = "Save";
            this.btn_Component_Save.UseVisualStyleBackColor = true;
            this.btn_Component_Save.Click += new System.EventHandler(this.btn_Component_Save_Click);
            // 
            // btn_Component_Cancel
            // 
            this.btn_Component_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_Component_Cancel.ForeColor = System.Drawing.SystemColors.WindowText;
            this.btn_Component_Cancel.Location = new System.Drawing.Point(575, 449);
            this.btn_Component_Cancel.Margin = new System.Windows.Forms.Padding(0, 3, 12, 12);
            this.btn_Component_Cancel.Name = "btn_Component_Cancel";
            this.btn_Component_Cancel.Size = new System.Drawing.Size(97, 26);
            this.btn_Component_Cancel.TabIndex = 110;
            this.btn_Component_Cancel.Text = "Cancel";
            this.btn_Component_Cancel.UseVisualStyleBackColor = true;
            this.btn_Component_Cancel.Click += new System.EventHandler(this.btn_Component_Cancel_Click);
            // 
            // label3
            // 
            this.label3.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.label3.ForeColor = System.Drawing.SystemColors.WindowText;
            this.label3.Location = new System.Drawing.Point(15, 41);
            this.label3.Margin = new System.Windows.Forms.Padding(12, 12, 6, 3);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(156, 23);
            this.label3.TabIndex = 12;
            this.label3.Text = "Printer configuration:";
            this.label3.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.label2.ForeColor = System.Drawing.SystemColors.WindowText;
            this.label2.Location = new System.Drawing.Point(18, 115);
            this.label2.Margin = new System.Windows.Forms.Padding(12, 0, 6, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(153, 23);
            this.label2.TabIndex = 16;
            this.label2.Text = "Component port (UDP):";
            this.label2.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.panel1.Controls.Add(this.numeric_Port);
            this.panel1.Location = new System.Drawing.Point(177, 112);
            this.panel1.Margin = new System.Windows.Forms.Padding(0, 8, 0, 8);
            this.panel1.Name = "panel1";
            this.panel1.Padding = new System.Windows.Forms.Padding(6, 3, 3, 3);
            this.panel1.Size = new System.Drawing.Size(214, 23);
            this.panel1.TabIndex = 15;
            // 
            // numeric_Port
            // 
            this.numeric_Port.BackColor = System.Drawing.Color.WhiteSmoke;
            this.numeric_Port.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.numeric_Port.Dock = System.Windows.Forms.DockStyle.Fill;
            this.numeric_Port.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.numeric_Port.ForeColor = System.Drawing.SystemColors.WindowText;
            this.numeric_Port.Location = new System.Drawing.Point(6, 3);
            this.numeric_Port.Maximum = new decimal(new int[] { 65535, 0, 0, 0 });
            this.numeric_Port.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numeric_Port.Name = "numeric_Port";
            this.numeric_Port.Size = new System.Drawing.Size(205, 19);
            this.numeric_Port.TabIndex = 30;
            this.numeric_Port.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // panel_Component_Name
            // 
            this.panel_Component_Name.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.panel_Component_Name.BackColor = System.Drawing.Color.Transparent;
            this.panel_Component_Name.Controls.Add(this.textBox_Printer_Type);
            this.panel_Component_Name.Enabled = false;
            this.panel_Component_Name.Location = new System.Drawing.Point(429, 37);
            this.panel_Component_Name.Name = "panel_Component_Name";
            this.panel_Component_Name.Padding = new System.Windows.Forms.Padding(6, 3, 3, 3);
            this.panel_Component_Name.Size = new System.Drawing.Size(222, 23);
            this.panel_Component_Name.TabIndex = 14;
            // 
            // textBox_Printer_Type
            // 
            this.textBox_Printer_Type.BackColor = System.Drawing.Color.White;
            this.textBox_Printer_Type.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBox_Printer_Type.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBox_Printer_Type.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.textBox_Printer_Type.ForeColor = System.Drawing.SystemColors.ControlText;
            this.textBox_Printer_Type.Location = new System.Drawing.Point(6, 3);
            this.textBox_Printer_Type.Name = "textBox_Printer_Type";
            this.textBox_Printer_Type.ReadOnly = true;
            this.textBox_Printer_Type.Size = new System.Drawing.Size(213, 16);
            this.textBox_Printer_Type.TabIndex = 20;
            // 
            // checkBox_AutoStart
            // 
            this.checkBox_AutoStart.AutoSize = true;
            this.checkBox_AutoStart.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.checkBox_AutoStart.Location = new System.Drawing.Point(429, 113);
            this.checkBox_AutoStart.Margin = new System.Windows.Forms.Padding(0, 12, 0, 8);
            this.checkBox_AutoStart.Name = "checkBox_AutoStart";
            this.checkBox_AutoStart.Size = new System.Drawing.Size(190, 19);
            this.checkBox_AutoStart.TabIndex = 60;
            this.checkBox_AutoStart.Text = "Start component automatically";
            this.checkBox_AutoStart.UseVisualStyleBackColor = true;
            // 
            // label4
            // 
            this.label4.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.label4.ForeColor = System.Drawing.SystemColors.WindowText;
            this.label4.Location = new System.Drawing.Point(36, 155);
            this.label4.Margin = new System.Windows.Forms.Padding(12, 0, 6, 0);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(135, 23);
            this.label4.TabIndex = 20;
            this.label4.Text = "Comments:";
            this.label4.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // panel2
            // 
            this.panel2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.panel2.BackColor = System.Drawing.Color.WhiteSmoke;
            this.panel2.Controls.Add(this.textBox_Comments);
            this.panel2.Location = new System.Drawing.Point(177, 151);
            this.panel2.Margin = new System.Windows.Forms.Padding(0, 8, 0, 8);
            this.panel2.Name = "panel2";
            this.panel2.Padding = new System.Windows.Forms.Padding(6, 3, 3, 3);
            this.panel2.Size = new System.Drawing.Size(474, 44);
            this.panel2.TabIndex = 22;
            // 
            // textBox_Comments
            // 
            this.textBox_Comments.AcceptsReturn = true;
            this.textBox_Comments.BackColor = System.Drawing.Color.WhiteSmoke;
            this.textBox_Comments.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBox_Comments.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBox_Comments.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.textBox_Comments.ForeColor = System.Drawing.SystemColors.ControlText;
            this.textBox_Comments.Location = new System.Drawing.Point(6, 3);
            this.textBox_Comments.Multiline = true;
            this.textBox_Comments.Name = "textBox_Comments";
            this.textBox_Comments.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.textBox_Comments.Size = new System.Drawing.Size(465, 38);
            this.textBox_Comments.TabIndex = 40;
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.panel_NetfabbInputDirectory);
            this.groupBox1.Controls.Add(this.checkBox_AutoStart);
            this.groupBox1.Controls.Add(this.panel2);
            this.groupBox1.Controls.Add(this.panel_NetfabbExecutable);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.panel1);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Location = new System.Drawing.Point(21, 21);
            this.groupBox1.Margin = new System.Windows.Forms.Padding(12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Padding = new System.Windows.Forms.Padding(6);
            this.groupBox1.Size = new System.Drawing.Size(669, 223);
            this.groupBox1.TabIndex = 111;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "General configuration";
            // 
            // panel_NetfabbInputDirectory
            // 
            this.panel_NetfabbInputDirectory.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.panel_NetfabbInputDirectory.BackColor = System.Drawing.Color.WhiteSmoke;
            this.panel_NetfabbInputDirectory.Controls.Add(this.button_SlicingInputFolder);
            this.panel_NetfabbInputDirectory.Controls.Add(this.textBox_SlicingInputFolder);
            this.panel_NetfabbInputDirectory.Location = new System.Drawing.Point(177, 73);
            this.panel_NetfabbInputDirectory.Margin = new System.Windows.Forms.Padding(0, 8, 0, 8);
            this.panel_NetfabbInputDirectory.Name = "panel_NetfabbInputDirectory";
            this.panel_NetfabbInputDirectory.Padding = new System.Windows.Forms.Padding(6, 3, 3, 3);
            this.panel_NetfabbInputDirectory.Size = new System.Drawing.Size(474, 23);
            this.panel_NetfabbInputDirectory.TabIndex = 9;
            // 
            // button_SlicingInputFolder
            // 
            this.button_SlicingInputFolder.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.button_SlicingInputFolder.Cursor = System.Windows.Forms.Cursors.Hand;
            this.button_SlicingInputFolder.FlatAppearance.BorderSize = 0;
            this.button_SlicingInputFolder.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Gainsboro;
            this.button_SlicingInputFolder.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button_SlicingInputFolder.Location = new System.Drawing.Point(442, 0);
            this.button_SlicingInputFolder.Margin = new System.Windows.Forms.Padding(0, 6, 12, 3);
            this.button_SlicingInputFolder.Name = "button_SlicingInputFolder";
            this.button_SlicingInputFolder.Size = new System.Drawing.Size(32, 23);
            this.button_SlicingInputFolder.TabIndex = 11;
            this.button_SlicingInputFolder.Text = "...";
            this.button_SlicingInputFolder.UseVisualStyleBackColor = true;
            this.button_SlicingInputFolder.Click += new System.EventHandler(this.button_SlicingInputFolder_Click);
            // 
            // textBox_SlicingInputFolder
            // 
            this.textBox_SlicingInputFolder.BackColor = System.Drawing.Color.WhiteSmoke;
            this.textBox_SlicingInputFolder.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBox_SlicingInputFolder.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBox_SlicingInputFolder.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.textBox_SlicingInputFolder.Location = new System.Drawing.Point(6, 3);
            this.textBox_SlicingInputFolder.Margin = new System.Windows.Forms.Padding(0);
            this.textBox_SlicingInputFolder.Name = "textBox_SlicingInputFolder";
            this.textBox_SlicingInputFolder.ReadOnly = true;
            this.textBox_SlicingInputFolder.Size = new System.Drawing.Size(465, 16);
            this.textBox_SlicingInputFolder.TabIndex = 3;
            // 
            // panel_NetfabbExecutable
            // 
            this.panel_NetfabbExecutable.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.panel_NetfabbExecutable.BackColor = System.Drawing.Color.WhiteSmoke;
            this.panel_NetfabbExecutable.Controls.Add(this.button_SlicingApplication);
            this.panel_NetfabbExecutable.Controls.Add(this.textBox_SlicingApplication);
            this.panel_NetfabbExecutable.Location = new System.Drawing.Point(177, 34);
            this.panel_NetfabbExecutable.Margin = new System.Windows.Forms.Padding(0, 12, 0, 8);
            this.panel_NetfabbExecutable.Name = "panel_NetfabbExecutable";
            this.panel_NetfabbExecutable.Padding = new System.Windows.Forms.Padding(6, 3, 3, 3);
            this.panel_NetfabbExecutable.Size = new System.Drawing.Size(474, 23);
            this.panel_NetfabbExecutable.TabIndex = 8;
            // 
            // button_SlicingApplication
            // 
            this.button_SlicingApplication.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.button_SlicingApplication.BackColor = System.Drawing.Color.WhiteSmoke;
            this.button_SlicingApplication.Cursor = System.Windows.Forms.Cursors.Hand;
            this.button_SlicingApplication.FlatAppearance.BorderSize = 0;
            this.button_SlicingApplication.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Gainsboro;
            this.button_SlicingApplication.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button_SlicingApplication.Location = new System.Drawing.Point(442, 0);
            this.button_SlicingApplication.Margin = new System.Windows.Forms.Padding(0, 12, 12, 3);
            this.button_SlicingApplication.Name = "button_SlicingApplication";
            this.button_SlicingApplication.Size = new System.Drawing.Size(32, 23);
            this.button_SlicingApplication.TabIndex = 10;
            this.button_SlicingApplication.Text = "...";
            this.button_SlicingApplication.UseVisualStyleBackColor = false;
            this.button_SlicingApplication.Click += new System.EventHandler(this.button_SlicingApplication_Click);
            // 
            // textBox_SlicingApplication
            // 
            this.textBox_SlicingApplication.BackColor = System.Drawing.Color.WhiteSmoke;
            this.textBox_SlicingApplication.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBox_SlicingApplication.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBox_SlicingApplication.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.textBox_SlicingApplication.Location = new System.Drawing.Point(6, 3);
            this.textBox_SlicingApplication.Margin = new System.Windows.Forms.Padding(0);
            this.textBox_SlicingApplication.Name = "textBox_SlicingApplication";
            this.textBox_SlicingApplication.ReadOnly = true;
            this.textBox_SlicingApplication.Size = new System.Drawing.Size(465, 16);
            this.textBox_SlicingApplication.TabIndex = 1;
            this.textBox_SlicingApplication.TextChanged += new System.EventHandler(this.textBox_SlicingApplication_TextChanged);
            // 
            // label5
            // 
            this.label5.ForeColor = System.Drawing.SystemColors.WindowText;
            this.label5.Location = new System.Drawing.Point(18, 73);
            this.label5.Margin = new System.Windows.Forms.Padding(12, 9, 6, 3);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(153, 23);
            this.label5.TabIndex = 6;
            this.label5.Text = "Input folder:";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label6
            // 
            this.label6.ForeColor = System.Drawing.SystemColors.WindowText;
            this.label6.Location = new System.Drawing.Point(18, 31);
            this.label6.Margin = new System.Windows.Forms.Padding(12, 12, 6, 3);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(153, 23);
            this.label6.TabIndex = 3;
            this.label6.Text = "Slicing application:";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // groupBox_Netfabb
            // 
            this.groupBox_Netfabb.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox_Netfabb.Controls.Add(this.panel4);
            this.groupBox_Netfabb.Controls.Add(this.panel3);
            this.groupBox_Netfabb.Controls.Add(this.panel_Component_Name);
            this.groupBox_Netfabb.Controls.Add(this.label3);
            this.groupBox_Netfabb.Location = new System.Drawing.Point(21, 259);
            this.groupBox_Netfabb.Name = "groupBox_Netfabb";
            this.groupBox_Netfabb.Size = new System.Drawing.Size(669, 170);
            this.groupBox_Netfabb.TabIndex = 112;
            this.groupBox_Netfabb.TabStop = false;
            this.groupBox_Netfabb.Text = "Additional Netfabb configuration";
            // 
            // panel4
            // 
            this.panel4.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.panel4.BackColor = System.Drawing.Color.Transparent;
            this.panel4.Controls.Add(this.dataGridView_Indications);
            this.panel4.Location = new System.Drawing.Point(18, 79);
            this.panel4.Margin = new System.Windows.Forms.Padding(3, 12, 12, 2);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(633, 71);
            this.panel4.TabIndex = 51;
            // 
            // dataGridView_Indications
            // 
            this.dataGridView_Indications.AllowUserToResizeRows = false;
            this.dataGridView_Indications.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridView_Indications.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCellsExceptHeaders;
            this.dataGridView_Indications.BackgroundColor = System.Drawing.Color.White;
            this.dataGridView_Indications.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dataGridView_Indications.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.Padding = new System.Windows.Forms.Padding(3, 0, 0, 0);
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.ActiveCaption;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            this.dataGridView_Indications.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridView_Indications.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dataGridView_Indications.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colIndication,
            this.colMaterial});
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.Color.WhiteSmoke;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.Padding = new System.Windows.Forms.Padding(3, 0, 0, 0);
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridView_Indications.DefaultCellStyle = dataGridViewCellStyle2;
            this.dataGridView_Indications.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridView_Indications.GridColor = System.Drawing.Color.Gainsboro;
            this.dataGridView_Indications.Location = new System.Drawing.Point(0, 0);
            this.dataGridView_Indications.Margin = new System.Windows.Forms.Padding(6);
            this.dataGridView_Indications.MultiSelect = false;
            this.dataGridView_Indications.Name = "dataGridView_Indications";
            this.dataGridView_Indications.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            this.dataGridView_Indications.RowHeadersWidth = 28;
            this.dataGridView_Indications.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.dataGridView_Indications.RowTemplate.Height = 25;
            this.dataGridView_Indications.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridView_Indications.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView_Indications.Size = new System.Drawing.Size(633, 71);
            this.dataGridView_Indications.TabIndex = 51;
            // 
            // colIndication
            // 
            this.colIndication.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.colIndication.FillWeight = 35F;
            this.colIndication.Frozen = true;
            this.colIndication.HeaderText = "Indication";
            this.colIndication.Name = "colIndication";
            this.colIndication.Width = 140;
            // 
            // colMaterial
            // 
            this.colMaterial.FillWeight = 60F;
            this.colMaterial.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.colMaterial.HeaderText = "Material configuration";
            this.colMaterial.Name = "colMaterial";
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.Color.WhiteSmoke;
            this.panel3.Controls.Add(this.comboBox_Printer_Name);
            this.panel3.Location = new System.Drawing.Point(177, 37);
            this.panel3.Margin = new System.Windows.Forms.Padding(3, 12, 12, 2);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(214, 23);
            this.panel3.TabIndex = 15;
            // 
            // comboBox_Printer_Name
            // 
            this.comboBox_Printer_Name.BackColor = System.Drawing.Color.WhiteSmoke;
            this.comboBox_Printer_Name.Dock = System.Windows.Forms.DockStyle.Fill;
            this.comboBox_Printer_Name.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_Printer_Name.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.comboBox_Printer_Name.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.comboBox_Printer_Name.ForeColor = System.Drawing.SystemColors.WindowText;
            this.comboBox_Printer_Name.FormattingEnabled = true;
            this.comboBox_Printer_Name.Location = new System.Drawing.Point(0, 0);
            this.comboBox_Printer_Name.Margin = new System.Windows.Forms.Padding(0);
            this.comboBox_Printer_Name.Name = "comboBox_Printer_Name";
            this.comboBox_Printer_Name.Size = new System.Drawing.Size(214, 23);
            this.comboBox_Printer_Name.TabIndex = 11;
            this.comboBox_Printer_Name.SelectedIndexChanged += new System.EventHandler(this.comboBox_Printer_Name_SelectedIndexChanged);
            // 
            // FormComponent
            // 
            this.AcceptButton = this.btn_Component_Save;
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.CancelButton = this.btn_Component_Cancel;
            this.ClientSize = new System.Drawing.Size(711, 496);
            this.Controls.Add(this.groupBox_Netfabb);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btn_Component_Save);
            this.Controls.Add(this.btn_Component_Cancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(703, 528);
            this.Name = "FormComponent";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "New component";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.formComponent_Load);
            this.Shown += new System.EventHandler(this.formComponent_Shown);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numeric_Port)).EndInit();
            this.panel_Component_Name.ResumeLayout(false);
            this.panel_Component_Name.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.panel_NetfabbInputDirectory.ResumeLayout(false);
            this.panel_NetfabbInputDirectory.PerformLayout();
            this.panel_NetfabbExecutable.ResumeLayout(false);
            this.panel_NetfabbExecutable.PerformLayout();
            this.groupBox_Netfabb.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_Indications)).EndInit();
            this.panel3.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Button btn_Component_Save;
        private System.Windows.Forms.Button btn_Component_Cancel;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel_Component_Name;
        private System.Windows.Forms.TextBox textBox_Printer_Type;
        private System.Windows.Forms.CheckBox checkBox_AutoStart;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.TextBox textBox_Comments;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button button_SlicingInputFolder;
        private System.Windows.Forms.Button button_SlicingApplication;
        private System.Windows.Forms.Panel panel_NetfabbInputDirectory;
        private System.Windows.Forms.TextBox textBox_SlicingInputFolder;
        private System.Windows.Forms.Panel panel_NetfabbExecutable;
        private System.Windows.Forms.TextBox textBox_SlicingApplication;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.GroupBox groupBox_Netfabb;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.ComboBox comboBox_Printer_Name;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.NumericUpDown numeric_Port;
        private System.Windows.Forms.DataGridView dataGridView_Indications;
        private System.Windows.Forms.DataGridViewTextBoxColumn colIndication;
        private System.Windows.Forms.DataGridViewComboBoxColumn colMaterial;
    }
}
