/*
 * Checks the YModem sender over a socat pty pair, wired to the port through CSerialDebug reading
 * byte by byte. One test sends a 3372-byte file to the rb receiver and compares what rb saves. The
 * other two play the receiver by hand with C, ACK, NAK and CAN, reading whole packets to check
 * resend, cancel and the timeout after retries.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Threading;
using iEdge4.FileTransmit;
using iEdge4.Serial;
using Xunit;

namespace iEdge4.Tests
{
    /// <summary>
    /// Link sets the shared Global.receiveReadMode to byte reading, so this class shares
    /// SerialTests' collection and their tests never overlap.
    /// </summary>
    [Collection("Global.receiveReadMode")]
    public class YModemTests
    {
        private const byte ACK = 0x06, NAK = 0x15, CAN = 0x18, C = 0x43;

        /// <summary>
        /// The sender joined to the program's end as the window joins it: SendData writes to the
        /// port, and CSerialDebug, reading bytes as "xupg" leaves it, hands them to ReceivedFromUart.
        /// </summary>
        private sealed class Link : IDisposable
        {
            public readonly YModem Sender;
            public XmodemMessageType? Result;
            public readonly ManualResetEventSlim Done = new ManualResetEventSlim();
            private readonly CSerialDebug sp;

            public Link(string portPath)
            {
                // Set before the port starts so that each byte, not each line, reaches the sender.
                Global.receiveReadMode = Global.ReceiveReadMode.ReadByByte;
                sp = new CSerialDebug(new SerialPort(portPath, 115200) { Encoding = Global.Encode }) { ReceiveTimeOut = 10 };
                Sender = new YModem
                {
                    SendData = data => sp.serialPort.Write(data, 0, data.Length),
                    SendCompleted = result => { Result = result; Done.Set(); },
                    TimeOut = 1,
                };
                // Every chunk CSerialDebug raises goes to ReceivedFromUart, so the sender sees
                // each reply as it arrives.
                sp.ReceivedEvent += (s, e) => Sender.ReceivedFromUart(e.ReceiveData);
                sp.Start();
            }

            public XmodemMessageType? Wait(int ms)
            {
                // If the wait runs out, Result is still null, and the caller's Assert.Equal fails
                // on it.
                Done.Wait(ms);
                return Result;
            }

            public void Dispose()
            {
                Sender.Stop();
                sp.Stop();
            }
        }

        /// <summary>Packets as the window hands them: one 1024-byte buffer, the last one partly filled.</summary>
        private static IEnumerable<PacketEventArgs> Packets(byte[] file)
        {
            // Each packet gets this same array, refilled as the iterator advances, and len says
            // how much of it is file. For example, 3372 bytes give packets 1 to 4 of 1024, 1024,
            // 1024 and 300 bytes.
            byte[] buffer = new byte[1024];
            for (int pos = 0, no = 1; pos < file.Length; pos += buffer.Length, no++)
            {
                int len = Math.Min(buffer.Length, file.Length - pos);
                Array.Copy(file, pos, buffer, 0, len);
                yield return new PacketEventArgs(no, buffer, len);
            }
        }

        private static byte[] ReadExactly(SerialPort unit, int count)
        {
            byte[] data = new byte[count];
            for (int off = 0; off < count; )
            {
                off += unit.Read(data, off, count - off);
            }
            return data;
        }

        [Fact]
        public void FileArrivesByteForByteInRb()
        {
            byte[] file = new byte[3 * 1024 + 300];
            new Random(5).NextBytes(file);
            string dir = Path.Combine(Path.GetTempPath(), "rb" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            using (PseudoTerminalPair pair = new PseudoTerminalPair())
            using (Link link = new Link(pair.PortPath))
            {
                // The sender is started before rb exists; the transfer begins when rb asks for it
                // on the unit end.
                link.Sender.Start("data.bin", file.Length, Packets(file));
                // rb talks YMODEM on its stdin/stdout, both the unit's end
                ProcessStartInfo info = new ProcessStartInfo("sh")
                {
                    WorkingDirectory = dir,
                    UseShellExecute = false,
                    ArgumentList = { "-c", "exec rb --ymodem -b -q 0<>\"$0\" 1>&0", pair.UnitPath },
                };
                // sh gets the unit path as $0, opens it read-write as rb's stdin and points stdout
                // at the same descriptor. The child runs without LD_PRELOAD.
                info.Environment.Remove("LD_PRELOAD");
                using (Process rb = Process.Start(info))
                {
                    try
                    {
                        // After Complete, rb must exit by itself and leave data.bin in dir with
                        // exactly the file's bytes.
                        Assert.Equal(XmodemMessageType.Complete, link.Wait(20000));
                        Assert.True(rb.WaitForExit(5000));
                        Assert.Equal(file, File.ReadAllBytes(Path.Combine(dir, "data.bin")));
                    }
                    finally
                    {
                        if (!rb.HasExited)
                        {
                            rb.Kill();
                        }
                        Directory.Delete(dir, true);
                    }
                }
            }
        }

        [Fact]
        public void NakResendsBlockAndCanEndsFailed()
        {
            using (PseudoTerminalPair pair = new PseudoTerminalPair())
            using (Link link = new Link(pair.PortPath))
            using (SerialPort unit = pair.OpenUnit())
            {
                link.Sender.Start("data.bin", 2000, Packets(new byte[2000]));
                unit.Write(new[] { C }, 0, 1);
                // 133 bytes is block 0 in 128-byte form: start byte, block number, its complement,
                // 128 data bytes and a 2-byte CRC.
                ReadExactly(unit, 133);
                unit.Write(new[] { ACK, C }, 0, 2);
                // ACK then C accepts block 0 and asks for data. The first 1024 of the 2000 bytes
                // go out as 1 + 2 + 1024 + 2 = 1029 bytes, starting with STX, block 1 and its
                // complement 0xFE.
                byte[] block = ReadExactly(unit, 1029);
                Assert.Equal(new byte[] { 0x02, 1, 0xFE }, block.Take(3));
                unit.Write(new[] { NAK }, 0, 1);
                // A NAK brings back exactly the same bytes.
                Assert.Equal(block, ReadExactly(unit, 1029));
                unit.Write(new[] { CAN }, 0, 1);
                Assert.Equal(XmodemMessageType.Cancel, link.Wait(5000));
            }
        }

        [Fact]
        public void SilentReceiverEndsFailedAfterRetries()
        {
            using (PseudoTerminalPair pair = new PseudoTerminalPair())
            using (Link link = new Link(pair.PortPath))
            using (SerialPort unit = pair.OpenUnit())
            {
                link.Sender.ReplyTimeOut = 50;
                link.Sender.Start("data.bin", 10, Packets(new byte[10]));
                unit.Write(new[] { C }, 0, 1);
                byte[] first = ReadExactly(unit, 133);
                // Block 0 goes out once and then ReTryMax more times, unchanged, before the sender
                // ends with TimeOut.
                for (int i = 0; i < link.Sender.ReTryMax; i++)
                {
                    Assert.Equal(first, ReadExactly(unit, 133));
                }
                Assert.Equal(XmodemMessageType.TimeOut, link.Wait(5000));
                // Fewer than 133 bytes waiting after the pause means no further block 0 was sent
                // after the timeout.
                Thread.Sleep(200);
                Assert.True(unit.BytesToRead < 133);
            }
        }
    }
}
