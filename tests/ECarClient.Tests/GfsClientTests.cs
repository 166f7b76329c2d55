/*
 * Checks WTextLogManager's plain and timed line formats and how Common.GetIpByHostName handles a
 * known and an unknown host name.
 */
using System;
using System.IO;
using Quaridor.FileExchangeService;
using Xunit;

public class GfsClientTests
{
    [Fact]
    public void WTextLogManager_AppendsLinesWithAndWithoutTime()
    {
        String sFile = Path.GetTempFileName();
        WTextLogManager vLog = new WTextLogManager(sFile);
        vLog.WriteTxtToFile("第一行");
        vLog.WriteTxtToFileWithTime("第二行");
        String[] Lines = File.ReadAllLines(sFile);
        Assert.Equal("第一行", Lines[0]);
        // A timed line is "yyyy-MM-dd HH:mm:ss===" followed by the text; the last line is checked
        // because lines are appended.
        Assert.Matches(@"^\d{4}-\d\d-\d\d \d\d:\d\d:\d\d===第二行$", Lines[Lines.Length - 1]);
        File.Delete(sFile);
    }

    [Fact]
    public void GetIpByHostName_ResolvesLocalhostAndReportsUnknownName()
    {
        String sError;
        Assert.Contains("127.0.0.1", Common.GetIpByHostName("localhost", out sError));
        Assert.Equal("", sError);
        // An unknown name gives an empty result and an error message naming the host.
        Assert.Empty(Common.GetIpByHostName("no-such-host.invalid", out sError));
        Assert.Contains("no-such-host.invalid", sError);
    }
}
