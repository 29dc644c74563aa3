/*
 * The configuration page's logic for the main window. It saves screenshots of the configuration
 * tabs under the device's DevEUI and restarts the unit over the open serial port. It fills, clears
 * and reads the form, converts the unit's "set key value" reply text into a Config object that
 * _paintControl shows, and turns the form back into set lines for writing, export and import.
 * this.config is the shared state: _convertCfg sets it, _paintControl reads it,
 * getWaitWriteCfgString compares against it, and import swaps it out for a while. Sensor slots 1
 * to 8 are found with FindName on control names ending in the slot number, while Config properties
 * use the index slot-1. Delayed work runs on threads marked IsBackground, each started with a task
 * object that carries its arguments.
 */
using iEdge4.config;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using iEdge4._0;
using iEdge4.util;
using System.Drawing;
using System.Drawing.Imaging;

namespace iEdge4
{
    /// <summary>
    /// MainWindow.xaml 的互動邏輯
    /// </summary>
    public partial class MainWindow : Window
    {
        #region 自动完成参数配置界面截屏

        /// <summary>
        /// 自动完成参数配置界面截屏
        /// </summary>
        private void _saveCfgScreen()
        {
            // Any exception, such as a slot combo with no selected Sensor, stops the scheduling of
            // further shots and is only traced. Threads already started keep running.
            try
            {
                // The folder is created here, before any thread starts, so the PNG writes done
                // later on other threads have a target.
                if (!System.IO.Directory.Exists(Global.ScreenShotPath))
                {
                    System.IO.Directory.CreateDirectory(Global.ScreenShotPath);
                }

                // The trimmed, upper-cased DevEUI names every file. When it is empty, no shot is
                // scheduled at all.
                string devEUI = txtDevEui.Text.Trim().ToUpper();
                if (devEUI.Length == 0)
                {
                    return;
                }

                // i is the delay in ms given to each shot's thread: 10 for the first, then 2010,
                // 4010 and so on. This spaces the tab switches and captures 2000 ms apart so they
                // do not overlap.
                int i = 10;
                // Pass 0 is the main tab, saved as EUI.png. Passes 1 to 8 are the sensor tabs,
                // saved as EUI_j.png.
                for (int j = 0; j <= 8; j++)
                {
                    string fileName = "";
                    if (j == 0)
                    {
                        fileName = Global.ScreenShotPath + devEUI + ".png";
                    }
                    else
                    {
                        // Slot j's sensor combo. The Type of its selected Sensor decides whether
                        // this tab is shot.
                        ComboBox comboSensor = FindName("comboSensor" + j) as ComboBox;
                        String strItemVal = ((Sensor)comboSensor.SelectedItem).Type;
                        // Type "0x0" skips the slot without advancing the delay, so the next shot
                        // takes its time. For example, if slot 1 is "0x0" and slot 2 is set, slot
                        // 2 is scheduled at 2010 ms.
                        if (strItemVal.Equals("0x0"))
                        {
                            continue;
                        }
                        fileName = Global.ScreenShotPath + devEUI + "_" + j + ".png";
                    }
                    // This only schedules the shot and returns at once; the capture happens later
                    // on its own thread.
                    this._saveCfgScreenItem(j, i, fileName);
                    i += 2000;
                }
            }
            catch (System.Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// Waits iSleepTime ms on a background thread, selects tab i and then starts the capture
        /// (TabScreenShotTask), so the UI thread is never blocked. Background threads are ended
        /// when the application closes, which can drop a pending shot.
        /// </summary>
        private void _saveCfgScreenItem(int i, int iSleepTime, string fileName)
        {
            // Thread's start delegate takes no arguments here, so the window, tab index, delay and
            // file name travel inside the task object.
            var saveScreenThread = new Thread(new TabScreenShotTask { owner = this, i = i, iSleepTime = iSleepTime, fileName = fileName }.Run);
            saveScreenThread.IsBackground = true;
            // The thread name carries the tab index, and the trace line below logs it with the
            // start time, so log lines can be matched to shots.
            saveScreenThread.Name = "_saveCfgScreen" + i;
            saveScreenThread.Start();
            Trace.WriteLine(saveScreenThread.Name + " " + System.DateTime.Now.ToLongTimeString());
        }

        /// <summary>
        /// 开启线程保存截图
        /// </summary>
        private void startThreadSaveScreenShot(int i, string fileName)
        {
            // One more background thread waits 100 ms, then captures and writes the PNG on the UI
            // thread (SaveScreenShotTask). Each shot is taken from the screen at that moment.
            var saveScreenThread = new Thread(new SaveScreenShotTask { owner = this, fileName = fileName }.Run);
            saveScreenThread.IsBackground = true;
            // The thread name carries the index passed in, which makes the thread easy to tell
            // apart in a debugger.
            saveScreenThread.Name = "paintShot" + i;
            saveScreenThread.Start();
        }

        /// <summary> 获取指定坐标的位图</summary>
        public BitmapSource GetBitmapSource(int x, int y, int width, int height)
        {
            // The given coordinates are used as screen pixels without any DPI scaling.
            using (System.Drawing.Bitmap bmp = new System.Drawing.Bitmap(width, height, System.Drawing.Imaging.PixelFormat.Format32bppArgb))
            using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(bmp))
            {
                // CopyFromScreen copies whatever the screen shows in that rectangle, including any
                // window that lies over this one.
                g.CopyFromScreen(x, y, 0, 0, bmp.Size);
                // The BitmapSource holds its own copy, so the GDI bitmap is released at once.
                IntPtr hBitmap = bmp.GetHbitmap();
                // GetHbitmap returns an unmanaged handle that the garbage collector does not free.
                // The finally deletes it even if the conversion throws.
                try
                {
                    return System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(hBitmap, IntPtr.Zero, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
                }
                finally
                {
                    DeleteObject(hBitmap);
                }
            }
        }

        /// <summary>
        /// P/Invoke into gdi32 is needed to free the HBITMAP made by GetHbitmap.
        /// </summary>
        [DllImport("gdi32.dll")]
        private static extern bool DeleteObject(IntPtr hObject);

        /// <summary>获取当前窗体截图</summary>
        private BitmapSource GetCapture()
        {
            // When maximized, the capture starts at the screen origin and takes the work area's
            // size, truncated to whole pixels.
            if (this.WindowState == WindowState.Maximized)
            {
                return GetBitmapSource(0, 0, (int)(SystemParameters.WorkArea.Size.Width), (int)(SystemParameters.WorkArea.Size.Height));
            }
            else
            {
                // Otherwise the window bounds are inset by 7 on the left, right and bottom. For
                // example, Left 100, Top 50, Width 800 and Height 600 give x 107, y 50, width 786
                // and height 593.
                int x = (int)this.Left + 7;
                int y = (int)this.Top;
                int width = (int)this.Width - 14;
                int height = (int)this.Height - 7;
                return GetBitmapSource(x, y, width, height);
            }
        }

        /// <summary>保存为PNG</summary>
        public void SaveToPng(BitmapSource image, string fileName)
        {
            // Any existing file is removed first, so the new PNG fully replaces an earlier shot of
            // the same name.
            FileHelper.DeleteFile(fileName);
            using (FileStream stream = File.Create(fileName))
            {
                // A single-frame PNG is made from the capture and written to the open stream. The
                // using block closes the file even if encoding throws.
                BitmapEncoder encoder = new PngBitmapEncoder();
                encoder.Frames.Add(BitmapFrame.Create(image));
                encoder.Save(stream);
            }
        }

        #endregion

        #region 自动获取参数配置相关代码

        /// <summary>
        /// Starts ReloadConfigTask on a background thread with the given delay and returns at once,
        /// so the calling UI thread is not held during the wait.
        /// </summary>
        private void _autoGetCfg(int iSleepTime)
        {
            var autoGetCfgThread = new Thread(new ReloadConfigTask { owner = this, iSleepTime = iSleepTime }.Run);
            autoGetCfgThread.IsBackground = true;
            autoGetCfgThread.Name = "_autoGetCfg";
            autoGetCfgThread.Start();
        }

        #endregion

        #region ---------------------界面控制区按钮代码-------------------------

        /// <summary>
        /// The restart button uses no safe mode, no follow-up action and the default 1000 ms delay
        /// given by the overload below.
        /// </summary>
        private void btnRestart_Click(object sender, RoutedEventArgs e)
        {
            restart(false);
        }

        private void restart(bool isGotoSafeMode)
        {
            // Shorthand overload: no follow-up action, 1000 ms delay.
            restart(isGotoSafeMode, null, 1000);
        }

        // 重启
        private void restart(bool isGotoSafeMode, Action exeOther, int iSleepTime)
        {
            // A null port and a closed port both show the same "open the serial port first"
            // prompt, and then nothing is sent.
            if (serialPort == null || !serialPort.IsOpen)
            {
                MessageBox.Show(languageShow.Msg_Content_First_Open_Serial, languageShow.Msg_Title_Send);
                return;
            }

            // Only creating and starting the thread is guarded here; exceptions thrown inside
            // RestartTask are not caught by this block.
            try
            {
                // After iSleepTime (1000 ms from the button) RestartTask sends no-confirm, restart
                // 500 ms later and, with safe mode, the safe-mode command 100 ms after that.
                // exeOther then runs on this background thread, not on the UI thread.
                new Thread(new RestartTask { owner = this, isGotoSafeMode = isGotoSafeMode, exeOther = exeOther, iSleepTime = iSleepTime }.Run)
                {
                    IsBackground = true,
                    Name = "sendCmdReStartThread"
                }.Start();
            }
            catch (Exception ex)
            {
                // Only the exception message is traced, without the stack, and no message box is
                // shown.
                System.Diagnostics.Trace.WriteLine(ex.Message);
            }
        }

        // 配置区一键填入
        private void btnAutoFill_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Every known report type is loaded, and the selected communication item's Tag is
                // matched against them.
                List<iEdge4._0.ReportType> reportTypeList = getReportTypeList();

                // 获取当前输入的通信方式
                ComboBoxItem item = (ComboBoxItem)comboCommunication.SelectedItem;
                // With no communication type selected, the form is left as it is.
                if (item == null)
                {
                    return;
                }

                // The selected communication item's Tag is a ReportType ID. If no ID matches, the
                // form is left unchanged.
                string strVal = item.Tag.ToString();
                if (strVal == null)
                {
                    return;
                }

                // ReportTypeMatcher holds strVal so its Matches method can serve as the Where
                // predicate.
                List<iEdge4._0.ReportType> matched = reportTypeList.Where(new ReportTypeMatcher { strVal = strVal }.Matches).ToList();

                if (matched != null && matched.Count > 0)
                {
                    // When several report types share an ID, only the first is used.
                    ReportType reportType = matched[0];
                    // A report type without DefaultCfg changes nothing.
                    if (reportType != null && reportType.DefaultCfg != null)
                    {
                        // URL, port and APN are overwritten with the defaults even when those are
                        // empty.
                        txtMQTTURL.Text = reportType.DefaultCfg.URL;
                        txtMQTTPort.Text = reportType.DefaultCfg.Port;
                        txtAPN.Text = reportType.DefaultCfg.Apn;

                        // An empty or missing default Ctrl falls back to the CTRL last read from
                        // the unit. If nothing has been read (config null), txtCtrl keeps its
                        // current text.
                        if (reportType.DefaultCfg.Ctrl != null && reportType.DefaultCfg.Ctrl.Length > 0)
                        {
                            txtCtrl.Text = reportType.DefaultCfg.Ctrl;
                        }
                        else
                        {
                            if (this.config != null)
                            {
                                txtCtrl.Text = this.config.CTRL;
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Each of the eight clear buttons passes its own slot number to btnClearCfgCommon.
        /// </summary>
        private void btnClearCfg1_Click(object sender, RoutedEventArgs e)
        {
            btnClearCfgCommon(1);
        }
        private void btnClearCfg2_Click(object sender, RoutedEventArgs e)
        {
            btnClearCfgCommon(2);
        }
        private void btnClearCfg3_Click(object sender, RoutedEventArgs e)
        {
            btnClearCfgCommon(3);
        }
        private void btnClearCfg4_Click(object sender, RoutedEventArgs e)
        {
            btnClearCfgCommon(4);
        }
        private void btnClearCfg5_Click(object sender, RoutedEventArgs e)
        {
            btnClearCfgCommon(5);
        }
        private void btnClearCfg6_Click(object sender, RoutedEventArgs e)
        {
            btnClearCfgCommon(6);
        }
        private void btnClearCfg7_Click(object sender, RoutedEventArgs e)
        {
            btnClearCfgCommon(7);
        }
        private void btnClearCfg8_Click(object sender, RoutedEventArgs e)
        {
            btnClearCfgCommon(8);
        }
        // 将界面重置，方便新一次表单填入
        private void btnClearCfgCommon(int i)
        {
            // All controls are found first by name plus slot number. A missing one throws in the
            // clearing steps, and the empty catch below swallows it, leaving the fields before it
            // already cleared.
            try
            {
                ComboBox comboSensorDriveType = FindName("comboSensorDriveType" + i) as ComboBox;
                ComboBox comboSensor = FindName("comboSensor" + i) as ComboBox;
                TextBox txtSensorPower = FindName("txtSensorPower" + i) as TextBox;
                TextBox txtSensorPeriodic = FindName("txtSensorPeriodic" + i) as TextBox;
                TextBox txtSensorIO = FindName("txtSensorIO" + i) as TextBox;
                TextBox txtSensorSRSV = FindName("txtSensorSRSV" + i) as TextBox;
                TextBox txtSensorARG = FindName("txtSensorARG" + i) as TextBox;
                TextBox txtSensorTHW0 = FindName("txtSensorTHW0" + i) as TextBox;
                TextBox txtSensorTHW1 = FindName("txtSensorTHW1" + i) as TextBox;
                TextBox txtSensorTHW2 = FindName("txtSensorTHW2" + i) as TextBox;
                TextBox txtSensorTHW3 = FindName("txtSensorTHW3" + i) as TextBox;
                TextBox txtSensorTHW4 = FindName("txtSensorTHW4" + i) as TextBox;
                TextBox txtSensorTHW5 = FindName("txtSensorTHW5" + i) as TextBox;
                TextBox txtSensorTHLD = FindName("txtSensorTHLD" + i) as TextBox;
                TextBox txtSensorD0 = FindName("txtSensorD0" + i) as TextBox;
                TextBox txtSensorD1 = FindName("txtSensorD1" + i) as TextBox;
                TextBox txtSensorD2 = FindName("txtSensorD2" + i) as TextBox;
                // The cycle boxes are named with the Constant prefixes plus the slot number, the
                // same pattern used by getCommonCycle and paintCycle.
                TextBox txtSensorHour = FindName(Constant.TXT_NAME_HOUR + i) as TextBox;
                TextBox txtSensorMinute = FindName(Constant.TXT_NAME_MINUTE + i) as TextBox;
                TextBox txtSensorSecond = FindName(Constant.TXT_NAME_SECOND + i) as TextBox;

                // Both combos are set by the text "NULL", while _clearControl instead sets the
                // drive type combo to index 0.
                comboSensorDriveType.Text = "NULL";
                comboSensor.Text = "NULL";
                txtSensorPower.Clear();
                txtSensorPeriodic.Clear();
                txtSensorIO.Clear();
                txtSensorSRSV.Clear();
                txtSensorARG.Clear();
                txtSensorTHW0.Clear();
                txtSensorTHW1.Clear();
                txtSensorTHW2.Clear();
                txtSensorTHW3.Clear();
                txtSensorTHW4.Clear();
                txtSensorTHW5.Clear();
                txtSensorTHLD.Clear();
                txtSensorD0.Clear();
                txtSensorD1.Clear();
                txtSensorD2.Clear();
                txtSensorHour.Clear();
                txtSensorMinute.Clear();
                txtSensorSecond.Clear();

            }
            catch (Exception)
            {
            }

        }
        #endregion
        #region 配置参数读取相关代码

        /// <summary>
        /// Copies the shared hour, minute and second boxes into every slot that has a sensor, then
        /// lists those slots in a message.
        /// </summary>
        private void btnSetCycle_Click(object sender, RoutedEventArgs e)
        {
            ArrayList hasTimeTasks = new ArrayList();
            for (int i = 1; i <= 8; i++)
            {
                // Slots whose selected Sensor has Type "0x0" are skipped and keep their own cycle.
                ComboBox comboSensor = FindName("comboSensor" + i) as ComboBox;
                string type = ((Sensor)comboSensor.SelectedItem).Type;
                string id = ((Sensor)comboSensor.SelectedItem).ID.ToString();
                if (type.Equals("0x0"))
                {
                    continue;
                }
                TextBox txtSensorHour = FindName(Constant.TXT_NAME_HOUR + i) as TextBox;
                TextBox txtSensorMinute = FindName(Constant.TXT_NAME_MINUTE + i) as TextBox;
                TextBox txtSensorSecond = FindName(Constant.TXT_NAME_SECOND + i) as TextBox;
                // this. reaches the window's shared boxes, because the locals of the same name
                // shadow them. Without it, each slot box would be copied onto itself.
                txtSensorHour.Text = this.txtSensorHour.Text.Trim();
                txtSensorMinute.Text = this.txtSensorMinute.Text.Trim();
                txtSensorSecond.Text = this.txtSensorSecond.Text.Trim();

                hasTimeTasks.Add(i);
            }
            // For example, active slots 2 and 5 put "sensor2 sensor5 " (or 传感器2 传感器5 in Chinese)
            // into the message.
            if (hasTimeTasks.Count > 0)
            {
                string str = "";
                for (int i = 0; i < hasTimeTasks.Count; i++)
                {
                    str += string.Format("{0}{1} ", bIsChinese ? "传感器" : "sensor", hasTimeTasks[i]);
                }
                MessageBox.Show(string.Format(languageShow.Msg_Content_BachSet_Cycle, str), languageShow.Msg_Title_Tip);
            }
            else
            {
                MessageBox.Show(languageShow.Msg_Content_No_Need_Set_Cycle, languageShow.Msg_Title_Tip);
            }
        }

        // 获取实践输入框中的采集周期 单位转换为  s
        private int getCommonCycle(int sensorIndex)
        {
            // The result is hour*3600 + minute*60 + second, with empty or missing boxes counting
            // as 0. For example, 1, 30 and 5 give 3600 + 1800 + 5 = 5405.
            int iCycle = 0;

            // A non-numeric box makes int.Parse throw. The catch then returns what was summed so
            // far, so hour "2" with minute "x" gives 7200.
            try
            {
                TextBox txtSensorHour = FindName(Constant.TXT_NAME_HOUR + sensorIndex) as TextBox;
                TextBox txtSensorMinute = FindName(Constant.TXT_NAME_MINUTE + sensorIndex) as TextBox;
                TextBox txtSensorSecond = FindName(Constant.TXT_NAME_SECOND + sensorIndex) as TextBox;

                if (txtSensorHour != null && txtSensorHour.Text.Trim().Length > 0)
                {
                    int val = int.Parse(txtSensorHour.Text.Trim());
                    iCycle += val * 60 * 60;
                }

                if (txtSensorMinute != null && txtSensorMinute.Text.Trim().Length > 0)
                {
                    int val = int.Parse(txtSensorMinute.Text.Trim());
                    iCycle += val * 60;
                }

                if (txtSensorSecond != null && txtSensorSecond.Text.Trim().Length > 0)
                {
                    int val = int.Parse(txtSensorSecond.Text.Trim());
                    iCycle += val;
                }
            }
            catch (Exception e)
            {
                Trace.WriteLine(e.Message);
            }

            return iCycle;
        }



        // 根据单位为s的采集周期值换算到h m s 到输入框里面
        private void paintCycle(int sensorIndex, int cycle)
        {
            // Zero writes nothing, so the three boxes keep whatever text they already hold.
            if (cycle == 0)
            {
                return;
            }
            TextBox txtSensorHour = FindName(Constant.TXT_NAME_HOUR + sensorIndex) as TextBox;
            TextBox txtSensorMinute = FindName(Constant.TXT_NAME_MINUTE + sensorIndex) as TextBox;
            TextBox txtSensorSecond = FindName(Constant.TXT_NAME_SECOND + sensorIndex) as TextBox;
            // Splits seconds into hours, minutes and seconds, writing each box only when its part
            // is non-zero. 5405 gives hour 1 (1805 left), minute 30 (5 left), second 5. 3600
            // writes only the hour box. A negative value fails every test and writes nothing.
            if (cycle >= 3600)
            {
                txtSensorHour.Text = (cycle / 3600).ToString();
                cycle = cycle % 3600;
            }
            if (cycle >= 60)
            {
                txtSensorMinute.Text = (cycle / 60).ToString();
                cycle = cycle % 60;
            }
            if (cycle > 0)
            {
                txtSensorSecond.Text = cycle.ToString();
            }
        }
        #endregion

        #region 日志显示扩展按钮

        // 曝光日志
        private void btnMax_Click(object sender, RoutedEventArgs e)
        {
            string strRes = "";
            // While isShowMaxIcon is true, the log is at its normal size. This branch hides the
            // left panel, gives the right panel iAllWidth, and widens the console and command box
            // to 980.
            if (isShowMaxIcon)
            {
                panelLeft.Width = 0;
                panelRight.Width = iAllWidth;
                scrollView.Width = 980;
                txtCmd.Width = 980;
                isShowMaxIcon = false;
                strRes = Global.Image_BtnMin;
            }
            else
            {
                // Restores the saved console width and left panel width, and sets the right panel
                // back to 500.
                panelLeft.Width = iAddConsoleWidth;
                panelRight.Width = 500;
                scrollView.Width = iOldConsoleWidth;
                txtCmd.Width = iOldConsoleWidth;
                isShowMaxIcon = true;
                strRes = Global.Image_BtnMax;
            }

            // The button shows Image_BtnMin while the log is expanded and Image_BtnMax while it is
            // at normal size.
            btnMax.Background = getImageBrush(strRes);
        }
        #endregion
        #region --------------------辅助函数---------------------------------
        // 获取版本号
        public string GetVersion()
        {
            // The four-part assembly version of the application's resource assembly, as
            // Major.Minor.Build.Revision.
            return System.Windows.Application.ResourceAssembly.GetName().Version.ToString();
        }

        private ImageBrush getImageBrush(String strImgURL)
        {
            ImageBrush ib = new ImageBrush();
            // RelativeOrAbsolute accepts either kind of URI string for the image path.
            ib.ImageSource = new BitmapImage(
                new Uri(strImgURL, UriKind.RelativeOrAbsolute)
            );
            return ib;
        }

        /// <summary>
        /// 改变串口接收读取模式，以用于响应串口通道的命令
        /// </summary>
        private void changeReceiveModeToReadByLine()
        {
            // Both helpers only set the shared Global.receiveReadMode; whichever was called last
            // decides the mode.
            Global.receiveReadMode = Global.ReceiveReadMode.ReadByLine;
        }
        private void changeReceiveModeToReadByByte()
        {
            Global.receiveReadMode = Global.ReceiveReadMode.ReadByByte;
        }
        #endregion
        #region 终端控制区统一处理
        // 清空配置区，目的是便于读取配置信息后方便的填充文本框
        private void _clearControl()
        {
            // Resets the main fields: LoRa group to "00", communication to empty, ADR to the
            // closed text and the confirm choice to unconfirmed. txtMagic and txtCtrl are not
            // touched here.
            comboLoraGroup.Text = "00";
            comboCommunication.Text = "";
            comboLoraAdr.Text = languageShow.enumClose;
            txtDevEui.Clear();
            txtLoraAppEui.Clear();
            txtLoraModuleEui.Clear();
            txtLoraAppKey.Clear();
            txtLoraAckLmt.Clear();
            txtLoraAckDly.Clear();
            txtLoraNBTrans.Clear();
            txtLoraTX.Clear();
            txtLoraRX.Clear();
            txtLoraResetModule.Clear();
            txtLoraResetSystem.Clear();
            radioUnConfirm.IsChecked = true;
            txtMQTTURL.Clear();
            txtMQTTPort.Clear();
            txtMQTTUserName.Clear();
            txtMQTTPWD.Clear();
            txtMQTTPublish.Clear();
            txtMQTTSubscribe.Clear();
            txtMQTTClientID.Clear();
            txtDNS.Clear();
            txtAPN.Clear();
            txtBAND.Clear();
            txtWifiSSID.Clear();
            txtWifiPWD.Clear();

            // For each of the eight slots the controls are found by name plus slot number. A
            // missing control throws, since this method has no catch.
            for (int i = 1; i <= 8; i++)
            {
                ComboBox comboSensorDriveType = FindName("comboSensorDriveType" + i) as ComboBox;
                TextBox txtSensorHour = FindName(Constant.TXT_NAME_HOUR + i) as TextBox;
                TextBox txtSensorMinute = FindName(Constant.TXT_NAME_MINUTE + i) as TextBox;
                TextBox txtSensorSecond = FindName(Constant.TXT_NAME_SECOND + i) as TextBox;
                TextBox txtSensorPower = FindName("txtSensorPower" + i) as TextBox;
                TextBox txtSensorPeriodic = FindName("txtSensorPeriodic" + i) as TextBox;
                TextBox txtSensorIO = FindName("txtSensorIO" + i) as TextBox;
                TextBox txtSensorSRSV = FindName("txtSensorSRSV" + i) as TextBox;
                TextBox txtSensorARG = FindName("txtSensorARG" + i) as TextBox;
                TextBox txtSensorTHW0 = FindName("txtSensorTHW0" + i) as TextBox;
                TextBox txtSensorTHW1 = FindName("txtSensorTHW1" + i) as TextBox;
                TextBox txtSensorTHW2 = FindName("txtSensorTHW2" + i) as TextBox;
                TextBox txtSensorTHW3 = FindName("txtSensorTHW3" + i) as TextBox;
                TextBox txtSensorTHW4 = FindName("txtSensorTHW4" + i) as TextBox;
                TextBox txtSensorTHW5 = FindName("txtSensorTHW5" + i) as TextBox;
                TextBox txtSensorTHLD = FindName("txtSensorTHLD" + i) as TextBox;
                TextBox txtSensorD0 = FindName("txtSensorD0" + i) as TextBox;
                TextBox txtSensorD1 = FindName("txtSensorD1" + i) as TextBox;
                TextBox txtSensorD2 = FindName("txtSensorD2" + i) as TextBox;

                // The drive type combo goes to its first item. The sensor combo is left as it is;
                // _paintControl sets it through _paint_sensor_type.
                comboSensorDriveType.SelectedIndex = 0;
                txtSensorHour.Clear();
                txtSensorMinute.Clear();
                txtSensorSecond.Clear();
                txtSensorPower.Clear();
                txtSensorPeriodic.Clear();
                txtSensorIO.Clear();
                txtSensorSRSV.Clear();
                txtSensorARG.Clear();
                txtSensorTHW0.Clear();
                txtSensorTHW1.Clear();
                txtSensorTHW2.Clear();
                txtSensorTHW3.Clear();
                txtSensorTHW4.Clear();
                txtSensorTHW5.Clear();
                txtSensorTHLD.Clear();
                txtSensorD0.Clear();
                txtSensorD1.Clear();
                txtSensorD2.Clear();
            }
        }
        // 清空 config 对象
        private void _clearCfg()
        {
            // A new object replaces this.config instead of being changed in place, so any code
            // still holding the old Config keeps its values.
            this.config = new iEdge4.config.Config();
        }
        // 后去 json 串，转换为config 对象
        private void _convertCfg(string strCFG)
        {
            try
            {
                // Null or empty text shows the read error and leaves this.config unchanged.
                if (strCFG == null || strCFG == string.Empty)
                {
                    MessageBox.Show(languageShow.Msg_Content_Read_Error, languageShow.Msg_Title_Read);
                    return;
                }

                // The three replacements below build JSON from the reply text. Example: "set EUI
                // 0011\rset Cycle[0] 60\r" becomes "\"EUI 0011\",\"Cycle[0] 60\"," and then, after
                // the regex, "\"EUI\":\"0011\",\"Cycle[0]\":\"60\",". Any "set " inside a value is
                // replaced too.
                strCFG = strCFG.Replace("set ", "\"");
                // Only \r is replaced. A \n after it stays after the comma, which the regex's \s*
                // and JSON both accept as whitespace.
                strCFG = strCFG.Replace("\r", "\",");
                // The first space of each line separates the key from the value; later spaces
                // belong to the value, e.g. a Wi-Fi name "my net".
                strCFG = Regex.Replace(strCFG, "(^|\",\\s*)(\"[^\" ]*) ", "$1$2\":\"");

                // Brackets become underscore form so the keys match the Config property names,
                // e.g. Cycle[0] becomes Cycle_0.
                strCFG = strCFG.Replace("[", "_");
                strCFG = strCFG.Replace("]", "");

                // Drops the last character, which is the comma made from the final \r. The text
                // must therefore end in \r for the result to be valid JSON.
                strCFG = strCFG.Substring(0, strCFG.Length - 1);
                strCFG = "{" + strCFG + "}";

                Trace.WriteLine(strCFG);
                // If parsing fails, the catch only traces the message and this.config keeps its
                // earlier value; btnImportCfg relies on that by setting it to null first.
                this.config = Newtonsoft.Json.JsonConvert.DeserializeObject<iEdge4.config.Config>(strCFG);

            }
            catch (Exception e)
            {
                Trace.WriteLine(e.Message);
            }
        }
        // 显示读取的配置信息
        private void _paintControl()
        {
            try
            {
                // Runs before painting, so the LoRa values are already in decimal when they are
                // shown. It receives this.config even when that is null, and anything it throws
                // ends in the reboot message below.
                _dealHexData(this.config);

                if (this.config != null)
                {
                    comboCommunication.Text = getReportDescByReportType(this.config.Report);
                    comboCommunication.Text = getReportDescByReportType(this.config.Report);
                    txtMagic.Text = this.config.Magic;
                    txtDevEui.Text = this.config.EUI;
                    txtCtrl.Text = this.config.CTRL;

                    txtLoraAppEui.Text = this.config.LoRaAPP;
                    txtLoraModuleEui.Text = this.config.LoRaEUI;
                    txtLoraAppKey.Text = this.config.LoRaKey;
                    txtLoraAckLmt.Text = this.config.LoRaAckLmt;
                    txtLoraAckDly.Text = this.config.LoRaAckDly;
                    txtLoraNBTrans.Text = this.config.LoRaNBTrans;
                    txtLoraTX.Text = this.config.LoRaTX;
                    txtLoraRX.Text = this.config.LoRaRX;
                    txtLoraResetModule.Text = this.config.ResetModule;
                    txtLoraResetSystem.Text = this.config.ResetSystem;
                    // Only the exact value "0x1" checks the confirm radio.
                    radioConfirm.IsChecked = this.config.LoRaFlags != null && this.config.LoRaFlags.Equals("0x1");
                    txtMQTTURL.Text = this.config.URL;
                    txtMQTTPort.Text = this.config.Port;
                    txtMQTTUserName.Text = this.config.MUSR;
                    txtMQTTPWD.Text = this.config.MPWD;
                    txtMQTTPublish.Text = this.config.Publish;
                    txtMQTTSubscribe.Text = this.config.Subscribe;
                    txtMQTTClientID.Text = this.config.MCID;

                    txtDNS.Text = this.config.DNS;

                    txtAPN.Text = this.config.APN;
                    txtBAND.Text = this.config.BAND;
                    txtWifiSSID.Text = this.config.SSID;
                    txtWifiPWD.Text = this.config.WPWD;

                    for (int i = 1; i <= 8; i++)
                    {

                        ComboBox comboSensorDriveType = FindName("comboSensorDriveType" + i) as ComboBox;
                        ComboBox comboSensor = FindName("comboSensor" + i) as ComboBox;
                        TextBox txtSensorPower = FindName("txtSensorPower" + i) as TextBox;
                        TextBox txtSensorPeriodic = FindName("txtSensorPeriodic" + i) as TextBox;
                        TextBox txtSensorIO = FindName("txtSensorIO" + i) as TextBox;
                        TextBox txtSensorSRSV = FindName("txtSensorSRSV" + i) as TextBox;
                        TextBox txtSensorARG = FindName("txtSensorARG" + i) as TextBox;
                        TextBox txtSensorTHW0 = FindName("txtSensorTHW0" + i) as TextBox;
                        TextBox txtSensorTHW1 = FindName("txtSensorTHW1" + i) as TextBox;
                        TextBox txtSensorTHW2 = FindName("txtSensorTHW2" + i) as TextBox;
                        TextBox txtSensorTHW3 = FindName("txtSensorTHW3" + i) as TextBox;
                        TextBox txtSensorTHW4 = FindName("txtSensorTHW4" + i) as TextBox;
                        TextBox txtSensorTHW5 = FindName("txtSensorTHW5" + i) as TextBox;
                        TextBox txtSensorTHLD = FindName("txtSensorTHLD" + i) as TextBox;
                        TextBox txtSensorD0 = FindName("txtSensorD0" + i) as TextBox;
                        TextBox txtSensorD1 = FindName("txtSensorD1" + i) as TextBox;
                        TextBox txtSensorD2 = FindName("txtSensorD2" + i) as TextBox;

                        // Reflection reads Cycle_0 through D2_7, the names _convertCfg makes from
                        // Cycle[0] and the like. A property missing from Config makes GetProperty
                        // return null and the call throw, which ends in the reboot message.
                        Object objCycle = this.config.GetType().GetProperty("Cycle_" + (i - 1)).GetValue(config, null);
                        Object objType = this.config.GetType().GetProperty("Type_" + (i - 1)).GetValue(config, null);
                        Object objPID = this.config.GetType().GetProperty("PID_" + (i - 1)).GetValue(config, null);
                        Object objPower = this.config.GetType().GetProperty("Power_" + (i - 1)).GetValue(config, null);
                        Object objPeriodic = this.config.GetType().GetProperty("Periodic_" + (i - 1)).GetValue(config, null);
                        Object objIO = this.config.GetType().GetProperty("IO_" + (i - 1)).GetValue(config, null);
                        Object objSRSV = this.config.GetType().GetProperty("SRSV_" + (i - 1)).GetValue(config, null);
                        Object objARG = this.config.GetType().GetProperty("ARG_" + (i - 1)).GetValue(config, null);
                        Object objTHW0 = this.config.GetType().GetProperty("THW0_" + (i - 1)).GetValue(config, null);
                        Object objTHW1 = this.config.GetType().GetProperty("THW1_" + (i - 1)).GetValue(config, null);
                        Object objTHW2 = this.config.GetType().GetProperty("THW2_" + (i - 1)).GetValue(config, null);
                        Object objTHW3 = this.config.GetType().GetProperty("THW3_" + (i - 1)).GetValue(config, null);
                        Object objTHW4 = this.config.GetType().GetProperty("THW4_" + (i - 1)).GetValue(config, null);
                        Object objTHW5 = this.config.GetType().GetProperty("THW5_" + (i - 1)).GetValue(config, null);
                        Object objTHLD = this.config.GetType().GetProperty("THLD_" + (i - 1)).GetValue(config, null);
                        Object objD0 = this.config.GetType().GetProperty("D0_" + (i - 1)).GetValue(config, null);
                        Object objD1 = this.config.GetType().GetProperty("D1_" + (i - 1)).GetValue(config, null);
                        Object objD2 = this.config.GetType().GetProperty("D2_" + (i - 1)).GetValue(config, null);

                        // The sensor's Type and PID choose both the drive type combo and the
                        // sensor combo.
                        _paint_sensor_type(objType, objPID, comboSensorDriveType, comboSensor);
                        // The cycle is parsed as a decimal number of seconds; e.g. "90" shows as
                        // minute 1 and second 30. A non-numeric value throws into the catch.
                        paintCycle(i, objCycle == null ? 0 : int.Parse(objCycle.ToString()));

                        // Values missing from the reply are shown as empty boxes.
                        txtSensorPower.Text = objPower != null ? objPower.ToString() : "";
                        txtSensorPeriodic.Text = objPeriodic != null ? objPeriodic.ToString() : "";
                        txtSensorIO.Text = objIO != null ? objIO.ToString() : "";
                        txtSensorSRSV.Text = objSRSV != null ? objSRSV.ToString() : "";
                        txtSensorARG.Text = objARG != null ? objARG.ToString() : "";
                        txtSensorTHW0.Text = objTHW0 != null ? objTHW0.ToString() : "";
                        txtSensorTHW1.Text = objTHW1 != null ? objTHW1.ToString() : "";
                        txtSensorTHW2.Text = objTHW2 != null ? objTHW2.ToString() : "";
                        txtSensorTHW3.Text = objTHW3 != null ? objTHW3.ToString() : "";
                        txtSensorTHW4.Text = objTHW4 != null ? objTHW4.ToString() : "";
                        txtSensorTHW5.Text = objTHW5 != null ? objTHW5.ToString() : "";
                        txtSensorTHLD.Text = objTHLD != null ? objTHLD.ToString() : "";
                        txtSensorD0.Text = objD0 != null ? objD0.ToString() : "";
                        txtSensorD1.Text = objD1 != null ? objD1.ToString() : "";
                        txtSensorD2.Text = objD2 != null ? objD2.ToString() : "";
                    }

                    // 处理特出数据，应为 special 的Input 对象比较特殊，所以比较麻烦，特殊处理
                    _dealSpecial(this.config);
                }
                else
                {
                    // A null config (nothing parsed) gets the same reboot message as an exception
                    // while painting.
                    MessageBox.Show(languageShow.Msg_Content_Read_Reboot, languageShow.Msg_Title_Read);
                }

            }
            catch (Exception)
            {
                MessageBox.Show(languageShow.Msg_Content_Read_Reboot, languageShow.Msg_Title_Read);
            }
        }

        // 界面转换为 set 命令行，_convertCfg + _paintControl 的逆过程
        /// <summary>
        /// Gives the form as lines "set &lt;Key&gt; &lt;Value&gt;\r", keys as the unit prints them (the
        /// Config property names, Cycle_0 as Cycle[0]) and each line ending in \r like the unit's
        /// reply lines, so _convertCfg reads the text back. With bOnlyChanged only the values that
        /// differ from this.config are given, so an unchanged form gives "". ROM and Position are not
        /// on the form and are not given.
        /// </summary>
        private string getWaitWriteCfgString(bool bOnlyChanged)
        {
            // _dealHexData shows the hex LoRa values as decimal; any other text is written as typed.
            string toHex(string strDec) => int.TryParse(strDec, out int iVal) ? "0x" + iVal.ToString("X") : strDec;

            // Magic first and WPWD last, as the unit prints them (see collectCfg). Magic is the
            // unit's own (read-only on the form): it is never written, only exported for import.
            var items = new List<KeyValuePair<string, string>>();
            // A list keeps insertion order, which is the order the lines are written, so the
            // output follows the unit's own key order.
            void add(string key, string val) => items.Add(new KeyValuePair<string, string>(key, val));
            // With bOnlyChanged, Magic is null and is dropped below; a full export includes it so
            // an import can fill txtMagic.
            add("Magic", bOnlyChanged ? null : txtMagic.Text.Trim());
            // 上报名称转换为 ID, e.g. "LoRa_CN470" -> "0x4000"; none chosen gives no line
            string strReport = getReportTypeByDes(comboCommunication.Text);
            add("Report", strReport.Length > 0 ? strReport : null);
            add("CTRL", txtCtrl.Text.Trim());
            add("EUI", txtDevEui.Text.Trim());
            add("LoRaEUI", txtLoraModuleEui.Text.Trim());
            add("LoRaAPP", txtLoraAppEui.Text.Trim());
            add("LoRaKey", txtLoraAppKey.Text.Trim());
            // _dealSpecial shows "0x1F" as "1F" and "0x0" as "00".
            string strGroup = comboLoraGroup.Text.Trim();
            // The reverse of the display form: "00" becomes "0x0" and "1F" becomes "0x1F".
            add("LoRaGroup", "0x" + (strGroup.Equals("00") ? "0" : strGroup));
            // ADR open is "0x2"; closed keeps the unit's value unless that was "0x2", else "0x0".
            string strCtrl = this.config == null ? null : this.config.LoRaCtrl;
            // ADR open gives "0x2". Closed with a unit value of "0x3" keeps "0x3". Closed with
            // "0x2", or with no config or no value, gives "0x0".
            add("LoRaCtrl", comboLoraAdr.Text == languageShow.enumOpen ? "0x2" : (strCtrl != null && !strCtrl.Equals("0x2") ? strCtrl : "0x0"));
            // For example, "10" becomes "0xA", while "abc" and "" stay as they are because
            // TryParse fails.
            add("LoRaAckLmt", toHex(txtLoraAckLmt.Text.Trim()));
            add("LoRaAckDly", toHex(txtLoraAckDly.Text.Trim()));
            add("LoRaNBTrans", toHex(txtLoraNBTrans.Text.Trim()));
            add("LoRaTX", txtLoraTX.Text.Trim());
            add("LoRaRX", txtLoraRX.Text.Trim());
            // An unchecked radio and a null IsChecked both give "0x0".
            add("LoRaFlags", radioConfirm.IsChecked == true ? "0x1" : "0x0");
            add("ResetModule", txtLoraResetModule.Text.Trim());
            add("ResetSystem", txtLoraResetSystem.Text.Trim());
            add("Publish", txtMQTTPublish.Text.Trim());
            add("Subscribe", txtMQTTSubscribe.Text.Trim());
            add("MUSR", txtMQTTUserName.Text.Trim());
            add("MPWD", txtMQTTPWD.Text.Trim());
            add("MCID", txtMQTTClientID.Text.Trim());
            add("DNS", txtDNS.Text.Trim());
            add("Port", txtMQTTPort.Text.Trim());
            add("URL", txtMQTTURL.Text.Trim());
            add("BAND", txtBAND.Text.Trim());
            add("APN", txtAPN.Text.Trim());
            add("SSID", txtWifiSSID.Text.Trim());

            // The fifteen per-slot text fields, written in this order after each slot's Cycle,
            // Type and PID.
            string[] slotNames = { "Power", "Periodic", "IO", "SRSV", "ARG", "THW0", "THW1", "THW2", "THW3", "THW4", "THW5", "THLD", "D0", "D1", "D2" };
            for (int i = 1; i <= 8; i++)
            {
                // Slot i on the form is index i-1, e.g. slot 1 gives Cycle[0].
                Sensor sensor = (FindName("comboSensor" + i) as ComboBox).SelectedItem as Sensor;
                // The cycle is written as total seconds, e.g. 1 h 30 m gives "5400". Empty boxes
                // give "0", which is still written.
                add("Cycle_" + (i - 1), getCommonCycle(i).ToString());
                // A slot with no selected Sensor writes no Type or PID line.
                add("Type_" + (i - 1), sensor == null ? null : sensor.Type);
                add("PID_" + (i - 1), sensor == null ? null : sensor.ID);
                foreach (string name in slotNames)
                {
                    // Box names are "txtSensor" + field + slot, e.g. "txtSensorTHW03" for THW0 in
                    // slot 3. There is no catch here, so a missing box reaches the caller as an
                    // exception.
                    add(name + "_" + (i - 1), (FindName("txtSensor" + name + i) as TextBox).Text.Trim());
                }
            }
            // WPWD is added last, matching the order the unit prints.
            add("WPWD", txtWifiPWD.Text.Trim());

            var sb = new System.Text.StringBuilder();
            foreach (KeyValuePair<string, string> item in items)
            {
                // null: nothing to write (no report type or sensor chosen; Magic).
                if (item.Value == null)
                {
                    continue;
                }
                // With no config to compare against, every non-null value is written even when
                // bOnlyChanged is set.
                if (bOnlyChanged && this.config != null)
                {
                    // Compared as _paintControl reads the property; a missing value counts as "".
                    string strOld = this.config.GetType().GetProperty(item.Key).GetValue(this.config, null) as string;
                    // The hex LoRa fields are compared in hex form. A unit value "0xA" stays "0xA"
                    // because TryParse rejects it, and the form's "10" becomes "0xA", so the two
                    // match and no line is written.
                    if (item.Key.StartsWith("LoRaAck") || item.Key.Equals("LoRaNBTrans"))
                    {
                        strOld = toHex(strOld);
                    }
                    // The comparison is ordinal and case-sensitive, so "ab" against "AB" counts as
                    // a change and is written.
                    if (item.Value.Equals(strOld ?? ""))
                    {
                        continue;
                    }
                }
                // The last underscore becomes an index in brackets, e.g. "THW0_3" gives "THW0[3]"
                // and "Cycle_0" gives "Cycle[0]". Keys without an underscore stay as they are.
                int iPos = item.Key.LastIndexOf('_');
                string key = iPos < 0 ? item.Key : item.Key.Substring(0, iPos) + "[" + item.Key.Substring(iPos + 1) + "]";
                // Each line looks like "set Cycle[0] 5400\r", the same form _convertCfg reads.
                sb.Append("set ").Append(key).Append(' ').Append(item.Value).Append('\r');
            }
            return sb.ToString();
        }

        // 写入的配置另存一份到 data 目录，以 EUI 命名
        private void saveCfgToFolder(string strEui, string strVal)
        {
            // Like the screenshots, an empty EUI gives no copy.
            if (strEui == null || strEui.Length == 0)
            {
                return;
            }
            try
            {
                // The file is DataPath + EUI + ".txt". CreateParentDir makes the folder, and
                // WriteAllText replaces any earlier copy. Failures are only traced.
                string fileName = Global.DataPath + strEui + ".txt";
                FileHelper.CreateParentDir(fileName);
                File.WriteAllText(fileName, strVal);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message);
            }
        }

        // 导出配置
        private void btnExportCfg_Click(object sender, RoutedEventArgs e)
        {
            Microsoft.Win32.SaveFileDialog sfd = new Microsoft.Win32.SaveFileDialog();
            sfd.Filter = "Config|*.txt|All|*.*";
            // The suggested name is the upper-cased EUI, e.g. "ABCD.txt"; an empty EUI suggests
            // ".txt".
            sfd.FileName = txtDevEui.Text.Trim().ToUpper() + ".txt";
            if (sfd.ShowDialog() == true)
            {
                try
                {
                    // A full export (bOnlyChanged false) writes Magic and every field, so
                    // btnImportCfg can read the file back.
                    File.WriteAllText(sfd.FileName, getWaitWriteCfgString(false));
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }
        }

        // 导入配置
        private void btnImportCfg_Click(object sender, RoutedEventArgs e)
        {
            Microsoft.Win32.OpenFileDialog ofd = new Microsoft.Win32.OpenFileDialog();
            ofd.Filter = "Config|*.txt|All|*.*";
            if (ofd.ShowDialog() == true)
            {
                // The file fills the form only: this.config keeps what was read from the unit, so
                // a later write sends the imported values that differ from it.
                iEdge4.config.Config unitConfig = this.config;
                try
                {
                    string strText = File.ReadAllText(ofd.FileName);
                    // Set to null first because _convertCfg leaves this.config unchanged when
                    // parsing fails, so null afterwards means the file did not parse.
                    this.config = null;
                    _convertCfg(strText);
                    // On success the form is cleared and then painted from the file's values.
                    if (this.config != null)
                    {
                        _clearControl();
                        _paintControl();
                    }
                    else if (strText.Length > 0)
                    {
                        MessageBox.Show(languageShow.Msg_Content_Read_Error, languageShow.Msg_Title_Read);
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
                // Restored whether or not the import worked, including after an exception, so
                // later writes still compare against the unit's values.
                this.config = unitConfig;
            }
        }
        #endregion
    }
}
