/*
 * Runs CSerialDebug over a socat pty pair and checks its send queue and receive modes from the
 * unit's side. The send tests queue a CSendParam batch and compare what the unit reads with the
 * order of SendCompletedEvent and SendOverEvent. The receive test switches Global.receiveReadMode
 * between line and byte reading. Because that mode is a shared static, the class is in the
 * "Global.receiveReadMode" collection, which xUnit runs one test at a time, together with
 * YModemTests.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO.Ports;
using System.Text;
using System.Threading;
using iEdge4.Serial;
using Xunit;

namespace iEdge4.Tests
{
    /// <summary>
    /// CSerialDebug as MainWindow opens it, over a pty pair with the test playing the unit.
    /// </summary>
    [Collection("Global.receiveReadMode")]
    public class SerialTests
    {
        private static CSerialDebug Start(PseudoTerminalPair pair)
        {
            CSerialDebug sp = new CSerialDebug(new SerialPort(pair.PortPath, 115200) { Encoding = Global.Encode });
            sp.ReceiveTimeOut = 10;
            sp.Start();
            return sp;
        }

        private static string Read(SerialPort unit, int count)
        {
            byte[] data = new byte[count];
            // Read can return fewer bytes than asked, so this loops until count bytes are in. With
            // the unit's 5000 ms ReadTimeout, a missing byte throws TimeoutException.
            for (int i = 0; i < count; )
            {
                i += unit.Read(data, i, count - i);
            }
            return Encoding.ASCII.GetString(data);
        }

        /// <summary>Records what the send events report: the text sent, "end" for the null SendParam, "over".</summary>
        private static ManualResetEventSlim Record(CSerialDebug sp, ConcurrentQueue<string> events)
        {
            ManualResetEventSlim over = new ManualResetEventSlim();
            // A null SendParam marks the end of the batch, so it is queued as "end" to keep it
            // apart from the sent texts.
            sp.SendCompletedEvent += (s, e) => events.Enqueue(e.SendParam == null ? "end" : e.SendParam.ASCIIString);
            sp.SendOverEvent += (s, e) => { events.Enqueue("over"); over.Set(); };
            return over;
        }

        [Fact]
        public void SendReachesUnitAndRaisesCompletedThenOver()
        {
            using (PseudoTerminalPair pair = new PseudoTerminalPair())
            using (SerialPort unit = pair.OpenUnit())
            {
                CSerialDebug sp = Start(pair);
                ConcurrentQueue<string> events = new ConcurrentQueue<string>();
                ManualResetEventSlim over = Record(sp, events);
                // as SendCommandTask builds it
                sp.Send(new List<CSendParam> { new CSendParam(SendParamFormat.ASCII, SendParamMode.SendAfterLastSend, 100, Constant.CMD_READ_CONFIG + "\r\n") }, 1);

                Assert.Equal("cfgr\r\n", Read(unit, 6));
                Assert.True(over.Wait(5000));
                // The expected order is the sent text, then the batch-end event, then
                // SendOverEvent. The queue keeps the order in which the handlers ran.
                Assert.Equal(new[] { "cfgr\r\n", "end", "over" }, events);
                sp.Stop();
            }
        }

        [Fact]
        public void StopSendDropsWhatIsQueued()
        {
            using (PseudoTerminalPair pair = new PseudoTerminalPair())
            using (SerialPort unit = pair.OpenUnit())
            {
                CSerialDebug sp = Start(pair);
                ConcurrentQueue<string> events = new ConcurrentQueue<string>();
                ManualResetEventSlim over = Record(sp, events);
                sp.Send(new List<CSendParam>
                {
                    new CSendParam(SendParamFormat.ASCII, SendParamMode.SendAfterLastSend, 300, "a\r\n"),
                    new CSendParam(SendParamFormat.ASCII, SendParamMode.SendAfterLastSend, 300, "b\r\n"),
                    new CSendParam(SendParamFormat.ASCII, SendParamMode.SendAfterLastSend, 300, "c\r\n"),
                }, 1);
                // Reading "a" first makes StopSend arrive while b and c are still queued.
                Assert.Equal("a\r\n", Read(unit, 3));
                sp.StopSend();

                Assert.True(over.Wait(5000));
                // Only "a" is reported before the end and over events.
                Assert.Equal(new[] { "a\r\n", "end", "over" }, events);
                // Lowering the timeout to 1000 ms keeps this check short; ReadByte timing out
                // shows b and c were never written.
                unit.ReadTimeout = 1000;
                Assert.Throws<TimeoutException>(() => unit.ReadByte());
                sp.Stop();
            }
        }

        [Fact]
        public void ReceivesLinesWithTheirCrInLineModeAndSingleBytesInByteMode()
        {
            using (PseudoTerminalPair pair = new PseudoTerminalPair())
            using (SerialPort unit = pair.OpenUnit())
            {
                CSerialDebug sp = Start(pair);
                BlockingCollection<SerialDebugReceiveData> received = new BlockingCollection<SerialDebugReceiveData>();
                sp.ReceivedEvent += (s, e) => received.Add(e);
                SerialDebugReceiveData d;
                try
                {
                    Global.receiveReadMode = Global.ReceiveReadMode.ReadByLine;
                    // Lines end at CR, which stays in the reported text. The LF after the first CR
                    // appears in neither line, and the second line is raised without any LF.
                    unit.Write("set Magic 0x5A\r\nset WPWD 1234\r");
                    Assert.True(received.TryTake(out d, 5000));
                    Assert.Equal("set Magic 0x5A\r", d.ASCIIString);
                    Assert.True(received.TryTake(out d, 5000));
                    Assert.Equal("set WPWD 1234\r", d.ASCIIString);

                    // a YMODEM receiver asking for CRC: one byte, no line end
                    Global.receiveReadMode = Global.ReceiveReadMode.ReadByByte;
                    unit.Write("C");
                    // In byte mode the lone byte is raised at once even though it ends no line.
                    Assert.True(received.TryTake(out d, 5000));
                    Assert.Equal(new byte[] { 0x43 }, d.ReceiveData);
                    Assert.Equal("43 ", d.HexString);
                }
                finally
                {
                    // Resets the shared static mode for the tests that run after this one.
                    Global.receiveReadMode = Global.ReceiveReadMode.ReadByLine;
                    sp.Stop();
                }
            }
        }
    }
}
