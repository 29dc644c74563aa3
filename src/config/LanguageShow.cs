/*
 * Holds a flat set of independent string values. Each value lives in a private field and is
 * exposed through a public property with a plain getter and setter. The regions group them into
 * window, panel, button, status-bar, message-box, enum, tab, sensor and tooltip text. No member
 * reads or writes another, so there is no shared state beyond each single field and no required
 * call order: a caller assigns whichever properties it needs and reads them back later. Nothing is
 * initialised, validated or trimmed, so every property returns null until first set and afterwards
 * returns exactly the last value assigned, an empty string included.
 */
namespace iEdge4.config
{
    /// <summary>
    /// Has only the implicit parameterless constructor, so an instance starts with every field null
    /// and is filled one property at a time, for example through an object initializer. Any reader
    /// must therefore allow for a property that was never assigned. The fields are plain, with no
    /// locking.
    /// </summary>
    public class LanguageShow
    {
        #region 窗口标题

        /// <summary>
        /// Backing store for Title; like every field in the class it is written only by its own
        /// setter, so its value is whatever was last assigned there.
        /// </summary>
        string title;

        public string Title
        {
            get { return title; }
            set { title = value; }
        }

        #endregion

        #region Panel标题

        /// <summary>
        /// PanelPort, PanelLog and PanelSetting are three unrelated slots; assigning one leaves the
        /// other two as they were, so each must be set on its own.
        /// </summary>
        string panelPort;

        public string PanelPort
        {
            get { return panelPort; }
            set { panelPort = value; }
        }

        string panelLog;

        public string PanelLog
        {
            get { return panelLog; }
            set { panelLog = value; }
        }

        string panelSetting;

        public string PanelSetting
        {
            get { return panelSetting; }
            set { panelSetting = value; }
        }

        #endregion

        #region COM和BT

        /// <summary>
        /// Com and BT are independent strings; the class does not require either to be set, so a
        /// caller reading both may get null from one and text from the other.
        /// </summary>
        string com;

        public string Com
        {
            get { return com; }
            set { com = value; }
        }

        string bT;

        public string BT
        {
            get { return bT; }
            set { bT = value; }
        }

        #endregion

        #region lbSelectFile

        /// <summary>
        /// The field lbselectFile differs from the property lbSelectFile only in the case of one
        /// letter. C# treats them as distinct members, so giving both the same spelling would be a
        /// name clash the compiler rejects.
        /// </summary>
        string lbselectFile;

        /// <summary>
        /// Unlike most properties in this class, this name begins with a lowercase letter; code
        /// that refers to it must use that exact spelling.
        /// </summary>
        public string lbSelectFile
        {
            get { return lbselectFile; }
            set { lbselectFile = value; }
        }

        #endregion

        #region 功能模块

        /// <summary>
        /// The members from CTRL down to btnClearSensorCfg share one region but are stored as
        /// separate fields, with no list or dictionary behind them, so adding an entry means adding
        /// both a field and a property.
        /// </summary>
        string ctrl;

        public string CTRL
        {
            get { return ctrl; }
            set { ctrl = value; }
        }

        string eui;

        public string EUI
        {
            get { return eui; }
            set { eui = value; }
        }

        string communication;

        public string Communication
        {
            get { return communication; }
            set { communication = value; }
        }

        /// <summary>
        /// LoraModuleEui and LoraAppEui are kept apart from EUI above; assigning EUI fills neither
        /// of them, and the class never derives one value from another.
        /// </summary>
        string loraModuleEui;

        public string LoraModuleEui
        {
            get { return loraModuleEui; }
            set { loraModuleEui = value; }
        }

        string loraAppEui;

        public string LoraAppEui
        {
            get { return loraAppEui; }
            set { loraAppEui = value; }
        }


        /// <summary>
        /// Stored and returned as a plain string with no masking or encoding; the getter hands back
        /// exactly the text that was last set.
        /// </summary>
        string loRaKey;

        public string LoRaKey
        {
            get { return loRaKey; }
            set { loRaKey = value; }
        }

        /// <summary>
        /// LoRaAckLmt is a string rather than a number, so no range or format is checked: "abc" is
        /// stored as readily as "3".
        /// </summary>
        string loRaAckLmt;

