using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO.Ports;
using System.Threading;

namespace iEdge4.Serial
{
    /// <summary>
    /// 串口收发：Start 打开串口并由自己的线程读取（不用 DataReceived），Send 在工作线程上按延时
    /// 依次发送。接收方式由 Global.receiveReadMode 决定：按行时每行（保留行尾的 \r，紧跟其后的
    /// \n 丢弃）触发一次 ReceivedEvent；按字节时收到的字节在静默 ReceiveTimeOut 毫秒后触发。
    /// </summary>
    public class CSerialDebug
    {
        public SerialPort serialPort;

        /// <summary>按字节读取时，静默多少毫秒算一段数据结束</summary>
        public int ReceiveTimeOut { get; set; }

        public event EventHandler<SerialDebugReceiveData> ReceivedEvent;

        /// <summary>每发出一条触发一次；列表发完（或被 StopSend 丢弃）后以 null 的 SendParam 再触发一次</summary>
        public event EventHandler<SendCompletedEventArgs> SendCompletedEvent;

        /// <summary>发送列表结束</summary>
        public event EventHandler SendOverEvent;

        private readonly Queue<CSendParam> sendQueue = new Queue<CSendParam>();
        private Thread sendThread;
        private int stopCount;
        private volatile int generation;

        public CSerialDebug(SerialPort serialPort)
        {
            this.serialPort = serialPort;
            ReceiveTimeOut = 10;
        }

        /// <summary>打开串口（不动 RTS/DTR）并启动读线程</summary>
        public void Start()
        {
            if (!serialPort.IsOpen)
            {
                serialPort.Open();
            }
            int gen = ++generation;
            SerialPort port = serialPort;
            new Thread(() => ReceiveLoop(port, gen)) { IsBackground = true, Name = "SerialDebugReceive" }.Start();
        }

        /// <summary>丢弃待发数据，结束读线程并关闭串口</summary>
        public void Stop()
        {
            generation++;
            StopSend();
            if (serialPort != null && serialPort.IsOpen)
            {
                serialPort.Close();
            }
        }

        /// <summary>把列表排入发送队列 times 遍，由工作线程逐条在各自的延时后发出</summary>
        public void Send(List<CSendParam> list, int times)
        {
            lock (sendQueue)
            {
                for (int i = 0; i < times; i++)
                {
                    foreach (CSendParam param in list)
                    {
                        sendQueue.Enqueue(param);
                    }
                }
                if (sendThread == null)
                {
                    sendThread = new Thread(SendLoop) { IsBackground = true, Name = "SerialDebugSend" };
                    sendThread.Start();
                }
            }
        }

        /// <summary>丢弃尚未发出的数据（正在等待延时的那条也不再发送）</summary>
        public void StopSend()
        {
            lock (sendQueue)
            {
                sendQueue.Clear();
                stopCount++;
                Monitor.PulseAll(sendQueue);
            }
        }

        private void SendLoop()
        {
            while (true)
            {
                CSendParam param;
                lock (sendQueue)
                {
                    if (sendQueue.Count == 0)
                    {
                        sendThread = null;
                        break;
                    }
                    param = sendQueue.Dequeue();
                    // StopSend 唤醒等待并改变 stopCount，这条即被丢弃
                    int stops = stopCount;
                    Stopwatch watch = Stopwatch.StartNew();
                    while (stops == stopCount && watch.ElapsedMilliseconds < param.DelayTime)
                    {
                        Monitor.Wait(sendQueue, (int)(param.DelayTime - watch.ElapsedMilliseconds));
                    }
                    if (stops != stopCount)
                    {
                        continue;
                    }
                }
                try
                {
                    byte[] data = param.GetBytes();
                    serialPort.Write(data, 0, data.Length);
                }
                catch (Exception ex)
                {
                    // 串口已不可写：余下的也发不出去
                    Trace.WriteLine(ex.Message);
                    StopSend();
                    continue;
                }
                SendCompletedEvent?.Invoke(this, new SendCompletedEventArgs(param));
            }
            SendCompletedEvent?.Invoke(this, new SendCompletedEventArgs(null));
            SendOverEvent?.Invoke(this, EventArgs.Empty);
        }

        private void ReceiveLoop(SerialPort port, int gen)
        {
            List<byte> buffer = new List<byte>();
            byte[] chunk = new byte[4096];
            Stopwatch quiet = Stopwatch.StartNew();
            bool afterCr = false;
            while (gen == generation)
            {
                try
                {
                    int count = Math.Min(port.BytesToRead, chunk.Length);
                    if (count > 0)
                    {
                        count = port.Read(chunk, 0, count);
                        for (int i = 0; i < count; i++)
                        {
                            buffer.Add(chunk[i]);
                        }
                        quiet.Restart();
                    }
                    if (Global.receiveReadMode == Global.ReceiveReadMode.ReadByLine)
                    {
                        while (true)
                        {
                            // "\r\n" 结尾时 \n 属于上一行的行尾
                            if (afterCr && buffer.Count > 0)
                            {
                                if (buffer[0] == '\n')
                                {
                                    buffer.RemoveAt(0);
                                }
                                afterCr = false;
                            }
                            int end = buffer.IndexOf((byte)'\r');
                            if (end < 0)
                            {
                                break;
                            }
                            byte[] line = buffer.GetRange(0, end + 1).ToArray();
                            buffer.RemoveRange(0, end + 1);
                            afterCr = true;
                            Raise(port, line);
                        }
                    }
                    else if (buffer.Count > 0 && quiet.ElapsedMilliseconds >= ReceiveTimeOut)
                    {
                        byte[] data = buffer.ToArray();
                        buffer.Clear();
                        afterCr = false;
                        Raise(port, data);
                    }
                    if (count <= 0)
                    {
                        Thread.Sleep(1);
                    }
                }
                catch (Exception ex)
                {
                    // 串口被关闭时结束；处理程序抛出的异常不影响继续读取
                    Trace.WriteLine(ex.Message);
                    if (!port.IsOpen)
                    {
                        break;
                    }
                    Thread.Sleep(10);
                }
            }
        }

        private void Raise(SerialPort port, byte[] data)
        {
            ReceivedEvent?.Invoke(this, new SerialDebugReceiveData(data, port.Encoding));
        }
    }
}
