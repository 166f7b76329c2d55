namespace Quaridor.FileExchangeService {
    /// <summary>
    /// 主服务器-获取自定义登陆接口
    /// 由CID站点判断 获取自己需要连接的自定义登陆内容
    /// </summary>
    public interface INetBootAccessMaster {
        /// <summary>
        /// 获取当前服务器的自定义文件服务登陆
        /// </summary>
        /// <returns>
        /// 返回MASTER_SERVICE获取自定义登陆规则，如：
        /// 1，采用自定定义登陆，返回自定义登陆，并且针对不同CID返回不同地址
        /// 2，returnValue字符串为空时，表示，采用默认登陆
        /// </returns>
        string OnGetClientCustomLogin(out string sErrorMessage);

        /// <summary>
        /// 获取指定CID的自定义文件服务登陆
        /// </summary>
        /// <param name="CID">
        /// 要获取自定义文件服务登陆的CID
        /// </param>
        /// <returns>
        /// 返回MASTER_SERVICE获取CID所对应的自定义登陆规则，如：
        /// 1，采用自定定义登陆，返回该CID的自定义文件服务登陆
        /// 2，returnValue字符串为空时，表示，采用默认登陆
        /// </returns>
        string OnGetCIDCustomLogin(string CID, out string sErrorMessage);

        /// <summary>
        /// 获取指定CID的版本升级服务器
        /// </summary>
        string OnGetFileUpdateService(string CID, out string sErrorMessage);

        /// <summary>
        /// 获取主服务器名.
        /// </summary>
        string OnGetMasterServerHostName();
    }
}
