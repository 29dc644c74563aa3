/*
 * Runs the main window's UI logic outside the serial link itself. It relabels every control for
 * the current language and fills the communication-type and per-slot sensor combo boxes from
 * getReportTypeList and getSensorTypeList. It also shows the settings panels that match the chosen
 * communication type, saves the log, increments the device EUI, runs timed default/reset command
 * sequences and handles keyboard shortcuts. The eight sensor slots are reached by building control
 * names with a 1–8 suffix and resolving them through FindName, so the XAML names and these strings
 * must stay in step. Device command sequences sleep on background threads so the window stays
 * responsive. The bKeyDowning_F1 flag is shared between the F1 shortcut and _setDefault to block
 * overlapping runs.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using iEdge4.config;
using System.Windows.Media;
using System.IO;
using iEdge4._0;
using iEdge4._0.util;
using Button = System.Windows.Controls.Button;
using Thread = System.Threading.Thread;
using Label = System.Windows.Controls.Label;
using ReportType = iEdge4._0.ReportType;
using System.Diagnostics;
using System.Windows.Input;
using MessageBox = System.Windows.MessageBox;
using Microsoft.Win32;
using Color = System.Windows.Media.Color;
using ComboBox = System.Windows.Controls.ComboBox;
using iEdge4.util;
using Newtonsoft.Json;
namespace iEdge4
{
    /// <summary>
    /// MainWindow.xaml 的交互逻辑
    /// </summary>
    public partial class MainWindow : Window
    {


        //切换语言
        private void switchLanguage()
        {


            // The title is the localized title followed by " v" and whatever GetVersion returns,
            // so it is rebuilt on every language switch.
            Title = languageShow.Title + " v" + GetVersion();

            // tab
            lbPanelPort.Content = languageShow.PanelPort;

            lbPanelLog.Content = languageShow.PanelLog;

            lbSetCommon.Content = languageShow.PanelSetting;

            lbCOM.Content = languageShow.Com;
            lbBT.Content = languageShow.BT;
            lbSelectFile.Content = languageShow.lbSelectFile;

            lbEUI.Content = languageShow.EUI;
            lbCommunication.Content = languageShow.Communication;
            lbCommunication.ToolTip = languageShow.ToolTipLabelCT;

            lbLoraAppEui.Content = languageShow.LoraAppEui;
            lbLoraModuleEui.Content = languageShow.LoraModuleEui;
            lbLoraAckLmt.Content = languageShow.LoRaAckLmt;
            lbLoraAckDly.Content = languageShow.LoRaAckDly;
            lbLoraNBTrans.Content = languageShow.LoRaNBTrans;
            lbLoRaRX.Content = languageShow.LoRaRX;
            lbLoRaTX.Content = languageShow.LoRaTX;
            lbLoraResetModule.Content = languageShow.ResetModule;
            lbLoraResetSystem.Content = languageShow.ResetSystem;
            lbLoraResetModule.ToolTip = languageShow.ToolTipLabelResetModule;
            lbLoraResetSystem.ToolTip = languageShow.ToolTipLabelResetSystem;
            //
            txtLoraResetModule.ToolTip = languageShow.ToolTipLabelResetModule;
            txtLoraResetSystem.ToolTip = languageShow.ToolTipLabelResetSystem;

            lbURL.Content = languageShow.URL;
            lbPort.Content = languageShow.Port;
            lbMUSR.Content = languageShow.MUSR;
            lbMPWD.Content = languageShow.MPWD;
            lbPublish.Content = languageShow.Publish;
            lbSubscribe.Content = languageShow.Subscribe;
            lbDNS.Content = languageShow.DNS;
            lbMCID.Content = languageShow.MCID;
            lbBAND.Content = languageShow.BAND;
            lbAPN.Content = languageShow.APN;
            lbSSID.Content = languageShow.SSID;
            lbWPWD.Content = languageShow.WPWD;

            lbSensorHour.Content = languageShow.SensorHour;
            lbSensorMinute.Content = languageShow.SensorMinute;
            lbSensorSecond.Content = languageShow.SensorSecond;
            lbCycleCommon.Content = languageShow.SensorCycle;

            lbMUSR.ToolTip = languageShow.ToolTipLabelMUSR;
            lbMPWD.ToolTip = languageShow.ToolTipLabelMPWD;
            lbPublish.ToolTip = languageShow.ToolTipLabelPublish;
            lbSubscribe.ToolTip = languageShow.ToolTipLabelSubscribe;
            lbMCID.ToolTip = languageShow.ToolTipLabelMCID;


            chkShowReceive.Content = languageShow.chkShowReceive;
            chkShowSend.Content = languageShow.chkShowSend;
            chkWrap.Content = languageShow.chkWrap;
            chkReceiveHex.Content = languageShow.chkReceiveHex;
            chkTimeStamp.Content = languageShow.chkTimeStamp;
            radioHex.Content = languageShow.radioHex;
            radioString.Content = languageShow.radioString;
            chkSendThenClear.Content = languageShow.chkSendThenClear;
            chkAutoSaveDriver.Content = languageShow.chkAutoSaveDriver;
            chkAutoSaveDriver.ToolTip = languageShow.ToolTipChkAutoSaveDriver;


            // The open/close button's caption follows bOpen, so switching language while the port
            // is open keeps the "close" wording instead of resetting it to "open".
            btnOpen.Content = bOpen ? languageShow.btnClose : languageShow.btnOpen;
            btnImportCfg.Content = languageShow.btnImportCfg;
            btnExportCfg.Content = languageShow.btnExportCfg;
            btnReadCfg.Content = languageShow.btnReadCfg;
            btnWriteCfg.Content = languageShow.btnWriteCfg;
            btnSelectFile.Content = languageShow.btnSelectFile;
            btnSentFile.Content = languageShow.btnSentFile;
            btnSendCmd.Content = languageShow.btnSendCmd;

            btnClearCache.Content = languageShow.btnClearCache;
            btnAutoFill.Content = languageShow.btnAutoFill;
            btnSetCycle.Content = languageShow.btnSetCycle;
            btnClearCache.ToolTip = languageShow.ToolTipbtnClearCache;
            btnRefreshSerial.ToolTip = languageShow.ToolTipBtnRefreshSerial;
            btnAddOne.ToolTip = languageShow.ToolTipBtnAddOne;
            btnSetDefault.ToolTip = languageShow.ToolTipBtnSetDefault;
            btnResetDefault.ToolTip = languageShow.ToolTipBtnResetDefault;
            btnRestart.ToolTip = languageShow.ToolTipBtnRestart;
            btnAutoFill.ToolTip = languageShow.ToolTipBtnAutoFill;
            // 日志
            btnClearLog.ToolTip = languageShow.ToolTipBtnClearLog;
            btnSaveLog.ToolTip = languageShow.ToolTipBtnSaveLog;
            //
            comboItemAdr_Open.Content = languageShow.enumOpen;
            comboItemAdr_Close.Content = languageShow.enumClose;

            tabBase.Header = languageShow.Tab_Config;

            // Only the header text changes here; the header colour is set per slot in
            // _comboSensorDriveType_SelectionChanged and is not touched by a language switch.
            Sensor1.Header = languageShow.sensor1;
            Sensor2.Header = languageShow.sensor2;
            Sensor3.Header = languageShow.sensor3;
            Sensor4.Header = languageShow.sensor4;
            Sensor5.Header = languageShow.sensor5;
            Sensor6.Header = languageShow.sensor6;
            Sensor7.Header = languageShow.sensor7;
            Sensor8.Header = languageShow.sensor8;




            #region  保存配置参数     初始化

            // Each sensor slot 1 to 8 has its own copy of these controls, found by base name plus
            // slot number. None of the FindName results is null-checked, so a renamed or missing
            // control for any slot makes the "as" cast yield null and the assignment that uses it
            // throws out of switchLanguage.
            for (int i = 1; i <= 8; i++)
            {
                Label lbSensorDriveType = FindName("lbSensorDriveType" + i) as Label;
                Label lbSensorCycle = FindName("lbSensorCycle" + i) as Label;
                Label lbSensorHour = FindName("lbSensorHour" + i) as Label;
                Label lbSensorMinute = FindName("lbSensorMinute" + i) as Label;
                Label lbSensorSecond = FindName("lbSensorSecond" + i) as Label;
                Label lbSensorPower = FindName("lbSensorPower" + i) as Label;
                Label lbSensorPeriodic = FindName("lbSensorPeriodic" + i) as Label;
                Label lbSensorIO = FindName("lbSensorIO" + i) as Label;
                Label lbSensorSRSV = FindName("lbSensorSRSV" + i) as Label;
                Label lbSensorARG = FindName("lbSensorARG" + i) as Label;
                Label lbSensorTHW0 = FindName("lbSensorTHW0" + i) as Label;
                Label lbSensorTHW1 = FindName("lbSensorTHW1" + i) as Label;
                Label lbSensorTHLD = FindName("lbSensorTHLD" + i) as Label;
                Button btnClearSensorCfg = FindName("btnClearSensorCfg" + i) as Button;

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

                lbSensorDriveType.Content = languageShow.SensorDriveType;
                lbSensorCycle.Content = languageShow.SensorCycle;
                lbSensorHour.Content = languageShow.SensorHour;
                lbSensorMinute.Content = languageShow.SensorMinute;
                lbSensorSecond.Content = languageShow.SensorSecond;

                lbSensorPower.Content = languageShow.SensorPower;
                lbSensorPeriodic.Content = languageShow.SensorPeriodic;
                lbSensorIO.Content = languageShow.SensorIO;
                lbSensorSRSV.Content = languageShow.SensorSRSV;
                lbSensorARG.Content = languageShow.SensorARG;
                lbSensorTHLD.Content = languageShow.SensorTHLD;

                lbSensorCycle.ToolTip = languageShow.ToolTipSensorCycle;
                lbSensorPower.ToolTip = languageShow.ToolTipSensorPower;
                lbSensorPeriodic.ToolTip = languageShow.ToolTipSensorPeriodic;
                lbSensorIO.ToolTip = languageShow.ToolTipSensorIO;
                lbSensorSRSV.ToolTip = languageShow.ToolTipSensorSRSV;
                lbSensorARG.ToolTip = languageShow.ToolTipSensorARG;
                lbSensorTHW0.ToolTip = languageShow.ToolTipSensorTHLD;
                lbSensorTHW1.ToolTip = languageShow.ToolTipSensorTHLD;
                lbSensorTHLD.ToolTip = languageShow.ToolTipSensorTHLD;


                btnClearSensorCfg.Content = languageShow.btnClearSensorCfg;

                txtSensorPower.ToolTip = languageShow.ToolTipSensorPower;
                txtSensorPeriodic.ToolTip = languageShow.ToolTipSensorPeriodic;
                txtSensorIO.ToolTip = languageShow.ToolTipSensorIO;
                txtSensorSRSV.ToolTip = languageShow.ToolTipSensorSRSV;
                txtSensorARG.ToolTip = languageShow.ToolTipSensorARG;
                // The six THW text boxes take their tooltips from the SensorTHW0–SensorTHW5
                // strings, one each; only THW0 and THW1 have labels handled in this loop.
                txtSensorTHW0.ToolTip = languageShow.SensorTHW0;
                txtSensorTHW1.ToolTip = languageShow.SensorTHW1;
                txtSensorTHW2.ToolTip = languageShow.SensorTHW2;
                txtSensorTHW3.ToolTip = languageShow.SensorTHW3;
                txtSensorTHW4.ToolTip = languageShow.SensorTHW4;
                txtSensorTHW5.ToolTip = languageShow.SensorTHW5;
                txtSensorTHLD.ToolTip = languageShow.ToolTipSensorTHLD;
            }
            #endregion




            // Called only after every label above has been reassigned, so anything it writes is
            // produced with languageShow already switched.
            UpdateStatusText();
        }


        /**
         * 初始化上报类型
         */
        private void initReportType()
        {
            // Each item shows the type's Name but carries its ID in Tag and as tooltip;
            // comboCommunication_SelectionChanged routes on that Tag string, not on the visible
            // name.
            List<ReportType> report_list = getReportTypeList();

            ComboBoxItem item;
            // When getReportTypeList returns null, the existing items are kept rather than
            // cleared, so the previous choices stay available.
            if (report_list != null)
            {
                comboCommunication.Items.Clear();
                foreach (var reporttype in report_list)
                {
                    item = new ComboBoxItem();
                    item.Content = reporttype.Name;
                    item.Tag = reporttype.ID;
                    item.ToolTip = reporttype.ID;
                    comboCommunication.Items.Add(item);
                }

            }
            // Fallback selection text for when there is no config or it has no Report value;
            // otherwise the config's report type is turned into its display text by
            // getReportDescByReportType.
            string report_text = "LoRa_CN470";
            if (this.config != null && this.config.Report != null)
            {
                report_text = getReportDescByReportType(this.config.Report);
            }

            // Assigning Text makes the combo select the item whose displayed text matches, which
            // in turn drives comboCommunication_SelectionChanged; when no item ends up selected,
            // that handler returns at its null check before touching the panels.
            comboCommunication.Text = report_text;
            comboCommunication.Text = report_text;

        }


        /// <summary>
        /// Fills all eight driver-type combos from one shared list and applies each slot's saved
        /// type and PID from config; a failure in one slot is traced and the loop goes on with the
        /// next slot.
        /// </summary>
        private void initSensorType()
        {
            // Kept in m_sensorTypeDataList because _comboSensorDriveType_SelectionChanged later
            // searches it by ID to find each type's child sensors.
            m_sensorTypeDataList = getSensorTypeList();
            for (int i = 1; i <= 8; i++)
            {
                try
                {
                    ComboBox comboSensorDriveType = FindName("comboSensorDriveType" + i) as ComboBox;
                    ComboBox comboSensor = FindName("comboSensor" + i) as ComboBox;
                    if (comboSensorDriveType == null || comboSensor == null)
                    {
                        continue;
                    }
                    comboSensorDriveType.ItemsSource = m_sensorTypeDataList;
                    if (this.config != null)
                    {
                        // Slot i reads the config properties Type_(i-1) and PID_(i-1) by
                        // reflection, so slot 1 uses Type_0/PID_0 and slot 8 uses Type_7/PID_7. If
                        // no property of that name exists, GetProperty returns null, GetValue
                        // throws, and the catch only traces the message.
                        object type = this.config.GetType().GetProperty("Type_" + (i - 1)).GetValue(this.config, null);
                        object pid = this.config.GetType().GetProperty("PID_" + (i - 1)).GetValue(this.config, null);
                        _paint_sensor_type(type, pid, comboSensorDriveType, comboSensor);
                    }
                    else
                    {
                        // Without a config the slot simply selects the first driver type in the
                        // list.
                        comboSensorDriveType.SelectedIndex = 0;
                    }
                }
                catch (Exception ex)
                {
                    Trace.WriteLine(ex.Message);
                }
            }

            //清空反向数据
            m_hashReportTypeToReportDes = null;
            m_hashReportDesToReportType = null;

        }


        /**
         * 根据类型进行下拉列表初始化
         */
        private void comboCommunication_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

            // The visible Text serves only as a non-empty guard; which panels appear is decided by
            // the selected item's Tag.
            string report_text = comboCommunication.Text;
            if (report_text != null && report_text.Length > 0)
            {
                // These fixed sets of Tag strings are each mapped below to a set of panels. A Tag
                // is tested against them in order, so the first group containing it wins. For
                // example, Tag "0x4181" matches group 2 and shows panelNB_WIFI, panelMQTT and
                // panelWiFi.
                string[] REPORT_CT_GROUP_1 =
                {
                    "0x4180","0x4182","0x4183","0x4184","0x4185","0x4186"
                };
                string[] REPORT_CT_GROUP_2 =
                {
                    "0x4181"
                };
                string[] REPORT_CT_GROUP_3 =
                {
                    "0x4380","0x4382","0x4383","0x4384","0x4385","0x4386","0x4284"
                };
                string[] REPORT_CT_GROUP_4 =
                {
                    "0x4381"
                };

                ComboBoxItem item = comboCommunication.SelectedItem as ComboBoxItem;
                if (item == null) return;
                // Collapses all five panels first so that only the panels for the new type end up
                // visible; without this, panels from the previous selection would stay shown.
                initPanel();
                string CT = item.Tag.ToString();
                if (CT == null) return;
                // Any Tag beginning with "0x40" shows panelLora alone and is never checked against
                // the groups.
                if (CT.StartsWith("0x40"))
                {
                    panelLora.Visibility = Visibility.Visible;
                }
                else if (REPORT_CT_GROUP_1.Contains(CT))
                {
                    panelNB_WIFI.Visibility = Visibility.Visible;
                    panelMQTT.Visibility = Visibility.Visible;
                    panelNB.Visibility = Visibility.Visible;
                }
                else if (REPORT_CT_GROUP_2.Contains(CT))
                {
                    panelNB_WIFI.Visibility = Visibility.Visible;
                    panelMQTT.Visibility = Visibility.Visible;
                    panelWiFi.Visibility = Visibility.Visible;

                }
                else if (REPORT_CT_GROUP_3.Contains(CT))
                {
                    panelNB_WIFI.Visibility = Visibility.Visible;
                    panelNB.Visibility = Visibility.Visible;
                }
                else if (REPORT_CT_GROUP_4.Contains(CT))
                {
                    panelNB_WIFI.Visibility = Visibility.Visible;
                    panelWiFi.Visibility = Visibility.Visible;
                }
                else
                {
                    // Fallback for a Tag outside all four groups; every branch except the "0x40"
                    // one shows panelNB_WIFI, so it is the minimum shown for any other Tag.
                    panelNB_WIFI.Visibility = Visibility.Visible;
                }
            }

        }


        /// <summary>
        /// Hides every communication-specific panel; used as the reset step before a type's panels
        /// are made visible.
        /// </summary>
        private void initPanel()
        {
            panelNB_WIFI.Visibility = Visibility.Collapsed;
            panelMQTT.Visibility = Visibility.Collapsed;
            panelNB.Visibility = Visibility.Collapsed;
            panelWiFi.Visibility = Visibility.Collapsed;
            panelLora.Visibility = Visibility.Collapsed;

        }

        /// <summary>
        /// 打开外部文件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSelectFile_Click(object sender, RoutedEventArgs e)
        {
            Microsoft.Win32.OpenFileDialog ofg = new Microsoft.Win32.OpenFileDialog();

            // The filter offers .bin, .txt and all files. The chosen path is kept both in txtFile
            // and in WaitSendFileName, and cancelling the dialog leaves both unchanged.
            ofg.Filter = @"二进制文件(*.bin)|*.bin|文本文件(*.txt)|*.txt|所有文件(*.*)|*.*";
            if (ofg.ShowDialog() == true)
            {
                txtFile.Text = ofg.FileName;
                WaitSendFileName = txtFile.Text;
            }

        }



        /// <summary>
        /// 不可编辑的控件 可以复制文本
        /// </summary>
        private void HandleCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Every command other than Copy is disabled and marked handled, so text in controls
            // wired to this handler can still be selected and copied while paste, cut and other
            // edits are refused.
            if (e.Command != ApplicationCommands.Copy)
            {
                e.CanExecute = false;
                e.Handled = true;
            }
        }

        /// <summary>
        /// 清除日志
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnClearLog_Click(object sender, RoutedEventArgs e)
        {
            // Clears only the on-screen log text; log files already saved are untouched.
            rtuLog.Text = "";
        }

        /// <summary>
        /// 保存日志
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSaveLog_Click(object sender, RoutedEventArgs e)
        {
            // The log folder is created before the dialog opens, so InitialDirectory points at a
            // folder that exists.
            if (!Directory.Exists(Global.LogPath))
            {
                Directory.CreateDirectory(Global.LogPath);
            }

            Microsoft.Win32.SaveFileDialog ofd = new Microsoft.Win32.SaveFileDialog();
            ofd.Filter = "Log|*.log|All|*.*";
            // The default name is a fixed prefix plus the local time in yyyyMMdd_HHmmss form and
            // ".log", so saves made at least a second apart get distinct suggestions.
            ofd.FileName = "WinCC_"+System.DateTime.Now.ToString("yyyyMMdd_HHmmss") + ".log";
            ofd.InitialDirectory = Global.LogPath??"";
            if (ofd.ShowDialog() == true)
            {
                string fileName = ofd.FileName;
                if (fileName != null && fileName.Trim().Length > 0)
                {
                    //有效文件路径
                    try
                    {
                        // Writes the whole log text at once, overwriting any existing file of that
                        // name; any exception while opening or writing shows the error message
                        // instead of the success one.
                        StreamWriter sw = new StreamWriter(fileName);
                        sw.Write(rtuLog.Text);
                        sw.Close();
                        MessageBox.Show(languageShow.Msg_Content_Save_Log_Success, languageShow.Msg_Title_Tip);
                    }
                    catch (Exception)
                    {
                        MessageBox.Show(languageShow.Msg_Content_Save_Log_Error, languageShow.Msg_Title_Tip);
                    }
                }
            }

        }


        /// <summary>
        /// eui + 1
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnAddOne_Click(object sender, RoutedEventArgs e)
        {
            string text = txtDevEui.Text.Trim();
            // Blank input, after trimming, is ignored and neither EUI box changes.
            if (text.Length > 0)
            {
                // The EUI text is read as a hex number, incremented by one and written back as
                // hex.
                decimal hex = HexDecConvert.HexaToDecimal(text);
                hex = hex + 1;
                Trace.WriteLine(hex);
                // PadLeft restores leading zeros up to the input's width. For a 4-character input
                // "00FF" whose incremented hex comes back as "100", the result is "0100"; a result
                // longer than the input keeps its full length.
                string eui = HexDecConvert.DecimalToHex(hex, false).PadLeft(text.Length, '0');
                txtDevEui.Text = eui;
                // Both EUI boxes end up with the same incremented value.
                txtLoraModuleEui.Text = eui;
            }

        }

        /// <summary>
        /// LoraModuleEui
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtDevEui_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Every change to the device EUI, typed or set in code, is mirrored into the LoRa
            // module EUI box, so the two stay identical unless the module box is edited
            // afterwards.
            txtLoraModuleEui.Text = txtDevEui.Text;
        }

        /// <summary>
        /// 清楚缓存文件重新下载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnClearCache_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // isConnection(false) gates the whole step; when it returns false, nothing is
                // deleted and only the network error text is appended.
                if (isConnection(false))
                {
                    //删除文件
                    string cachePath = Global.DriverDownloadConfigPath??"";
                    // The cache folder is deleted before downloadConfig runs, and the combos are
                    // rebuilt only afterwards, so they are filled from whatever that download
                    // leaves behind.
                    FileHelper.DeleteDir(cachePath, true);
                    downloadConfig();

                    initReportType();
                    initSensorType();
                    TextBoxReceiveAppend(SendColor, languageShow.Msg_Content_Clear_Cache);
                }
                else
                {
                    TextBoxReceiveAppend(SendColor,languageShow.Msg_NetWork_Error);
                }
            }
            catch (Exception ex)
            {
                // Any failure while deleting, downloading or repopulating is written to the
                // console and shown in a message box.
                Console.WriteLine(ex.ToString());
                MessageBox.Show(ex.Message);
            }
        }


        /// <summary>
        /// Each of the eight handlers only forwards its slot number, so the shared logic lives in
        /// _comboSensorDriveType_SelectionChanged and slot n works on the controls named with
        /// suffix n.
        /// </summary>
        private void comboSensorDriveType1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            _comboSensorDriveType_SelectionChanged(1);
        }
        private void comboSensorDriveType2_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            _comboSensorDriveType_SelectionChanged(2);
        }
        private void comboSensorDriveType3_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            _comboSensorDriveType_SelectionChanged(3);
        }
        private void comboSensorDriveType4_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            _comboSensorDriveType_SelectionChanged(4);
        }
        private void comboSensorDriveType5_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            _comboSensorDriveType_SelectionChanged(5);
        }
        private void comboSensorDriveType6_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            _comboSensorDriveType_SelectionChanged(6);
        }
        private void comboSensorDriveType7_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            _comboSensorDriveType_SelectionChanged(7);
        }
        private void comboSensorDriveType8_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            _comboSensorDriveType_SelectionChanged(8);
        }







        /// <summary>
        /// Rebuilds one slot's sensor list from the driver type chosen in that slot, then colours
        /// the slot's tab. All exceptions are traced and swallowed, so a failing slot leaves the
        /// others unaffected.
        /// </summary>
        private void _comboSensorDriveType_SelectionChanged(int index)
        {
            try
            {
                List<Sensor> list = null;
                ComboBox comboSensorDriveType = FindName("comboSensorDriveType" + index) as ComboBox;
                if (comboSensorDriveType == null) return;
                // The selected item must be a SensorType; a null selection makes this line throw,
                // and the catch below turns that into a trace message with no other change.
                string type = ((SensorType)comboSensorDriveType.SelectedItem).ID;

                if (m_sensorTypeDataList != null)
                {

                    // Linear search by ID: the first type whose ID equals the selected one
                    // supplies the child sensor list, and with no match the list stays null.
                    for (int i = 0; i < m_sensorTypeDataList.Count; i++)
                    {
                        SensorType s = m_sensorTypeDataList[i];
                        if (type.Equals(s.ID))
                        {
                            list = s.Child;
                            break;
                        }
                    }
                    // Children are sorted by Name and reduced to those with Show set, except for
                    // type ID "11", whose list keeps its stored order and includes hidden entries.
                    // ToList builds a new list, so s.Child itself is not reordered.
                    if (list != null && !type.Equals("11"))
                    {
                        //根据名称排序
                        list = list.OrderBy(o => o.Name).ToList();
                        //显示的传感器允许存在
                        list = list.Where(p => p.Show == true).ToList();
                    }

                }



                //根据传感器的类型的不同
                //初始化不同的传感器类型下的具体传感器下拉列表
                ComboBox c = FindName("comboSensor" + index) as ComboBox;
                // A null list empties the slot's sensor combo. The first entry is selected only
                // when at least one sensor remains, so an empty list leaves nothing selected.
                c.ItemsSource = list;

                if (list != null && list.Count > 0)
                {
                    c.SelectedIndex = 0;
                }


                // The tab header turns black when the type ID is "0" and blue for any other type,
                // so the tab strip tells "0" slots apart from the rest.
                TabItem tabItem = FindName("Sensor" + index) as TabItem;
                //关闭的传感器
                if (type.Equals("0"))
                {
                    //黑色
                    tabItem.Foreground = new SolidColorBrush(Colors.Black);
                }
                else
                {
                    tabItem.Foreground = new SolidColorBrush(Colors.Blue);
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message);

            }
        }


        #region  保存参数
        /// <summary>
        /// Needs an open port and an explicit Yes before _setDefault starts the save-as-default
        /// sequence.
        /// </summary>
        private void btnSetDefault_Click(object sender, RoutedEventArgs e)
        {
            if (serialPort == null || !serialPort.IsOpen)
            {
                MessageBox.Show(languageShow.Msg_Content_First_Open_Serial, languageShow.Msg_Title_Send);
                return;
            }

            MessageBoxResult result = MessageBox.Show(languageShow.Msg_Content_Confirm_Set_Default, languageShow.Msg_Title_Tip, MessageBoxButton.YesNo);
            if (result == MessageBoxResult.Yes)
            {
                _setDefault();
            }
        }


        private void btnResetDefault_Click(object sender, RoutedEventArgs e)
        {
            // Same open-port check as the set-default button; only a Yes answer sends anything.
            if (serialPort == null || !serialPort.IsOpen)
            {
                MessageBox.Show(languageShow.Msg_Content_First_Open_Serial, languageShow.Msg_Title_Send);
                return;
            }
            MessageBoxResult result = MessageBox.Show(languageShow.Msg_Content_Confirm_ReSet_Default, languageShow.Msg_Title_Tip, MessageBoxButton.YesNo);
            if (result == MessageBoxResult.Yes)
            {

                try
                {
                    // The first command is sent at once on the UI thread; the rest of the sequence
                    // runs on a background thread so its sleeps do not freeze the window.
                    send(Constant.CMD_NO_NEED_CONFIRM);
                    ThreadStart tsC = delegate ()
                    {
                        //1:重新设置为默认
                        //2:显示说明
                        //3:重启
                        int iSleepC = 200;//ms
                        // Timing from thread start: 200 ms, reset to default, 10 ms, tip text, 200
                        // ms, restart, 5000 ms, then the first command again. About 5.4 s plus
                        // each send's own time pass before the read-back begins.
                        Thread.Sleep(iSleepC);
                        send(Constant.CMD_RESET_DEFAULT);
                        Thread.Sleep(10);
                        TextBoxReceiveAppend(languageShow.TipAfterResetDefault);
                        Thread.Sleep(iSleepC);
                        send(Constant.CMD_RESTART);
                        Thread.Sleep(5*1000);
                        // The command that opened the sequence is sent again after the
                        // post-restart wait and before configuration is read back.
                        send(Constant.CMD_NO_NEED_CONFIRM);
                        
                        // The read-back waits m_iSleepAfterResetDefault inside _autoGetCfg, so the
                        // device has time to come up after the restart.
                        _autoGetCfg(m_iSleepAfterResetDefault);
                    };
                    // Marked as a background thread, so it does not keep the process alive if the
                    // window closes mid-sequence. The surrounding catch covers only the first send
                    // and starting the thread, not exceptions thrown inside the delegate.
                    Thread sendCmdReSetDefault = new Thread(tsC);
                    sendCmdReSetDefault.IsBackground = true;
                    sendCmdReSetDefault.Name = "sendCmdReSetDefaultThread";
                    sendCmdReSetDefault.Start();
                }
                catch (Exception ex)
                {
                    Trace.WriteLine(ex.Message);

                }

            }
        }



        /// <summary>
        /// Sends the save-as-default sequence with no confirmation of its own; btnSetDefault_Click
        /// asks first, while the Ctrl+Alt+F1 shortcut calls this directly.
        /// </summary>
        private void _setDefault()
        {
            try
            {
                // The port is checked again here because the shortcut path reaches this method
                // without the button's check.
                if (serialPort == null || !serialPort.IsOpen)
                {
                    MessageBox.Show(languageShow.Msg_Content_First_Open_Serial, languageShow.Msg_Title_Tip);
                    return ;
                }
                send(Constant.CMD_NO_NEED_CONFIRM);

                ThreadStart tsA = delegate()
                {
                    // The sequence is a 500 ms pause, save-as-default, another 500 ms and the tip
                    // text. Clearing bKeyDowning_F1 at the end also re-enables the plain F1
                    // shortcut.
                    Thread.Sleep(500);
                    send(Constant.CMD_SAVE_AS_DEFAULT);
                    Thread.Sleep(500);
                    TextBoxReceiveAppend(languageShow.TipAfterSaveAsDefault);
                    bKeyDowning_F1 = false;
                };
                Thread sendCmdSetDefaultYes = new Thread(tsA);
                sendCmdSetDefaultYes.IsBackground = true;
                sendCmdSetDefaultYes.Name = "sendCmdSetDefaultYesThread";
                sendCmdSetDefaultYes.Start();

                
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message);
            }
        }
        #endregion

        /// <summary>
        /// 快捷键
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Ctrl+Alt is tested first, and the live key state is read with Keyboard.IsKeyDown.
            // Because the branches form an else-if chain, F1 with Ctrl+Alt never reaches the plain
            // F1 branch, while Ctrl alone with an F-key still falls through to the plain F-key
            // branches.
            if (e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Control) &&
                e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Alt))
            {
                if (Keyboard.IsKeyDown(Key.F1))
                {
                    //setdefaultyes
                    Trace.WriteLine("Ctrl + Alt + F1");
                    // Runs without the confirmation dialog that btnSetDefault_Click shows.
                    _setDefault();
                }
                else if (Keyboard.IsKeyDown(Key.F12))
                {
                    Trace.WriteLine("Ctrl + Alt + F12");
                    _saveCfgScreen();
                }
            }else if (e.Key == System.Windows.Input.Key.F1)
            {
                Trace.WriteLine("F1");
                //重新读取配置文件并写入到rtu中
                if (!bKeyDowning_F1)
                {
                    bKeyDowning_F1 = true;

                    

                    try
                    {

                        // The wait before the background is restored is 6 s normally and 8 s when
                        // the port had to be reopened first. With the further 1 s pause, F1 is
                        // accepted again about 7 s or 9 s after being pressed.
                        int iSleepTime = 6 * 1000;//6s
                        if (serialPort == null || !serialPort.IsOpen)
                        {
                            iSleepTime += 2 * 1000;//ms
                            _reOpenSerial();
                        }

                        // Called with null sender and arguments, so btnWriteCfg_Click must not
                        // rely on either; the same holds for the other handlers invoked this way
                        // below.
                        btnWriteCfg_Click(null, null);

                        ThreadStart ts = delegate() {
                            Thread.Sleep(iSleepTime); //6s 读取配置参数线程
                            // The background is reset through Dispatcher.Invoke because the window
                            // may only be changed on its UI thread, not on this background thread.
                            this.Dispatcher.Invoke(new Action(() => this.Background = new SolidColorBrush(Colors.Transparent)));
                            Thread.Sleep(1000);//1s 截图
                            bKeyDowning_F1 = false;
                        };
                        Thread setDefaultThread = new Thread(ts) { IsBackground = true, Name = "setDefaultThread" };

                        setDefaultThread.Start();

                    }
                    catch (Exception)
                    {
                        // Resets the flag if anything before the thread starts throws, so F1 is
                        // not left blocked.
                        bKeyDowning_F1 = false;

                    }


                    





                }

            }
            else if (e.Key == System.Windows.Input.Key.F2)
            {
                //重启设备
                restart(false);

            }
            else if (e.Key == System.Windows.Input.Key.F3)
            {
                //打开串口
                _openSerial();

            }
            else if (e.Key == System.Windows.Input.Key.F4)
            {
                //关闭串口
                _closeSerial();
            }
            else if (e.Key == System.Windows.Input.Key.F5)
            {
                //刷新串口
                btnRefreshSerial_Click(null, null);
            }


            // These two checks sit outside the chain above, so they also run for Ctrl+Alt
            // combinations whenever R or S is down. The handler never sets e.Handled, so the key
            // still reaches the focused control afterwards.
            if (e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Control) && Keyboard.IsKeyDown(Key.R))
            {
                btnReadCfg_Click(null, null);

            }
            if (e.KeyboardDevice.Modifiers.HasFlag(ModifierKeys.Control) && Keyboard.IsKeyDown(Key.S))
            {
                btnWriteCfg_Click(null, null);
            }

        }
    }
}
