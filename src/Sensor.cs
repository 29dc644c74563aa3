/*
 * Plain data holder for one sensor entry, serialised with Newtonsoft.Json; under OptOut every
 * public property here is included, while the private backing fields are not.
 */
using Newtonsoft.Json;

namespace iEdge4._0
{
    /// <summary>
    /// 传感器项
    /// </summary>
    [JsonObject(MemberSerialization.OptOut)]
    public class Sensor
    {
        /// <summary>
        /// A value of "0x0" marks a sensor slot that DriverCollectTask skips.
        /// </summary>
        private string id;
        private string type;//传感器类型编码
        private string name;//英文名称
        private string cnName;//中文名称
        private string driverName;//驱动文件名称
        private int sleepTime;
        private bool show;

        /// <summary>
        /// The parameterless constructor lets Json.NET create the object and fill it through the
        /// setters.
        /// </summary>
        public Sensor()
        {
        }

        /// <summary>
        /// Leaves cnName null and show false; DriverCollectTask uses this form with a null id and
        /// type.
        /// </summary>
        public Sensor(string id, string type, string name, string driverName, int sleepTime)
        {
            this.id = id;
            this.type = type;
            this.name = name;
            this.driverName = driverName;
            this.sleepTime = sleepTime;
        }

        public string ID
        {
            get { return id; }
            set { id = value; }
        }

        public int SleepTime
        {
            get { return sleepTime; }
            set { sleepTime = value; }
        }

        public string Type
        {
            get { return type; }
            set { type = value; }
        }

        /// <summary>
        /// 是否在传感器下拉列表中显示; false hides the sensor outside folder "11".
        /// </summary>
        public bool Show
        {
            get { return show; }
            set { show = value; }
        }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public string CnName
        {
            get { return cnName; }
            set { cnName = value; }
        }

        public string DriverName
        {
            get { return driverName; }
            set { driverName = value; }
        }
    }
}
