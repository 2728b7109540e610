/*
 * Shows modal messages and file or folder pickers for the add-in. Info, Warning, Error and
 * QuestionYesNo each build a Revit TaskDialog through GetTaskDiag, which fixes the caption and
 * footer. Each then sets an icon, text and buttons and calls Show, which blocks until the user
 * closes the dialog. The picker methods use Windows Forms dialogs for files and the Windows API
 * Code Pack picker for folders, and they report cancellation as false or an empty string instead
 * of throwing. The class keeps no state, and Instance returns one shared object.
 */
using Autodesk.Revit.UI;
using Microsoft.WindowsAPICodePack.Dialogs;
using System.IO;
using WinForms = System.Windows.Forms;

namespace QUAMEREX.SL
{
    /// <summary>
    /// 사용자에게 정보, 경고, 에러 메시지
    /// 처리하는 클래스
    /// </summary>
    public class RvtDlgSrv : IRvtDlgSrv
    {

        /// <summary>
        /// Created lazily under the lock in Instance.
        /// </summary>
        private static volatile RvtDlgSrv _appDlg;
        private static object sync = new object();

        public static IRvtDlgSrv Instance
        {
            get
            {
                lock (sync)
                {
                    if (_appDlg == null)
                    {
                        _appDlg = new RvtDlgSrv();
                    }
                }

                return _appDlg;
            }
        }

        public RvtDlgSrv()
        {
        }



        /// <summary>
        /// Every dialog gets the same fixed caption and an Id from its caller. TitleAutoPrefix is
        /// turned off so Revit shows the caption without its automatic prefix. The footer holds a
        /// link whose text depends on usePrefix, and every caller in this class keeps the default
        /// of true.
        /// </summary>
        private TaskDialog GetTaskDiag(string id,bool usePrefix =true)
        {
            TaskDialog td = new TaskDialog("CATCOM")
            {
                TitleAutoPrefix = false,
                Id = id
            };

            if (usePrefix)
                td.FooterText = "<a href='https://helpdesk.example/ticket/' target='_blank'>TCIX 오류보고(클릭)</a>";
            else
                td.FooterText = "<a href='https://helpdesk.example/ticket/' target='_blank'>기타 업무지원 문의(클릭)</a>";

            return td;
        }

        /// <summary>
        /// 사용자 정보메시지 처리
        /// </summary>
        /// <param name="msg">메시지</param> 
        public void Info(string msg)
        {
            // Both Info overloads pass this same Id to the dialog.
            const string proc = "80F8D9B4-63F6-40C6-ADEE-771F6C3AAE7F";
            var td = GetTaskDiag(proc);
            td.MainIcon = TaskDialogIcon.TaskDialogIconInformation;
            td.MainContent = msg;
            td.CommonButtons = TaskDialogCommonButtons.Ok;
            // The result is not used, since Ok is the only button.
            var tdResult = td.Show();

        }

        /// <summary>
        /// Shows msg as the main instruction and msg2 beneath it as content, whereas the
        /// single-argument Info puts its text only in the content.
        /// </summary>
        public void Info(string msg, string msg2)
        {
            const string proc = "80F8D9B4-63F6-40C6-ADEE-771F6C3AAE7F";
            var td = GetTaskDiag(proc);
            td.MainIcon = TaskDialogIcon.TaskDialogIconInformation;
            td.MainInstruction = msg;
            td.MainContent = msg2;
            td.CommonButtons = TaskDialogCommonButtons.Ok;
            var tdResult = td.Show();
        }

        /// <summary>
        /// 기능 수행 경고 내용을
        /// 사용자에게 알려주는 기능을 제공하는
        /// 메서드
        /// </summary>
        /// <param name="msg"></param>
        public void Warning(string msg)
        {
            const string proc = "01A1E2D8-D212-477F-8057-D988814688FD";
            var td = GetTaskDiag(proc);
            td.MainIcon = TaskDialogIcon.TaskDialogIconWarning;
            // Cleared explicitly so that only the content text is shown.
            td.MainInstruction = "";
            td.MainContent = msg;
            td.CommonButtons = TaskDialogCommonButtons.Ok;
            var tdResult = td.Show();
        }

