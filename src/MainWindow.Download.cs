/*
 * Refreshes locally cached driver files and two JSON config files from remote URLs, and checks
 * whether the remote host answers a ping. The creation time of each download directory acts as its
 * freshness stamp: drivers are fetched again only on a new calendar day, configs once the
 * directory is an hour old. Before a refresh the directory is deleted and each file is written
 * under it again. If anything fails, the directory's creation time is moved back one day so that
 * the next run downloads again.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.NetworkInformation;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using iEdge4.config;
using iEdge4.util;

namespace iEdge4 {
    /// <summary>
    /// MainWindow.xaml 的交互逻辑
    /// </summary>
    ///
    public partial class MainWindow : Window {

        #region 下载驱动和配置
        private void downloadDriver() {
            try {
                //当天已经下载就退出
                bool isDownload = true;
                String DriverRootPath = Global.DriverDownloadDriverPath ?? "";
                DirectoryInfo rootDir = new DirectoryInfo(DriverRootPath);
                if (rootDir != null && rootDir.Exists) {
                    DateTime driverCreateTime = rootDir.CreationTime;
                    DateTime nowTime = System.DateTime.Now;
                    // Comparing short date strings compares calendar days, not elapsed time, so a
                    // directory created at 23:59 is stale one minute after midnight.
                    String driverDirDateStr = driverCreateTime.ToShortDateString();
                    String driverNowDateStr = nowTime.ToShortDateString();
                    //日期相同，driver 目录创建日期和现在日期一样。不需要下载
                    if (driverDirDateStr.Equals(driverNowDateStr)) {
                        isDownload = false;
                    }
                }
                if (isDownload) {
                    FileHelper.DeleteDir(DriverRootPath, true);
                    Hashtable hash = getDriversHash();
                    // The keys come from getDriversHash and are used as relative paths under the
                    // driver directory.
                    foreach (String driverKey in hash.Keys) {
                        // A name that fails the check is skipped and does not stop the other
                        // drivers.
                        if (!isRelativeFileName(driverKey)) {
                            Trace.WriteLine("skip driver with invalid name: " + driverKey);
                            continue;
                        }
                        // URL and local path are built by plain concatenation, so both base values
                        // must already end with a separator.
                        String remoteUrl = Global.RemoteDriverURL + driverKey;
                        String driverDownloadPath = Global.DriverDownloadDriverPath + driverKey;
                        FileHelper.CreateParentDir(driverDownloadPath);
                        // A failure on any file jumps to the catch, and the keys after it are not
                        // downloaded in this run.
                        using (WebClient client = new WebClient()) {
                            client.DownloadFile(remoteUrl, driverDownloadPath);
                        }
                    }
                } else {
                    Trace.WriteLine("today has download drivers!");
                }

            } catch (Exception e) {
                Console.WriteLine(e.ToString());
                // 下载失败：目录日期改回前一天，下次启动重新下载
                if (Directory.Exists(Global.DriverDownloadDriverPath)) {
                    // Moving the stamp back a day makes the day comparison above differ, so the
                    // next call downloads again.
                    Directory.SetCreationTime(Global.DriverDownloadDriverPath, DateTime.Now.AddDays(-1));
                }
            }
        }

        /// <summary>
        /// Rejects null, empty and rooted names, and any segment longer than one character made
        /// only of spaces and dots: "a/../b" and "x/ ./y" fail, while "./a" passes because "." has
        /// length 1.
        /// </summary>
        private static bool isRelativeFileName(String name) {
            if (String.IsNullOrEmpty(name) || Path.IsPathRooted(name)) {
                return false;
            }
            foreach (String part in name.Split('/', '\\')) {
                if (part.Length > 1 && part.TrimEnd(' ', '.').Length == 0) {
                    return false;
                }
            }
            return true;
        }

        private void downloadConfig() {
            try {
                //判断配置目录创建时间是否在1小时之内，是，跳过
                bool isDownload = true;
                String ConfigRootPath = Global.DriverDownloadConfigPath ?? "";
                DirectoryInfo rootDir = new DirectoryInfo(ConfigRootPath);
                if (rootDir != null && rootDir.Exists) {
                    DateTime configCreateTime = rootDir.CreationTime;
                    DateTime nowTime = System.DateTime.Now;

                    // Example: created at 10:00, the limit becomes 11:00; at 10:30 it is later
                    // than now and the download is skipped, and from 11:00 on it is not, so the
                    // configs are fetched.
                    configCreateTime = configCreateTime.AddHours(1);
                    if (configCreateTime.CompareTo(nowTime) > 0) {
                        isDownload = false;
                    }
                }
                if (isDownload) {
                    FileHelper.DeleteDir(ConfigRootPath, true);
                    // The table serves only as a set of file names; its values are never read, and
                    // its iteration order is not defined.
                    Hashtable configList = new Hashtable();
                    configList.Add("SensorList.json", "");
                    configList.Add("ReportList.json", "");
                    foreach (String configName in configList.Keys) {
                        String remoteUrl = Global.RemoteConfigURL + configName;
                        String configDownloadPath = Global.DriverDownloadConfigPath + configName;
                        FileHelper.CreateParentDir(configDownloadPath);
                        using (WebClient client = new WebClient()) {
                            client.DownloadFile(remoteUrl, configDownloadPath);
                            Trace.WriteLine(remoteUrl + " download sucess");
                        }
                    }
                } else {
                    Trace.WriteLine("today has download config!");
                }
            } catch (Exception e) {
                Console.WriteLine(e.ToString());
                // 下载失败：目录日期改回前一天，下次启动重新下载
                if (Directory.Exists(Global.DriverDownloadConfigPath)) {
                    // A stamp one day back is well outside the one-hour window, so the next call
                    // downloads again.
                    Directory.SetCreationTime(Global.DriverDownloadConfigPath, DateTime.Now.AddDays(-1));
                }
            }
        }
        #endregion

        #region 判断网络是否连通
        private bool isConnection() {
            // Uses the overload that shows a message box when the ping does not succeed.
            return isConnection(true);
        }
        /// <summary>
        /// The message box appears only for a reply whose status is not Success; if Send throws,
        /// the method returns false without showing it.
        /// </summary>
        private bool isConnection(bool isShowMsg) {
            bool flag = false;
            try {
                PingReply pingReply;
                using (Ping ping = new Ping()) {
                    pingReply = ping.Send(Global.RemoteBase);
                }
                if (pingReply.Status != IPStatus.Success) {
                    flag = false;
                    Console.WriteLine("未联网");
                    if (isShowMsg) {
                        System.Windows.MessageBox.Show(languageShow.Msg_NetWork_Error, languageShow.Msg_Title_Write);
                    }
                } else {
                    flag = true;
                    Console.WriteLine("已联网");
                }
            } catch (Exception) {
                Console.WriteLine("未联网");
                flag = false;
            }
            return flag;
        }
        #endregion
    }
}
