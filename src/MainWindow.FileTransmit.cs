using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows;
using iEdge4.FileTransmit;

namespace iEdge4
{
    public partial class MainWindow
    {
        //文件发送的步骤
        private FileTransmitWorkStep FileTransWorkStep = FileTransmitWorkStep.Idle;
        //本次发送写到串口的字节数
        private int BufSend = 0;
        //最后一次写到串口的字节
        private byte[] sendData = null;
        //本次发送的日志文件 (CreateLogFile)
        private string strTransLogFile = null;

        private enum FileTransmitWorkStep
        {
            /// <summary>没有发送</summary>
            Idle = 0,
            /// <summary>startXModem 之后: "xupg" 将发出, 等 sendFile</summary>
            Upgrade = 1,
            /// <summary>sendFile 之后: 协议在发送</summary>
            Transmit = 2,
        }

        #region 发送文件

        /// <summary>
        /// 发送任意文件: 串口已打开、已选文件时, 与写参数相同的步骤 ("xupg" 先行, 1 秒后 sendFile);
        /// 发送中再按则停止。
        /// </summary>
        private void btnSentFile_Click(object sender, RoutedEventArgs e)
        {
            if (FileTransWorkStep != FileTransmitWorkStep.Idle)
            {
                Stop();
                return;
            }
            if (serialPort == null || !serialPort.IsOpen)
            {
                MessageBox.Show(languageShow.Msg_Content_First_Open_Serial, languageShow.Msg_Title_Send);
                return;
            }
            if (!File.Exists(txtFile.Text))
            {
                MessageBox.Show(languageShow.Msg_Content_Select_Send_File, languageShow.Msg_Title_Send);
                return;
            }
            WaitSendFileName = txtFile.Text;
            startXModem("File", 1);
            sendFileLater(1000);
        }

        /// <summary>
        /// iSleepTime 毫秒后在工作线程上 sendFile, 不阻塞界面; 其间 Stop() 则不再发送。
        /// </summary>
        private void sendFileLater(int iSleepTime)
        {
            new Thread(() =>
            {
                Thread.Sleep(iSleepTime);
                if (FileTransWorkStep == FileTransmitWorkStep.Upgrade)
                {
                    sendFile();
                }
            }) { IsBackground = true, Name = "sendFileThread" }.Start();
        }

