using System.Windows.Forms;
using EVREDOR.COM.PL.Services;

namespace QUAMEREX.Tests;

public class ServicesTests
{
    private static string AssemblyDirectory(Type type) => Path.GetDirectoryName(new Uri(type.Assembly.CodeBase).LocalPath);

    [Fact]
    public void IniValuesAreReadFromTekenIniBesideTheAssemblyFolder()
    {
        string common = Path.Combine(Directory.GetParent(AssemblyDirectory(typeof(INIIOSrv))).FullName, "Common");
        string ini = Path.Combine(common, "Teken.ini");
        Directory.CreateDirectory(common);
        File.WriteAllText(ini, "; versions\n[Version]\nRevitProductVersion=2024\nAutoCADProductVersion = 2025\n"
            + "[Client]\nName=Ωmega Ltd\nLong=" + new string('x', 300) + "\n");
        try
        {
            Assert.Equal("2024", INIIOSrv.Instance.GetRvtAppVer());
            Assert.Equal("2025", INIIOSrv.Instance.GetCadAppVer());
            Assert.Equal("Ωmega Ltd", INIIOSrv.Instance.GetInfo("client", "name"));
            Assert.Equal(254, INIIOSrv.Instance.GetInfo("Client", "Long").Length);
            Assert.Equal("", INIIOSrv.Instance.GetInfo("Client", "Missing"));
            Assert.Equal("", INIIOSrv.Instance.GetInfo("Missing", "Name"));
        }
        finally
        {
            File.Delete(ini);
        }
        Assert.Equal("", INIIOSrv.Instance.GetRvtAppVer());
    }

    [Fact]
    public void LoggedMessageLandsInAppLogBesideTheAssembly()
    {
        string message = "log test " + Guid.NewGuid();
        LogSrv.Instance.Log.Info(message);

        string logFile = Path.Combine(AssemblyDirectory(typeof(LogSrv)), "Logs", "AppLog.txt");
        using var reader = new StreamReader(new FileStream(logFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite));
        Assert.Contains("[INFO ] - " + message, reader.ReadToEnd());
    }

    /// <summary>
    /// Answers the message box that show opens, from a timer on the same message loop.
    /// </summary>
    private static T Answer<T>(DialogResult answer, Func<T> show)
    {
        using var timer = new System.Windows.Forms.Timer { Interval = 200 };
        timer.Tick += (s, e) =>
        {
            Form box = Application.OpenForms.Cast<Form>().FirstOrDefault();
            if (box != null)
            {
                timer.Stop();
                box.DialogResult = answer;
            }
        };
        timer.Start();
        return show();
    }

    [Fact]
    public void MessageBoxesReturnTheAnswer()
    {
        Assert.True(Answer(DialogResult.Yes, () => DlgSrv.ShowYesNoDialog("Continue?")));
        Assert.False(Answer(DialogResult.No, () => DlgSrv.ShowYesNoDialog("Continue?")));
        Assert.True(Answer(DialogResult.OK, () => { DlgSrv.ShowMessage("Done"); return true; }));
    }
}
