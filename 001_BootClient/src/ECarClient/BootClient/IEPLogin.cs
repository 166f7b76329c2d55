/*
 * Receives the channel, server IP and port that open the login.
 */
namespace Quaridor.EPu.Client
{
    /// <summary>
    /// 主客户端(ECarClientMain.dll中的CEPLogin)登录入口
    /// </summary>
    public interface IEPLogin
    {
        void OnCallLoginUI(string sChannel, string sIP, int iPort);
    }
}
