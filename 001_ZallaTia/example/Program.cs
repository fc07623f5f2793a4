using System;
using System.Windows.Forms;

namespace ZallaTia.Example
{
    /// <summary>
    /// Opens the ZallaTia dialogs the way a host program does: with a feature name and the path of
    /// its RTF description on the command line, the feature documentation; without, the release
    /// notes.
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            using Form dialog = args.Length >= 2 ? new dlg_FeatureDoc(args[0], args[1]) : new dlg_ReleaseNotes();
            dialog.ShowDialog();
        }
    }
}
