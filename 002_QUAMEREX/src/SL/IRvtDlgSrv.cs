/*
 * Interface for user dialogs: info, warning and error messages, a yes/no question, and folder and
 * file pickers. SelectFileDialog returns success as a bool and hands back the chosen path through
 * its out parameter.
 */
namespace QUAMEREX.SL
{
    public interface IRvtDlgSrv
    {
        void Info(string msg);
        void Info(string msg, string msg2);
        void Warning(string msg); 
        void Error(string msg);

        bool QuestionYesNo(string msg);
        string SelectFolder(string initDir = @"C:\");
        string SaveFileDialogShow(string filter, string initDir , string suggestedName);
        bool SelectFileDialog(out string path, string filter, string initDir = @"C:\");
    }
}
