/*
 * Holds the main window's shared flags and a set of small task objects, each carrying its inputs
 * in public fields and exposing a Run-style method to be passed as a thread or dispatcher
 * delegate. Many tasks sleep first on a worker thread and then call back into the window, sending
 * any control access through owner.Dispatcher.Invoke. Others touch controls directly, so they must
 * already run on the UI thread. Receive and send results are formatted according to the display
 * checkboxes and enqueued as SerialStreamContent into dataDispQueue under a lock on that queue.
 * File readers keep a byte position so that each call resumes where the last one stopped.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using iEdge4._0;
using iEdge4.util;
using iEdge4.Serial;

namespace iEdge4
{
    public partial class MainWindow : Window
    {
        /// <summary>串口是否已打开</summary>
        private bool bOpen = false;

        private static bool bLoadLocalhost = true;
        /// <summary>
        /// Static, so every MainWindow instance shares it; ReloadConfigTask sets it back to true
        /// before sending the read-config command.
        /// </summary>
        private static bool bLoadCfg = true;
        /// <summary>
        /// Static; chooses the Chinese or English caption when SendButtonUpdater rewrites the
        /// send-file button.
        /// </summary>
        private static bool bIsChinese = true;
        private static int m_iSleepAfterResetDefault = 5000;
        private static bool isShowMaxIcon = true;
        private static Hashtable m_drivers_hash = null;
        private static Hashtable m_hashSensorTypeToFolderId = null;

        /// <summary>串口数据流内容</summary>
        public class SerialStreamContent
        {
            /// <summary>
            /// All three fields are set once in the constructor and exposed only through getters,
            /// so a queued instance cannot change after it is enqueued.
            /// </summary>
            private readonly string _Content;
            private readonly SerialStreamType _StreamType;
            /// <summary>
            /// Byte count of the raw data, kept apart from Content because Content can be null or
            /// empty when display options suppress the text, while the count is still queued.
            /// </summary>
            private readonly int _DataLen;

            public SerialStreamContent(SerialStreamType type, string content, int dataLen)
            {
                _Content = content;
                _DataLen = dataLen;
                _StreamType = type;
            }

            public SerialStreamType Type
            {
                get { return _StreamType; }
            }

            public string Content
            {
                get { return _Content; }
            }

            public int DataLen
            {
                get { return _DataLen; }
            }
        }

        /// <summary>延时后恢复默认设置</summary>
        private sealed class SetDefaultTask
        {
            public int iSleepTime;
            public MainWindow owner;

            /// <summary>
            /// Thread.Sleep blocks whichever thread runs this, and _setDefault is then called on
            /// that same thread with no dispatcher hop; on the UI thread the window would freeze
            /// for iSleepTime ms.
            /// </summary>
            public void Run()
            {
                Thread.Sleep(iSleepTime);
                owner._setDefault();
            }
        }

        /// <summary>延时后切换标签页并截图</summary>
        private sealed class TabScreenShotTask
        {
            public MainWindow owner;
            /// <summary>
            /// Tab index: 0 selects tabBase, and any other value selects the element named Sensor
            /// followed by the number.
            /// </summary>
            public int i;
            public int iSleepTime;
            public string fileName;

            public void Run()
            {
                Trace.WriteLine(string.Concat(i, " ", iSleepTime));
                Thread.Sleep(iSleepTime);
                // Selecting a tab touches a WPF control, so it is marshalled to the UI thread;
                // Invoke blocks until it finishes, so the tab is already selected when the
                // screenshot thread starts.
                owner.Dispatcher.Invoke(new Action(SelectTab));
                owner.startThreadSaveScreenShot(i, fileName);
            }

            public void SelectTab()
            {
                // Example: i = 3 gives the name Sensor3; the initial value already covers i = 0.
                string tabName = "tabBase";
                if (i == 0)
                {
                    tabName = "tabBase";
                }
                else
                {
                    tabName = string.Concat("Sensor", i);
                }
                // A TabItem with this name must exist in the window's name scope; otherwise
                // FindName or the as-cast gives null and setting IsSelected throws
                // NullReferenceException.
                TabItem tab = owner.FindName(tabName) as TabItem;
                tab.IsSelected = true;
            }
        }

        /// <summary>截图并保存</summary>
        private sealed class SaveScreenShotTask
        {
            public MainWindow owner;
            public string fileName;

            public void Run()
            {
                Thread.Sleep(100);
                owner.Dispatcher.Invoke(new Action(Capture));
            }

            /// <summary>
            /// Runs on the UI thread because it reads the window image, sets the clipboard and
            /// writes to rtuLog; the same BitmapSource is copied to the clipboard and saved as PNG
            /// under fileName before the log line is added.
            /// </summary>
            public void Capture()
            {
                BitmapSource image = owner.GetCapture();
                Clipboard.SetImage(image);
                owner.SaveToPng(image, fileName);
                owner.rtuLog.AppendText("\rScreenshot successful! " + fileName);
            }
        }

        /// <summary>延时后重新读取配置</summary>
        private sealed class ReloadConfigTask
        {
            public MainWindow owner;
            public int iSleepTime;

            public void Run()
            {
                Thread.Sleep(iSleepTime);
                owner.Dispatcher.Invoke(new Action(Reload));
            }

            private void Reload()
            {
                // Order matters: the flag is set and the controls are cleared before the
                // read-config command is sent, so both are done before any reply to that command
                // can come back.
                bLoadCfg = true;
                owner._clearControl();
                owner.send(Constant.CMD_READ_CONFIG);
            }
        }

        /// <summary>延时后重启设备</summary>
        private sealed class RestartTask
        {
            public MainWindow owner;
            public bool isGotoSafeMode;
            /// <summary>
            /// Optional extra step, and null skips it. It runs on the same worker thread right
            /// after the restart (and safe-mode) command, so any UI access inside it must be
            /// marshalled by the action itself.
            /// </summary>
            public Action exeOther;
            /// <summary>
            /// Initial delay in milliseconds. Run takes iSleepTime + 500 (+100 with safe mode) +
            /// 5000 ms plus exeOther's own time; for example, 1000 + 500 + 100 + 5000 = 6600 ms.
            /// </summary>
            public int iSleepTime;

            /// <summary>
            /// After iSleepTime ms sends in a fixed order: no-confirm, after 500 ms restart, optionally
            /// safe mode 100 ms later, then the extra action, and after 5 s no-confirm again.
            /// </summary>
            public void Run()
            {
                Thread.Sleep(iSleepTime);
                owner.send(Constant.CMD_NO_NEED_CONFIRM);
                Thread.Sleep(500);
                owner.send(Constant.CMD_RESTART);
                if (isGotoSafeMode)
                {
                    Thread.Sleep(100);
                    owner.send(Constant.CMD_SAFE_MODE);
                }
                if (exeOther != null)
                {
                    exeOther();
                }
                Thread.Sleep(5000);
                owner.send(Constant.CMD_NO_NEED_CONFIRM);
            }
        }

        /// <summary>按ID匹配上报类型</summary>
        private sealed class ReportTypeMatcher
        {
            public string strVal;

            /// <summary>
            /// Ordinal, case-sensitive comparison; strVal must be non-null or Equals throws, while
            /// a null p.ID simply gives false.
            /// </summary>
            public bool Matches(ReportType p)
            {
                return strVal.Equals(p.ID);
            }
        }

        /// <summary>更新发送按钮文字</summary>
        private sealed class SendButtonUpdater
        {
            public MainWindow owner;
            public bool IsEnable;

            /// <summary>
            /// IsEnable true sets a Stop caption and false sets a Start caption. The caption is
            /// reassigned only when it is not already a Stop (or Start) caption in either language,
            /// so a caption in the other language is left as it is.
            /// </summary>
            public void Update()
            {
                string content = owner.btnSentFile.Content.ToString();
                if (IsEnable)
                {
                    if (!content.Equals(Global.btnStopSend_cn) && !content.Equals(Global.btnStopSend_en))
                    {
                        owner.btnSentFile.Content = bIsChinese ? Global.btnStopSend_cn : Global.btnStopSend_en;
                    }
                }
                else
                {
                    if (!content.Equals(Global.btnStartSend_cn) && !content.Equals(Global.btnStartSend_en))
                    {
                        owner.btnSentFile.Content = bIsChinese ? Global.btnStartSend_cn : Global.btnStartSend_en;
                    }
                }
            }
        }

        /// <summary>接收数据上下文</summary>
        private sealed class ReceiveContext
        {
            /// <summary>
            /// Pairs the window with the received event data so that one object can be handed to
            /// ReceiveDisplayTask.
            /// </summary>
            public MainWindow owner;
            public SerialDebugReceiveData e;
        }

        /// <summary>处理接收数据的显示</summary>
        private sealed class ReceiveDisplayTask
        {
            public ReceiveContext context;
            /// <summary>
            /// Text to enqueue; it keeps its initial value (null unless the creator set it) when
            /// receive display is off or the File-mode rule suppresses it.
            /// </summary>
            public string msg;
            /// <summary>
            /// Supplied by the creator; Run appends to it, so any text already in it prefixes the
            /// new entry.
            /// </summary>
            public StringBuilder sbMsg;

            public void Run()
            {
                MainWindow owner = context.owner;
                // Reads several checkboxes, so Run must execute on the UI thread.
                if (owner.chkShowReceive.IsChecked == true)
                {
                    if (owner.chkTimeStamp.IsChecked == true)
                    {
                        // Example: with timestamp and hex on and wrap off, the entry is the time
                        // string, then [<--], then the hex text, with no line break.
                        sbMsg.AppendFormat("{0}[<--]", context.e.TimeString);
                    }
                    if (owner.chkReceiveHex.IsChecked == true)
                    {
                        sbMsg.AppendFormat("{0}", context.e.HexString);
                    }
                    else
                    {
                        sbMsg.AppendFormat("{0}", context.e.ASCIIString);
                    }
                    if (owner.chkWrap.IsChecked == true)
                    {
                        sbMsg.Append(Environment.NewLine);
                    }
                    // In File send mode the formatted text is kept only when
                    // IsShowDataStreamInFileMode is true; otherwise msg is left unchanged and the
                    // byte count is still queued.
                    if (owner.sendModeType != SendModeType.File || owner.IsShowDataStreamInFileMode)
                    {
                        msg = sbMsg.ToString();
                    }
                }
                // Locking dataDispQueue serialises collectCfg and the enqueue with other code that
                // locks the same queue, so entries go in one at a time.
                lock (owner.dataDispQueue)
                {
                    // collectCfg always receives the ASCII text, regardless of the hex setting and
                    // even when receive display is off.
                    owner.collectCfg(context.e.ASCIIString);
                    owner.dataDispQueue.Enqueue(new SerialStreamContent(SerialStreamType.Receive, msg, context.e.DataLen));
                }
            }
        }

        /// <summary>处理发送完成的显示</summary>
        private sealed class SendCompletedTask
        {
            public MainWindow owner;
            public SendCompletedEventArgs e;

            public void Run()
            {
                // A completion without SendParam queues nothing; outside File mode it only calls
                // SetSendEnable(false).
                if (e.SendParam == null)
                {
                    if (owner.sendModeType != SendModeType.File)
                    {
                        owner.SetSendEnable(false);
                    }
                    return;
                }

                // chkReceiveHex is used for sent data too, so one checkbox controls the hex view
                // in both directions.
                StringBuilder sb = new StringBuilder();
                if (owner.chkShowSend.IsChecked == true)
                {
                    if (owner.chkTimeStamp.IsChecked == true)
                    {
                        sb.AppendFormat("{0}[-->]", e.TimeString);
                    }
                    if (owner.chkReceiveHex.IsChecked == true)
                    {
                        sb.AppendFormat("{0}", e.SendParam.HexString);
                    }
                    else
                    {
                        sb.AppendFormat("{0}", e.SendParam.ASCIIString);
                    }
                    // Unlike received data, a timestamp alone also adds a newline, so timestamped
                    // send entries always end their line.
                    if (owner.chkTimeStamp.IsChecked == true || owner.chkWrap.IsChecked == true)
                    {
                        sb.Append(Environment.NewLine);
                    }
                }
                lock (owner.dataDispQueue)
                {
                    // Always enqueued, with an empty string when chkShowSend is off, so the byte
                    // count is still recorded.
                    owner.dataDispQueue.Enqueue(new SerialStreamContent(SerialStreamType.Send, sb.ToString(), e.SendParam.DataLen));
                }
            }
        }

        /// <summary>向日志追加文本并滚动到底部</summary>
        private sealed class LogAppendTask
        {
            public MainWindow owner;
            public string appendText;

            /// <summary>
            /// Must run on the UI thread; unlike LogTextAppendTask, it also scrolls scrollView to
            /// the bottom so the newest text is visible.
            /// </summary>
            public void Run()
            {
                owner.rtuLog.SelectionStart = owner.rtuLog.Text.Length;
                owner.rtuLog.AppendText(appendText);
                owner.scrollView.ScrollToBottom();
            }
        }

        /// <summary>向日志追加文本</summary>
        private sealed class LogTextAppendTask
        {
            public MainWindow owner;
            public string strVal;

            public void Run()
            {
                // Reassigns the whole Text from the old text plus strVal, and does not scroll.
                owner.rtuLog.Text += strVal;
            }
        }

        /// <summary>发送命令</summary>
        private sealed class SendCommandTask
        {
            /// <summary>
            /// List shared with the caller; each Run adds at most one command to it.
            /// </summary>
            public List<CSendParam> list;
            public MainWindow owner;
            public string strCmd;

            public void Run()
            {
                // A null strCmd means the command is taken from txtCmd; blank or whitespace-only
                // text ends Run with nothing queued, while non-blank text is used untrimmed.
                if (strCmd == null)
                {
                    if (owner.txtCmd.Text.Trim() != string.Empty)
                    {
                        strCmd = owner.txtCmd.Text;
                    }
                    else
                    {
                        return;
                    }
                }
                // Commands that switch reception to line mode; only the read-config command is
                // listed, and it is compared against the lower-cased command.
                ArrayList lineModeCmds = new ArrayList();
                lineModeCmds.Add(Constant.CMD_READ_CONFIG);
                // xupg and every command not in the list use byte mode, so the xupg branch and the
                // fallback give the same mode.
                if (strCmd.ToLower() == "xupg")
                {
                    owner.changeReceiveModeToReadByByte();
                }
                else if (lineModeCmds.Contains(strCmd.ToLower()))
                {
                    owner.changeReceiveModeToReadByLine();
                }
                else
                {
                    owner.changeReceiveModeToReadByByte();
                }
                // Each command is sent as ASCII with Constant.ENTER appended, scheduled after the
                // previous send with the value 100.
                CSendParam param = new CSendParam(SendParamFormat.ASCII, SendParamMode.SendAfterLastSend, 100, strCmd + Constant.ENTER);
                list.Add(param);
                owner.updateSendState();
                // Commands starting with set, except the reset-default command, get a follow-up
                // tip in the receive area; the prefix test is case-insensitive through ToLower.
                if (strCmd.ToLower().StartsWith("set") && !strCmd.ToLower().Equals(Constant.CMD_RESET_DEFAULT))
                {
                    owner.TextBoxReceiveAppend(owner.SendColor, languageShow.TipAfterSendCmd);
                }
            }
        }

        /// <summary>发送驱动后进入安全模式</summary>
        private sealed class SafeModeTask
        {
            public int lastSleepTime;
            public int allSleepTime;
            /// <summary>
            /// Text listing missing drivers; it is printed through Msg_Driver_Not_Exit_Error only
            /// when it is non-empty.
            /// </summary>
            public StringBuilder sb;
            public MainWindow owner;

            public void Run()
            {
                // Adds the last driver's delay plus 2000 ms to the accumulated total; for example,
                // allSleepTime 3000 and lastSleepTime 1000 give a 6000 ms wait before the
                // safe-mode command.
                allSleepTime += lastSleepTime + 2000;
                Thread.Sleep(allSleepTime);
                owner.send(Constant.CMD_SAFE_MODE);
                owner.Dispatcher.Invoke(new Action(ShowMissingDrivers));
            }

            public void ShowMissingDrivers()
            {
                if (sb.Length > 0)
                {
                    owner.rtuLog.AppendText(string.Format(languageShow.Msg_Driver_Not_Exit_Error, sb.ToString()));
                }
            }
        }

        /// <summary>发送驱动文件</summary>
        private sealed class DriverSendTask
        {
            public SafeModeTask safeModeTask;
            public string strDriverName;
            public int iSleepTime;

            public void Run()
            {
                // Per-driver delay before sending; the window reference comes from the
                // SafeModeTask.
                Thread.Sleep(iSleepTime);
                MainWindow owner = safeModeTask.owner;
                // WaitSendFileName is shared window state that the file readers in this class
                // open, so it must be set before sendFile and stays set until the next task
                // changes it.
                owner.WaitSendFileName = Global.DriverDownloadDriverPath + strDriverName;
                owner.sendFile();
                owner.Dispatcher.Invoke(new Action(ShowSending));
            }

            public void ShowSending()
            {
                safeModeTask.owner.rtuLog.AppendText("\r\n>>>>>>>>  Sending driver...  " + strDriverName + "  >>>>>>>>\r\n");
            }
        }

        /// <summary>收集需要下载的驱动</summary>
        private sealed class DriverCollectTask
        {
            /// <summary>
            /// Output list: the communication report type's entry comes first when it is found,
            /// followed by one sensor per distinct existing driver.
            /// </summary>
            public List<Sensor> list;
            /// <summary>
            /// Driver names already added, so a driver shared by several sensor slots is queued
            /// only once.
            /// </summary>
            public List<string> hasDriver;
            public MainWindow owner;
            /// <summary>
            /// Collects names of sensor drivers whose file is missing under
            /// DriverDownloadDriverPath, each followed by a space.
            /// </summary>
            public StringBuilder sbErrorDriver;

            public void Run()
            {
                Sensor sensor;
                // Any exception while looking up the communication driver is swallowed, so sensor
                // collection below still runs.
                try
                {
                    ReportTypeFilter filter = new ReportTypeFilter();
                    filter.parent = this;
                    List<ReportType> reportTypes = owner.getReportTypeList();
                    ComboBoxItem item = (ComboBoxItem)owner.comboCommunication.SelectedItem;
                    // With no communication item chosen only the sensor drivers below are collected.
                    filter.strVal = item == null ? null : item.Tag.ToString();
                    // Only the first report type whose ID equals the selected item's Tag is used.
                    List<ReportType> matched = filter.strVal == null ? null : reportTypes.Where(filter.Matches).ToList();
                    if (matched != null && matched.Count > 0)
                    {
                        ReportType reportType = matched[0];
                        // The communication driver is added without the file-existence check or
                        // the duplicate tracking that sensors get.
                        if (reportType != null && reportType.DriverName != null && reportType.DriverName.Trim().Length > 0)
                        {
                            // Wraps the report type as a Sensor with null ID and type so it fits
                            // the same list; its SleepTime carries over.
                            sensor = new Sensor(null, null, reportType.Name, reportType.DriverName, reportType.SleepTime);
                            list.Add(sensor);
                        }
                    }
                }
                catch (Exception)
                {
                }

                // Scans the fixed slots comboSensor1 to comboSensor8; each must exist as a
                // ComboBox, since combo is used without a null check.
                for (int x = 1; x <= 8; x++)
                {
                    ComboBox combo = owner.FindName(string.Concat("comboSensor", x)) as ComboBox;
                    sensor = (Sensor)combo.SelectedItem;
                    // An empty selection, or a sensor whose ID is "0x0", is skipped.
                    if (sensor != null && !sensor.ID.Equals("0x0"))
                    {
                        string driverName = sensor.DriverName;
                        if (driverName != null && driverName.Length > 0)
                        {
                            string driverPath = Global.DriverDownloadDriverPath + driverName;
                            // Example: if slots 1 and 3 both use A.bin and it exists, slot 1 adds
                            // its sensor and slot 3 is skipped; a missing B.bin is appended to
                            // sbErrorDriver once per slot that uses it and is never added.
                            if (!FileHelper.Exists(driverPath))
                            {
                                sbErrorDriver.Append(driverName + " ");
                            }
                            else if (!hasDriver.Contains(driverName))
                            {
                                hasDriver.Add(driverName);
                                list.Add(sensor);
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Case-sensitive match of strVal against each ReportType ID, used as the predicate for
            /// Where.
            /// </summary>
            internal sealed class ReportTypeFilter
            {
                public DriverCollectTask parent;
                public string strVal;

                public bool Matches(ReportType p)
                {
                    return strVal.Equals(p.ID);
                }
            }
        }

        /// <summary>延时发送升级命令</summary>
        private sealed class UpgradeCommandTask
        {
            public MainWindow owner;
            public string strName;
            public int lTime;

            public void Start()
            {
                // A background thread does not keep the process alive at exit; the name includes
                // strName so threads can be told apart.
                new Thread(new ThreadStart(Run)) { IsBackground = true, Name = "sendCmdThread" + strName }.Start();
            }

            public void Run()
            {
                Thread.Sleep(lTime);
                Trace.WriteLine("xupg .............");
                owner.send("xupg");
            }
        }

        /// <summary>显示上报信息</summary>
        private sealed class ReportLabelTask
        {
            public MainWindow owner;
            public string text;

            /// <summary>
            /// Sets labReport directly, so it must run on the UI thread.
            /// </summary>
            public void Run()
            {
                owner.labReport.Content = text;
            }
        }

        /// <summary>显示进度</summary>
        private sealed class ProgressTask
        {
            public MainWindow owner;
            public bool IsShow;
            public int value;
            public int max;

            /// <summary>
            /// Hidden keeps the bar's layout space. Maximum is set before Value because WPF coerces
            /// Value into the current range.
            /// </summary>
            public void Run()
            {
                owner.progressBar1.Visibility = IsShow ? Visibility.Visible : Visibility.Hidden;
                owner.progressBar1.Maximum = max;
                owner.progressBar1.Value = value;
            }
        }

        /// <summary>按包读取待发送文件</summary>
        private sealed class FilePacketReader
        {
            /// <summary>
            /// Bytes actually read by the last Run; it is 0 once filePos has reached the end of the
            /// file.
            /// </summary>
            public int iLength;
            public MainWindow owner;
            /// <summary>
            /// Byte offset of the packet to read; Run does not advance it, so the caller must add
            /// iLength before the next call.
            /// </summary>
            public int filePos;
            /// <summary>
            /// Caller-supplied buffer; it must be at least packetLen bytes long.
            /// </summary>
            public byte[] data;
            public int packetLen;

            public void Run()
            {
                // The file is reopened on each call and closed at its end, so no handle stays open
                // between packets.
                using (FileStream fs = new FileStream(owner.WaitSendFileName, FileMode.Open, FileAccess.Read))
                using (BinaryReader reader = new BinaryReader(fs))
                {
                    if (filePos < fs.Length)
                    {
                        fs.Seek(filePos, SeekOrigin.Begin);
                        // Read may return fewer than packetLen bytes at the end; for example, a
                        // 1000-byte file with filePos 768 and packetLen 256 gives iLength 232.
                        iLength = reader.Read(data, 0, packetLen);
                        // Progress is reported with the offset where this packet starts, not where
                        // it ends.
                        owner.ShowProgressReport(true, filePos, (int)fs.Length);
                    }
                    else
                    {
                        iLength = 0;
                    }
                }
            }
        }

        /// <summary>读取整个文件</summary>
        private sealed class FileBytesReader
        {
            public byte[] bytes;
            public string strFileName;

            /// <summary>
            /// Loads the whole of strFileName into bytes; strFileName must name an existing
            /// readable file or the FileStream constructor throws.
            /// </summary>
            public void Run()
            {
                using (FileStream fs = new FileStream(strFileName, FileMode.Open, FileAccess.Read))
                using (BinaryReader reader = new BinaryReader(fs))
                {
                    bytes = new byte[fs.Length];
                    reader.Read(bytes, 0, bytes.Length);
                }
            }
        }

        /// <summary>按行读取待发送文件</summary>
        private sealed class FileLineReader
        {
            /// <summary>
            /// Accumulates text; each Run appends at most one line, without its line break.
            /// </summary>
            public string line;
            public MainWindow owner;

            /// <summary>
            /// Reads the next line from owner.fileIndex and advances that index, so repeated calls
            /// walk the file line by line.
            /// </summary>
            public void Run()
            {
                try
                {
                    using (FileStream fs = new FileStream(owner.WaitSendFileName, FileMode.Open, FileAccess.Read))
                    using (StreamReader reader = new StreamReader(fs, Encoding.Default))
                    {
                        // At or past the end of the file nothing is read and line is left
                        // unchanged.
                        if (owner.fileIndex < fs.Length)
                        {
                            // The reader has not read anything yet, so seeking the underlying
                            // stream still decides where it starts.
                            fs.Seek(owner.fileIndex, SeekOrigin.Begin);
                            SkipLineBreaks(reader);
                            string text = reader.ReadLine();
                            if (text != null)
                            {
                                // Only the text bytes are counted, because ReadLine strips the
                                // terminator it consumes; the next call's leading skip steps over
                                // that terminator in the file. For example, with ABC\r\nDEF, the
                                // first call leaves fileIndex at 3, and the next seeks to 3, skips
                                // CR and LF to reach 5, and reads DEF.
                                owner.fileIndex += Encoding.Default.GetBytes(text).Length;
                                line += text;
                            }
                            SkipLineBreaks(reader);
                            owner.ShowProgressReport(true, owner.fileIndex, (int)fs.Length);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Logs the message, then rethrows the same exception so the caller still sees
                    // it.
                    Trace.WriteLine(ex.Message);
                    throw;
                }
            }

            /// <summary>
            /// Consumes any run of CR (13) and LF (10) characters, counting one byte of fileIndex
            /// per character.
            /// </summary>
            private void SkipLineBreaks(StreamReader reader)
            {
                while (true)
                {
                    int next = reader.Peek();
                    if (next != 13 && next != 10)
                    {
                        break;
                    }
                    reader.Read();
                    owner.fileIndex++;
                }
            }
        }

        /// <summary>
        /// Values are fixed explicitly from 0 to 5, so stored or compared numbers keep their
        /// meaning if members are reordered.
        /// </summary>
        public enum FileTransmitMode
        {
            ASCII = 0,
            Binary = 1,
            Xmodem = 2,
            Xmodem_1K = 3,
            Ymodem = 4,
            Ymodem_1K = 5,
        }

        /// <summary>
        /// File mode changes display: received text is dropped unless IsShowDataStreamInFileMode is
        /// set, and a completion without parameters leaves the send state unchanged.
        /// </summary>
        private enum SendModeType
        {
            Normal = 0,
            Queue = 1,
            File = 2,
        }

        /// <summary>
        /// Direction tag stored in each SerialStreamContent queued for display.
        /// </summary>
        public enum SerialStreamType
        {
            Receive = 0,
            Send = 1,
        }

        private delegate void TextBoxAppendDel(string str);
    }
}