        /// <summary>
        /// 오류 메시지 출력하는 메서드
        /// </summary>
        /// <param name="msg">메시지</param>
        public void Error(string msg)
        {
            const string proc = "94B8D88B-C80A-43F5-B968-34B1B9DC2DF1";
            var td = GetTaskDiag(proc);
            td.MainIcon = TaskDialogIcon.TaskDialogIconError;
            td.MainContent = msg;
            td.CommonButtons = TaskDialogCommonButtons.Ok;
            var tdResult = td.Show();
        }

        /// <summary>
        /// 수행하는 기능을 질문하고 그 답을 반환하는 메서드
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        public bool QuestionYesNo(string msg)
        {
            const string proc = "6175F5C4-3029-4069-B2F6-2C9DB6F0F79C";
            bool result = false;

            var td = GetTaskDiag(proc);
            td.MainIcon = TaskDialogIcon.TaskDialogIconNone;
            td.MainContent = msg;
            td.CommonButtons = TaskDialogCommonButtons.Yes | TaskDialogCommonButtons.No;
            // Show blocks until the user answers. Closing the dialog without choosing gives a
            // result other than Yes or No.
            TaskDialogResult tResult = td.Show();

            switch (tResult)
            {
                case TaskDialogResult.Yes:
                    result = true;
                    break;
                case TaskDialogResult.No:
                    result = false;
                    break;
                // Any such result counts as No, so the method returns true only for an explicit
                // Yes.
                default:
                    result = false;
                    break;
            }

            return result;
        }

        /// <summary>
        /// CheckFileExists is off, so the dialog accepts a typed name that does not exist. The
        /// FileInfo check below then returns false while still handing that name back in path. On
        /// cancel, path stays empty.
        /// </summary>
        public bool SelectFileDialog(out string path, string filter, string initDir = @"C:\")
        {
            path = string.Empty;

            var dlg = new WinForms.OpenFileDialog
            {
                ValidateNames = false,
                CheckFileExists = false,
                CheckPathExists = true,
                Multiselect = false,
                Filter = filter,
                InitialDirectory = initDir,
                RestoreDirectory = true
            };

            WinForms.DialogResult result = dlg.ShowDialog();

            if (result == WinForms.DialogResult.OK)
            {
                path = dlg.FileName;
                var di = new FileInfo(path);

                // False here means the chosen name points to no existing file, even though path is
                // already set.
                if (!di.Exists)
                    return false;
                else
                    return true;
            }
            else return false;
        }

        /// <summary>
        /// Returns the chosen full path, or an empty string when the user cancels. The file itself
        /// is not created here.
        /// </summary>
        public string SaveFileDialogShow(string filter, string initDir, string suggestedName)
        {
            string outputFilePath = string.Empty;

            var dialog = new WinForms.SaveFileDialog
            {
                InitialDirectory = initDir,
                ValidateNames = false,
                CheckFileExists = false,
                CheckPathExists = true,
                FileName = suggestedName,
                Filter = filter,
                RestoreDirectory = true
            };

            WinForms.DialogResult result = dialog.ShowDialog();

            if (result == WinForms.DialogResult.OK)
            {
                outputFilePath = dialog.FileName;
            }

            return outputFilePath;
        }


        public string SelectFolder(string initDir = @"C:\")
        {
            string result = string.Empty;

            // With IsFolderPicker set, FileName holds the chosen folder path rather than a file.
            CommonOpenFileDialog dlg = new CommonOpenFileDialog()
            {
                IsFolderPicker = true,
                InitialDirectory = initDir,
                Multiselect = false,
                RestoreDirectory = true,
                EnsurePathExists = true
            };


            CommonFileDialogResult dlgResult = dlg.ShowDialog();

            if (dlgResult == CommonFileDialogResult.Ok)
            {
                result = dlg.FileName;
            }

            // Empty string when the dialog is cancelled or closed.
            return result;
        }
    }
}