        public string LoRaAckLmt
        {
            get { return loRaAckLmt; }
            set { loRaAckLmt = value; }
        }

        /// <summary>
        /// Same rule as LoRaAckLmt: any text, empty or null, is accepted unchanged.
        /// </summary>
        string loRaAckDly;

        public string LoRaAckDly
        {
            get { return loRaAckDly; }
            set { loRaAckDly = value; }
        }

        string loRaNBTrans;

        public string LoRaNBTrans
        {
            get { return loRaNBTrans; }
            set { loRaNBTrans = value; }
        }

        /// <summary>
        /// LoRaTX and LoRaRX form a pair only by name; each has its own field and can be null while
        /// the other holds text.
        /// </summary>
        string loRaTX;

        public string LoRaTX
        {
            get { return loRaTX; }
            set { loRaTX = value; }
        }

        string loRaRX;

        public string LoRaRX
        {
            get { return loRaRX; }
            set { loRaRX = value; }
        }

        /// <summary>
        /// ResetModule and ResetSystem are separate from the tooltips ToolTipLabelResetModule and
        /// ToolTipLabelResetSystem further down; setting one of these does not fill its tooltip
        /// partner.
        /// </summary>
        string resetModule;

        public string ResetModule
        {
            get { return resetModule; }
            set { resetModule = value; }
        }

        string resetSystem;

        public string ResetSystem
        {
            get { return resetSystem; }
            set { resetSystem = value; }
        }

        /// <summary>
        /// Publish and Subscribe are likewise independent of ToolTipLabelPublish and
        /// ToolTipLabelSubscribe, which have their own fields.
        /// </summary>
        string publish;

        public string Publish
        {
            get { return publish; }
            set { publish = value; }
        }

        string subscribe;

        public string Subscribe
        {
            get { return subscribe; }
            set { subscribe = value; }
        }

        /// <summary>
        /// MUSR, MPWD and MCID are ordinary strings with no special handling; the only way to clear
        /// one is to assign null or an empty string through its setter.
        /// </summary>
        string mUSR;

        public string MUSR
        {
            get { return mUSR; }
            set { mUSR = value; }
        }

        string mPWD;

        public string MPWD
        {
            get { return mPWD; }
            set { mPWD = value; }
        }

        string mCID;

        public string MCID
        {
            get { return mCID; }
            set { mCID = value; }
        }

        string dNS;

        public string DNS
        {
            get { return dNS; }
            set { dNS = value; }
        }

        /// <summary>
        /// URL is held as text with no parsing, so a malformed value is kept as is.
        /// </summary>
        string url;

        public string URL
        {
            get { return url; }
            set { url = value; }
        }

        /// <summary>
        /// Port is a string, not an integer, so "8080" is kept as text and an empty string is
        /// accepted without error.
        /// </summary>
        string port;

        public string Port
        {
            get { return port; }
            set { port = value; }
        }

        /// <summary>
        /// BAND and APN, like every property here, take and return any string unchanged.
        /// </summary>
        string bAND;

        public string BAND
        {
            get { return bAND; }
            set { bAND = value; }
        }

        string aPN;

        public string APN
        {
            get { return aPN; }
            set { aPN = value; }
        }

        /// <summary>
        /// SSID and WPWD are stored in separate fields with no link between them.
        /// </summary>
        string sSID;

        public string SSID
        {
            get { return sSID; }
            set { sSID = value; }
        }

        string wPWD;

        public string WPWD
        {
            get { return wPWD; }
            set { wPWD = value; }
        }

        /// <summary>
        /// From here the fields carry a leading underscore and the properties begin in lowercase,
        /// so each field and its property differ only by that underscore.
        /// </summary>
        string _chkShowReceive;

        public string chkShowReceive
        {
            get { return _chkShowReceive; }
            set { _chkShowReceive = value; }
        }

        string _chkShowSend;

        public string chkShowSend
        {
            get { return _chkShowSend; }
            set { _chkShowSend = value; }
        }

        string _chkWrap;

        public string chkWrap
        {
            get { return _chkWrap; }
            set { _chkWrap = value; }
        }

        /// <summary>
        /// chkReceiveHex is separate from radioHex below; assigning one leaves the other untouched.
        /// </summary>
        string _chkReceiveHex;

