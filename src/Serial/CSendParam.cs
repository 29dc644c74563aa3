using System;

namespace iEdge4.Serial
{
    /// <summary>发送数据的格式</summary>
    public enum SendParamFormat
    {
        ASCII = 0,
    }

    /// <summary>发送时机</summary>
    public enum SendParamMode
    {
        /// <summary>上一条发出后等待 DelayTime 毫秒再发送</summary>
        SendAfterLastSend = 0,
    }

    /// <summary>
    /// 一条待发送的数据。文本按 Global.Encode（串口所用的编码）转成字节，原样发送，不追加换行。
    /// </summary>
    public class CSendParam
    {
        private readonly byte[] _Data;

        public CSendParam(SendParamFormat format, SendParamMode mode, int delayTime, string data)
        {
            DelayTime = delayTime;
            ASCIIString = data;
            _Data = Global.Encode.GetBytes(data);
            HexString = SerialDebugReceiveData.ToHexString(_Data);
        }

        /// <summary>
        /// 发送列表中的第 index 条（从 1 起，只用于编号），ASCII，紧接上一条发送。
        /// </summary>
        public CSendParam(int index, string data)
            : this(SendParamFormat.ASCII, SendParamMode.SendAfterLastSend, 0, data)
        {
        }

        /// <summary>发送前的延时（毫秒）</summary>
        public int DelayTime { get; private set; }

        public string ASCIIString { get; private set; }
        public string HexString { get; private set; }

        public int DataLen
        {
            get { return _Data.Length; }
        }

        /// <summary>写到串口的字节</summary>
        public byte[] GetBytes()
        {
            return _Data;
        }
    }

    /// <summary>一条数据发送完成；SendParam 为 null 表示整个发送列表已结束</summary>
    public class SendCompletedEventArgs : EventArgs
    {
        public SendCompletedEventArgs(CSendParam sendParam)
        {
            SendParam = sendParam;
            TimeString = SerialDebugReceiveData.Now();
        }

        public CSendParam SendParam { get; private set; }
        public string TimeString { get; private set; }
    }
}
