using System;
using System.Text;

namespace iEdge4.Serial
{
    /// <summary>
    /// 一次接收到的数据：按行读取时是一行（以 \r 结尾），按字节读取时是一段静默前收到的字节。
    /// </summary>
    public class SerialDebugReceiveData : EventArgs
    {
        public SerialDebugReceiveData(byte[] data, Encoding encoding)
        {
            ReceiveData = data;
            ASCIIString = encoding.GetString(data);
            HexString = ToHexString(data);
            TimeString = Now();
        }

        public byte[] ReceiveData { get; private set; }

        public int DataLen
        {
            get { return ReceiveData.Length; }
        }

        /// <summary>按串口编码解出的文本</summary>
        public string ASCIIString { get; private set; }

        /// <summary>每个字节两位十六进制加一个空格，如 "43 0D "</summary>
        public string HexString { get; private set; }

        public string TimeString { get; private set; }

        internal static string ToHexString(byte[] data)
        {
            StringBuilder sb = new StringBuilder(data.Length * 3);
            foreach (byte b in data)
            {
                sb.Append(b.ToString("X2")).Append(' ');
            }
            return sb.ToString();
        }

        internal static string Now()
        {
            return DateTime.Now.ToString("[HH:mm:ss.fff]");
        }
    }
}