        public string chkReceiveHex
        {
            get { return _chkReceiveHex; }
            set { _chkReceiveHex = value; }
        }

        string _chkTimeStamp;

        public string chkTimeStamp
        {
            get { return _chkTimeStamp; }
            set { _chkTimeStamp = value; }
        }
        /// <summary>
        /// radioHex and radioString are stored independently; nothing here keeps them exclusive, so
        /// both, one or neither may hold text.
        /// </summary>
        string _radioHex;

        public string radioHex
        {
            get { return _radioHex; }
            set { _radioHex = value; }
        }

        string _radioString;

        public string radioString
        {
            get { return _radioString; }
            set { _radioString = value; }
        }

        string _chkSendThenClear;

        public string chkSendThenClear
        {
            get { return _chkSendThenClear; }
            set { _chkSendThenClear = value; }
        }

        /// <summary>
        /// chkAutoSaveDriver has a tooltip partner, ToolTipChkAutoSaveDriver, in a later region;
        /// the two are linked only by name and must be set separately.
        /// </summary>
        string _chkAutoSaveDriver;

        public string chkAutoSaveDriver
        {
            get { return _chkAutoSaveDriver; }
            set { _chkAutoSaveDriver = value; }
        }

        /// <summary>
        /// btnOpen and btnClose are separate from enumOpen, enumClose, Msg_Status_Open and
        /// Msg_Status_Close further down; setting any one of these six leaves the other five as
        /// they were.
        /// </summary>
        string _btnOpen;

        public string btnOpen
        {
            get { return _btnOpen; }
            set { _btnOpen = value; }
        }

        string _btnClose;

        public string btnClose
        {
            get { return _btnClose; }
            set { _btnClose = value; }
        }

        string _btnImportCfg;

        public string btnImportCfg
        {
            get { return _btnImportCfg; }
            set { _btnImportCfg = value; }
        }

        string _btnExportCfg;

        public string btnExportCfg
        {
            get { return _btnExportCfg; }
            set { _btnExportCfg = value; }
        }

        string _btnReadCfg;

        public string btnReadCfg
        {
            get { return _btnReadCfg; }
            set { _btnReadCfg = value; }
        }

        string _btnWriteCfg;

        public string btnWriteCfg
        {
            get { return _btnWriteCfg; }
            set { _btnWriteCfg = value; }
        }

        /// <summary>
        /// btnSelectFile and lbSelectFile are two different properties with two different fields,
        /// so filling one supplies no text for the other.
        /// </summary>
        string _btnSelectFile;

        public string btnSelectFile
        {
            get { return _btnSelectFile; }
            set { _btnSelectFile = value; }
        }

        /// <summary>
        /// The name btnSentFile is used as it stands; code that refers to it must match that
        /// spelling.
        /// </summary>
        string _btnSentFile;

        public string btnSentFile
        {
            get { return _btnSentFile; }
            set { _btnSentFile = value; }
        }

        string _btnSendCmd;

        public string btnSendCmd
        {
            get { return _btnSendCmd; }
            set { _btnSendCmd = value; }
        }

        /// <summary>
        /// btnClearCache, ToolTipbtnClearCache and Msg_Content_Clear_Cache are three distinct slots
        /// with no link between them.
        /// </summary>
        string _btnClearCache;

        public string btnClearCache
        {
            get { return _btnClearCache; }
            set { _btnClearCache = value; }
        }

        /// <summary>
        /// btnAutoFill is separate from ToolTipBtnAutoFill; each must be assigned on its own.
        /// </summary>
        string _btnAutoFill;

        public string btnAutoFill
        {
            get { return _btnAutoFill; }
            set { _btnAutoFill = value; }
        }

        /// <summary>
        /// btnSetCycle is independent of Msg_Content_BachSet_Cycle and
        /// Msg_Content_No_Need_Set_Cycle in the message-box region.
        /// </summary>
        string _btnSetCycle;

        public string btnSetCycle
        {
            get { return _btnSetCycle; }
            set { _btnSetCycle = value; }
        }

        string _btnClearSensorCfg;

        public string btnClearSensorCfg
        {
            get { return _btnClearSensorCfg; }
            set { _btnClearSensorCfg = value; }
        }

        #endregion

