/*
 * Shows FormErrNotes for a really thrown exception, so it carries a stack trace. It then checks
 * the message text, the details text after clicking bDetail, the grown height, and that a
 * Log\Exks*.txt file contains the full exception text.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Quaridor.EPu.Client;
using Xunit;

public class FormErrNotesTests
{
    [Fact]
    public void ShownForException_LogsItShowsMessageAndDetails()
    {
        Exception ex;
        try
        {
            // The Guid makes the message unique, so the log search matches only this run's entry.
            throw new InvalidOperationException("测试异常" + Guid.NewGuid());
        }
        catch (Exception e)
        {
            ex = e;
        }
        using (FormErrNotes vForm = new FormErrNotes(ex))
        {
            vForm.Show();
            Application.DoEvents();
            Assert.Equal(ex.Message, vForm.Controls.Find("txtMsg", true)[0].Text);
            ((Button)vForm.Controls.Find("bDetail", true)[0]).PerformClick();
            Assert.Equal(ex.ToString(), vForm.Controls.Find("txtBoxDetail", true)[0].Text);
            Assert.True(vForm.Height > 200);
        }
        String sLogPath = AppDomain.CurrentDomain.BaseDirectory + "Log";
        Assert.Contains(Directory.GetFiles(sLogPath, "Exks*.txt"), f => File.ReadAllText(f).Contains(ex.ToString()));
    }
}
