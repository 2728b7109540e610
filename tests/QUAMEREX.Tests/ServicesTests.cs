/*
 * Tests the INI, messenger, logging and dialog services against real files, the console and
 * WinForms message boxes. Both INI tests write Teken.ini into a Common folder beside the parent of
 * the assembly folder and delete it afterwards. The messenger test also writes a fixed
 * AdrMap.config that names a temporary Bin folder holding a copied messenger DLL.
 */
using System.Windows.Forms;
using EVREDOR.COM.PL.Services;
using QUAMEREX.Utils;

namespace QUAMEREX.Tests;

public class ServicesTests
{
    private static string AssemblyDirectory(Type type) => Path.GetDirectoryName(new Uri(type.Assembly.CodeBase).LocalPath);
    /// <summary>
    /// Common is a sibling of the folder that holds the INIIOSrv assembly.
    /// </summary>
    private static string Common => Path.Combine(Directory.GetParent(AssemblyDirectory(typeof(INIIOSrv))).FullName, "Common");

    [Fact]
    public void IniValuesAreReadFromTekenIniBesideTheAssemblyFolder()
    {
        string ini = Path.Combine(Common, "Teken.ini");
        Directory.CreateDirectory(Common);
        // The content covers a comment line, spaces around "=", a non-ASCII value and a
        // 300-character value.
        File.WriteAllText(ini, "; versions\n[Version]\nRevitProductVersion=2024\nAutoCADProductVersion = 2025\n"
            + "[Client]\nName=Ωmega Ltd\nLong=" + new string('x', 300) + "\n");
        try
        {
            Assert.Equal("2024", INIIOSrv.Instance.GetRvtAppVer());
            Assert.Equal("2025", INIIOSrv.Instance.GetCadAppVer());
            // Section and key lookup ignore case here.
            Assert.Equal("Ωmega Ltd", INIIOSrv.Instance.GetInfo("client", "name"));
            // A 300-character value comes back cut to 254 characters.
            Assert.Equal(254, INIIOSrv.Instance.GetInfo("Client", "Long").Length);
            Assert.Equal("", INIIOSrv.Instance.GetInfo("Client", "Missing"));
            Assert.Equal("", INIIOSrv.Instance.GetInfo("Missing", "Name"));
        }
        finally
        {
            File.Delete(ini);
        }
        // Once the file is gone the version reads as empty, so values are read again on each call
        // and not kept from earlier.
        Assert.Equal("", INIIOSrv.Instance.GetRvtAppVer());
    }

    /// <summary>
    /// Shares Teken.ini with the test above, so both stay in this class and never run at once.
    /// </summary>
    [Fact]
    public void ClientMessageReachesTheMessengerThatAdrMapConfigNames()
    {
        string ini = Path.Combine(Common, "Teken.ini");
        string config = @"C:\tcadconfig\TMessenger\2024\AdrMap.config";
        string root = Path.Combine(Path.GetTempPath(), "messenger-" + Guid.NewGuid());
        // The DLL sits under Bin\Common\TMessenger, a sibling of the Bin\2024 folder that the
        // config names.
        string dll = Path.Combine(root, "Bin", "Common", @"TMessenger\TMessengerEntry.dll");
        Directory.CreateDirectory(Path.GetDirectoryName(dll));
        Directory.CreateDirectory(Common);
        File.Copy(Path.Combine(AssemblyDirectory(typeof(ServicesTests)), "TMessengerEntry.dll"), dll);
        File.WriteAllText(ini, "[Version]\nRevitProductVersion=2024\n");
        File.WriteAllText(config, Path.Combine(root, "Bin", "2024") + "\n");
        TextWriter console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try
        {
            MsgHelper.SendClientMsg("Quantities updated");
            File.Delete(config);
            // With the config deleted, this message must not reach the output; the final assertion
            // expects only the first line.
            MsgHelper.SendClientMsg("No messenger");
        }
        finally
        {
            Console.SetOut(console);
            File.Delete(ini);
            File.Delete(config);
            Directory.Delete(root, true);
        }
        Assert.Equal("Quantities updated" + Environment.NewLine, output.ToString());
    }

    [Fact]
    public void LoggedMessageLandsInAppLogBesideTheAssembly()
    {
        string message = "log test " + Guid.NewGuid();
        LogSrv.Instance.Log.Info(message);

        string logFile = Path.Combine(AssemblyDirectory(typeof(LogSrv)), "Logs", "AppLog.txt");
        // ReadWrite sharing lets the file be read while the logger still holds it open.
        using var reader = new StreamReader(new FileStream(logFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite));
        Assert.Contains("[INFO ] - " + message, reader.ReadToEnd());

        // The events kept in memory stay bounded however long the process logs.
        var memory = log4net.LogManager.GetRepository().GetAppenders().OfType<log4net.Appender.MemoryAppender>().Single();
        for (int i = 0; i < 1100; i++)
            LogSrv.Instance.Log.Debug(message);
        // After 1100 writes the memory appender holds between 1 and 1000 events.
        Assert.InRange(memory.GetEvents().Length, 1, 1000);
    }

    /// <summary>
    /// Answers the message box that show opens, from a timer on the same message loop.
    /// </summary>
    private static T Answer<T>(DialogResult answer, Func<T> show)
    {
        // The WinForms timer ticks on the message loop that the modal box runs, so it can reach
        // the open form.
        using var timer = new System.Windows.Forms.Timer { Interval = 200 };
        timer.Tick += (s, e) =>
        {
            Form box = Application.OpenForms.Cast<Form>().FirstOrDefault();
            if (box != null)
            {
                // The timer stops at the first open form, so it answers only once.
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
        // ShowMessage returns nothing, so the lambda returns true just to fit Answer's signature.
        Assert.True(Answer(DialogResult.OK, () => { DlgSrv.ShowMessage("Done"); return true; }));
    }
}