        #region 状态栏

        /// <summary>
        /// The seven status-bar values, from Msg_Status_Close to Msg_Status_Send_Complete, are
        /// separate slots; the class records no current status and no sequence among them.
        /// </summary>
        string msg_Status_Close;

        public string Msg_Status_Close
        {
            get { return msg_Status_Close; }
            set { msg_Status_Close = value; }
        }

        string msg_Status_Open;

        public string Msg_Status_Open
        {
            get { return msg_Status_Open; }
            set { msg_Status_Open = value; }
        }

        /// <summary>
        /// Msg_Status_Send_Start through Msg_Status_Send_Complete are five plain strings. None is
        /// formatted or combined here, so any text to be inserted into them has to be added outside
        /// this class.
        /// </summary>
        string msg_Status_Send_Start;

        public string Msg_Status_Send_Start
        {
            get { return msg_Status_Send_Start; }
            set { msg_Status_Send_Start = value; }
        }

        string msg_Status_Send_Overtime;

        public string Msg_Status_Send_Overtime
        {
            get { return msg_Status_Send_Overtime; }
            set { msg_Status_Send_Overtime = value; }
        }

        string msg_Status_Send_Again;

        public string Msg_Status_Send_Again
        {
            get { return msg_Status_Send_Again; }
            set { msg_Status_Send_Again = value; }
        }

        string msg_Status_Send_Stop;

        public string Msg_Status_Send_Stop
        {
            get { return msg_Status_Send_Stop; }
            set { msg_Status_Send_Stop = value; }
        }

        string msg_Status_Send_Complete;

        public string Msg_Status_Send_Complete
        {
            get { return msg_Status_Send_Complete; }
            set { msg_Status_Send_Complete = value; }
        }

        #endregion

        #region 提示框

        /// <summary>
        /// Four title strings come first (Tip, Write, Send, Read), then the content strings. The
        /// class does not pair titles with contents, so a caller picks which title goes with which
        /// content.
        /// </summary>
        string msg_Title_Tip;

        public string Msg_Title_Tip
        {
            get { return msg_Title_Tip; }
            set { msg_Title_Tip = value; }
        }

        string msg_Title_Write;

        public string Msg_Title_Write
        {
            get { return msg_Title_Write; }
            set { msg_Title_Write = value; }
        }

        string msg_Title_Send;

        public string Msg_Title_Send
        {
            get { return msg_Title_Send; }
            set { msg_Title_Send = value; }
        }

        string msg_Title_Read;

        public string Msg_Title_Read
        {
            get { return msg_Title_Read; }
            set { msg_Title_Read = value; }
        }

        /// <summary>
        /// Each Msg_Content value is a single string with no placeholders filled in here; the
        /// getter returns the stored text unchanged.
        /// </summary>
        string msg_Content_Select_Com;

        public string Msg_Content_Select_Com
        {
            get { return msg_Content_Select_Com; }
            set { msg_Content_Select_Com = value; }
        }

        string msg_Content_No_Need_Write;

        public string Msg_Content_No_Need_Write
        {
            get { return msg_Content_No_Need_Write; }
            set { msg_Content_No_Need_Write = value; }
        }

        string msg_Content_First_Read;

        public string Msg_Content_First_Read
        {
            get { return msg_Content_First_Read; }
            set { msg_Content_First_Read = value; }
        }

        string msg_Content_First_Open_Serial;

        public string Msg_Content_First_Open_Serial
        {
            get { return msg_Content_First_Open_Serial; }
            set { msg_Content_First_Open_Serial = value; }
        }

        string msg_Content_No_Data_Send;

        public string Msg_Content_No_Data_Send
        {
            get { return msg_Content_No_Data_Send; }
            set { msg_Content_No_Data_Send = value; }
        }

        string msg_Content_Select_Send_File;

        public string Msg_Content_Select_Send_File
        {
            get { return msg_Content_Select_Send_File; }
            set { msg_Content_Select_Send_File = value; }
        }

        /// <summary>
        /// Msg_Content_Read_Error and Msg_Content_Read_Reboot are separate values, so having one
        /// set implies nothing about the other.
        /// </summary>
        string msg_Content_Read_Error;

