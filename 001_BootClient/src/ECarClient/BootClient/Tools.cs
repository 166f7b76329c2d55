/*
 * Holds the remoting service name used in server URLs, and a helper that turns a host name into
 * address strings.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.NetworkInformation;

namespace Quaridor.EPu.Client
{
    public class EPTools
    {

        public static String EPU_MASTER_SERVICE_SOAP_NAME = "EPU_CORE_SERVICE_SOAP_NAME"; //主控SOAP名称

        #region  主机名解析IP地址

        /// <summary>
        /// Returns addresses in the order Dns.Resolve gives them. On any exception it returns an
        /// empty list and a non-empty sError, so callers check sError rather than catching.
        /// </summary>
        public static List<String> GetIpByHostName(String sHostName, out String sError)
        {
            List<String> vIpList = new List<string>();
            sError = "";
            try
            {
                IPHostEntry iphe = Dns.Resolve(sHostName);

                for (int i = 0; i < iphe.AddressList.Length; i++)
                {
                    vIpList.Add(iphe.AddressList[i].ToString());
                }
            }
            catch (Exception ex)
            {
                sError = "获取服务器【" + sHostName + "】IP地址失败：" + ex.ToString();
            }
            return vIpList;
        }
        #endregion
    }
}
