/*
 * An error dialog for one exception. On load it saves a screenshot of the primary screen, plus a
 * text log holding the contents of Log/CIDAlive.txt when present and then the exception's full
 * text. Both files share one time-stamped base name in the Log folder. The dialog shows the
 * exception's Message, and the details button toggles a taller view with the full text.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

namespace Quaridor.EPu.Client
{
    public partial class FormErrNotes : Form
    {
        /// <summary>
        /// Set by the constructor and read by the load handler and bDetail_Click; a null exception
        /// is not handled.
        /// </summary>
        Exception _Err = null;
        public FormErrNotes(Exception ex)
        {
            InitializeComponent();
            _Err = ex;
        }

        private void bCls_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Any failure during capture or logging is swallowed, so the message is still shown.
        /// </summary>
        private void FormErrNotes_Load(object sender, EventArgs e)
        {
            try
            {
                int width = Screen.PrimaryScreen.Bounds.Width;
                int height = Screen.PrimaryScreen.Bounds.Height;
                Bitmap bmp = new Bitmap(width, height);
                using (Graphics g = Graphics.FromImage(bmp))
                {
                    g.CopyFromScreen(0, 0, 0, 0, new Size(width, height));

                    //全屏截屏存入文件
                    string dir_log = AppDomain.CurrentDomain.BaseDirectory + "Log";
                    if (!Directory.Exists(dir_log))
                    {
                        Directory.CreateDirectory(dir_log);
                    }
                    // The .Jpeg screenshot and the .txt log take this path with their own
                    // extensions.
                    dir_log = dir_log + "/Exks" + DateTime.Now.ToString("yyMMddHHmmssss");
                    bmp.Save(dir_log + ".Jpeg", System.Drawing.Imaging.ImageFormat.Jpeg);
                    String sCidAlive = "【未识别的小快手CID信息，可能EPuClientMain.dll文件没有更新】";
                    String sCidFB = AppDomain.CurrentDomain.BaseDirectory + "Log/CIDAlive.txt";
                    if (File.Exists(sCidFB))
                    {
                        FileStream objfs = new FileStream(sCidFB, FileMode.Open, FileAccess.Read);
                        StreamReader objsr = new StreamReader(objfs);
                        sCidAlive = objsr.ReadToEnd();
                        objsr.Close();
                        objfs.Close();
                    }

                    string sFileName = dir_log + ".txt";
                    // 创建一个 StreamWriter 类的实例
                    StreamWriter sw;
                    // 判断文件是否存在，如果不存在则创建，否则打开它在文件尾追加
                    if (File.Exists(sFileName))
                    {
                        sw = File.AppendText(sFileName);
                    }
                    else
                    {
                        sw = File.CreateText(sFileName);
                    }
                    // 开始写入日志数据
                    sw.WriteLine(sCidAlive + "\r\n" + _Err.ToString());
                    sw.Close();
                    sw.Dispose();
                }

            }
            catch { }

            // A height of 174 is the collapsed view with the detail box hidden.
            this.Height = 174;
            this.txtMsg.Text = _Err.Message;
        }

        private void bDetail_Click(object sender, EventArgs e)
        {
            // Toggles the view. A height above 200 means it is expanded, so it collapses back to
            // 174; otherwise it fills in the full exception text and grows to 500.
            if (this.Height > 200)
            {
                this.Height = 174;
            }
            else
            {
                this.txtBoxDetail.Text = this._Err.ToString();
                this.Height = 500;
            }
        }

    }
}
