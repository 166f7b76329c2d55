/*
 * Appends text lines to log files, by default one file per day in a Log folder under the
 * application base directory. The static method rebuilds that daily path on every call. Instance
 * methods use the path given at construction or, if none, fix the day's file on the first write.
 * Each write opens the file, writes one entry and closes it.
 */
using System;
using System.IO;
namespace Quaridor.FileExchangeService {
    public class WTextLogManager {
        private string _FILE_PATH_NAME = "";
        /// <summary>
        /// Only the folder creation lasts; the field stays empty, so the first instance write
        /// chooses the day's file.
        /// </summary>
        public WTextLogManager() {
            string path = AppDomain.CurrentDomain.BaseDirectory + "\\Log";
            if (!Directory.Exists(path)) {
                Directory.CreateDirectory(path);
            }
            path = path + "\\" + DateTime.Now.ToString("yyyyMMdd") + ".txt";
        }

        /// <summary>
        /// A non-empty path becomes the target of every instance write; null or empty falls back to
        /// the daily file.
        /// </summary>
        public WTextLogManager(string sFilePathName) {
            _FILE_PATH_NAME = sFilePathName;
        }

        public static void WriteLogTxtFileMessage(string sMessage) {
            string path = AppDomain.CurrentDomain.BaseDirectory + "\\Log";
            
            StreamWriter sw;
            if (!Directory.Exists(path)) {
                Directory.CreateDirectory(path);
            }
            // The name is rebuilt per call, so writes after midnight go to the new day's file.
            path = path + "\\" + DateTime.Now.ToString("yyyyMMdd") + ".txt";
            if (System.IO.File.Exists(path)) {
                sw = File.AppendText(path);
            } else {
                sw = File.CreateText(path);
            }
            // Ends with CR LF plus WriteLine's own line end, leaving a blank line after each
            // entry.
            sw.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "==" + sMessage + "\r\n");
            sw.Close();
        }

        /// <summary>
        /// 文件记录m_FILE_PATH_NAME消息
        /// </summary>
        /// <param name="sMessage">
        /// 文件流消息
        /// </param>
        public void WriteTxtToFile(string sMessage) {
            StreamWriter sw;
            // The daily path is stored once, so a long-lived instance keeps its first day's file
            // after the date changes.
            if (string.IsNullOrEmpty(_FILE_PATH_NAME)) {
                _FILE_PATH_NAME = AppDomain.CurrentDomain.BaseDirectory + "\\Log";
                if (!Directory.Exists(_FILE_PATH_NAME))
                {
                    Directory.CreateDirectory(_FILE_PATH_NAME);
                }
                _FILE_PATH_NAME = _FILE_PATH_NAME + "\\" + DateTime.Now.ToString("yyyyMMdd") + ".txt";
            }
            if (File.Exists(_FILE_PATH_NAME)) {
                sw = File.AppendText(_FILE_PATH_NAME);
            } else {
                sw = File.CreateText(_FILE_PATH_NAME);
            }
            sw.WriteLine(sMessage);
            sw.Close();
        }

        /// <summary>
        /// 文件记录m_FILE_PATH_NAME消息
        /// </summary>
        /// <param name="sMessage">
        /// 文件流消息
        /// </param>
        public void WriteTxtToFileWithTime(string sMessage) {
            StreamWriter sw;
            if (string.IsNullOrEmpty(_FILE_PATH_NAME)) {
                _FILE_PATH_NAME = AppDomain.CurrentDomain.BaseDirectory + "\\Log";
                if (!Directory.Exists(_FILE_PATH_NAME))
                {
                    Directory.CreateDirectory(_FILE_PATH_NAME);
                }
                _FILE_PATH_NAME = _FILE_PATH_NAME + "\\" + DateTime.Now.ToString("yyyyMMdd") + ".txt";
            }
            if (File.Exists(_FILE_PATH_NAME)) {
                sw = File.AppendText(_FILE_PATH_NAME);
            } else {
                sw = File.CreateText(_FILE_PATH_NAME);
            }
            // A leading CR LF puts a blank line before each entry, and "===" separates the time
            // from the message.
            sw.WriteLine("\r\n" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")+ "===" + sMessage);
            sw.Close();
        }
    }
}
