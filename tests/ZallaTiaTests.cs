/*
 * xUnit tests for the dlg_FeatureDoc and dlg_ReleaseNotes forms, which they show and drive by
 * control name. FeatureRtf writes each test's document into a fresh temporary folder. Save and
 * print dialogs are handled through Dialogs.Answer, and ClickSave wraps the save steps for reuse.
 * The print test adds a background thread that clicks the popup menu from outside, because the
 * menu holds the UI thread.
 */
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using ZallaTia;

namespace Tests
{
    public class ZallaTiaTests
    {
        /// <summary>
        /// Writes a one-line RTF file. When withPdf is true, it also writes a "Slicing.pdf" beside
        /// it, which is the file the tests expect Save, Open and Print to use.
        /// </summary>
        static string FeatureRtf(bool withPdf)
        {
            string folder = TestEnvironment.NewFolder("feature");
            string rtf = Path.Combine(folder, "Slicing.rtf");
            File.WriteAllText(rtf, @"{\rtf1\ansi Slicing {\b turns} parts into layers.\par}");
            if (withPdf)
                File.WriteAllText(Path.ChangeExtension(rtf, ".pdf"), "%PDF-1.4 slicing");
            return rtf;
        }

        [Fact]
        public void FeatureDoc_ShowsTheRtfReadOnlyUnderItsFileName()
        {
            using var dialog = new dlg_FeatureDoc("Slicing", FeatureRtf(true));
            dialog.Show();

            var text = dialog.Find<RichTextBox>("richTextBox_FeatureDoc");
            Assert.Equal("Slicing", dialog.Text);
            // RichTextBox.Text drops the RTF markup, so the bold group reads as the plain word
            // "turns".
            Assert.Contains("Slicing turns parts into layers.", text.Text);
            Assert.True(text.ReadOnly);
        }

        [Fact]
        public void FeatureDoc_SaveCopiesThePdfBesideTheRtfToTheChosenFile()
        {
            string rtf = FeatureRtf(true);
            string target = Path.Combine(TestEnvironment.NewFolder("saved"), "copy.pdf");
            using var dialog = new dlg_FeatureDoc("Slicing", rtf);
            dialog.Show();

            ClickSave(dialog, target, "Save");

            // The target must hold exactly the PDF's content, which shows the file was copied
            // rather than regenerated.
            Assert.Equal("%PDF-1.4 slicing", File.ReadAllText(target));
        }

        [Fact]
        public void FeatureDoc_SaveAndOpenDoNothingOnCancelOrWithoutPdf()
        {
            string target = Path.Combine(TestEnvironment.NewFolder("saved"), "copy.pdf");
            using var withPdf = new dlg_FeatureDoc("Slicing", FeatureRtf(true));
            using var withoutPdf = new dlg_FeatureDoc("Slicing", FeatureRtf(false));
            withPdf.Show();
            withoutPdf.Show();

            // Both cases write to the same target, so the single Exists check covers a cancelled
            // save and a save with no PDF to copy.
            ClickSave(withPdf, target, "Cancel");
            ClickSave(withoutPdf, target, "Save");
            withoutPdf.Find<Button>("button_Open").PerformClick();

            Assert.False(File.Exists(target));
            // Open with no PDF must leave the dialog showing.
            Assert.True(withoutPdf.Visible);
        }

        [Fact]
        public void FeatureDoc_PrintOffersTheInstalledPrintersAndShowsTheErrorBoxWhenPrintingFails()
        {
            using var dialog = new dlg_FeatureDoc("Slicing", FeatureRtf(true));
            dialog.Show();
            var print = dialog.Find<Button>("button_Print");
            // The menu opens at the button's bottom-right corner and holds the UI thread until an
            // item is clicked: the first item (one printer is set up by .ci/run) is clicked from
            // outside, as a user would.
            var item = print.PointToScreen(new System.Drawing.Point(print.Width + 20, print.Height + 8));
            var click = new System.Threading.Thread(() =>
            {
                // The delay gives the menu time to open, because PerformClick below does not
                // return until an item is chosen.
                System.Threading.Thread.Sleep(1500);
                TestEnvironment.Run("xdotool", $"mousemove {item.X} {item.Y} click 1");
            });
            click.Start();

            // The error box is closed by Dialogs.Answer, and Assert.Single requires that exactly
            // one message box appeared.
            var messages = Dialogs.Answer(print.PerformClick);
            // Joining ensures the click thread's Run has finished and its exit-code check has
            // passed before the test ends.
            click.Join();

            // Mono hands no document to a "PrintTo" verb, so printing fails and says so.
            Assert.StartsWith("Feature document 'Slicing.pdf' could not be printed!", Assert.Single(messages));
        }

        /// <summary>
        /// Clicks Save, types the target into the save dialog and presses its button.
        /// </summary>
        static void ClickSave(dlg_FeatureDoc dialog, string target, string button)
        {
            Dialogs.Answer(() => dialog.Find<Button>("button_Save").PerformClick(), saveDialog =>
            {
                foreach (Control control in saveDialog.Controls)
                {
                    // The path is entered first, into the file-name box showing the suggested name
                    // or nothing, so the button press acts on the target. Only the dialog's
                    // top-level controls are searched.
                    if (control is ComboBox && (control.Text == "Slicing.pdf" || control.Text == ""))
                        control.Text = target;
                }
                foreach (Control control in saveDialog.Controls)
                {
                    // The button is chosen by its caption, so passing "Cancel" closes the dialog
                    // without writing.
                    if (control is Button && control.Text == button)
                        ((Button)control).PerformClick();
                }
            });
        }

        [Fact]
        public void ReleaseNotes_FlagsSwitchBetweenEnglishAndGermanWithTooltips()
        {
            using var dialog = new dlg_ReleaseNotes();
            dialog.Show();
            var notes = dialog.Find<RichTextBox>("richText_ReleaseNotes");
            // The tooltip component is private, so it is read through reflection.
            var toolTip = (ToolTip)typeof(dlg_ReleaseNotes).GetField("toolTip_Language", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog);
            Assert.StartsWith("Release notes", notes.Text);

            // German and English flags alternate, so every click must change the language, which
            // shows the heading comes from the clicked flag and not from the previous state.
            foreach (var (flag, heading, tip) in new[] {
                ("button_Germany", "Versionshinweise", "Deutschland - Deutsch"),
                ("button_UK", "Release notes", "United Kingdom - English"),
                ("button_Switzerland", "Versionshinweise", "Schweiz - Deutsch"),
                ("button_US", "Release notes", "United States - English"),
                ("button_Austria", "Versionshinweise", "Österreich - Deutsch") })
            {
                var button = dialog.Find<Button>(flag);
                button.PerformClick();
                Assert.StartsWith(heading, notes.Text);
                Assert.Equal(tip, toolTip.GetToolTip(button));
            }
        }
    }
}
