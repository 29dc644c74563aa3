using System.Collections.Generic;

namespace iEdge4.FileTransmit
{
    /// <summary>
    /// 文件发送协议: Start 后在自己的线程上运行, 串口收到的字节经 ReceivedFromUart 交给它。
    /// </summary>
    public interface IFileTransmit
    {
        /// <summary>
        /// 接收方启动前的延时 (ms, 即 "xupg" 发出前的等待): 等接收方第一个 'C' 的时间在通常的
        /// 应答等待之外再加上这一段。
        /// </summary>
        int TimeOut { get; set; }

        /// <summary>串口收到的字节, 可分段到达</summary>
        void ReceivedFromUart(byte[] data);

        /// <summary>
        /// 开始发送一个文件: fileName/fileSize 用于 YMODEM 的块 0, packets 在需要下一块时才逐个取用。
        /// 正在进行的发送先被停止, 它的结束不再报告。
        /// </summary>
        void Start(string fileName, long fileSize, IEnumerable<PacketEventArgs> packets);

        /// <summary>停止正在进行的发送 (结果为 Stop); 没有发送时什么也不做</summary>
        void Stop();
    }
}
