/*
 * Each test gets a fresh temporary root holding a publish folder, which is the client build output
 * plus ECarClientMain.dll, and a client folder, which is a plain copy of that output. Each test
 * also gets a free loopback port. RunClient writes a server address and that port into the
 * client's MyCars.db and serves the publish folder with FileServer.exe. It then runs
 * ECarClient.exe under mono until it exits and returns what the client printed. The tests check
 * which files reached the client folder, the values saved back into MyCars.db, and whether
 * CEPLogin printed its handover line. Dispose deletes the whole root.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using Quaridor.EPu.Client;
using Xunit;

// 像用户一样运行构建好的客户端：客户端输出的副本，升级服务器替身在空闲的回环端口上发布客户端输出和ECarClientMain.dll
public class ClientRunTests : IDisposable
{
    /// <summary>
    /// The client output folder comes from an assembly metadata entry named ClientOutput; First
    /// throws if no such entry exists.
    /// </summary>
    private static readonly String _CLIENT_OUTPUT = typeof(ClientRunTests).Assembly.GetCustomAttributes<AssemblyMetadataAttribute>().First(a => a.Key == "ClientOutput").Value;
    private static readonly String _TEST_OUTPUT = AppDomain.CurrentDomain.BaseDirectory;

    /// <summary>
    /// The Guid suffix keeps the folders of separate test instances apart.
    /// </summary>
    private readonly String _Root = Path.Combine(Path.GetTempPath(), "ECarClientRun" + Guid.NewGuid().ToString("N"));
    private readonly String _PublishPath;
    private readonly String _ClientPath;
    private readonly int _Port;

    public ClientRunTests()
    {
        _PublishPath = Path.Combine(_Root, "publish");
        _ClientPath = Path.Combine(_Root, "client");
        CopyFiles(_CLIENT_OUTPUT, _PublishPath);
        File.Copy(Path.Combine(_TEST_OUTPUT, "ECarClientMain.dll"), Path.Combine(_PublishPath, "ECarClientMain.dll"));
        CopyFiles(_CLIENT_OUTPUT, _ClientPath);
        // Port 0 lets the system choose a free port. The listener is stopped right away so the
        // server process can bind that port.
        TcpListener vFree = new TcpListener(IPAddress.Loopback, 0);
        vFree.Start();
        _Port = ((IPEndPoint)vFree.LocalEndpoint).Port;
        vFree.Stop();
    }

    public void Dispose()
    {
        Directory.Delete(_Root, true);
    }

    private static void CopyFiles(String sFrom, String sTo)
    {
        Directory.CreateDirectory(sTo);
        // Only top-level files are copied, not subfolders.
        foreach (String sFile in Directory.GetFiles(sFrom))
        {
            String sNew = Path.Combine(sTo, Path.GetFileName(sFile));
            File.Copy(sFile, sNew);
            // The write time is set explicitly so that the copy carries the same timestamp as its
            // source.
            File.SetLastWriteTime(sNew, File.GetLastWriteTime(sFile));
        }
    }

    private static Process Start(String sExe, String sArgs, String sDir)
    {
        ProcessStartInfo vInfo = new ProcessStartInfo("mono", "\"" + sExe + "\" " + sArgs);
        vInfo.WorkingDirectory = sDir;
        vInfo.UseShellExecute = false;
        // Standard output is redirected so RunClient can read the server's startup line and the
        // client's output.
        vInfo.RedirectStandardOutput = true;
        // MONO_IOMAP=all makes Mono map backslashes and ignore case in file paths.
        vInfo.EnvironmentVariables["MONO_IOMAP"] = "all";
        return Process.Start(vInfo);
    }

    private BootWSQLite LocalDb()
    {
        return new BootWSQLite(Path.Combine(_ClientPath, "MyCars.db"));
    }

    private String Saved(String sKey)
    {
        return BootWSQLiteTests.Value(LocalDb(), sKey);
    }

    // 本地MyCars.db指向sServerIP和服务器端口，运行客户端直到结束(用xdotool点击它弹出的提示框的OK)，返回客户端的输出
    private String RunClient(String sServerIP)
    {
        String sError;
        // Passing sError as the assertion message shows the SQLite error if an update fails.
        Assert.True(LocalDb().ExeSqlCmdTrans(new String[] {
            "update SysProfile set FValue='" + sServerIP + "' where FGroup='WServer' and FKey='serverip'",
            "update SysProfile set FValue='" + _Port + "' where FGroup='WServer' and FKey='port'" }, out sError), sError);

        Process vServer = Start(Path.Combine(_TEST_OUTPUT, "FileServer.exe"), "\"" + _PublishPath + "\" " + _Port, _Root);
        try
        {
            // FileServer prints its line only after its channel is registered, so reading it keeps
            // the client from connecting before the server listens.
            vServer.StandardOutput.ReadLine();
            Process vClient = Start(Path.Combine(_ClientPath, "ECarClient.exe"), "", _ClientPath);
            Stopwatch vWatch = Stopwatch.StartNew();
            bool bExited;
            // The loop polls once a second and stops when the client exits or after 60000 ms. In
            // each round it clicks any window titled exactly OK at offset 5,5 within that window,
            // so message boxes the client shows do not stall it.
            while (!(bExited = vClient.WaitForExit(1000)) && vWatch.ElapsedMilliseconds < 60000)
            {
                ProcessStartInfo vClick = new ProcessStartInfo("xdotool", "search --name ^OK$ mousemove --window %1 5 5 click 1");
                vClick.UseShellExecute = false;
                Process.Start(vClick).WaitForExit();
            }
            if (!bExited)
            {
                // A client still running after the limit is killed so it cannot outlive the test;
                // the assertion below then fails.
                vClient.Kill();
            }
            Assert.True(bExited, "ECarClient.exe did not finish");
            return vClient.StandardOutput.ReadToEnd();
        }
        finally
        {
            // The server is killed in finally, so it stops even when an assertion above fails.
            vServer.Kill();
        }
    }

    private void AssertHandedOver(String sOutput)
    {
        Assert.Contains("CEPLogin.OnCallLoginUI TCP 127.0.0.1 " + _Port, sOutput);
        Assert.Equal("127.0.0.1", Saved("serverip"));
    }

    [Fact]
    public void UpdatesFilesAndHandsOverToMainClient()
    {
        String sBig = Path.Combine("data", "big.bin");
        Directory.CreateDirectory(Path.Combine(_PublishPath, "data"));
        // The file holds 150843 random bytes. The fixed seed 7 makes the content the same on every
        // run, and the data subfolder makes the client create a save directory.
        byte[] Bytes = new byte[3 * 50240 + 123];
        new Random(7).NextBytes(Bytes);
        File.WriteAllBytes(Path.Combine(_PublishPath, sBig), Bytes);
        // A fixed write time is set so that the copy's timestamp can be compared below; format "s"
        // compares to the second.
        File.SetLastWriteTime(Path.Combine(_PublishPath, sBig), new DateTime(2020, 1, 2, 3, 4, 5));
        // Stray.dll exists only in the client folder, and the test expects the update to delete
        // it.
        File.WriteAllText(Path.Combine(_ClientPath, "Stray.dll"), "");
        //服务器列出但读不出的文件(指向不存在文件的链接)
        Process.Start("ln", "-s \"" + Path.Combine(_Root, "missing") + "\" \"" + Path.Combine(_PublishPath, "Unreadable.dat") + "\"").WaitForExit();

        AssertHandedOver(RunClient("127.0.0.1"));

        foreach (String sName in new String[] { "ECarClientMain.dll", sBig })
        {
            Assert.Equal(File.ReadAllBytes(Path.Combine(_PublishPath, sName)), File.ReadAllBytes(Path.Combine(_ClientPath, sName)));
            Assert.Equal(File.GetLastWriteTime(Path.Combine(_PublishPath, sName)).ToString("s"), File.GetLastWriteTime(Path.Combine(_ClientPath, sName)).ToString("s"));
        }
        // The port used by the run must be saved back into MyCars.db.
        Assert.Equal(_Port.ToString(), Saved("port"));
        Assert.False(File.Exists(Path.Combine(_ClientPath, "Stray.dll")));
        Assert.False(File.Exists(Path.Combine(_ClientPath, "Unreadable.dat")));
        // GfsClient.dll is present in both folders with equal content and time, and it must
        // remain.
        Assert.True(File.Exists(Path.Combine(_ClientPath, "GfsClient.dll")));
    }

    [Fact]
    public void SavedServerNotAnswering_FallsBackToConfiguredNameAndSavesItsAddress()
    {
        AssertHandedOver(RunClient("old-server.invalid"));
    }

    [Fact]
    public void ServerAnswersError_KeepsLocalFilesAndDoesNotHandOver()
    {
        // Without the publish folder, FileServer answers the file list with a message that starts
        // with "err". The test then expects no handover and the local files left in place.
        Directory.Delete(_PublishPath, true);

        Assert.DoesNotContain("CEPLogin", RunClient("127.0.0.1"));
        Assert.True(File.Exists(Path.Combine(_ClientPath, "GfsClient.dll")));
    }
}
