using Newtonsoft.Json;

namespace iEdge4._0
{
    /// <summary>
    /// 上报类型 (通信方式), read from ReportList.json or the ReportList resource
    /// </summary>
    [JsonObject(MemberSerialization.OptOut)]
    public class ReportType
    {
        /// <summary>类型编码, e.g. "0x4000"; the unit's Report value</summary>
        public string ID { get; set; }
        /// <summary>显示名称, e.g. "LoRa_CN470"; unique in the list</summary>
        public string Name { get; set; }
        /// <summary>通信模块的驱动文件名称</summary>
        public string DriverName { get; set; }
        /// <summary>驱动发送后等待的毫秒数</summary>
        public int SleepTime { get; set; }
        /// <summary>一键填入的默认配置</summary>
        public DefaultConfig DefaultCfg { get; set; }

        /// <summary>
        /// 默认配置
        /// </summary>
        [JsonObject(MemberSerialization.OptOut)]
        public class DefaultConfig
        {
            public string URL { get; set; }
            public string Port { get; set; }
            public string Apn { get; set; }
            public string Ctrl { get; set; }
        }
    }
}
