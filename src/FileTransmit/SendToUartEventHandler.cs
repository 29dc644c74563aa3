namespace iEdge4.FileTransmit
{
    /// <summary>
    /// 要写到串口的字节 (文件发送时由协议经窗口送出)
    /// </summary>
    public delegate void SendToUartEventHandler(object sender, byte[] data);
}
