/*
 * Drives CsSerialPort against a socat pty pair, with a SerialPort on the pair's other end. The
 * String-mode test checks two things: a newline-ended write comes back through SendString without
 * its newline, and both ComSend overloads reach the unit in order. The HEX-mode test checks that
 * SendBuffer raises only frames starting A5 24. The last test checks that a failed open leaves the
 * instance usable. Tests close the port in finally so the pair can be torn down.
 */
using System;
using System.Collections.Concurrent;
using System.IO.Ports;
using System.Text;
using System.Threading;
using Xunit;

namespace iEdge4.Tests
{
    /// <summary>
    /// CsSerialPort over a pty pair, the test playing the unit. It raises RTS, which a pty accepts
    /// only through tests/modemlines.c (LD_PRELOAD in test.runsettings).
    /// </summary>
    public class CsSerialPortTests
    {
        /// <summary>
        /// Every test uses 8 data bits, 1 stop bit and parity "0", changing only the path, receive
        /// type and baud text. nByteCnt is 4, the size of each frame the HEX test writes.
        /// </summary>
        private static CsSerialPort.SerialPortParm Parm(string port, CsSerialPort.ReceType type, string baud)
        {
            return new CsSerialPort.SerialPortParm
            {
                nReceType = type,
                nByteCnt = 4,
                strPortName = port,
                strBaudRate = baud,
                strDataBits = "8",
                strStopBits = "1",
                strParity = "0",
            };
        }

        [Fact]
        public void StringModeRaisesLinesAndComSendReachesUnit()
        {
            using (PseudoTerminalPair pair = new PseudoTerminalPair())
            using (SerialPort unit = pair.OpenUnit())
            {
                CsSerialPort port = new CsSerialPort();
                BlockingCollection<string> lines = new BlockingCollection<string>();
                port.SendString += lines.Add;
                Assert.True(port.OpenSerialPort(Parm(pair.PortPath, CsSerialPort.ReceType.String, "115200")));
                try
                {
                    // Opening again while this instance is already open returns false.
                    Assert.False(port.OpenSerialPort(Parm(pair.PortPath, CsSerialPort.ReceType.String, "115200")));

                    unit.Write("set Magic 0x5A\n");
                    string line;
                    // TryTake waits at most 5000 ms, so a lost line fails the test instead of
                    // hanging it.
                    Assert.True(lines.TryTake(out line, 5000));
                    Assert.Equal("set Magic 0x5A", line);

                    Assert.True(port.ComSend(new byte[] { 0xA5, 0x24 }));
                    Assert.True(port.ComSend("cfgr\r\n"));
                    byte[] data = new byte[8];
                    // Read may return fewer bytes than asked, so the loop gathers all 2 + 6 = 8
                    // bytes from the two ComSend calls before comparing.
                    for (int i = 0; i < data.Length; )
                    {
                        i += unit.Read(data, i, data.Length - i);
                    }
                    Assert.Equal(new byte[] { 0xA5, 0x24 }, data[..2]);
                    Assert.Equal("cfgr\r\n", Encoding.ASCII.GetString(data, 2, 6));
                }
                finally
                {
                    port.CloseSerialPort();
                }
            }
        }

        [Fact]
        public void HexModeRaisesFramesStartingA524AndDropsOthers()
        {
            using (PseudoTerminalPair pair = new PseudoTerminalPair())
            using (SerialPort unit = pair.OpenUnit())
            {
                CsSerialPort port = new CsSerialPort();
                BlockingCollection<byte[]> frames = new BlockingCollection<byte[]>();
                port.SendBuffer += frames.Add;
                Assert.True(port.OpenSerialPort(Parm(pair.PortPath, CsSerialPort.ReceType.HEX, "115200")));
                try
                {
                    // handlers run in turn: this one runs once CsSerialPort has read (and dropped) the frame
                    ManualResetEventSlim handled = new ManualResetEventSlim();
                    // Runs after CsSerialPort's own handler, so when it fires the 11 22 33 44
                    // bytes have been consumed. Writing the A5 24 frame only then keeps the two
                    // writes from being read together.
                    port.SPserialPort.DataReceived += (s, e) => handled.Set();
                    unit.Write(new byte[] { 0x11, 0x22, 0x33, 0x44 }, 0, 4);
                    Assert.True(handled.Wait(5000));
                    unit.Write(new byte[] { 0xA5, 0x24, 0x01, 0x02 }, 0, 4);
                    byte[] frame;
                    // The first item taken is the A5 24 frame, so the 11 22 33 44 frame was never
                    // raised.
                    Assert.True(frames.TryTake(out frame, 5000));
                    Assert.Equal(new byte[] { 0xA5, 0x24, 0x01, 0x02 }, frame);
                }
                finally
                {
                    port.CloseSerialPort();
                }
            }
        }

        [Fact]
        public void FailedOpenGivesFalseAndALaterOpenWorks()
        {
            using (PseudoTerminalPair pair = new PseudoTerminalPair())
            {
                CsSerialPort port = new CsSerialPort();
                // A baud text that is not a number makes the open fail, and closing then reports
                // false because no port is open.
                Assert.False(port.OpenSerialPort(Parm(pair.PortPath, CsSerialPort.ReceType.String, "fast")));
                Assert.False(port.CloseSerialPort());
                // The same instance still opens and closes afterwards.
                Assert.True(port.OpenSerialPort(Parm(pair.PortPath, CsSerialPort.ReceType.String, "115200")));
                Assert.True(port.CloseSerialPort());
            }
        }
    }
}
