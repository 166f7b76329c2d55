/*
 * Starts the Windows Forms message loop with FormCalleBoot as the main form and sends unhandled
 * UI-thread exceptions to FormErrNotes.
 */
using System;
using System.Threading;
using System.Windows.Forms;

namespace Quaridor.EPu.Client
{
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // The handler is attached before Run so that exceptions raised by the first form are
            // caught too.
            Application.ThreadException += Application_ThreadException;
            Application.Run(new FormCalleBoot());
        }

        //界面线程未处理的异常交给错误提示窗体
        private static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
        {
            // The dialog blocks until it is closed, and then the message loop goes on.
            new FormErrNotes(e.Exception).ShowDialog();
        }
    }
}
