using UnityEngine;
using System.IO;

namespace LanralorChan
{
    /// <summary>
    /// 日志：错误信息同时写入错误日志文件（SubmitLog 上传的文件）
    /// </summary>
    public class LanralorLog
    {
        public static string LogPath
        {
            get { return Application.persistentDataPath + "/ ErrorLog/ErrorLog.txt"; }
        }

        public static void Log(object message)
        {
            Debug.Log(message);
        }

        public static void LogError(string message)
        {
            Debug.LogError(message);
            Directory.CreateDirectory(Path.GetDirectoryName(LogPath));
            File.AppendAllText(LogPath, System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + message + "\n");
        }

        public static void LogError(string message, GameObject go)
        {
            LogError((go != null ? go.name + ": " : "") + message);
        }
    }
}
