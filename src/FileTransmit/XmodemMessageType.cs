namespace iEdge4.FileTransmit
{
    /// <summary>
    /// 发送线程收到的消息 (ReceivedData, Stop), 以及一次发送的结果 (Complete, TimeOut, Cancel, Stop),
    /// 后者交给 SendCompleted。
    /// </summary>
    public enum XmodemMessageType
    {
        /// <summary>串口收到的字节, Value 为 byte[]</summary>
        ReceivedData,
        /// <summary>发送被 Stop() 停止 (或出错中止)</summary>
        Stop,
        /// <summary>接收方发来 CAN, 取消了发送</summary>
        Cancel,
        /// <summary>重试 ReTryMax 次仍未得到应答</summary>
        TimeOut,
        /// <summary>发送完成</summary>
        Complete,
    }
}