        public string Msg_Content_Read_Error
        {
            get { return msg_Content_Read_Error; }
            set { msg_Content_Read_Error = value; }
        }

        string msg_Content_Read_Reboot;

        public string Msg_Content_Read_Reboot
        {
            get { return msg_Content_Read_Reboot; }
            set { msg_Content_Read_Reboot = value; }
        }

        string msg_Content_Version_Update;

        public string Msg_Content_Version_Update
        {
            get { return msg_Content_Version_Update; }
            set { msg_Content_Version_Update = value; }
        }

        string msg_Content_Clear_Cache;

        public string Msg_Content_Clear_Cache
        {
            get { return msg_Content_Clear_Cache; }
            set { msg_Content_Clear_Cache = value; }
        }

        /// <summary>
        /// Msg_Content_Confirm_Set_Default and Msg_Content_Confirm_ReSet_Default differ in name
        /// only by "Re", so they are easy to swap by mistake; each has its own field and value.
        /// </summary>
        string msg_Content_Confirm_Set_Default;

        public string Msg_Content_Confirm_Set_Default
        {
            get { return msg_Content_Confirm_Set_Default; }
            set { msg_Content_Confirm_Set_Default = value; }
        }

        string msg_Content_Confirm_ReSet_Default;

        public string Msg_Content_Confirm_ReSet_Default
        {
            get { return msg_Content_Confirm_ReSet_Default; }
            set { msg_Content_Confirm_ReSet_Default = value; }
        }

        /// <summary>
        /// Msg_NetWork_Error and Msg_Driver_Not_Exit_Error are used with the spelling they have;
        /// code that names them must match it exactly, including the capital W in NetWork.
        /// </summary>
        string msg_NetWork_Error;

        public string Msg_NetWork_Error
        {
            get { return msg_NetWork_Error; }
            set { msg_NetWork_Error = value; }
        }

        string msg_Driver_Not_Exit_Error;

        public string Msg_Driver_Not_Exit_Error
        {
            get { return msg_Driver_Not_Exit_Error; }
            set { msg_Driver_Not_Exit_Error = value; }
        }

        string msg_Content_BachSet_Cycle;

        public string Msg_Content_BachSet_Cycle
        {
            get { return msg_Content_BachSet_Cycle; }
            set { msg_Content_BachSet_Cycle = value; }
        }

        string msg_Content_No_Need_Set_Cycle;

        public string Msg_Content_No_Need_Set_Cycle
        {
            get { return msg_Content_No_Need_Set_Cycle; }
            set { msg_Content_No_Need_Set_Cycle = value; }
        }

        /// <summary>
        /// Msg_Content_Save_Log_Success and Msg_Content_Save_Log_Error are two unrelated slots; the
        /// class holds no result flag that picks between them.
        /// </summary>
        string msg_Content_Save_Log_Success;

        public string Msg_Content_Save_Log_Success
        {
            get { return msg_Content_Save_Log_Success; }
            set { msg_Content_Save_Log_Success = value; }
        }

        string msg_Content_Save_Log_Error;

        public string Msg_Content_Save_Log_Error
        {
            get { return msg_Content_Save_Log_Error; }
            set { msg_Content_Save_Log_Error = value; }
        }

        #endregion

        #region 枚举

        /// <summary>
        /// enumOpen and enumClose are strings, not enum values, so nothing limits them to two
        /// states; they are simply two more text slots.
        /// </summary>
        string _enumOpen;

        public string enumOpen
        {
            get { return _enumOpen; }
            set { _enumOpen = value; }
        }

        string _enumClose;

        public string enumClose
        {
            get { return _enumClose; }
            set { _enumClose = value; }
        }

        #endregion

        #region Tab标签

        string tabConfig;

        /// <summary>
        /// The property is named Tab_Config while its field is tabConfig, so a text search for one
        /// name will not find the other.
        /// </summary>
        public string Tab_Config
        {
            get { return tabConfig; }
            set { tabConfig = value; }
        }

        #endregion

        #region Sensor

        /// <summary>
        /// Eight numbered properties, sensor1 to sensor8, each with its own field. There is no
        /// indexer or array, so the text for sensor n has to be read by naming the property
        /// directly, for example sensor3 when n is 3.
        /// </summary>
        string _sensor1;

