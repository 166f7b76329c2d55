/*
 * Tests BootWSQLite against a temporary copy of the MyCars.db deployed with the tests, so writes
 * never change the shipped file. Value, which ClientRunTests also uses, reads one WServer key from
 * SysProfile.
 */
using System;
using System.Data;
using System.IO;
using Quaridor.EPu.Client;
using Xunit;

public class BootWSQLiteTests
{
    private static BootWSQLite CopyOfShippedDb()
    {
        // GetTempFileName creates an empty file, which is why the copy must allow overwrite.
        String sFile = Path.GetTempFileName();
        File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MyCars.db"), sFile, true);
        return new BootWSQLite(sFile);
    }

    internal static String Value(BootWSQLite vSqlite, String sKey)
    {
        String sError;
        DataTable dt = vSqlite.GetDataTable("select FValue from SysProfile where FGroup='WServer' and FKey='" + sKey + "'", out sError);
        Assert.Equal("", sError);
        // A missing key gives null, and any SQL error already fails the assertion above.
        return dt.Rows.Count == 0 ? null : Convert.ToString(dt.Rows[0]["FValue"]);
    }

    [Fact]
    public void GetDataTable_ReadsWServerRowsOfShippedDb()
    {
        BootWSQLite vSqlite = CopyOfShippedDb();
        // These are the shipped defaults; port 30003 is also the default port of FileServer.
        Assert.Equal("TCP", Value(vSqlite, "channel"));
        Assert.Equal("127.0.0.1", Value(vSqlite, "serverip"));
        Assert.Equal("30003", Value(vSqlite, "port"));
    }

    [Fact]
    public void ExeSqlCmdTrans_CommitsAllOrRollsBackAll()
    {
        BootWSQLite vSqlite = CopyOfShippedDb();
        String sError;
        Assert.True(vSqlite.ExeSqlCmdTrans(new String[] {
            "delete from SysProfile where FGroup='WServer' and FKey='serverip'",
            "insert into SysProfile(FGroup,FKey,FValue,FNote) values('WServer','serverip','10.0.0.1','')" }, out sError));
        Assert.Equal("", sError);
        Assert.Equal("10.0.0.1", Value(vSqlite, "serverip"));

        Assert.False(vSqlite.ExeSqlCmdTrans(new String[] {
            "delete from SysProfile where FGroup='WServer' and FKey='serverip'",
            "insert into NoSuchTable values(1)" }, out sError));
        Assert.Contains("NoSuchTable", sError);
        Assert.Equal("10.0.0.1", Value(vSqlite, "serverip"));
    }
}
