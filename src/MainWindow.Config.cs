/*
 * Drives a serial link to a device from the main window. Opening builds a SerialPort from the port
 * and baud combos, wraps it in CSerialDebug, attaches its events and starts a background thread
 * that drains dataDispQueue into the log while counting bytes; closing clears the shared IsStart
 * flag so that thread ends. Reading the config sets bLoadCfg and sends a read command, and
 * collectCfg gathers the echoed "set" lines from "set Magic" through "set WPWD" before they are
 * parsed and repainted on the UI thread. Writing the config saves the text to a file and schedules
 * a YMODEM upload whose "xupg" command and file send are timed apart, optionally followed by
 * driver uploads on worker threads. Lookup tables for report types, sensor folders and driver
 * names are built lazily from JSON, read from a local file or an embedded resource, and cached in
 * fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Diagnostics;
using System.IO;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using iEdge4.FileTransmit;
using iEdge4.Serial;

namespace iEdge4
{
    public partial class MainWindow
    {
        /// <summary>
        /// Selects the folder that holds sensor PID in comboDriveType, then the sensor itself in
        /// comboSensor. The folder comes from m_hashSensorTypeToFolderId, which getSensorTypeList
        /// fills, so nothing is selected before that list has been loaded or when PID is unknown.
        /// The items of comboDriveType must be SensorType objects, because the first loop casts
        /// them outside any try.
        /// </summary>
        private void _paint_sensor_type(object Type, object PID, ComboBox comboDriveType,ComboBox comboSensor)
        {
            // A null PID gives a null strPID, and getSensorFolderIdByPID then returns null, so
            // both combos keep their current selection.
            string strPID = PID == null ? null : PID.ToString();
            if (Type != null && comboDriveType != null && comboDriveType.Items != null) //更新设备类型下拉框
            {
                // Null when the PID has no folder entry, for example a sensor whose Type is "0x0",
                // which getSensorTypeList leaves out of the table.
                string folderId = getSensorFolderIdByPID(strPID);
                if (folderId != null)
                {
                    foreach (iEdge4._0.SensorType item in comboDriveType.Items)
                    {
                        if (item == null) continue;

                        if (item.ID.Equals(folderId))
                        {
                            // Only the first folder with a matching ID is selected.
                            comboDriveType.SelectedValue = item.ID;
                            break;
                        }
                    }

                    //更新传感器类型下拉框
                    try
                    {
                        // This loop sits inside the try, so a failed cast or a failed selection is
                        // only traced and the folder selection made above stays in place.
                        if (comboSensor != null && comboSensor.Items != null)
                        {
                            foreach (iEdge4._0.Sensor item in comboSensor.Items)
                            {
                                if (item == null) continue;

                                // PID is compared here as the original object, not as strPID, so
                                // Equals succeeds only when the ID and PID have the same runtime
                                // type and value.
                                if (item.ID.Equals(PID))
                                {
                                    comboSensor.SelectedValue = item.ID;
                                    break;
                                }
                            }
                        }
                    }
                    catch (Exception)
                    {
                        Trace.WriteLine("comboSensor set value error!!!");
                    }

                }
            }
        }
      

        /// <summary>
        /// Copies two fields of a config that arrive as hex strings into the system-settings
        /// combos. Fields that are null or in another form leave the combos unchanged, and any
        /// exception is only traced.
        /// </summary>
        private void _dealSpecial(config.Config config)
        { 
            try
            {
                //系统设置中lora分组
                if (config.LoRaGroup != null && config.LoRaGroup.StartsWith("0x"))
                {
                    // Drops the "0x" prefix, so "0x1A" shows as "1A" and "0x0" becomes "0" here,
                    // which is then widened to "00".
                    var str = config.LoRaGroup.Substring(2);
                    if (str.Equals("0"))
                    {
                        str = "00";
                    }
                    comboLoraGroup.Text = str;
                }
                //系统设置中基本参数开启和关闭
                if (config.LoRaCtrl != null && config.LoRaCtrl.Equals("0x2"))
                {
                    // Only the exact value "0x2" switches the combo to the open text; any other
                    // LoRaCtrl value leaves the combo's text as it was.
                    comboLoraAdr.Text = languageShow.enumOpen;
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
               
        }

        #region hex对象数组,字节数组转换

        /// <summary>
        /// Rewrites three hex fields of config in place as decimal strings, using only their first
        /// byte. For example "0x0A" gives {0x0A} and then "10", "0x1234" gives {0x12, 0x34} and
        /// then "18", and a null field gives "0". A non-hex field makes Convert.ToByte throw
        /// FormatException, which is not caught here.
        /// </summary>
        private void _dealHexData(config.Config config)
        {
            config.LoRaAckLmt = Byte2Int(HexStringToByteArray(config.LoRaAckLmt)) + "";
            config.LoRaAckDly = Byte2Int(HexStringToByteArray(config.LoRaAckDly)) + "";
            config.LoRaNBTrans = Byte2Int(HexStringToByteArray(config.LoRaNBTrans)) + "";
        }



        /// <summary>
        /// Removes every space and every "0x" anywhere in the string, pads an odd length with a
        /// leading zero, then converts each pair of hex digits. For example "0x123" becomes "123",
        /// then "0123", then {0x01, 0x23}. An empty string gives an empty array, null gives null,
        /// and a non-hex pair throws FormatException.
        /// </summary>
        public byte[] HexStringToByteArray(string s)
        {
            if (s != null)
            {
                s = s.Replace(" ", "");
                s = s.Replace("0x", "");
                if (s.Length % 2 == 1)
                    s = "0" + s;
                byte[] buffer = new byte[s.Length / 2];
                for (int i = 0; i < s.Length; i += 2)
                    buffer[i / 2] = Convert.ToByte(s.Substring(i, 2), 16);
                return buffer;
            }
            return null;

        }

        /// <summary>
        /// Returns the first byte as 0 to 255, and 0 for a null or empty array, so only a
        /// single-byte value converts in full.
        /// </summary>
        private int Byte2Int(byte[] b)
        {
            if(b != null && b.Length > 0)
            return  (b[0] & 0xFF);
            return 0;
        }



        /// <summary>
        /// The first call builds the Name-to-ID table and then calls itself once so the lookup goes
        /// through the table. A name missing from the table gives an empty string, as in the
        /// reverse lookup below.
        /// </summary>
        private string getReportTypeByDes(string strReportDes)
        {
            // Null or empty input returns "" without building the table.
            string result = "";
            if (strReportDes != null && strReportDes.Length > 0)
            {
                if (m_hashReportDesToReportType == null)
                {
                    m_hashReportDesToReportType = new System.Collections.Hashtable();
                    List<iEdge4._0.ReportType> listReportType = getReportTypeList();
                    if (listReportType != null)
                    {
                        foreach (iEdge4._0.ReportType item in listReportType)
                        {

                            // Hashtable.Add throws ArgumentException on a repeated Name and
                            // ArgumentNullException on a null one, so report-type names must be
                            // unique and non-null.
                            m_hashReportDesToReportType.Add(item.Name, item.ID);
                        }
                    }
                    // The field is no longer null at this point, so the recursive call goes
                    // straight to the table lookup. If getReportTypeList returned null, the table
                    // stays empty and every lookup gives "".
                    result = getReportTypeByDes(strReportDes);
                }
                else
                {
                    result = m_hashReportDesToReportType[strReportDes] == null ? "" : m_hashReportDesToReportType[strReportDes].ToString();
                }
            }
            return result;
        }

        /// <summary>
        /// Reverse of getReportTypeByDes: it maps a report type ID to its Name through its own
        /// lazily built table, which is filled by the same one-time recursion, and returns "" for
        /// unknown or empty input.
        /// </summary>
        private string getReportDescByReportType(string strReport)
        {
            string result = "";
            if (strReport != null && strReport.Length > 0)
            {
                if (m_hashReportTypeToReportDes == null)
                {
                    m_hashReportTypeToReportDes = new System.Collections.Hashtable();
                    List<iEdge4._0.ReportType> listReportType = getReportTypeList();
                    if (listReportType != null)
                    {
                        foreach (iEdge4._0.ReportType item in listReportType)
                        {

                            // IDs must be unique and non-null, for the same Hashtable.Add reason
                            // as in the Name table.
                            m_hashReportTypeToReportDes.Add(item.ID, item.Name);
                        }
                    }
                    result = getReportDescByReportType(strReport);
                }
                else
                {
                    result = m_hashReportTypeToReportDes[strReport] == null ? "" : m_hashReportTypeToReportDes[strReport].ToString();
                }

            }
            return result;
        }


        /// <summary>
        /// Returns the report types from the local JSON file when bLoadLocalhost is set and the
        /// file can be read, otherwise from the embedded resource. Any failure to get or
        /// deserialize the JSON is swallowed and gives null, which the callers treat as an empty
        /// table. A local file that reads but holds bad JSON does not fall back to the resource.
        /// </summary>
        private List<iEdge4._0.ReportType> getReportTypeList()
        {
            List<iEdge4._0.ReportType> list = null;
            try
            {
                string jsonVal =null;
                try
                {
                    if (bLoadLocalhost)
                    {
                        // A null file name becomes "", which makes ReadAllText throw, so the catch
                        // below leaves jsonVal null and the resource is used instead.
                        jsonVal = File.ReadAllText(Global.ConfigReportListFileName??"");
                        Trace.WriteLine("read local config sucess!!!");
                    }
                }
                catch (Exception)
                {
                    Trace.WriteLine("read local config error!!!");
                }
                
                if (jsonVal == null)
                {
                    jsonVal = this.getJsonByResourceName(Global.Json_ReportList);
                }
                list = Newtonsoft.Json.JsonConvert.DeserializeObject<List<iEdge4._0.ReportType>>(jsonVal);
            }
            catch (Exception)
            {
            }
            return list;
        }


        /// <summary>
        /// Loads the sensor folders the same way as getReportTypeList, fills in each folder's
        /// display Name from CnName or EnName according to bIsChinese, and rebuilds
        /// m_hashSensorTypeToFolderId on every call. Unlike the report list, any failure shows the
        /// version-update message and is rethrown to the caller.
        /// </summary>
        private List<iEdge4._0.SensorType> getSensorTypeList()
        {
            List<iEdge4._0.SensorType> list = null;
            try
            {
                // The table is replaced before loading starts, so a failed load leaves it empty or
                // only partly filled.
                m_hashSensorTypeToFolderId = new System.Collections.Hashtable();
                string jsonVal = null;
                try
                {
                    if (bLoadLocalhost)
                    {
                        jsonVal = File.ReadAllText(Global.ConfigSensorListFileName??"");
                        Trace.WriteLine("read local config sucess!!!");
                    }
                }
                catch (Exception)
                {
                    Trace.WriteLine("read local config error!!!");
                }
                
                    
                if (jsonVal == null)
                {
                    jsonVal = this.getJsonByResourceName(Global.Json_SensorList);
                }
                list = Newtonsoft.Json.JsonConvert.DeserializeObject<List<iEdge4._0.SensorType>>(jsonVal);

                // JSON that deserializes to null makes list.Count throw here, which ends up in the
                // catch below.
                for (int i = 0; i < list.Count; i++)
                {
                    iEdge4._0.SensorType item = list[i];
                    if (bIsChinese)
                    {
                        item.Name = item.CnName;
                    }
                    else
                    {
                        item.Name = item.EnName;
                    }

                    if (item.Child != null && item.Child.Count > 0)
                    {
                        foreach (iEdge4._0.Sensor child in item.Child)
                        {
                            // Children whose Type is null or "0x0" get no folder entry, so
                            // _paint_sensor_type cannot select them.
                            if (child.Type != null && !child.Type.Equals("0x0"))
                            {
                                // When the same sensor ID appears under several folders, the first
                                // folder in the list wins.
                                if (!m_hashSensorTypeToFolderId.ContainsKey(child.ID))
                                {
                                    m_hashSensorTypeToFolderId.Add(child.ID, item.ID);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                MessageBox.Show(languageShow.Msg_Content_Version_Update, languageShow.Msg_Title_Tip);
                throw;
            }
            return list;
        }


        /// <summary>
        /// Builds a cached set of driver file names on the first call and returns it; the values
        /// are unused empty strings. It holds every trimmed, non-blank DriverName from the sensor
        /// list plus a fixed group of names. Building the set also calls getSensorTypeList, which
        /// rebuilds the PID-to-folder table as a side effect.
        /// </summary>
        private System.Collections.Hashtable getDriversHash()
        {
            if (m_drivers_hash == null)
            {
                m_drivers_hash = new System.Collections.Hashtable();
                List<iEdge4._0.SensorType> listSensorType = getSensorTypeList();
                if (listSensorType != null)
                {
                    foreach (iEdge4._0.SensorType item in listSensorType)
                    {
                        if (item == null) continue;

                        if (item.Child != null && item.Child.Count > 0)
                        {
                            foreach (iEdge4._0.Sensor childVal in item.Child)
                            {
                                if (childVal.DriverName != null && childVal.DriverName.Trim().Length > 0)
                                {
                                    // The check keeps a DriverName that several sensors share from
                                    // making Add throw.
                                    if (!m_drivers_hash.ContainsKey(childVal.DriverName.Trim()))
                                    {

                                        m_drivers_hash.Add(childVal.DriverName.Trim(), "");
                                    }
                                }
                            }
                        }
                    }
                }
                // These names are added without a ContainsKey check, so Add throws
                // ArgumentException if a sensor in the list already carries one of them as its
                // DriverName.
                m_drivers_hash.Add("drv4000_lora.bin", "");
                m_drivers_hash.Add("drv4180_bc28.bin", "");
                m_drivers_hash.Add("drv4181_esp.bin", "");
                m_drivers_hash.Add("drv4182_n58.bin", "");
                m_drivers_hash.Add("drv4183_a780.bin", "");
                m_drivers_hash.Add("drv4184_n306.bin", "");
                m_drivers_hash.Add("drv4185_bg95.bin", "");
                m_drivers_hash.Add("drv4186_mn316.bin", "");
                m_drivers_hash.Add("drv42ff_cnsl.bin", "");
                m_drivers_hash.Add("main.bin", "");
                m_drivers_hash.Add("pos.bin", "");
                // Hashtable does not override ToString, so this writes the type name, not the
                // entries.
                Trace.WriteLine(m_drivers_hash);
            }


            return m_drivers_hash;
        }

        /// <summary>
        /// Returns null until getSensorTypeList has built the table, and also for an unknown PID.
        /// </summary>
        private string getSensorFolderIdByPID(string strPID)
        {
            string result = null;
            if (strPID != null && m_hashSensorTypeToFolderId != null)
            {
                result = m_hashSensorTypeToFolderId[strPID] == null ? null : m_hashSensorTypeToFolderId[strPID].ToString();

            }
            return result;
        }
        #endregion


        private void btnRefreshSerial_Click(object sender, RoutedEventArgs e)
        {
            InitPort();
        }

        /// <summary>
        /// Replaces the port list with the names the system reports now.
        /// </summary>
        private void InitPort()
        {
            comboPort.Items.Clear();
            // 搜索有效连接
            string[] ports = System.IO.Ports.SerialPort.GetPortNames();

            // 将可用端口号添加到ComboBox控件
            for (int i = 0; i < ports.Length; i++)
            {
                comboPort.Items.Add(ports[i]);
                // Selecting each index in turn leaves the last port selected; with no ports, the
                // combo ends up empty with nothing selected.
                comboPort.SelectedIndex = i;
            }
        }

        private void btnOpen_Click(object sender, RoutedEventArgs e)
        {            
            // The button text is the open/closed state. Both the Constant name and "Open" are
            // accepted because the finally blocks below set either one, depending on bIsChinese.
            var text = btnOpen.Content.ToString();
                    if (text.Equals(Constant.NAME_OPEN_SERIAL) || text.Equals("Open"))
                    {
                        _openSerial();
                    }
                    else
                    {
                        _closeSerial();
                    }    
        }

        /// <summary>
        /// Opens the port chosen in comboPort at the baud rate in comboBT, with 8 data bits, no
        /// parity and one stop bit, and does nothing while sp already exists. Whether it succeeded
        /// is decided in the finally block from serialPort.IsOpen, not from the path taken, and
        /// that block updates bOpen, the button and the controls.
        /// </summary>
        private void _openSerial()
        {
            try
            {
                if (sp != null)
                {
                    return;
                }

                #region serialport对象创建
                // The display thread starts before the port name is checked; a failed open ends it
                // again in the finally block below.
                changeReceiveModeToReadByLine();

                //初始化标志位
                IsStart = true;

                //清空队列
                dataDispQueue.Clear();

                //启动处理线程
                dataStreamDisplayThread = new Thread(new ThreadStart(dataDispThreadHandler));
                dataStreamDisplayThread.IsBackground = true;
                dataStreamDisplayThread.Start();

                string com = "";


                // Takes the first "COM" followed by digits in the combo text, so "COM3 (USB)"
                // gives "COM3". Match never returns null; when nothing matches, Groups[0] is empty
                // and com stays "".
                Regex myRegex = new Regex(@"COM\d+");
                Match item = myRegex.Match(comboPort.Text);
                if (item != null && item.Groups[0].ToString() != string.Empty)
                {
                    com = item.Groups[0].ToString();
                }
                if (com == "")
                {
                    MessageBox.Show(languageShow.Msg_Content_Select_Com, languageShow.Msg_Title_Tip);
                    // The return still runs the finally block, which ends the display thread
                    // started above.
                    return;
                }

                //配置串口相关参数
                //设置串口相关参数         
                serialPort = new System.IO.Ports.SerialPort(com);
                // The selected baud item must be a ComboBoxItem with numeric content; otherwise
                // the cast or the parse throws and the catch shows its message.
                serialPort.BaudRate = int.Parse(((ComboBoxItem)comboBT.SelectedItem).Content.ToString());
                serialPort.Parity = System.IO.Ports.Parity.None;
                serialPort.StopBits = System.IO.Ports.StopBits.One;
                serialPort.DataBits = 8;
                // 2 * 1024 * 1024 = 2,097,152 bytes of receive buffer.
                serialPort.ReadBufferSize = 2 * 1024 * 1024;
                serialPort.Encoding = Global.Encode;
                if (sp == null)
                {
                    sp = new CSerialDebug(serialPort);
                }
                else
                {
                    sp.serialPort = serialPort;
                }
                Trace.WriteLine(serialPort.PortName);
                sp.ReceiveTimeOut = 10;
                sp.Start();
                #endregion
                #region serialport事件
                // The handlers are attached on the UI thread through Invoke, and _closeSerial and
                // _reOpenSerial detach them the same way.
                this.Dispatcher.Invoke(new Action(delegate
                {
                    sp.ReceivedEvent += sp_ReceivedEvent;
                    sp.SendCompletedEvent += sp_SendCompletedEvent;
                    sp.SendOverEvent += sp_SendOverEvent;
                }));
                #endregion

            }
            catch (System.IO.IOException ex)
            {
                MessageBox.Show(ex.Message);

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            finally
            {
                // A failed open ends the display thread and drops the helper, so the next open
                // starts afresh.
                if (serialPort == null || !serialPort.IsOpen)
                {
                    IsStart = false;
                    sp = null;
                }
                if (serialPort != null)
                {
                    if (serialPort.IsOpen)
                    {
                        this.bOpen = true;

                        btnOpen.Content = (bIsChinese) ? Constant.NAME_CLOSE_SERIAL : "Close";
                        comboPort.IsEnabled = false;
                        UpdateStatusText();
                    }
                    else
                    {

                        this.bOpen = false;
                        btnOpen.Content = (bIsChinese) ? Constant.NAME_OPEN_SERIAL : "Open";
                        comboPort.IsEnabled = true;
                        UpdateStatusText();
                        SetSendEnable(false);
                    }
                    _initControlStateAfterSerialChanged();
                }
            }
        }
        /// <summary>
        /// Unlike _openSerial, this first tears down any existing helper, stopping the command send
        /// or the file transfer and detaching the events, and then runs the same open sequence.
        /// btnReadCfg_Click uses it when the port is closed.
        /// </summary>
        private void _reOpenSerial()
        {
            try
            {
                if (sp != null)
                {
                    IsStart = false;

                    // In file mode the transfer is stopped through Stop() instead of the helper's
                    // StopSend.
                    if (sendModeType != SendModeType.File)
                        sp.StopSend();
                    else
                        Stop();

                    this.Dispatcher.Invoke(new Action(delegate
                    {
                        sp.ReceivedEvent -= sp_ReceivedEvent;
                        sp.SendCompletedEvent -= sp_SendCompletedEvent;
                        sp.SendOverEvent -= sp_SendOverEvent;
                    }));
                    sp.Stop();
                    sp = null;
                }

                #region serialport对象创建
                if (sp == null)
                {
                    changeReceiveModeToReadByLine();
                    //初始化标志位
                    IsStart = true;

                    //清空队列
                    dataDispQueue.Clear();

                    //启动处理线程
                    dataStreamDisplayThread = new Thread(new ThreadStart(dataDispThreadHandler));
                    dataStreamDisplayThread.IsBackground = true;
                    dataStreamDisplayThread.Start();
                    string com = "";


                    Regex myRegex = new Regex(@"COM\d+");
                    Match item = myRegex.Match(comboPort.Text);
                    if (item != null && item.Groups[0].ToString() != string.Empty)
                    {
                        com = item.Groups[0].ToString();
                    }
                    if (com == "")
                    {
                        MessageBox.Show(languageShow.Msg_Content_Select_Com, languageShow.Msg_Title_Tip);
                        // As in _openSerial, returning here still passes through the finally
                        // block.
                        return;
                    }
                    //配置串口相关参数
                    //设置串口相关参数           
                    serialPort = new System.IO.Ports.SerialPort(com);
                    serialPort.BaudRate = int.Parse(((ComboBoxItem)comboBT.SelectedItem).Content.ToString());
                    serialPort.Parity = System.IO.Ports.Parity.None;
                    serialPort.StopBits = System.IO.Ports.StopBits.One;
                    serialPort.DataBits = 8;
                    serialPort.ReadBufferSize = 2 * 1024 * 1024;
                    serialPort.Encoding = Global.Encode;
                    if (sp == null)
                    {
                        sp = new CSerialDebug(serialPort);
                    }
                    else
                    {
                        sp.serialPort = serialPort;
                    }
                    Trace.WriteLine(serialPort.PortName);
                    sp.ReceiveTimeOut = 10;
                    sp.Start();
                    this.Dispatcher.Invoke(new Action(delegate
                    {
                        sp.ReceivedEvent += sp_ReceivedEvent;
                        sp.SendCompletedEvent += sp_SendCompletedEvent;
                        sp.SendOverEvent += sp_SendOverEvent;
                    }));
                }
                #endregion

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            finally
            {
                // As in _openSerial, a failed open ends the display thread and drops the helper,
                // and the controls follow the real IsOpen value.
                if (serialPort == null || !serialPort.IsOpen)
                {
                    IsStart = false;
                    sp = null;
                }
                if (serialPort != null)
                {
                    if (serialPort.IsOpen)
                    {
                        this.bOpen = true;

                        btnOpen.Content = (bIsChinese) ? Constant.NAME_CLOSE_SERIAL : "Close";
                        comboPort.IsEnabled = false;
                        UpdateStatusText();
                    }
                    else
                    {
                        this.bOpen = false;
                        btnOpen.Content = (bIsChinese) ? Constant.NAME_OPEN_SERIAL : "Open";
                        comboPort.IsEnabled = true;
                        UpdateStatusText();
                        SetSendEnable(false);
                    }
                    _initControlStateAfterSerialChanged();
                }
            }
        }

        /// <summary>
        /// Clearing IsStart ends the display thread, which then discards any queued data. The
        /// events are detached before sp.Stop so that no callbacks reach the window during the
        /// stop. The finally block reflects the real IsOpen value, so a port that is still open
        /// keeps the controls in the open state.
        /// </summary>
        private void _closeSerial()
        {
            // 关闭串口
            try
            {
                if (sp == null)
                {
                    return;
                }
                IsStart = false;

                if (sendModeType != SendModeType.File)
                    sp.StopSend();
                else
                    Stop();

                this.Dispatcher.Invoke(new Action(delegate
                {
                    sp.ReceivedEvent -= sp_ReceivedEvent;
                    sp.SendCompletedEvent -= sp_SendCompletedEvent;
                    sp.SendOverEvent -= sp_SendOverEvent;
                }));
                sp.Stop();
                sp = null;
            }
            catch (System.IO.IOException ex)
            {
                MessageBox.Show(ex.Message);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            finally
            {
                if (serialPort != null)
                {
                    if (serialPort.IsOpen)
                    {
                        this.bOpen = true;

                        btnOpen.Content = (bIsChinese) ? Constant.NAME_CLOSE_SERIAL : "Close";
                        comboPort.IsEnabled = false;
                        UpdateStatusText();
                    }
                    else
                    {
                        this.bOpen = false;
                        btnOpen.Content = (bIsChinese) ? Constant.NAME_OPEN_SERIAL : "Open";
                        comboPort.IsEnabled = true;
                        UpdateStatusText();
                        SetSendEnable(false);
                    }
                    _initControlStateAfterSerialChanged();
                }
            }
        }

        /// <summary>
        /// The isDownCmd check box shows that a send is in progress. The Invoke lets this be called
        /// from the helper's worker threads, as sp_SendOverEvent does.
        /// </summary>
        private void SetSendEnable(bool IsEnable)
        {
            this.Dispatcher.Invoke(new Action(delegate
            {
                isDownCmd.IsChecked = IsEnable;
            }));

        }

        private void UpdateStatusText()
        {
            if (serialPort != null && serialPort.IsOpen)//打开串口
            {
                // For example, COM3 at 115200 shows "(COM3,115200,None,8,1)"; StopBits.One cast to
                // float prints as 1.
                txtStatus_Des.Text = languageShow.Msg_Status_Open + string.Format("({0},{1},{2},{3},{4})", serialPort.PortName, serialPort.BaudRate, serialPort.Parity, serialPort.DataBits, (float)serialPort.StopBits);
            }
            else
            {
                txtStatus_Des.Text = languageShow.Msg_Status_Close;
            }
        }

        private void _initOpenButton()
        {
            // This always uses the Constant names, which btnOpen_Click recognises whatever the
            // language.
            btnOpen.Content = (bOpen) ? Constant.NAME_CLOSE_SERIAL : Constant.NAME_OPEN_SERIAL;
        }

        /// <summary>
        /// Must run after bOpen has been set: it colours the status green when open and grey when
        /// closed, and locks the port and baud combos while the port is open.
        /// </summary>
        private void _initControlStateAfterSerialChanged()
        {
            SolidColorBrush openColor = new SolidColorBrush(Colors.Green);
            SolidColorBrush closeColor = new SolidColorBrush(Colors.Gray);
            txtStatus.Foreground = (bOpen) ? openColor : closeColor;
            txtStatus_Des.Foreground = (bOpen) ? openColor : closeColor;
            comboPort.IsEnabled = (!bOpen);
            comboBT.IsEnabled = (!bOpen);
        }

        #region 串口事件-数据收发处理和更新UI界面
        private void sp_ReceivedEvent(object sender, SerialDebugReceiveData e)
        {
            if (e != null)
            {
                // The display task runs synchronously on the UI thread before the bytes go on to
                // the file-transfer protocol below.
                this.Dispatcher.Invoke(new Action(new ReceiveDisplayTask { context = new ReceiveContext { owner = this, e = e }, msg = "", sbMsg = new StringBuilder() }.Run));
            }
            if (sendModeType==SendModeType.File)
            {
                // In file mode the raw bytes also drive the XMODEM/YMODEM state machine.
                ReceivedFromUart(e.ReceiveData);
            }
        }

        /// <summary>
        /// Does nothing without a protocol object and swallows any exception the protocol throws,
        /// so a failed transfer step never reaches the serial callback.
        /// </summary>
        public void ReceivedFromUart(byte[] data)
        {
            try
            {
                if (FileTransProtocol != null)
                    FileTransProtocol.ReceivedFromUart(data);
            }
            catch (Exception)
            {
            }
        }

        private void sp_SendCompletedEvent(object sender, SendCompletedEventArgs e)
        {
            this.Dispatcher.Invoke(new Action(new SendCompletedTask { owner = this, e = e }.Run));
        }

        /// <summary>
        /// In file mode the busy flag is left for the file transfer to manage.
        /// </summary>
        private void sp_SendOverEvent(object sender, EventArgs e)
        {
            //发送完成


            if (sendModeType != SendModeType.File)
                SetSendEnable(false);
        }

        //将显示缓冲区的数据显示出来
        private void DisplayContent(SerialStreamType type, string text)
        {
            // Empty text and stream types other than Receive and Send are ignored.
            if (text != "")
            {
                //处理新数据
                if (type == SerialStreamType.Receive)
                {
                    TextBoxReceiveAppend(ReceiveColor, text);
                }
                else if (type == SerialStreamType.Send)
                {
                    TextBoxReceiveAppend(SendColor, text);
                }
            }
        }



        //线程_数据流处理
        private void dataDispThreadHandler()
        {
            // Consecutive queue items of the same type are gathered into one buffer, and the
            // buffer is shown only when the type changes or the queue runs dry. For example,
            // Receive "a", Receive "b", then Send "x" gives one "ab" append when "x" arrives and
            // one "x" append once the queue is empty. RxCounter and TxCounter grow by each item's
            // DataLen.
            ulong newRxCounter = RxCounter;
            ulong newTxCounter = TxCounter;

            DateTime time = DateTime.Now;

            SerialStreamType oldType = SerialStreamType.Receive;

            StringBuilder receiveBuf = new StringBuilder();
            StringBuilder sendBuf = new StringBuilder();
            SerialStreamContent dat=null;
            // A thread replaced by a newer one (a reopen) ends at once, even while IsStart is
            // true again, so only one thread drains the queue and updates the counters.
            while (IsStart && dataStreamDisplayThread == Thread.CurrentThread)
            {
                dat = null;
                // Only the Dequeue is done under the lock, so the slow display work runs without
                // blocking whoever fills the queue.
                lock (dataDispQueue)
                {
                    if (dataDispQueue.Count > 0)
                    {
                        dat = dataDispQueue.Dequeue();
                    }
                }
                if (dat != null)//有新数据
                {
                    switch (dat.Type)
                    {
                        case SerialStreamType.Receive:
                            if (oldType != SerialStreamType.Receive)
                            {
                                //显示到Text
                                DisplayContent(oldType, sendBuf.ToString());
                                sendBuf.Remove(0, sendBuf.Length);
                            }

                            // The counters add DataLen, the byte count, not the length of Content.
                            RxCounter += (ulong)dat.DataLen;
                            oldType = dat.Type;
                            receiveBuf.Append(dat.Content);

                            break;

                        case SerialStreamType.Send:
                            if (oldType != SerialStreamType.Send)
                            {
                                DisplayContent(oldType, receiveBuf.ToString());
                                receiveBuf.Remove(0, receiveBuf.Length);
                            }

                            TxCounter += (ulong)dat.DataLen;
                            oldType = dat.Type;
                            sendBuf.Append(dat.Content);

                            break;
                    }
                    oldType = dat.Type;
                }
                else//处理完现有数据
                {
                    // At most one buffer is non-empty here, the one matching oldType, because a
                    // type change flushes the other; so passing oldType labels it correctly.
                    if (receiveBuf.Length > 0)
                    {
                        //显示到Text
                        DisplayContent(oldType, receiveBuf.ToString());
                        receiveBuf.Remove(0, receiveBuf.Length);
                    }
                    if (sendBuf.Length > 0)
                    {
                        //显示到Text
                        DisplayContent(oldType, sendBuf.ToString());
                        sendBuf.Remove(0, sendBuf.Length);
                    }
                    // The 10 ms sleep keeps an empty queue from spinning the thread.
                    Thread.Sleep(10);
                }
            }
            //已经停止
            lock (dataDispQueue)
            {
                // Data still queued when the loop ends is dropped without being shown.
                dataDispQueue.Clear();
            }

        }

        private void TextBoxReceiveAppend(string appendText)
        {
            TextBoxReceiveAppend(Colors.Black, appendText);
        }

        private void TextBoxReceiveAppend(Color color, string appendText)
        {
            if (appendText == string.Empty)
                return;
            // In HyperTerminalMode nothing is appended to the log.
            if (HyperTerminalMode)
                return;
            this.Dispatcher.Invoke(new Action(new LogAppendTask { owner = this, appendText = appendText }.Run));
        }

        #endregion


        //接受串口通知类1
        public void ReceSerialPortByte(byte[] bufIn)
        {
            // Trace.WriteLine of a byte array writes its type name, not the bytes.
            Trace.WriteLine(bufIn);
        }

        //接受串口通知类2
        public void ReceSerialPortString(string strVal)
        {
            // Appends a text chunk from the port to rtuLog, scrolls to the end, and then passes
            // the same chunk to config collection.
            rtuLog.Dispatcher.Invoke(new Action(delegate
            {
                //显示在分配文本框
                rtuLog.AppendText(strVal);
            }));
            //自动滚动
            scrollView.Dispatcher.Invoke(new Action(() =>
            {
                scrollView.ScrollToBottom();
            }));

            //串口收集CFG
            collectCfg(strVal);
            
        }

        //串口收集CFG
        private void collectCfg(string strVal)
        {
            // Runs only while bLoadCfg is set, as btnReadCfg_Click arranges. A chunk containing
            // "set Magic" restarts strCFG at that text and drops anything before it; later chunks
            // containing "set " are appended whole. The chunk containing "set WPWD" has already
            // been appended by this point, so it ends the config, clears bLoadCfg and triggers
            // parsing. If "set WPWD" comes while strCFG is empty, collection goes on.
            if (bLoadCfg)
            {
                Trace.WriteLine(strVal);
                if (strVal.Contains("set"))
                {
                    if (strVal.Contains("set Magic"))
                    {
                        bLoadCfg = true;
                        strCFG = strVal.Substring(strVal.IndexOf("set Magic"));
                    }
                    else if (strVal.Contains("set "))
                    {
                        strCFG += strVal;
                    }
                }

                if (strVal.Contains("set WPWD"))
                {
                    if (strCFG != null && strCFG.Length > 0)
                    {
                        bLoadCfg = false;

                        Trace.WriteLine("Read Config:");


                        Trace.WriteLine(strCFG);

                        
                        // Invoke is synchronous, so parsing and repainting run on the UI thread
                        // and finish before this method returns.
                        this.Dispatcher.Invoke(new Action(() =>
                        {
                            //load转换的到config对象并处理
                            _convertCfg(strCFG);

                            _paintControl();
                        }));
                    }
                }
            }
        }



        #region 发送数据
        public List<CSendParam> GetSendList()
        {
            return GetSendList(null);
        }

        /// <summary>
        /// Splits a command text, the given string or else txtCmd, into numbered send entries: the
        /// text is split on Constant.ENTER, each piece is trimmed and blank pieces are skipped. For
        /// example "a", an empty line and " b " give (1, "a") and (2, "b"). The Invoke fills
        /// listSend on the UI thread before it is returned.
        /// </summary>
        public List<CSendParam> GetSendList(string strCmd)
        {
            List<CSendParam> listSend = new List<CSendParam>();

            this.Dispatcher.Invoke(new Action(() =>
            {
                string cmd = "";
                if (strCmd != null)
                {
                    cmd = strCmd;
                }
                else if (txtCmd.Text.Length > 0)
                {
                    cmd = txtCmd.Text;
                }
                if (cmd.EndsWith(Constant.ENTER))
                {
                    cmd = cmd.Substring(0, cmd.Length - Constant.ENTER.Length);
                }
                string[] arrCmd = cmd.Split(new string[] { Constant.ENTER }, StringSplitOptions.RemoveEmptyEntries);

                int count = 0;
                string tmpCmd = null;
                foreach (var item in arrCmd)
                {
                    if (item == null)
                    {
                        continue;
                    }
                    else
                    {
                        tmpCmd = item.Trim();
                        if (tmpCmd.Length > 0)
                        {
                            CSendParam paramVal = new CSendParam(++count, tmpCmd);
                            listSend.Add(paramVal);
                        }

                    }
                }
            }));
            return listSend;
        }

        private void updateSendState()
        {
            if (chkSendThenClear.IsChecked == true)
            {
                txtCmd.Clear();
            }
        }


        private void btnSendCmd_Click(object sender, RoutedEventArgs e)
        {
            send();
        }

        /// <summary>
        /// Handling Return here sends the command and marks the key handled, so the key goes no
        /// further to the text box.
        /// </summary>
        private void txtCmd_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                send();
                e.Handled = true;
            }


        }

        private void send()
        {
            send(null);
        }

        /// <summary>
        /// Requires an open port. It always switches back to ASCII and Normal mode, so a command
        /// send leaves any file-transfer mode set by startXModem.
        /// </summary>
        private void send(string strCmd)
        {
            if (serialPort == null || !serialPort.IsOpen)
            {
                MessageBox.Show(languageShow.Msg_Content_First_Open_Serial, languageShow.Msg_Title_Tip);
                return;
            }
            this._FileTransMode = FileTransmitMode.ASCII;

            sendModeType = SendModeType.Normal;

            if (sendModeType != SendModeType.File)
            {
                List<CSendParam> listSend = new List<CSendParam>();
                // The task fills listSend on the UI thread before the count check below.
                this.Dispatcher.Invoke(new Action(new SendCommandTask { owner = this, list = listSend, strCmd = strCmd }.Run));

                if (listSend.Count <= 0)
                {
                    MessageBox.Show(languageShow.Msg_Content_No_Data_Send, languageShow.Msg_Title_Send);
                    return;
                }
                // The busy flag goes on before sending, and sp_SendOverEvent clears it when the
                // send ends.
                SetSendEnable(true);
                sp.Send(listSend, 1);
            }

            else
            {
                SetSendEnable(true);
            }

        }
        #endregion

        #region 读参数



        /// <summary>
        /// If reopening fails, send shows the open-port message and returns, but bLoadCfg stays
        /// set. bLoadCfg is set and the controls are cleared before the command goes out, so the
        /// reply is captured and no old values stay visible.
        /// </summary>
        private void btnReadCfg_Click(object sender, RoutedEventArgs e)
        {
            if (serialPort == null || !serialPort.IsOpen)
            {
                //重新打开串口
                _reOpenSerial();
            }
            bLoadCfg = true;
            _clearControl();
            send(Constant.CMD_READ_CONFIG);

        }

        #endregion
        #region 写参数
        /// <summary>
        /// Requires an open port and a config already read. When getWaitWriteCfgString reports
        /// changes, the text is saved to Global.ConfigFileName, "xupg" goes out after 1 ms and the
        /// file follows 1000 ms later, which keeps the 500 ms gap startXModem needs. A copy is
        /// saved under the upper-cased DevEui, and drivers are optionally queued through restart
        /// after 5000 ms.
        /// </summary>
        private void btnWriteCfg_Click(object sender, RoutedEventArgs e)
        {
            if (serialPort == null || !serialPort.IsOpen)
            {

                MessageBox.Show(languageShow.Msg_Content_First_Open_Serial, languageShow.Msg_Title_Write);
            }
            else if (this.config == null)
            {
                MessageBox.Show(languageShow.Msg_Content_First_Read, languageShow.Msg_Title_Write);
            }
            else
            {


                string strSendText = getWaitWriteCfgString(true);
                if (strSendText.Length > 0)
                {
                    writeCfgToFile(strSendText);
                    WaitSendFileName = Global.ConfigFileName;
                    startXModem("Cfg", 1);
                    sendFileLater(1000);
                    Trace.WriteLine(WaitSendFileName);
                    rtuLog.AppendText("\r\n>>>>>>>>  Writing Config...  >>>>>>>>\r\n");
                    saveCfgToFolder(txtDevEui.Text.Trim().ToUpper(), strSendText);

                    //自动升级驱动
                    if (chkAutoSaveDriver.IsChecked == true)
                    {
                            restart(true, exeWriteDrive, 5000);
                    }

                }
                else
                {
                    MessageBox.Show(languageShow.Msg_Content_No_Need_Write, languageShow.Msg_Title_Write);
                    return;
                }


            }

        }

        /// <summary>
        /// Sends the drivers of the chosen report type and sensors: DriverCollectTask picks them
        /// on the UI thread (it reads the combos), a DriverSendTask thread sends each from
        /// Global.DriverDownloadDriverPath, and SafeModeTask then sends safe mode and lists the
        /// drivers not found. Called on RestartTask's worker thread.
        /// </summary>
        private void exeWriteDrive()
        {
            DriverCollectTask collectTask = new DriverCollectTask { owner = this, list = new List<iEdge4._0.Sensor>(), hasDriver = new List<string>(), sbErrorDriver = new StringBuilder() };
            // Invoke blocks until the collection is done, so the lists are complete before the
            // loop reads them.
            this.Dispatcher.Invoke(new Action(collectTask.Run));

            // Timing example: with Global.DriverSendSleepTime 2000 and driver SleepTimes 4000 and
            // 6000, the first "xupg" goes at 5000 ms and its file at 5500, and the second "xupg"
            // at 9000 and its file at 9500. The initial 3000 is the gap before the first driver;
            // each later gap is the previous driver's SleepTime.
            int lastSleepTime = 3000;
            int allSleepTime = Global.DriverSendSleepTime;
            SafeModeTask safeModeTask = new SafeModeTask { owner = this, sb = collectTask.sbErrorDriver };
            foreach (iEdge4._0.Sensor item in collectTask.list)
            {
                allSleepTime = allSleepTime + lastSleepTime;
                lastSleepTime = item.SleepTime;

                startXModem("Driver" + item.DriverName, allSleepTime);
                // Each driver runs on its own background thread, its file 500 ms after its "xupg".
                // The start times computed above, not a join, keep the transfers in order.
                DriverSendTask sendTask = new DriverSendTask { safeModeTask = safeModeTask, strDriverName = item.DriverName, iSleepTime = allSleepTime + 500 };
                new Thread(sendTask.Run) { IsBackground = true, Name = "sendDriverThread" + item.DriverName }.Start();
            }

            // Safe mode follows the last driver's SleepTime plus 2 s.
            safeModeTask.lastSleepTime = lastSleepTime;
            safeModeTask.allSleepTime = allSleepTime;
            // Unlike the driver threads, this one is a foreground thread, so the process stays
            // alive until it finishes.
            new Thread(safeModeTask.Run).Start();
        }




        #region startXmodem


        /// <summary>
        /// The transfer mode is always set to YMODEM, so the XMODEM branch never runs. An existing
        /// protocol object of the right type is reused, and only its timeout changes. "xupg" goes
        /// out lTime ms later (UpgradeCommandTask); sendFile must follow it by 500 ms or more.
        /// </summary>
        private void startXModem(string strName, int lTime)
        {
            this.Dispatcher.Invoke(new Action(() =>
            {
                // A log is created for each transfer name, for example "Cfg" or "Driver" followed
                // by the driver name.
                CreateLogFile(strName);

                // Any running transfer is stopped and the send state reset before the protocol is
                // reconfigured.
                this.Stop();
                FileTransWorkStep = FileTransmitWorkStep.Upgrade;

                BufSend = 0;
                sendData = null;

                this._FileTransMode = FileTransmitMode.Ymodem;

                // File mode makes sp_ReceivedEvent pass incoming bytes to the protocol and keeps
                // sp_SendOverEvent from clearing the busy flag.
                this.sendModeType = SendModeType.File;
                switch (_FileTransMode)
                {
                    case FileTransmitMode.Xmodem:
                        if (FileTransProtocol == null || FileTransProtocol.GetType() != typeof(XModem))
                        {
                            FileTransProtocol = new XModem()
                            {
                                SendCompleted = XModem_SendCompleted,
                                SendData = XModem_SendData,
                                ReSend = XModem_ReSend,
                                ReTryMax = this.ReTryMax
                            };
                        }
                        FileTransProtocol.TimeOut = lTime;
                        break;

                    case FileTransmitMode.Ymodem:
                    case FileTransmitMode.Ymodem_1K:
                        // Both YMODEM variants use the same YModem class.
                        if (FileTransProtocol == null || FileTransProtocol.GetType() != typeof(YModem))
                        {
                            FileTransProtocol = new YModem()
                            {
                                SendCompleted = XModem_SendCompleted,
                                SendData = XModem_SendData,
                                ReSend = XModem_ReSend,
                                ReTryMax = this.ReTryMax
                            };
                        }

                        FileTransProtocol.TimeOut = lTime;
                        break;
                }
                new UpgradeCommandTask { owner = this, strName = strName, lTime = lTime }.Start();
            })); 

        }



        #endregion


        /// <summary>
        /// Creates the base folder if needed, then overwrites Global.ConfigFileName with strVal;
        /// StreamWriter(path) writes UTF-8 without a byte order mark.
        /// </summary>
        private void writeCfgToFile(string strVal)
        {
            if (!Directory.Exists(Global.BasePath))
            {
                Directory.CreateDirectory(Global.BasePath);
            }
            StreamWriter sw = new StreamWriter(Global.ConfigFileName);
            sw.Write(strVal);
            sw.Close();

        }
        #endregion


    }
}
