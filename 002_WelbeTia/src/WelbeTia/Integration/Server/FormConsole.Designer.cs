namespace WelbeTia.Integration.Server
{
    partial class FormConsole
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
            this.components = new System.ComponentModel.Container();
            this.flowLayoutPanel_Buttons = new System.Windows.Forms.FlowLayoutPanel();
            this.button_New = new System.Windows.Forms.Button();
            this.button_Edit = new System.Windows.Forms.Button();
            this.button_Start = new System.Windows.Forms.Button();
            this.button_Stop = new System.Windows.Forms.Button();
            this.button_Restart = new System.Windows.Forms.Button();
            this.button_StartAll = new System.Windows.Forms.Button();
            this.button_StopAll = new System.Windows.Forms.Button();
            this.listView_Components = new System.Windows.Forms.ListView();
            this.columnHeader_Name = new System.Windows.Forms.ColumnHeader();
            this.columnHeader_Port = new System.Windows.Forms.ColumnHeader();
            this.columnHeader_Status = new System.Windows.Forms.ColumnHeader();
            this.imageList_Components = new System.Windows.Forms.ImageList(this.components);
            this.textBox_Log = new System.Windows.Forms.TextBox();
            this.timer_Refresh = new System.Windows.Forms.Timer(this.components);
            this.flowLayoutPanel_Buttons.SuspendLayout();
            this.SuspendLayout();
            // 
            // flowLayoutPanel_Buttons
            // 
            this.flowLayoutPanel_Buttons.AutoSize = true;
            this.flowLayoutPanel_Buttons.Controls.Add(this.button_New);
            this.flowLayoutPanel_Buttons.Controls.Add(this.button_Edit);
            this.flowLayoutPanel_Buttons.Controls.Add(this.button_Start);
            this.flowLayoutPanel_Buttons.Controls.Add(this.button_Stop);
            this.flowLayoutPanel_Buttons.Controls.Add(this.button_Restart);
            this.flowLayoutPanel_Buttons.Controls.Add(this.button_StartAll);
            this.flowLayoutPanel_Buttons.Controls.Add(this.button_StopAll);
            this.flowLayoutPanel_Buttons.Dock = System.Windows.Forms.DockStyle.Top;
            this.flowLayoutPanel_Buttons.Name = "flowLayoutPanel_Buttons";
            this.flowLayoutPanel_Buttons.Padding = new System.Windows.Forms.Padding(6);
            this.flowLayoutPanel_Buttons.TabIndex = 0;
            // 
            // button_New
            // 
            this.button_New.Image = global::WelbeTia.Integration.Server.Properties.Resources.new_24;
            this.button_New.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.button_New.Name = "button_New";
            this.button_New.Size = new System.Drawing.Size(97, 30);
            this.button_New.TabIndex = 0;
            this.button_New.Text = "New";
            this.button_New.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.button_New.UseVisualStyleBackColor = true;
            this.button_New.Click += new System.EventHandler(this.button_New_Click);
            // 
            // button_Edit
            // 
            this.button_Edit.Image = global::WelbeTia.Integration.Server.Properties.Resources.edit_24;
            this.button_Edit.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.button_Edit.Name = "button_Edit";
            this.button_Edit.Size = new System.Drawing.Size(97, 30);
            this.button_Edit.TabIndex = 1;
            this.button_Edit.Text = "Edit";
            this.button_Edit.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.button_Edit.UseVisualStyleBackColor = true;
            this.button_Edit.Click += new System.EventHandler(this.button_Edit_Click);
            // 
            // button_Start
            // 
            this.button_Start.Image = global::WelbeTia.Integration.Server.Properties.Resources.start_20;
            this.button_Start.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.button_Start.Name = "button_Start";
            this.button_Start.Size = new System.Drawing.Size(97, 30);
            this.button_Start.TabIndex = 2;
            this.button_Start.Text = "Start";
            this.button_Start.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.button_Start.UseVisualStyleBackColor = true;
            this.button_Start.Click += new System.EventHandler(this.button_Start_Click);
            // 
            // button_Stop
            // 
            this.button_Stop.Image = global::WelbeTia.Integration.Server.Properties.Resources.stop_20;
            this.button_Stop.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.button_Stop.Name = "button_Stop";
            this.button_Stop.Size = new System.Drawing.Size(97, 30);
            this.button_Stop.TabIndex = 3;
            this.button_Stop.Text = "Stop";
            this.button_Stop.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.button_Stop.UseVisualStyleBackColor = true;
            this.button_Stop.Click += new System.EventHandler(this.button_Stop_Click);
            // 
            // button_Restart
            // 
            this.button_Restart.Image = global::WelbeTia.Integration.Server.Properties.Resources.restart_20;
            this.button_Restart.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.button_Restart.Name = "button_Restart";
            this.button_Restart.Size = new System.Drawing.Size(97, 30);
            this.button_Restart.TabIndex = 4;
            this.button_Restart.Text = "Restart";
            this.button_Restart.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.button_Restart.UseVisualStyleBackColor = true;
            this.button_Restart.Click += new System.EventHandler(this.button_Restart_Click);
            // 
            // button_StartAll
            // 
            this.button_StartAll.Image = global::WelbeTia.Integration.Server.Properties.Resources.start_all_24;
            this.button_StartAll.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.button_StartAll.Name = "button_StartAll";
            this.button_StartAll.Size = new System.Drawing.Size(97, 30);
            this.button_StartAll.TabIndex = 5;
            this.button_StartAll.Text = "Start all";
            this.button_StartAll.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.button_StartAll.UseVisualStyleBackColor = true;
            this.button_StartAll.Click += new System.EventHandler(this.button_StartAll_Click);
            // 
            // button_StopAll
            // 
            this.button_StopAll.Image = global::WelbeTia.Integration.Server.Properties.Resources.stop_all_24;
            this.button_StopAll.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.button_StopAll.Name = "button_StopAll";
            this.button_StopAll.Size = new System.Drawing.Size(97, 30);
            this.button_StopAll.TabIndex = 6;
            this.button_StopAll.Text = "Stop all";
            this.button_StopAll.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.button_StopAll.UseVisualStyleBackColor = true;
            this.button_StopAll.Click += new System.EventHandler(this.button_StopAll_Click);
            // 
            // listView_Components
            // 
            this.listView_Components.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader_Name,
            this.columnHeader_Port,
            this.columnHeader_Status});
            this.listView_Components.Dock = System.Windows.Forms.DockStyle.Top;
            this.listView_Components.FullRowSelect = true;
            this.listView_Components.HideSelection = false;
            this.listView_Components.MultiSelect = false;
            this.listView_Components.Name = "listView_Components";
            this.listView_Components.Size = new System.Drawing.Size(784, 160);
            this.listView_Components.SmallImageList = this.imageList_Components;
            this.listView_Components.TabIndex = 1;
            this.listView_Components.View = System.Windows.Forms.View.Details;
            this.columnHeader_Name.Text = "Component";
            this.columnHeader_Name.Width = 300;
            this.columnHeader_Port.Text = "Port";
            this.columnHeader_Port.Width = 100;
            this.columnHeader_Status.Text = "Status";
            this.columnHeader_Status.Width = 150;
            // 
            // imageList_Components
            // 
            this.imageList_Components.ImageSize = new System.Drawing.Size(20, 20);
            this.imageList_Components.Images.Add(global::WelbeTia.Integration.Server.Properties.Resources.component_20);
            this.imageList_Components.Images.Add(global::WelbeTia.Integration.Server.Properties.Resources.component_running_20);
            // 
            // textBox_Log
            // 
            this.textBox_Log.BackColor = System.Drawing.Color.White;
            this.textBox_Log.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBox_Log.Font = new System.Drawing.Font("Consolas", 9F);
            this.textBox_Log.Multiline = true;
            this.textBox_Log.Name = "textBox_Log";
            this.textBox_Log.ReadOnly = true;
            this.textBox_Log.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBox_Log.TabIndex = 2;
            // 
            // timer_Refresh
            // 
            this.timer_Refresh.Interval = 1000;
            this.timer_Refresh.Tick += new System.EventHandler(this.timer_Refresh_Tick);
            // 
            // FormConsole
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(784, 561);
            this.Controls.Add(this.textBox_Log);
            this.Controls.Add(this.listView_Components);
            this.Controls.Add(this.flowLayoutPanel_Buttons);
            this.Icon = global::WelbeTia.Integration.Server.Properties.Resources.logo;
            this.Name = "FormConsole";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "WelbeTia Integration Server";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.formConsole_FormClosed);
            this.Load += new System.EventHandler(this.formConsole_Load);
            this.flowLayoutPanel_Buttons.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel_Buttons;
        private System.Windows.Forms.Button button_New;
        private System.Windows.Forms.Button button_Edit;
        private System.Windows.Forms.Button button_Start;
        private System.Windows.Forms.Button button_Stop;
        private System.Windows.Forms.Button button_Restart;
        private System.Windows.Forms.Button button_StartAll;
        private System.Windows.Forms.Button button_StopAll;
        private System.Windows.Forms.ListView listView_Components;
        private System.Windows.Forms.ColumnHeader columnHeader_Name;
        private System.Windows.Forms.ColumnHeader columnHeader_Port;
        private System.Windows.Forms.ColumnHeader columnHeader_Status;
        private System.Windows.Forms.ImageList imageList_Components;
        private System.Windows.Forms.TextBox textBox_Log;
        private System.Windows.Forms.Timer timer_Refresh;
    }
}
