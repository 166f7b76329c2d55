/*
 * Resolves a host name to its IP address strings through DNS, returning a list plus an error text
 * instead of throwing. Two constants hold SOAP service names.
 */
using System;
using System.Collections.Generic;
using System.Net;

namespace Quaridor.FileExchangeService {
    public class Common {
        public const string SOAP_FILE_EXCHANGE_SERVICE_NAME = "Quaridor_File_Exchange_Service";
        public const string SOAP_MASTER_SERVICE_NAME = "Core.MasterService.soap";

        public static List<string> GetIpByHostName(string sHostName, out string sError)
        {

            List<string> iplist = new List<string>();
            sError = "";
            try
            {
                IPHostEntry entry = Dns.Resolve(sHostName);
                for (int i = 0; i < entry.AddressList.Length; i++)
                {
                    iplist.Add(entry.AddressList[i].ToString());
                }
            }
            catch (Exception ex)
            {
                // Any exception leaves sError holding the host name and full exception text, so
                // callers should check sError rather than only the list's length.
                sError = "获取服务器【" + sHostName + "】IP地址失败：" + ex.ToString();
            }
            return iplist;
        }
    }
}
