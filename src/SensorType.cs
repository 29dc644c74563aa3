/*
 * A sensor category for JSON: an ID, a general Name plus Chinese and English names, and its child
 * Sensor list, all public read-write properties that Json.NET includes under OptOut.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace iEdge4._0
{
    /// <summary>
    /// 传感器类型
    /// </summary>
    [JsonObject(MemberSerialization.OptOut)]
    public class SensorType
    {
        private string id;
        private string name;
        private string cnName;
        private string enName;
        /// <summary>
        /// Null until assigned, since no list is created by default.
        /// </summary>
        private List<Sensor> child;
        public string ID { get { return id; } set { id = value; } }
        public string Name { get { return name; } set { name = value; } }
        /// <summary>中文名称</summary>
        public string CnName { get { return cnName; } set { cnName = value; } }
        /// <summary> 英文名称</summary>
        public string EnName { get { return enName; } set { enName = value; } }
        /// <summary>子项</summary>
        public List<Sensor> Child { get { return child; } set { child = value; } }
    }
}
