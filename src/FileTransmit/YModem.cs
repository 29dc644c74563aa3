using System;
using System.Text;

namespace iEdge4.FileTransmit
{
    /// <summary>
    /// YMODEM 发送方: XMODEM-1K 之前先发块 0 ("文件名\0大小\0", 以 0 补齐), 等 ACK 后再等 'C';
    /// EOT 之后等 'C' 再发空的块 0 结束这次会话 (文件在 EOT 的 ACK 时已收全, 它没有应答也算完成)。
    /// </summary>
    public class YModem : XModem
    {
        protected override void SendHeader(Session s, string fileName, long fileSize)
        {
            byte[] text = Encoding.UTF8.GetBytes(fileName + "\0" + fileSize + "\0");
            byte[] block = new byte[text.Length > 128 ? PacketLen : 128];
            Array.Copy(text, block, text.Length);
            SendBlock(s, 0, block);
            WaitForCrc(s, ReTryMax * ReplyTimeOut);
        }

        protected override void SendClosing(Session s)
        {
            WaitForCrc(s, ReTryMax * ReplyTimeOut);
            SendBlock(s, 0, new byte[128], true);
        }
    }
}