        public string sensor1
        {
            get { return _sensor1; }
            set { _sensor1 = value; }
        }

        string _sensor2;

        public string sensor2
        {
            get { return _sensor2; }
            set { _sensor2 = value; }
        }

        string _sensor3;

        public string sensor3
        {
            get { return _sensor3; }
            set { _sensor3 = value; }
        }

        string _sensor4;

        public string sensor4
        {
            get { return _sensor4; }
            set { _sensor4 = value; }
        }

        string _sensor5;

        public string sensor5
        {
            get { return _sensor5; }
            set { _sensor5 = value; }
        }

        string _sensor6;

        public string sensor6
        {
            get { return _sensor6; }
            set { _sensor6 = value; }
        }

        string _sensor7;

        public string sensor7
        {
            get { return _sensor7; }
            set { _sensor7 = value; }
        }

        string _sensor8;

        public string sensor8
        {
            get { return _sensor8; }
            set { _sensor8 = value; }
        }

        string sensorDriveType;

        public string SensorDriveType
        {
            get { return sensorDriveType; }
            set { sensorDriveType = value; }
        }

        /// <summary>
        /// SensorCycle, SensorHour, SensorMinute and SensorSecond are four separate strings. The
        /// class neither combines them nor converts between units, so a value in SensorHour has no
        /// effect on SensorMinute.
        /// </summary>
        string sensorCycle;

        public string SensorCycle
        {
            get { return sensorCycle; }
            set { sensorCycle = value; }
        }

        string sensorHour;

        public string SensorHour
        {
            get { return sensorHour; }
            set { sensorHour = value; }
        }

        string sensorMinute;

        public string SensorMinute
        {
            get { return sensorMinute; }
            set { sensorMinute = value; }
        }

        string sensorSecond;

        public string SensorSecond
        {
            get { return sensorSecond; }
            set { sensorSecond = value; }
        }

        string sensorPower;

        public string SensorPower
        {
            get { return sensorPower; }
            set { sensorPower = value; }
        }

        string sensorPeriodic;

        public string SensorPeriodic
        {
            get { return sensorPeriodic; }
            set { sensorPeriodic = value; }
        }

        string sensorIO;

        public string SensorIO
        {
            get { return sensorIO; }
            set { sensorIO = value; }
        }

        string sensorSRSV;

        public string SensorSRSV
        {
            get { return sensorSRSV; }
            set { sensorSRSV = value; }
        }

        string sensorARG;

        public string SensorARG
        {
            get { return sensorARG; }
            set { sensorARG = value; }
        }

        /// <summary>
        /// SensorTHW0 to SensorTHW5 are six properties numbered from 0, unlike sensor1 to sensor8
        /// which start at 1. Any code mapping an index onto them must use 0 to 5 here.
        /// </summary>
        string sensorTHW0;

        public string SensorTHW0
        {
            get { return sensorTHW0; }
            set { sensorTHW0 = value; }
        }

        string sensorTHW1;

        public string SensorTHW1
        {
            get { return sensorTHW1; }
            set { sensorTHW1 = value; }
        }

        string sensorTHW2;

        public string SensorTHW2
        {
            get { return sensorTHW2; }
            set { sensorTHW2 = value; }
        }

        string sensorTHW3;

        public string SensorTHW3
        {
            get { return sensorTHW3; }
            set { sensorTHW3 = value; }
        }

        string sensorTHW4;

        public string SensorTHW4
        {
            get { return sensorTHW4; }
            set { sensorTHW4 = value; }
        }

        string sensorTHW5;

        public string SensorTHW5
        {
            get { return sensorTHW5; }
            set { sensorTHW5 = value; }
        }

        string sensorTHLD;

        public string SensorTHLD
        {
            get { return sensorTHLD; }
            set { sensorTHLD = value; }
        }
        #endregion

        #region 提示信息

        /// <summary>
        /// Each tooltip in this region has a partner in the Sensor region, such as
        /// ToolTipSensorCycle with SensorCycle, except ToolTipChkAutoSaveDriver, which mirrors
        /// chkAutoSaveDriver. The pairs are linked only by name, so setting one does not set its
        /// partner.
        /// </summary>
        string toolTipSensorCycle;

        public string ToolTipSensorCycle
        {
            get { return toolTipSensorCycle; }
            set { toolTipSensorCycle = value; }
        }

