/*
 * Shows release notes in a text box and switches their language with five flag buttons. English
 * text loads first. The Germany, Switzerland and Austria buttons load the German resource, while
 * the UK and US buttons load the English one. Tooltips naming each country and language are set
 * when the form loads.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ZallaTia {
    public class dlg_ReleaseNotes : Form {

        private IContainer components;
        private RichTextBox richText_ReleaseNotes;
        private Button button_Switzerland;
        private Button button_UK;
        private Button button_US;
        private Button button_Germany;
        private Button button_Austria;
        /// <summary>
        /// The designer creates this tooltip with components as its container, so it is released
        /// when components is disposed.
        /// </summary>
        private ToolTip toolTip_Language;

        public dlg_ReleaseNotes() {
            InitializeComponent();
        }

        private void dlg_ReleaseNotes_Load(object sender, EventArgs e) {

            // Assigning Text rather than Rtf shows the resource as plain text, in the box's own
            // Consolas font and grey colour.
            richText_ReleaseNotes.Text = ZallaTia.Properties.Resources.ReleaseNotes_EN;
            toolTip_Language.SetToolTip(button_Germany, "Deutschland - Deutsch");
            toolTip_Language.SetToolTip(button_Switzerland, "Schweiz - Deutsch");
            toolTip_Language.SetToolTip(button_Austria, "Österreich - Deutsch");
            toolTip_Language.SetToolTip(button_UK, "United Kingdom - English");
            toolTip_Language.SetToolTip(button_US, "United States - English");
        }

        /// <summary>
        /// The Germany, Switzerland and Austria handlers are identical; each replaces the whole
        /// text with the German resource.
        /// </summary>
        private void button_Germany_Click(object sender, EventArgs e) {

            richText_ReleaseNotes.Text = ZallaTia.Properties.Resources.ReleaseNotes_DE;
        }

        private void button_Switzerland_Click(object sender, EventArgs e) {

            richText_ReleaseNotes.Text = ZallaTia.Properties.Resources.ReleaseNotes_DE;
        }

        private void button_Austria_Click(object sender, EventArgs e) {

            richText_ReleaseNotes.Text = ZallaTia.Properties.Resources.ReleaseNotes_DE;
        }

        /// <summary>
        /// The UK and US handlers both restore the English resource that the load handler shows
        /// first.
        /// </summary>
        private void button_UK_Click(object sender, EventArgs e) {

            richText_ReleaseNotes.Text = ZallaTia.Properties.Resources.ReleaseNotes_EN;
        }

        private void button_US_Click(object sender, EventArgs e) {

            richText_ReleaseNotes.Text = ZallaTia.Properties.Resources.ReleaseNotes_EN;
        }

        /// <summary>
        /// Disposing components also releases the language tooltip.
        /// </summary>
        protected override void Dispose(bool disposing) {

            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.richText_ReleaseNotes = new System.Windows.Forms.RichTextBox();
            this.button_Switzerland = new System.Windows.Forms.Button();
            this.button_UK = new System.Windows.Forms.Button();
            this.button_US = new System.Windows.Forms.Button();
            this.button_Germany = new System.Windows.Forms.Button();
            this.button_Austria = new System.Windows.Forms.Button();
            this.toolTip_Language = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // richText_ReleaseNotes
            // 
            this.richText_ReleaseNotes.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.richText_ReleaseNotes.BackColor = System.Drawing.SystemColors.Window;
            this.richText_ReleaseNotes.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.richText_ReleaseNotes.Font = new System.Drawing.Font("Consolas", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.richText_ReleaseNotes.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(40)))), ((int)(((byte)(40)))));
            this.richText_ReleaseNotes.Location = new System.Drawing.Point(27, 33);
            this.richText_ReleaseNotes.Name = "richText_ReleaseNotes";
            this.richText_ReleaseNotes.Size = new System.Drawing.Size(854, 286);
            this.richText_ReleaseNotes.TabIndex = 0;
            this.richText_ReleaseNotes.Text = "";
            // 
            // button_Switzerland
            // 
            this.button_Switzerland.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.button_Switzerland.BackColor = System.Drawing.Color.Transparent;
            this.button_Switzerland.Cursor = System.Windows.Forms.Cursors.Hand;
            this.button_Switzerland.FlatAppearance.BorderSize = 0;
            this.button_Switzerland.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button_Switzerland.Image = global::ZallaTia.Properties.Resources.flag_switzerland;
            this.button_Switzerland.Location = new System.Drawing.Point(779, 6);
            this.button_Switzerland.Margin = new System.Windows.Forms.Padding(0);
            this.button_Switzerland.Name = "button_Switzerland";
            this.button_Switzerland.Size = new System.Drawing.Size(24, 24);
            this.button_Switzerland.TabIndex = 8;
            this.button_Switzerland.UseVisualStyleBackColor = false;
            this.button_Switzerland.Click += new System.EventHandler(this.button_Switzerland_Click);
            // 
            // button_UK
            // 
            this.button_UK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.button_UK.BackColor = System.Drawing.Color.Transparent;
            this.button_UK.Cursor = System.Windows.Forms.Cursors.Hand;
            this.button_UK.FlatAppearance.BorderSize = 0;
            this.button_UK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button_UK.Image = global::ZallaTia.Properties.Resources.flag_uk;
            this.button_UK.Location = new System.Drawing.Point(833, 6);
            this.button_UK.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.button_UK.Name = "button_UK";
            this.button_UK.Size = new System.Drawing.Size(24, 24);
            this.button_UK.TabIndex = 9;
            this.button_UK.UseVisualStyleBackColor = false;
            this.button_UK.Click += new System.EventHandler(this.button_UK_Click);
            // 
            // button_US
            // 
            this.button_US.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.button_US.BackColor = System.Drawing.Color.Transparent;
            this.button_US.Cursor = System.Windows.Forms.Cursors.Hand;
            this.button_US.FlatAppearance.BorderSize = 0;
            this.button_US.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button_US.Image = global::ZallaTia.Properties.Resources.flag_usa;
            this.button_US.Location = new System.Drawing.Point(857, 6);
            this.button_US.Margin = new System.Windows.Forms.Padding(0);
            this.button_US.Name = "button_US";
            this.button_US.Size = new System.Drawing.Size(24, 24);
            this.button_US.TabIndex = 10;
            this.button_US.UseVisualStyleBackColor = false;
            this.button_US.Click += new System.EventHandler(this.button_US_Click);
            // 
            // button_Germany
            // 
            this.button_Germany.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.button_Germany.BackColor = System.Drawing.Color.Transparent;
            this.button_Germany.Cursor = System.Windows.Forms.Cursors.Hand;
            this.button_Germany.FlatAppearance.BorderSize = 0;
            this.button_Germany.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button_Germany.Image = global::ZallaTia.Properties.Resources.flag_germany;
            this.button_Germany.Location = new System.Drawing.Point(755, 6);
            this.button_Germany.Margin = new System.Windows.Forms.Padding(0);
            this.button_Germany.Name = "button_Germany";
            this.button_Germany.Size = new System.Drawing.Size(24, 24);
            this.button_Germany.TabIndex = 11;
            this.button_Germany.UseVisualStyleBackColor = false;
            this.button_Germany.Click += new System.EventHandler(this.button_Germany_Click);
            // 
            // button_Austria
            // 
            this.button_Austria.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.button_Austria.BackColor = System.Drawing.Color.Transparent;
            this.button_Austria.Cursor = System.Windows.Forms.Cursors.Hand;
            this.button_Austria.FlatAppearance.BorderSize = 0;
            this.button_Austria.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button_Austria.Image = global::ZallaTia.Properties.Resources.flag_austria;
            this.button_Austria.Location = new System.Drawing.Point(803, 6);
            this.button_Austria.Margin = new System.Windows.Forms.Padding(0, 0, 3, 0);
            this.button_Austria.Name = "button_Austria";
            this.button_Austria.Size = new System.Drawing.Size(24, 24);
            this.button_Austria.TabIndex = 12;
            this.button_Austria.UseVisualStyleBackColor = false;
            this.button_Austria.Click += new System.EventHandler(this.button_Austria_Click);
            // 
            // dlg_ReleaseNotes
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ClientSize = new System.Drawing.Size(893, 343);
            this.Controls.Add(this.button_Austria);
            this.Controls.Add(this.button_Germany);
            this.Controls.Add(this.button_US);
            this.Controls.Add(this.button_UK);
            this.Controls.Add(this.button_Switzerland);
            this.Controls.Add(this.richText_ReleaseNotes);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Name = "dlg_ReleaseNotes";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Release Notes";
            this.Load += new System.EventHandler(this.dlg_ReleaseNotes_Load);
            this.ResumeLayout(false);

        }
    }
}
