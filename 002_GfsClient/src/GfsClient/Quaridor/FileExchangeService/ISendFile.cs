/*
 * Members for listing files per CID, reading byte ranges, and refreshing all files.
 */
namespace Quaridor.FileExchangeService {
    public interface ISendFile {
        string OnGetFileDownList(string sCid);
        bool OnGetFileBytes(string sFilePathName, int iBegin, int iCount, out byte[] oBytes);
        string OnRefreshAllFile();
    }
}
