using System;

namespace iEdge4
{
    /// <summary>
    /// Command words of the unit's console and names the window looks up by text.
    /// Every command goes out with CR LF appended (see SendCommandTask).
    /// </summary>
    public class Constant
    {
        /// <summary>读取配置; the only command whose reply is read line by line</summary>
        public static String CMD_READ_CONFIG = "cfgr";
        /// <summary>后续命令不需要确认</summary>
        public static String CMD_NO_NEED_CONFIRM = "noconfirm";
        /// <summary>重启设备</summary>
        public static String CMD_RESTART = "restart";
        /// <summary>进入安全模式, in which the unit takes driver files</summary>
        public static String CMD_SAFE_MODE = "safemode";
        /// <summary>保存当前配置为默认配置</summary>
        public static String CMD_SAVE_AS_DEFAULT = "setdefaultyes";
        /// <summary>恢复默认配置; starts with "set" like the settings lines</summary>
        public static String CMD_RESET_DEFAULT = "setdefault";

        /// <summary>命令行结束符</summary>
        public static String ENTER = "\r\n";

        /// <summary>传感器采集周期输入框的名称前缀, slot i adds i (1..8)</summary>
        public static String TXT_NAME_HOUR = "txtSensorHour";
        public static String TXT_NAME_MINUTE = "txtSensorMinute";
        public static String TXT_NAME_SECOND = "txtSensorSecond";

        /// <summary>串口按钮的标题, the captions btnOpen_Click compares</summary>
        public static String NAME_OPEN_SERIAL = "打开串口";
        public static String NAME_CLOSE_SERIAL = "关闭串口";
    }
}
