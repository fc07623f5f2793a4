/*
 * Shows one feature's RTF documentation in a read-only text box and offers open, save and print
 * actions on a PDF that sits next to the RTF file. The constructor works out the PDF path once and
 * keeps it in a field. The load handler, the buttons and the printer menu all read that path, and
 * an empty path means no PDF exists. Printing builds a menu of installed printers on each click;
 * choosing an item passes the printer name to SendToPrinter, which hands the PDF to the shell.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Text.RegularExpressions;
using System.Drawing.Printing;

namespace ZallaTia {
    public class dlg_FeatureDoc : Form {

        private IContainer components;
        private PrintPreviewDialog printPreviewDialog1;
        private RichTextBox richTextBox_FeatureDoc;
        private Button button_Save;
        private Button button_Open;
        private Button button_Print;

        private string m_FeatureName = "";
        private string m_FeatureRTFPath = "";
        private string m_FeaturePDFPath = "";
        private ContextMenu m_PrintMenu;

        public dlg_FeatureDoc(string featureName, string featureRTFPath) {

            InitializeComponent();
            m_FeatureName = featureName;
            m_FeatureRTFPath = featureRTFPath;
            // Every ".rtf" in the path, in any case, is replaced, not only the extension, e.g.
            // "C:\docs\Slicing.RTF" becomes "C:\docs\Slicing.pdf". If no such file exists, the PDF
            // path stays empty.
            string pdfPath = Regex.Replace(featureRTFPath, @"\.rtf", ".pdf", RegexOptions.IgnoreCase);
            m_FeaturePDFPath = File.Exists(pdfPath) ? pdfPath : "";
        }

        private void dlg_FeatureDoc_Load(object sender, EventArgs e) {

            // The window title is the RTF file name without folder or extension, for example
            // "Slicing" for "C:\docs\Slicing.rtf". It falls back to an empty title only when the
            // stored path is null.
            this.Text = Path.GetFileNameWithoutExtension(m_FeatureRTFPath) ?? "";
            // The file is read as rich text, so its formatting shows in the box that the designer
            // sets to read-only.
            richTextBox_FeatureDoc.LoadFile(m_FeatureRTFPath, RichTextBoxStreamType.RichText);
        }

        private void button_Open_Click(object sender, EventArgs e) {

            // Opens the PDF in whichever application the shell associates with it. Without a PDF
            // nothing is opened.
            if (!string.IsNullOrEmpty(m_FeaturePDFPath))
                System.Diagnostics.Process.Start(m_FeaturePDFPath);
        }

        private void button_Save_Click(object sender, EventArgs e) {

            using (var saveFileDialog1 = new SaveFileDialog()) {
                // The suggested name is only the PDF's file name, without its folder. When there
                // is no PDF it is empty.
                saveFileDialog1.FileName = Path.GetFileName(m_FeaturePDFPath);
                // The dialog opens even without a PDF, but a copy happens only after OK and when a
                // PDF path exists. The final true lets the copy replace a file already at the
                // chosen target.
                if (saveFileDialog1.ShowDialog() == DialogResult.OK && !string.IsNullOrEmpty(m_FeaturePDFPath))
                    File.Copy(m_FeaturePDFPath, saveFileDialog1.FileName, true);
            }
        }

        private void button_Print_Click(object sender, EventArgs e) {

            // Adds one menu item per installed printer. With no printers the menu is empty. The
            // menu of the previous click is released first.
            PrinterSettings.StringCollection printers = PrinterSettings.InstalledPrinters;
            m_PrintMenu?.Dispose();
            var menu1 = m_PrintMenu = new ContextMenu();
            foreach (var p in printers) {
                var item = new MenuItem(p.ToString());
                item.Click += new EventHandler(MenuItem_Click);
                menu1.MenuItems.Add(item);
            }
            // The point is built from the button's size, so with the 23 x 23 button it is (23, 23)
            // in button coordinates, which places the menu at the button's lower-right corner.
            menu1.Show(button_Print, new Point(button_Print.Size));
        }

        private void MenuItem_Click(Object sender, EventArgs e) {
            // The menu item's text is the printer name added in button_Print_Click.
            SendToPrinter(((MenuItem)sender).Text);
        }

        private void SendToPrinter(string printer) {

            if (printer == null) return;

            try {
                ProcessStartInfo info = new ProcessStartInfo();
                info.FileName = m_FeaturePDFPath;
                info.Verb = "PrintTo";
                info.CreateNoWindow = true;
                info.WindowStyle = ProcessWindowStyle.Normal;
                info.UseShellExecute = true;
                // The quotes keep a printer name with spaces together as one argument to the
                // PrintTo verb.
                info.Arguments = "\"" + printer + "\"";
                Process.Start(info);
            }
            catch (Exception ex) {
                MessageBox.Show("Feature document '" + Path.GetFileName(m_FeaturePDFPath) + "' could not be printed!\r\n" + ex.Message + "\r\n\r\nPlease try to open the document and print from there.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        protected override void Dispose(bool disposing) {

            if (disposing && (components != null))
                components.Dispose();
            // The printer menu is not held in components, so it is released here along with the
            // form.
            if (disposing)
                m_PrintMenu?.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(dlg_FeatureDoc));
            this.printPreviewDialog1 = new System.Windows.Forms.PrintPreviewDialog();
            this.richTextBox_FeatureDoc = new System.Windows.Forms.RichTextBox();
            this.button_Save = new System.Windows.Forms.Button();
            this.button_Open = new System.Windows.Forms.Button();
            this.button_Print = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // printPreviewDialog1
            // 
            this.printPreviewDialog1.AutoScrollMargin = new System.Drawing.Size(0, 0);
            this.printPreviewDialog1.AutoScrollMinSize = new System.Drawing.Size(0, 0);
            this.printPreviewDialog1.ClientSize = new System.Drawing.Size(400, 300);
            this.printPreviewDialog1.Enabled = true;
            this.printPreviewDialog1.Icon = ((System.Drawing.Icon)(resources.GetObject("printPreviewDialog1.Icon")));
            this.printPreviewDialog1.Name = "printPreviewDialog1";
            this.printPreviewDialog1.Visible = false;
            // 
            // richTextBox_FeatureDoc
            // 
            this.richTextBox_FeatureDoc.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.richTextBox_FeatureDoc.BackColor = System.Drawing.Color.White;
            this.richTextBox_FeatureDoc.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.richTextBox_FeatureDoc.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.richTextBox_FeatureDoc.ImeMode = System.Windows.Forms.ImeMode.Off;
            this.richTextBox_FeatureDoc.Location = new System.Drawing.Point(23, 32);
            this.richTextBox_FeatureDoc.Name = "richTextBox_FeatureDoc";
            this.richTextBox_FeatureDoc.ReadOnly = true;
            this.richTextBox_FeatureDoc.ShortcutsEnabled = false;
            this.richTextBox_FeatureDoc.Size = new System.Drawing.Size(858, 479);
            this.richTextBox_FeatureDoc.TabIndex = 17;
            this.richTextBox_FeatureDoc.Text = "";
            // 
            // button_Save
            // 
            this.button_Save.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.button_Save.Cursor = System.Windows.Forms.Cursors.Hand;
            this.button_Save.FlatAppearance.BorderSize = 0;
            this.button_Save.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button_Save.Image = global::ZallaTia.Properties.Resources.save_16;
            this.button_Save.Location = new System.Drawing.Point(829, 3);
            this.button_Save.Name = "button_Save";
            this.button_Save.Size = new System.Drawing.Size(23, 23);
            this.button_Save.TabIndex = 18;
            this.button_Save.UseVisualStyleBackColor = true;
            this.button_Save.Click += new System.EventHandler(this.button_Save_Click);
            // 
            // button_Open
            // 
            this.button_Open.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.button_Open.Cursor = System.Windows.Forms.Cursors.Hand;
            this.button_Open.FlatAppearance.BorderSize = 0;
            this.button_Open.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button_Open.Image = global::ZallaTia.Properties.Resources.open_16;
            this.button_Open.Location = new System.Drawing.Point(800, 3);
            this.button_Open.Name = "button_Open";
            this.button_Open.Size = new System.Drawing.Size(23, 23);
            this.button_Open.TabIndex = 19;
            this.button_Open.UseVisualStyleBackColor = true;
            this.button_Open.Click += new System.EventHandler(this.button_Open_Click);
            // 
            // button_Print
            // 
            this.button_Print.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.button_Print.Cursor = System.Windows.Forms.Cursors.Hand;
            this.button_Print.FlatAppearance.BorderSize = 0;
            this.button_Print.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button_Print.Image = global::ZallaTia.Properties.Resources.print_16;
            this.button_Print.Location = new System.Drawing.Point(858, 3);
            this.button_Print.Name = "button_Print";
            this.button_Print.Size = new System.Drawing.Size(23, 23);
            this.button_Print.TabIndex = 20;
            this.button_Print.UseVisualStyleBackColor = true;
            this.button_Print.Click += new System.EventHandler(this.button_Print_Click);
            // 
            // dlg_FeatureDoc
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ClientSize = new System.Drawing.Size(893, 523);
            this.Controls.Add(this.button_Print);
            this.Controls.Add(this.button_Open);
            this.Controls.Add(this.button_Save);
            this.Controls.Add(this.richTextBox_FeatureDoc);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "dlg_FeatureDoc";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Feature documentation";
            this.Load += new System.EventHandler(this.dlg_FeatureDoc_Load);
            this.ResumeLayout(false);

        }
    }
}