        string toolTipSensorPower;

        public string ToolTipSensorPower
        {
            get { return toolTipSensorPower; }
            set { toolTipSensorPower = value; }
        }

        string toolTipSensorPeriodic;

        public string ToolTipSensorPeriodic
        {
            get { return toolTipSensorPeriodic; }
            set { toolTipSensorPeriodic = value; }
        }

        string toolTipChkAutoSaveDriver;

        public string ToolTipChkAutoSaveDriver
        {
            get { return toolTipChkAutoSaveDriver; }
            set { toolTipChkAutoSaveDriver = value; }
        }

        string toolTipSensorIO;

        public string ToolTipSensorIO
        {
            get { return toolTipSensorIO; }
            set { toolTipSensorIO = value; }
        }

        string toolTipSensorSRSV;

        public string ToolTipSensorSRSV
        {
            get { return toolTipSensorSRSV; }
            set { toolTipSensorSRSV = value; }
        }

        string toolTipSensorARG;

        public string ToolTipSensorARG
        {
            get { return toolTipSensorARG; }
            set { toolTipSensorARG = value; }
        }

        /// <summary>
        /// ToolTipSensorTHW0 to ToolTipSensorTHW5 are six tooltips numbered from 0, matching
        /// SensorTHW0 to SensorTHW5 one for one.
        /// </summary>
        string toolTipSensorTHW0;

        public string ToolTipSensorTHW0
        {
            get { return toolTipSensorTHW0; }
            set { toolTipSensorTHW0 = value; }
        }

        string toolTipSensorTHW1;

        public string ToolTipSensorTHW1
        {
            get { return toolTipSensorTHW1; }
            set { toolTipSensorTHW1 = value; }
        }

        string toolTipSensorTHW2;

        public string ToolTipSensorTHW2
        {
            get { return toolTipSensorTHW2; }
            set { toolTipSensorTHW2 = value; }
        }

        string toolTipSensorTHW3;

        public string ToolTipSensorTHW3
        {
            get { return toolTipSensorTHW3; }
            set { toolTipSensorTHW3 = value; }
        }

        string toolTipSensorTHW4;

        public string ToolTipSensorTHW4
        {
            get { return toolTipSensorTHW4; }
            set { toolTipSensorTHW4 = value; }
        }

        string toolTipSensorTHW5;

        public string ToolTipSensorTHW5
        {
            get { return toolTipSensorTHW5; }
            set { toolTipSensorTHW5 = value; }
        }

        string toolTipSensorTHLD;

        public string ToolTipSensorTHLD
        {
            get { return toolTipSensorTHLD; }
            set { toolTipSensorTHLD = value; }
        }

        #endregion

        #region ToolTip

        /// <summary>
        /// These tooltips differ from the sensor tooltips above only by region; the class treats
        /// both groups the same way.
        /// </summary>
        string toolTipBtnRefreshSerial;

        public string ToolTipBtnRefreshSerial
        {
            get { return toolTipBtnRefreshSerial; }
            set { toolTipBtnRefreshSerial = value; }
        }

        string toolTipBtnAddOne;

        public string ToolTipBtnAddOne
        {
            get { return toolTipBtnAddOne; }
            set { toolTipBtnAddOne = value; }
        }

        /// <summary>
        /// ToolTipbtnClearCache keeps a lowercase b in "btn", unlike ToolTipBtnAddOne and its
        /// neighbours, so code that names it depends on that exact spelling.
        /// </summary>
        string toolTipbtnClearCache;

        public string ToolTipbtnClearCache
        {
            get { return toolTipbtnClearCache; }
            set { toolTipbtnClearCache = value; }
        }

        /// <summary>
        /// ToolTipBtnResetDefault and ToolTipBtnSetDefault are independent of
        /// Msg_Content_Confirm_ReSet_Default, Msg_Content_Confirm_Set_Default and the TipAfter
        /// values below; each is assigned separately.
        /// </summary>
        string toolTipBtnResetDefault;

        public string ToolTipBtnResetDefault
        {
            get { return toolTipBtnResetDefault; }
            set { toolTipBtnResetDefault = value; }
        }

        string toolTipBtnSetDefault;

