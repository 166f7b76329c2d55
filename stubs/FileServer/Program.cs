// 升级服务器的替身(stand-in)，不属于本程序：以.NET Remoting TcpChannel发布ISendFile，提供命令行指定目录中的文件。
// 用法：mono FileServer.exe <发布目录> [端口，默认30003]
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Threading;
using Quaridor.FileExchangeService;

namespace Quaridor.FileServer
{
    public class SendFile : MarshalByRefObject, ISendFile
    {
        public static String _PUBLISH_PATH = "";

        //每个文件一项：服务器文件路径|文件名称|保存目录|文件字节大小|修改日期，以','分隔
        public String OnGetFileDownList(String sCid)
        {
            if (!Directory.Exists(_PUBLISH_PATH))
            {
                return "err发布目录不存在：" + _PUBLISH_PATH;
            }
            List<String> FileList = new List<String>();
            foreach (String sFile in Directory.GetFiles(_PUBLISH_PATH, "*", SearchOption.AllDirectories))
            {
                FileInfo vFInfo = new FileInfo(sFile);
                String sSavePath = vFInfo.DirectoryName.Substring(_PUBLISH_PATH.Length).Trim(Path.DirectorySeparatorChar);
                FileList.Add(sFile + "|" + vFInfo.Name + "|" + sSavePath + "|" + vFInfo.Length + "|" + vFInfo.LastWriteTime.ToString("yyyy-MM-dd HH:mm:ss"));
            }
            return String.Join(",", FileList);
        }

        public bool OnGetFileBytes(String sFilePathName, int iBegin, int iCount, out byte[] oBytes)
        {
            oBytes = new byte[iCount];
            try
            {
                using (FileStream vFS = new FileStream(sFilePathName, FileMode.Open, FileAccess.Read))
                {
                    vFS.Seek(iBegin, SeekOrigin.Begin);
                    int iRead = 0;
                    while (iRead < iCount)
                    {
                        int n = vFS.Read(oBytes, iRead, iCount - iRead);
                        if (n == 0)
                        {
                            return false;
                        }
                        iRead += n;
                    }
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public String OnRefreshAllFile()
        {
            throw new NotSupportedException();
        }
    }

    class Program
    {
        static void Main(String[] args)
        {
            SendFile._PUBLISH_PATH = Path.GetFullPath(args[0]).TrimEnd(Path.DirectorySeparatorChar);
            int iPort = args.Length > 1 ? int.Parse(args[1]) : 30003;
            ChannelServices.RegisterChannel(new TcpChannel(iPort), false);
            RemotingConfiguration.RegisterWellKnownServiceType(typeof(SendFile), "EPU_CORE_SERVICE_SOAP_NAME", WellKnownObjectMode.Singleton);
            Console.WriteLine("FileServer: " + SendFile._PUBLISH_PATH + " tcp://*:" + iPort + "/EPU_CORE_SERVICE_SOAP_NAME");
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
