/*
 * Holds process-wide settings as static fields: the text encoding, the local folder layout, remote
 * download addresses, a send delay, WPF pack URIs for button images, and JSON keys and button
 * labels. Static initializers run in textual order, so each path built from BasePath or
 * DriverDownloadConfigPath sees the value declared above it. Moving a field above its source would
 * make it start from null.
 */
using System;
using System.Text;

using System.Resources;

namespace iEdge4
{
    public class Global
    {
        /// <summary>
        /// Reads BasePath at call time, but the derived paths below copied it once at type
        /// initialization, so a later change to BasePath does not move them.
        /// </summary>
        public static String getBasePath()
        {
            return Global.BasePath;
        }

        public static System.Text.Encoding Encode = Encoding.GetEncoding("gb2312");

        public static string BasePath = "C:/Dordevik/";

        /// <summary>
        /// Yields "C:/Dordevik/driver/".
        /// </summary>
        public static String DriverDownloadDriverPath = getBasePath() + "driver/";

        /// <summary>
        /// The config folder, combined with the JSON file names below.
        /// </summary>
        public static string DriverDownloadConfigPath = getBasePath() + "config/";

        public static string DataPath = getBasePath() + "data/";

        public static string ScreenShotPath = getBasePath() + "screenshot/";

        /// <summary>
        /// Written with backslashes and no trailing separator, unlike the forward-slash folders
        /// above, so callers appending a file name must add a separator.
        /// </summary>
        public static string LogPath = @"C:\Dordevik\log";

        public static String ConfigFileName = BasePath + "Config.txt";

        /// <summary>
        /// Yields "C:/Dordevik/config/SensorList.json".
        /// </summary>
        public static String ConfigSensorListFileName = DriverDownloadConfigPath + "SensorList.json";
        public static String ConfigReportListFileName = DriverDownloadConfigPath + "ReportList.json";
       

        #region ############远程配置############

        public static string RemoteBase = "ota.updates.example";

        /// <summary>
        /// Both addresses are built from RemoteBase at type initialization and end in a slash, so
        /// file names can be appended directly.
        /// </summary>
        public static string RemoteDriverURL = @"https://"+RemoteBase+"/iEdge4.0/";
        public static string RemoteConfigURL = @"https://" + RemoteBase + "/wincc/config/";

        #endregion ########远程配置############

        //短数据下载的延时。两个数据间的发送时间间隔
        public static Int16 DriverSendSleepTime = 4000;


        #region ############资源文件设置############
        //按钮图片资源

        public static string Image_BtnMax = "pack://application:,,,/iEdge4.0;component/Resources/icons8-fit-to-width-24.png";
        public static string Image_BtnMin = "pack://application:,,,/iEdge4.0;component/Resources/icons8-collapse-24.png";
        public static string Image_BtnClearLog = "pack://application:,,,/iEdge4.0;component/Resources/icons8-trash-can-24.png";
        public static string Image_BtnRefresh = "pack://application:,,,/iEdge4.0;component/Resources/refresh.png";
        public static string Image_Icon = "pack://application:,,,/iEdge4.0;component/Resources/logo.ico";
        #endregion

        #region ############Json字段设置###########

        /// <summary>
        /// A resource base name in the form ResourceManager expects: namespace plus resource class,
        /// without the .resources suffix.
        /// </summary>
        public static string Resource = "iEdge4._0.Properties.Resources";

        //Json字段
        public static String Json_Chinese = "Chinese";
        public static String Json_English = "English";
        public static String Json_SensorList = "SensorList";
        public static String Json_ReportList = "ReportList";

        /// <summary>
        /// Chinese and English labels for the send button's two states, chosen by the _cn or _en
        /// suffix.
        /// </summary>
        public static String btnStartSend_cn = "开始发送";
        public static String btnStartSend_en = "Start sent";
        public static String btnStopSend_cn = "停止发送";
        public static String btnStopSend_en = "Stop sent";

        /// <summary>
        /// Lines are read by default; the enum is nested, so other code refers to it as
        /// Global.ReceiveReadMode.
        /// </summary>
        public static ReceiveReadMode receiveReadMode = ReceiveReadMode.ReadByLine;
        public enum ReceiveReadMode
        {
            ReadByLine, ReadByByte
        }


        #endregion


    }
}