        public string ToolTipBtnSetDefault
        {
            get { return toolTipBtnSetDefault; }
            set { toolTipBtnSetDefault = value; }
        }

        string toolTipBtnRestart;

        public string ToolTipBtnRestart
        {
            get { return toolTipBtnRestart; }
            set { toolTipBtnRestart = value; }
        }

        string toolTipBtnAutoFill;

        public string ToolTipBtnAutoFill
        {
            get { return toolTipBtnAutoFill; }
            set { toolTipBtnAutoFill = value; }
        }

        string toolTipBtnClearLog;

        public string ToolTipBtnClearLog
        {
            get { return toolTipBtnClearLog; }
            set { toolTipBtnClearLog = value; }
        }

        string toolTipBtnSaveLog;

        public string ToolTipBtnSaveLog
        {
            get { return toolTipBtnSaveLog; }
            set { toolTipBtnSaveLog = value; }
        }

        string toolTipLabelCT;

        public string ToolTipLabelCT
        {
            get { return toolTipLabelCT; }
            set { toolTipLabelCT = value; }
        }

        /// <summary>
        /// The ToolTipLabel properties each stand alone. Those for ResetModule, ResetSystem, MUSR,
        /// MPWD, Publish, Subscribe and MCID match those names, but they are filled separately from
        /// them.
        /// </summary>
        string toolTipLabelResetModule;

        public string ToolTipLabelResetModule
        {
            get { return toolTipLabelResetModule; }
            set { toolTipLabelResetModule = value; }
        }

        string toolTipLabelResetSystem;

        public string ToolTipLabelResetSystem
        {
            get { return toolTipLabelResetSystem; }
            set { toolTipLabelResetSystem = value; }
        }

        string toolTipLabelMUSR;

        public string ToolTipLabelMUSR
        {
            get { return toolTipLabelMUSR; }
            set { toolTipLabelMUSR = value; }
        }

        string toolTipLabelMPWD;

        public string ToolTipLabelMPWD
        {
            get { return toolTipLabelMPWD; }
            set { toolTipLabelMPWD = value; }
        }

        string toolTipLabelPublish;

        public string ToolTipLabelPublish
        {
            get { return toolTipLabelPublish; }
            set { toolTipLabelPublish = value; }
        }

        string toolTipLabelSubscribe;

        public string ToolTipLabelSubscribe
        {
            get { return toolTipLabelSubscribe; }
            set { toolTipLabelSubscribe = value; }
        }

        string toolTipLabelMCID;

        public string ToolTipLabelMCID
        {
            get { return toolTipLabelMCID; }
            set { toolTipLabelMCID = value; }
        }

        #endregion

        #region 配置提示信息



        /// <summary>
        /// TipAfterSendCmd, TipAfterResetDefault and TipAfterSaveAsDefault are separate from
        /// tooltip and message-box strings with similar names, such as ToolTipBtnResetDefault; each
        /// is read and written only through its own property.
        /// </summary>
        string tipAfterSendCmd;

        public string TipAfterSendCmd
        {
            get { return tipAfterSendCmd; }
            set { tipAfterSendCmd = value; }
        }

        string tipAfterResetDefault;

        public string TipAfterResetDefault
        {
            get { return tipAfterResetDefault; }
            set { tipAfterResetDefault = value; }
        }

        string tipAfterSaveAsDefault;

        public string TipAfterSaveAsDefault
        {
            get { return tipAfterSaveAsDefault; }
            set { tipAfterSaveAsDefault = value; }
        }

        /// <summary>
        /// TipRestart, TipRestartSuccess and TipReOpenSuccess are three separate strings with no
        /// link to ToolTipBtnRestart. The class keeps no flag for whether a restart or reopen took
        /// place; it only stores the text.
        /// </summary>
        string tipRestart;

        public string TipRestart
        {
            get { return tipRestart; }
            set { tipRestart = value; }
        }

        string tipRestartSuccess;

        public string TipRestartSuccess
        {
            get { return tipRestartSuccess; }
            set { tipRestartSuccess = value; }
        }

        string tipReOpenSuccess;

        public string TipReOpenSuccess
        {
            get { return tipReOpenSuccess; }
            set { tipReOpenSuccess = value; }
        }

        #endregion

    }
}
