// 主客户端ECarClientMain.dll的替身(stand-in)，不属于本程序：只打印收到的通讯信道、服务器地址和端口。
using System;

namespace Quaridor.EPu.Client
{
    public class CEPLogin : IEPLogin
    {
        public void OnCallLoginUI(String sChannel, String sIP, int iPort)
        {
            Console.WriteLine("CEPLogin.OnCallLoginUI " + sChannel + " " + sIP + " " + iPort);
        }
    }
}
