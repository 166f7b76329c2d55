/*
 * Shows a borderless splash window, finds a reachable master server, updates the client's local
 * files from it over .NET Remoting, and then opens the login UI from the main client assembly. On
 * Shown it reads channel, IP and port from the SysProfile table of the local SQLite file and
 * probes the stored server with one remote call. If the probe fails or no IP is stored, it
 * resolves the configured host name instead. OnConnectingServer then starts OnConnectingThread on
 * a worker thread and pumps UI messages until the worker sets _Is_FILE_UPDATE_OVER. The worker
 * calls OnDownBaseFilesFromFileServer, which passes its control updates back to the UI thread
 * through Invoke. Only when the update status ends as 1 is the resolved IP written back to SQLite
 * and the login type created by reflection.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Quaridor.FileExchangeService;
using System.Runtime.InteropServices;
using System.IO;
using ECarClient.Properties;
using System.Threading;
using System.Reflection;

namespace Quaridor.EPu.Client
{
    public partial class FormCalleBoot : Form
    {

        //窗体拖放所需代码
        [DllImport("user32.dll")]
        public static extern bool ReleaseCapture();
        /// <summary>
        /// Used with ReleaseCapture in picBox_MouseDown so the window, which has no border or title
        /// bar, can be dragged by its picture.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern bool SendMessage(IntPtr hwnd, int wMsg, int wParam, int lParam);
        /// <summary>
        /// SC_MOVE + HTCAPTION gives 0xF012, which makes Windows start a move loop as if the
        /// caption bar had been grabbed.
        /// </summary>
        public const int WM_SYSCOMMAND = 0x112;
        public const int SC_MOVE = 0xF010;
        public const int HTCAPTION = 0x0002;
        /// <summary>
        /// Names the local settings database. The download loop also skips any listed file with
        /// this name, compared case-insensitively, so a server copy never overwrites local
        /// settings.
        /// </summary>
        private const string CLIENT_LOCAL_SQLITE_FILE_NAME = "MyCars.db";
        /// <summary>
        /// Number of bytes requested per OnGetFileBytes call. For example, a 120000-byte file is
        /// fetched as 50240 + 50240 + 19520 bytes in three calls.
        /// </summary>
        private const int ONE_TRANC_BYTE_COUNT = 50240;
        /// <summary>
        /// Created in FormCalleBoot_Shown only when the database file exists. OnConnectingServer
        /// later uses it to store the server IP that worked.
        /// </summary>
        private BootWSQLite _Sqlite = null;

        /// <summary>
        /// Host name resolved when no stored server IP works. It comes from the MasterDomainName
        /// app setting, with a literal fallback when that key is absent.
        /// </summary>
        private string _MASTER_DOMAIN_NAME_URL = System.Configuration.ConfigurationManager.AppSettings["MasterDomainName"] ?? "203.0.113.10";
        /// <summary>
        /// An empty string means there is no usable server yet. FormCalleBoot_Shown and
        /// OnConnectingServer both test for it.
        /// </summary>
        private string _MASTER_IP = "";
        private string _MASTER_CHANNEL = "TCP";
        private int _MASTER_PORT = 30003;

        //自动升级
        public static string _FileUpdateServerInfo = "";
        /// <summary>
        /// Update status: 0 means reset or running, -1 means failed, 1 means succeeded.
        /// OnConnectingServer goes on to the login UI only when the value is 1.
        /// </summary>
        private int _Is_FILE_UPDATE_OK = 0;
        /// <summary>
        /// Set to true in the worker's finally block. OnConnectingServer loops until it is true, so
        /// it must be cleared before the worker starts.
        /// </summary>
        private bool _Is_FILE_UPDATE_OVER = false;


        public FormCalleBoot()
        {
            InitializeComponent();
        }

        #region EVENT

        /// <summary>
        /// Replaces the designer image with boot.jpg from the application folder when that file
        /// exists. Any failure while loading it is swallowed, so the built-in image stays.
        /// </summary>
        private void FormCalleBoot_Load(object sender, EventArgs e)
        {
            lMessage.Text = "正在启动系统，请稍等... ...";
            // Switches off WinForms cross-thread access checks for the whole process.
            Control.CheckForIllegalCrossThreadCalls = false;
            try
            {
                String sImageFileName = AppDomain.CurrentDomain.BaseDirectory + "boot.jpg";
                if (File.Exists(sImageFileName))
                {
                    Image vImage = Image.FromFile(sImageFileName);
                    this.picBox.Image = vImage;

                    this.picBox.BackgroundImageLayout = ImageLayout.None;

                    // Blocks the UI thread for two seconds, but only when the custom image was
                    // loaded.
                    Thread.Sleep(2000);
                }
            }
            catch { }

            this.Refresh();
        }


        /// <summary>
        /// Runs once the form is visible. It reads the settings, probes the stored server, falls
        /// back to DNS, and then hands off to OnConnectingServer.
        /// </summary>
        private void FormCalleBoot_Shown(object sender, EventArgs e)
        {
            //begin check update

            lMessage.Text = "正在读取服务器参数，请稍等... ...";
            // Refresh repaints at once, because everything below runs on the UI thread without
            // pumping messages until OnConnectingServer starts its loop.
            this.Refresh();

            try
            {
                String sLocalDBFileName = AppDomain.CurrentDomain.BaseDirectory + CLIENT_LOCAL_SQLITE_FILE_NAME;
                if (File.Exists(sLocalDBFileName))
                {
                    _Sqlite = new BootWSQLite(sLocalDBFileName);
                    String sError = "";
                    DataTable dt;
                    // Reads only rows in group WServer. Their keys are matched case-insensitively
                    // below, and unknown keys are ignored.
                    String sSql = "select FKEY,FValue from SysProfile where FGroup='WServer'";
                    dt = _Sqlite.GetDataTable(sSql, out sError);
                    // GetDataTable reports failure through sError rather than by throwing. When
                    // sError is not empty, dt is not read and the defaults stay in place.
                    if (sError != "")
                    {
                        MessageBox.Show("读取本地服务器配置参数失败：" + sError, "系统提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                    else
                    {
                        String sKey = "";
                        String sValue = "";
                        for (int i = 0; i < dt.Rows.Count; i++)
                        {
                            sKey = Convert.ToString(dt.Rows[i]["FKEY"]);
                            sValue = Convert.ToString(dt.Rows[i]["FValue"]);
                            switch (sKey.ToLower())
                            {
                                case "channel":
                                    _MASTER_CHANNEL = sValue;
                                    break;
                                case "serverip":
                                    _MASTER_IP = sValue;
                                    break;
                                case "port":
                                    // int.Parse throws on a non-numeric port. That exception goes
                                    // to the outer catch, which shows it, and the DNS step below
                                    // still runs if no IP was set.
                                    _MASTER_PORT = int.Parse(sValue);
                                    break;
                            }
                        }
                    }

                    try
                    {
                        String sFileUpdateServerInfo = _MASTER_CHANNEL + "://" + _MASTER_IP + ":" + _MASTER_PORT + "/" + EPTools.EPU_MASTER_SERVICE_SOAP_NAME;
                        lMessage.Text = "正在连接云端服务器，请稍等... ...";
                        // Only the last dot-separated part of the IP is shown. For example, an IP
                        // ending in ".25" is displayed as [25].
                        if (_MASTER_IP.LastIndexOf('.') > 0)
                        {
                            lMessage.Text = "正在连接云端服务器[" + _MASTER_IP.Substring(_MASTER_IP.LastIndexOf('.') + 1) + "]，请稍等... ...";
                        }
                        this.Refresh();

                        // Activator.GetObject only builds a remoting proxy; the OnGetFileDownList
                        // call is the real reachability test. Any exception clears _MASTER_IP so
                        // that the DNS fallback below runs.
                        ISendFile svrMaster = (ISendFile)Activator.GetObject(typeof(ISendFile), sFileUpdateServerInfo);
                        svrMaster.OnGetFileDownList("");
                    }
                    catch
                    {
                        _MASTER_IP = "";
                        lMessage.Text = "上次连接的云服务器不可用，系统将重新解析新云服务器，请稍等...";
                        this.Refresh();
                    }
                }
                else
                {
                    // With the database missing, _MASTER_IP is still empty, so control falls
                    // through to DNS resolution.
                    MessageBox.Show("当前客户端缺少必要的文件[MyCars.db]，请咨询客服，谢谢！", "系统提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("读取客户端配置参数异常：" + ex.ToString(), "系统提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }


            //进行域名解析
            if (_MASTER_IP == "")
            {
                String sError = "";
                // GetIpByHostName returns resolver errors in sError instead of throwing.
                List<String> IPList = EPTools.GetIpByHostName(_MASTER_DOMAIN_NAME_URL, out sError);
                if (sError != "")
                {
                    MessageBox.Show("无法解析服务器[" + _MASTER_DOMAIN_NAME_URL + "]，请检查网络是否正常或暂时关闭360防火墙！", "系统提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    for (int i = 0; i < IPList.Count; i++)
                    {
                        String sIPStr = IPList[i];
                        // Picks the first address that has exactly four dot-separated parts, so
                        // colon-only IPv6 forms are passed over. For a result list [IPv6 address,
                        // IPv4 address], the IPv4 one is taken.
                        if (sIPStr.Split(new Char[] { '.' }).Length == 4)
                        {
                            _MASTER_IP = sIPStr;
                            break;
                        }
                    }

                    if (_MASTER_IP == "")
                    {
                        MessageBox.Show("未能从域名解析出服务器地址，请暂时关闭360防火墙检查或网络是否可以正常上网！", "系统提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }

            // With no IP from either source, the form closes and nothing more is attempted.
            if (_MASTER_IP == "")
            {
                this.Close();
                return;
            }
            else
            {
                _Is_FILE_UPDATE_OK = 0;
                OnConnectingServer();
            }
        }

        /// <summary>
        /// Runs on the UI thread. It starts the update worker, waits for it, then on success saves
        /// the IP and loads the login type from the main client assembly.
        /// </summary>
        private void OnConnectingServer()
        {
            if (_MASTER_CHANNEL.Trim() == "" || _MASTER_IP.Trim() == "")
            {
                //未找到通讯信道或服务器IP
                MessageBox.Show("未找到配置的服务器地址和通讯信道，请检查！", "系统提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                this.Close();
            }
            this.Cursor = Cursors.WaitCursor;
            _Is_FILE_UPDATE_OVER = false;
            Thread t = new Thread(new ThreadStart(OnConnectingThread));
            // A background thread does not keep the process alive if the application exits while
            // it is running.
            t.IsBackground = true;
            t.Start();
            while (_Is_FILE_UPDATE_OVER == false)
            {
                // The worker's Invoke calls block until the UI thread handles them. Pumping
                // messages here lets them run; a plain wait would leave both threads stuck.
                Application.DoEvents();
            }
            this.Cursor = Cursors.Default;
            // Status 1 is set only by OnConnectingThread when OnDownBaseFilesFromFileServer
            // returned true.
            if (_Is_FILE_UPDATE_OK == 1)
            {
                //更新服务器地址字段
                String sError = "";
                List<String> CmdList = new List<string>();
                // A delete followed by an insert in one transaction replaces the serverip row
                // whether or not it existed. Single quotes are doubled for the SQL literal, so a'b
                // becomes a''b.
                String sSql = "delete from SysProfile where FGroup='WServer' and FKey='serverip'";
                CmdList.Add(sSql);
                sSql = "insert into SysProfile(FGroup,FKey,FValue,FNote)  values('WServer','serverip','" + _MASTER_IP.Replace("'", "''") + "','')";
                CmdList.Add(sSql);
                // A failed save only shows a warning; the login UI is still launched.
                bool bRet = _Sqlite.ExeSqlCmdTrans(CmdList.ToArray(), out sError);
                if (sError != "")
                {
                    MessageBox.Show("保存已解析的服务器地址参数失败：" + sError, "系统提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }

                this.Visible = false;
                this.Refresh();

                String clientLocalMainFileName = Application.StartupPath + "\\ECarClientMain.dll";
                if (File.Exists(clientLocalMainFileName))
                {
                    String sClassName = "Quaridor.EPu.Client.CEPLogin";
                    Assembly vAs;
                    // Loads the assembly from the startup folder, looks up the login class by its
                    // full name, and creates it through its parameterless constructor. It is then
                    // used as IEPLogin, receiving the channel, IP and port.
                    vAs = Assembly.LoadFrom(clientLocalMainFileName);
                    Type vType = vAs.GetType(sClassName);
                    // Assembly.GetType(string) returns null rather than throwing when the type is
                    // absent.
                    if (vType == null)
                    {
                        MessageBox.Show("未能获取[" + sClassName + "]的客户端对象界面元素数据(" + clientLocalMainFileName + "),请联系系统管理员！", "系统提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        this.Close();
                        return;
                    }
                    IEPLogin IEPLoginObj = (IEPLogin)Activator.CreateInstance(vType);
                    IEPLoginObj.OnCallLoginUI(_MASTER_CHANNEL, _MASTER_IP, _MASTER_PORT);
                }
                else
                {
                    MessageBox.Show("客户端缺少核心文件ECarClientMain.dll,请联系系统管理员！", "系统提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            // Reached after the login call returns, after a failed update, or when the core
            // assembly is missing.
            this.Close();
        }

        /// <summary>
        /// Worker-thread body. Every control access goes through Invoke, and the final status is
        /// decided here from the download method's return value.
        /// </summary>
        private void OnConnectingThread()
        {
            _Is_FILE_UPDATE_OVER = false;
            _Is_FILE_UPDATE_OK = 0;
            //窗体控件只在界面线程中访问
            this.Invoke((MethodInvoker)delegate
            {
                lMessage.Text = "正在连接云端服务器，请稍等... ...";
                if (_MASTER_IP.LastIndexOf('.') > 0)
                {
                    lMessage.Text = "正在连接云端服务器[" + _MASTER_IP.Substring(_MASTER_IP.LastIndexOf('.') + 1) + "]，请稍等... ...";
                }
                this.Refresh();
            });

            //解析云服务器进行升级
            try
            {
                // Stored as "channel|ip|port", for example "TCP|<ip>|30003", which
                // OnDownBaseFilesFromFileServer splits back apart at '|'.
                _FileUpdateServerInfo = _MASTER_CHANNEL + "|" + _MASTER_IP + "|" + _MASTER_PORT;
                _Is_FILE_UPDATE_OK = -1;
                // The return value alone decides the final status, overwriting whatever the callee
                // wrote to _Is_FILE_UPDATE_OK.
                if (!OnDownBaseFilesFromFileServer(_FileUpdateServerInfo))
                {
                    _Is_FILE_UPDATE_OK = -1;
                }
                else
                {
                    _Is_FILE_UPDATE_OK = 1;
                }
            }
            catch (Exception ex)
            {
                this.Invoke((MethodInvoker)delegate { MessageBox.Show("客户端自动升级发生异常：" + ex.ToString(), "系统提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation); });
                _Is_FILE_UPDATE_OK = -1;
            }
            finally
            {
                // Runs on every path, so the waiting loop in OnConnectingServer always ends, even
                // after an exception.
                _Is_FILE_UPDATE_OVER = true;
            }

        }

        #endregion

        /// <summary>
        /// Gets a comma-separated list of entries shaped "serverPath|name|saveDir|size|lastWrite".
        /// It downloads each file that is missing locally or has an older local timestamp, in
        /// chunks, into a "~"-prefixed temp file. The temp file then replaces the local file.
        /// Afterwards it deletes top-level DLLs that are not named by a root-folder entry. It
        /// returns true only after finishing the whole list without an exception. A single failed
        /// download is logged and its temp file deleted, but that alone does not make the result
        /// false.
        /// </summary>
        private Boolean OnDownBaseFilesFromFileServer(String sFileUpdateServerInfo)
        {
            Boolean bOk = false;
            _Is_FILE_UPDATE_OK = 0;
            if (sFileUpdateServerInfo.Trim() == "")
            {
                this.Invoke((MethodInvoker)delegate { MessageBox.Show("文件升级服务器信息为空，更新文件失败！"); });
                return bOk;
            }
            try
            {
                // Index 0 is the channel, 1 the IP and 2 the port, matching the string built in
                // OnConnectingThread.
                String[] FileUpdateServerInfoArray = sFileUpdateServerInfo.Split(new Char[] { '|' });
                String sURL = FileUpdateServerInfoArray[0] + "://" + FileUpdateServerInfoArray[1] + ":" + FileUpdateServerInfoArray[2] + "/" + EPTools.EPU_MASTER_SERVICE_SOAP_NAME;

                this.Invoke((MethodInvoker)delegate
                {
                    lMessage.Text = "正在从云端服务器升级文件，请稍等...";
                    if (FileUpdateServerInfoArray[1].LastIndexOf('.') > 0)
                    {
                        lMessage.Text = "正在从云端服务器[" + FileUpdateServerInfoArray[1].Substring(FileUpdateServerInfoArray[1].LastIndexOf('.') + 1) + "]升级文件，请稍等... ...";
                    }

                    this.Cursor = Cursors.WaitCursor;
                    this.Refresh();
                });

                ISendFile vSFObj = (ISendFile)Activator.GetObject(typeof(ISendFile), sURL);
                String sFileDownList = vSFObj.OnGetFileDownList("");
                // A reply longer than three characters that starts with "err", in any case, is an
                // error. The text after that prefix is shown, for example "ERRno files" shows "no
                // files".
                if (sFileDownList.Length > 3)
                {
                    if (sFileDownList.Substring(0, 3).ToLower() == "err")
                    {
                        String sMsg = sFileDownList.Substring(3);
                        this.Invoke((MethodInvoker)delegate { MessageBox.Show(sMsg, "系统提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation); });
                        return bOk;//窗体由OnConnectingServer在界面线程中关闭
                    }
                }
                //文件放到客户端文件夹
                String[] aFileList = sFileDownList.Split(new Char[] { ',' });
                this.Invoke((MethodInvoker)delegate
                {
                    // The maximum counts every entry, including malformed ones that are skipped
                    // before the bar advances.
                    progressBarDown.Maximum = aFileList.Length;
                    progressBarDown.Value = 0;
                    this.Refresh();
                });
                List<String> FileNameList = new List<string>();

                String sLocalPath = AppDomain.CurrentDomain.BaseDirectory;
                foreach (String item in aFileList)
                {
                    // Counts chunks after the first one. Each later chunk starts at byte offset
                    // iPieceIndex * 50240.
                    Int16 iPieceIndex = 0;
                    String[] aFileInfo = item.Split(new Char[] { '|' });
                    // Entries with fewer than five fields are skipped without moving the progress
                    // bar.
                    if (aFileInfo.Length < 5)
                    {
                        continue;
                    }
                    String sServerFilePath = aFileInfo[0];  //服务器文件路径
                    String sFileName = aFileInfo[1];    //文件名称
                    String savepath = aFileInfo[2];     //保存目录
                    Int64 size = Int64.Parse(aFileInfo[3]);   //文件字节大小
                    String lastwrite = aFileInfo[4];    //修改日期
                    // An empty save folder means the file goes in the application folder itself.
                    // Only those names go into FileNameList, which decides which top-level DLLs
                    // are kept. A non-empty folder gets "\\" appended to form the relative
                    // subpath.
                    if (savepath == "")
                    {
                        FileNameList.Add(sFileName);
                    }
                    else
                    {
                        savepath = savepath + "\\";
                    }
                    this.Invoke((MethodInvoker)delegate
                    {
                        progressBarDown.Value = progressBarDown.Value + 1;
                        progressBarDown.Refresh();
                    });

                    Boolean isUp = true;
                    String sLocalFileName = sLocalPath + savepath + sFileName;
                    // A file is downloaded when it is missing or when its local write time is
                    // earlier than the server's. lastwrite is parsed with DateTime.Parse under the
                    // current culture.
                    if (File.Exists(sLocalFileName))
                    {
                        FileInfo vFInfo = new FileInfo(sLocalFileName);
                        if (vFInfo.LastWriteTime >= DateTime.Parse(lastwrite))
                        {
                            isUp = false;
                        }
                    }
                    else
                    {
                        isUp = true;
                    }
                    if (sFileName.ToLower() == CLIENT_LOCAL_SQLITE_FILE_NAME.ToLower())
                    {
                        isUp = false;
                    }
                    if (isUp == true)
                    {
                        this.Invoke((MethodInvoker)delegate { lMessage.Text = "正在升级 [" + sFileName + "] ..."; });
                        String sBackupFileName = sLocalPath + savepath + "^" + sFileName;
                        String sTempFileName = sLocalPath + savepath + "~" + sFileName;
                        // A stale temp file is deleted first because FileMode.OpenOrCreate does
                        // not truncate. Without this, old bytes past the new length would stay in
                        // the file.
                        if (File.Exists(sTempFileName))
                        {
                            File.Delete(sTempFileName);
                        }
                        //创建目录
                        if (!Directory.Exists(sLocalPath + savepath))
                        {
                            Directory.CreateDirectory(sLocalPath + savepath);
                        }
                        FileStream vFileStream = new FileStream(sTempFileName, FileMode.OpenOrCreate, FileAccess.Write);
                        BinaryWriter vWriter = new BinaryWriter(vFileStream);
                        Int64 dwFileSize = size;

                        int dwRetByteLenght = ONE_TRANC_BYTE_COUNT;//每次传送固定字节数，最后一次按剩余量处理
                        this.Invoke((MethodInvoker)delegate
                        {
                            lBytes.Text = dwFileSize + "/" + size + " ...";
                            this.Refresh();
                        });

                        Byte[] Message = null;
                        Boolean bSuccess = false;
                        // A file under 50240 bytes is fetched in one call and the loop is skipped;
                        // for example, 30000 bytes is one request. Otherwise only the first 50240
                        // bytes are fetched here.
                        if (dwFileSize < ONE_TRANC_BYTE_COUNT)
                        {
                            dwRetByteLenght = (int)dwFileSize;
                            bSuccess = vSFObj.OnGetFileBytes(sServerFilePath, 0, dwRetByteLenght, out Message);
                            vWriter.Write(Message, 0, dwRetByteLenght);
                            dwFileSize = 0;

                        }
                        else
                        {
                            bSuccess = vSFObj.OnGetFileBytes(sServerFilePath, 0, ONE_TRANC_BYTE_COUNT, out Message);
                            vWriter.Write(Message, 0, dwRetByteLenght);

                            dwFileSize = dwFileSize - dwRetByteLenght;
                        }

                        bOk = bSuccess;
                        while (dwFileSize > 0)
                        {
                            this.Invoke((MethodInvoker)delegate
                            {
                                lBytes.Text = dwFileSize + "/" + size + " ...";
                                this.Refresh();
                            });

                            iPieceIndex++;
                            Message = new Byte[0];

                            bSuccess = false;
                            // Later chunks request at most 50240 bytes. For 120000 bytes: the
                            // first call reads 50240, piece 1 reads 50240 at offset 50240, and
                            // piece 2 reads the last 19520 at offset 100480.
                            if (dwFileSize > ONE_TRANC_BYTE_COUNT)  //循环次数
                            {
                                bSuccess = vSFObj.OnGetFileBytes(sServerFilePath, iPieceIndex * ONE_TRANC_BYTE_COUNT, ONE_TRANC_BYTE_COUNT, out Message);
                                dwFileSize = dwFileSize - ONE_TRANC_BYTE_COUNT;
                                dwRetByteLenght = ONE_TRANC_BYTE_COUNT;
                            }
                            else
                            {
                                dwRetByteLenght = (int)dwFileSize;
                                bSuccess = vSFObj.OnGetFileBytes(sServerFilePath, iPieceIndex * ONE_TRANC_BYTE_COUNT, dwRetByteLenght, out Message);
                                dwFileSize = 0;
                            }

                            // A failed chunk ends the loop by setting the remaining count to zero.
                            // The temp file is then deleted below.
                            if (bSuccess == false)
                            {
                                bOk = false;
                                dwFileSize = 0;
                            }
                            else
                            {
                                vWriter.Write(Message, 0, dwRetByteLenght);
                            }
                        }
                        vWriter.Close();
                        vFileStream.Close();
                        // On failure the existing local file is left as it was. On success the
                        // temp file takes the server's write time, so the date test above treats
                        // it as current on the next run, and then it replaces the local file.
                        if (bOk == false)
                        {
                            WTextLogManager.WriteLogTxtFileMessage("客户端文件：" + sFileName + "下载失败，已自动删除！");
                            File.Delete(sTempFileName);
                        }
                        else
                        {
                            //last date
                            File.SetLastWriteTime(sTempFileName, DateTime.Parse(lastwrite));
                            if (File.Exists(sBackupFileName))
                            {
                                File.Delete(sBackupFileName);
                            }
                            // The old file must be removed first because File.Move throws when the
                            // target exists. If the delete fails, for instance because the file is
                            // in use, a message is shown and the method returns false without
                            // processing any remaining entries.
                            if (File.Exists(sLocalFileName))
                            {
                                try
                                {
                                    File.Delete(sLocalFileName);
                                }
                                catch (Exception)
                                {
                                    this.Invoke((MethodInvoker)delegate { MessageBox.Show("自动升级失败，请关闭当前电脑中所有客户端重新运行！\r\n拒绝访问文件[" + sLocalFileName + "]", "系统提示", MessageBoxButtons.OK, MessageBoxIcon.Warning); });
                                    this._Is_FILE_UPDATE_OK = 1;
                                    bOk = false;
                                    return bOk;
                                }
                            }
                            if (File.Exists(sTempFileName))
                            {
                                File.Move(sTempFileName, sLocalFileName);
                            }
                        }
                    }
                }
                this.Invoke((MethodInvoker)delegate { this.Refresh(); });
                bOk = false;

                //检查本地dll不属于升级的直接删除
                String[] DLLFileList = Directory.GetFiles(sLocalPath, "*.dll", SearchOption.TopDirectoryOnly);
                foreach (String s in DLLFileList)
                {
                    String sDLLFileName = s;
                    if (sDLLFileName.LastIndexOf(Path.DirectorySeparatorChar) > 0)
                    {
                        sDLLFileName = sDLLFileName.Substring(sDLLFileName.LastIndexOf(Path.DirectorySeparatorChar) + 1);
                        if (sDLLFileName == "eNetBoot.dll")
                        {
                            continue;
                        }
                        if (sDLLFileName == "~eNetBoot.dll")
                        {
                            continue;//防止因为各种原因导致更新失败，此时这里需要特别处理
                        }
                        if (!FileNameList.Contains(sDLLFileName))
                        {
                            String sFNStr = sLocalPath + "\\" + sDLLFileName;
                            try
                            {
                                File.Delete(sFNStr);
                            }
                            catch { }
                        }
                    }
                }
                // Reached only after the list has been processed and the DLL cleanup is done.
                _Is_FILE_UPDATE_OK = 1;
                bOk = true;
            }
            catch (Exception ex)
            {

                bOk = false;
                this.Invoke((MethodInvoker)delegate { MessageBox.Show("系统升级异常，无法连接到云服务器！\r\n" + ex.Message, "系统提示", MessageBoxButtons.OK, MessageBoxIcon.Error); });
            }
            finally
            {
                // Restores the cursor on the UI thread whether or not an exception occurred.
                this.Invoke((MethodInvoker)delegate { this.Cursor = Cursors.Default; });
            }
            return bOk;
        }

        /// <summary>
        /// Releasing the mouse capture and then sending SC_MOVE + HTCAPTION lets the user drag the
        /// window by its picture.
        /// </summary>
        private void picBox_MouseDown(object sender, MouseEventArgs e)
        {
            ReleaseCapture();
            SendMessage(this.Handle, WM_SYSCOMMAND, SC_MOVE + HTCAPTION, 0);
        }
    }
}