        /// <summary>
        /// 以 FileTransProtocol 发送 WaitSendFileName, 在 startXModem 之后 500 ms 以上调用 ("xupg"
        /// 须先到设备)。协议在自己的线程上按需逐包读取文件, 这里不等发送结束。
        /// </summary>
        private void sendFile()
        {
            try
            {
                // "xupg" 的 send() 已把它置回 Normal, 收到的字节要再交给协议
                sendModeType = SendModeType.File;
                FileTransWorkStep = FileTransmitWorkStep.Transmit;
                fileIndex = 0;
                packetNo = 0;
                PacketBuff = new byte[PacketLen];
                startTime = DateTime.Now;
                long fileSize = new FileInfo(WaitSendFileName).Length;
                StartTransmitFile?.Invoke(this, EventArgs.Empty);
                FileTransProtocol.Start(Path.GetFileName(WaitSendFileName), fileSize, ReadPackets());
            }
            catch (Exception ex)
            {
                ShowReport(languageShow.Msg_Status_Send_Stop + " " + ex.Message);
                EndTransmitFile?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>按 PacketLen 逐包读取 WaitSendFileName (协议要下一块时才读)</summary>
        private IEnumerable<PacketEventArgs> ReadPackets()
        {
            while (true)
            {
                FilePacketReader reader = new FilePacketReader { owner = this, filePos = fileIndex, data = PacketBuff, packetLen = PacketLen };
                reader.Run();
                if (reader.iLength <= 0)
                {
                    yield break;
                }
                fileIndex += reader.iLength;
                packetNo++;
                yield return new PacketEventArgs(packetNo, PacketBuff, reader.iLength);
            }
        }

        /// <summary>停止正在进行的文件发送 (协议结束时 XModem_SendCompleted 复位界面)</summary>
        private void Stop()
        {
            FileTransWorkStep = FileTransmitWorkStep.Idle;
            if (FileTransProtocol != null)
            {
                FileTransProtocol.Stop();
            }
        }

        private void XModem_SendData(byte[] data)
        {
            SendToUartEvent?.Invoke(this, data);
        }

        private void XModem_ReSend(int no)
        {
            ShowReport(languageShow.Msg_Status_Send_Again + " " + no);
        }

        private void XModem_SendCompleted(XmodemMessageType result)
        {
            string text = result == XmodemMessageType.Complete ? languageShow.Msg_Status_Send_Complete
                : result == XmodemMessageType.TimeOut ? languageShow.Msg_Status_Send_Overtime
                : languageShow.Msg_Status_Send_Stop;
            ShowReport(string.Format("{0} {1} ({2} bytes, {3:0.0} s)", text, Path.GetFileName(WaitSendFileName), BufSend, (DateTime.Now - startTime).TotalSeconds));
            EndTransmitFile?.Invoke(this, EventArgs.Empty);
        }

        private void frmFileSend_SendToUartEvent(object sender, byte[] data)
        {
            try
            {
                if (serialPort != null && serialPort.IsOpen)
                {
                    serialPort.Write(data, 0, data.Length);
                    BufSend += data.Length;
                    sendData = data;
                }
            }
            catch (Exception ex)
            {
                // 串口已关闭: 协议收不到应答, 会超时结束
                Trace.WriteLine(ex.Message);
            }
        }

        private void frmFileSend_StartTransmitFile(object sender, EventArgs e)
        {
            this.Dispatcher.BeginInvoke(new Action(new SendButtonUpdater { owner = this, IsEnable = true }.Update));
            ShowReport(languageShow.Msg_Status_Send_Start + " " + WaitSendFileName);
            SetSendEnable(true);
        }

        private void frmFileSend_EndTransmitFile(object sender, EventArgs e)
        {
            this.Dispatcher.BeginInvoke(new Action(new SendButtonUpdater { owner = this, IsEnable = false }.Update));
            ShowProgressReport(false, 0, 0);
            // 已由 startXModem 开始的下一次发送不受这次结束的影响
            if (FileTransWorkStep == FileTransmitWorkStep.Transmit)
            {
                FileTransWorkStep = FileTransmitWorkStep.Idle;
            }
            SetSendEnable(false);
            sendModeType = SendModeType.Normal;
        }

        private void ShowProgressReport(bool IsShow, int value, int max)
        {
            this.Dispatcher.BeginInvoke(new Action(new ProgressTask { owner = this, IsShow = IsShow, value = value, max = max }.Run));
        }

        /// <summary>一行发送报告: 显示在 labReport, 并记入本次发送的日志</summary>
        private void ShowReport(string text)
        {
            this.Dispatcher.BeginInvoke(new Action(new ReportLabelTask { owner = this, text = text }.Run));
            try
            {
                if (strTransLogFile != null)
                {
                    File.AppendAllText(strTransLogFile, DateTime.Now.ToString("[HH:mm:ss.fff] ") + text + Environment.NewLine);
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message);
            }
        }

        /// <summary>在 Global.LogPath 开始本次发送的日志, 如 "Cfg_20240101_120000.log"</summary>
        private void CreateLogFile(string strName)
        {
            try
            {
                Directory.CreateDirectory(Global.LogPath);
                strTransLogFile = Path.Combine(Global.LogPath, strName + "_" + DateTime.Now.ToString("yyyyMMdd_HHmmss") + ".log");
                File.AppendAllText(strTransLogFile, DateTime.Now.ToString("[HH:mm:ss.fff] ") + strName + Environment.NewLine);
            }
            catch (Exception ex)
            {
                strTransLogFile = null;
                Trace.WriteLine(ex.Message);
            }
        }

        #endregion
    }
}
