/*
 * Wraps MessageBox with a fixed caption: ShowMessage shows an OK box and returns once it is
 * closed, and ShowYesNoDialog returns true only when Yes is clicked.
 */
using System.Windows.Forms;

namespace EVREDOR.COM.PL.Services
{
    public static class DlgSrv
    {
        private const string DLG_TITLE = "LorriTo";

        public static void ShowMessage(string msg)
        {
            DialogResult dialogResult = MessageBox.Show(msg, DLG_TITLE);

        }

        public static bool ShowYesNoDialog(string question)
        {
            bool RC = false;
            DialogResult dialogResult = MessageBox.Show(question, DLG_TITLE, MessageBoxButtons.YesNo);
            if (dialogResult == DialogResult.Yes)
                RC = true;
            else
                RC = false;

            return RC;
        }
    }
}
