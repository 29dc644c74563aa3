/*
 * Wraps a System.IO.Ports serial port: it opens the port from text settings, writes bytes or
 * strings, and raises events for received data. OpenSerialPort must run first, because it stores
 * the receive mode and frame length that the DataReceived handler later reads on the port's event
 * thread. In HEX mode the handler reads a fixed-size frame and passes it to SendBuffer only when
 * the first two bytes match a fixed header. In String mode each line goes to SendString.
 * Exceptions are caught and written to debug output, and the public methods return false instead.
 */
using System;
using System.Text;
using System.IO.Ports;
using System.Diagnostics;
using iEdge4;

public class CsSerialPort
{
    /// <summary>
    /// Non-null from a successful OpenSerialPort until CloseSerialPort succeeds; ComSend checks it
    /// before writing.
    /// </summary>
    public SerialPort SPserialPort = null;
    public delegate void SendHEXData(Byte[] bufSend);
    public delegate void SendStringData(string strSend);
    /// <summary>
    /// Both events are invoked without a null check, so a handler must be attached before data
    /// arrives; otherwise the invocation throws and the exception is only logged.
    /// </summary>
    public event SendHEXData SendBuffer;
    public event SendStringData SendString;

    /// <summary>
    /// Selects how received input is decoded: fixed-length binary frames or newline-terminated
    /// text.
    /// </summary>
    public enum ReceType
    {
        HEX = 0,
        String
    }

    /// <summary>
    /// Settings kept as entered text; OpenSerialPort parses the baud rate and data bits with
    /// int.Parse, so non-numeric text makes the open fail. nByteCnt is the HEX frame length.
    /// </summary>
    public struct SerialPortParm
    {
        public ReceType nReceType;
        public int nByteCnt;
        public string strPortName;
        public string strBaudRate;
        public string strDataBits;
        public string strStopBits;
        public string strParity;

        /// <summary>
        /// Maps "1", "2" and "1.5"; any other text, null included, falls back to One.
        /// </summary>
        public StopBits GetStopBits()
        {
            StopBits sb = StopBits.One;

            switch (strStopBits)
            {
                case "1":
                    sb = StopBits.One;
                    break;
                case "2":
                    sb = StopBits.Two;
                    break;
                case "1.5":
                    sb = StopBits.OnePointFive;
                    break;
            }
            return sb;
        }

        /// <summary>
        /// Parity arrives as a numeric code: "0" none, "1" odd, "2" even; anything else gives None.
        /// </summary>
        public Parity GetParity()
        {
            Parity p = Parity.None;

            switch (strParity)
            {
                case "0":
                    p = Parity.None;
                    break;
                case "1":
                    p = Parity.Odd;
                    break;
                case "2":
                    p = Parity.Even;
                    break;
            }
            return p;
        }
    }

    private ReceType m_nReceType;
    private int m_nByteCnt;

    private void SerialPortDataReceived(object sender, SerialDataReceivedEventArgs e)
    {
        try
        {

            // Dispatches on the mode stored at open time; the catch keeps exceptions, including
            // those thrown by event handlers, from leaving this handler.
            switch (m_nReceType)
            {
                case ReceType.HEX:
                    ReceHEX();
                    break;
                case ReceType.String:
                    ReceString();
                    break;
            }
        }
        catch (Exception exp)
        {
            Debug.WriteLine(exp.Message);
        }
    }


    private void ReceHEX()
    {
        int i = 0;
        Byte[] bufRec = new Byte[m_nByteCnt];
        int nReadByte;

        // Read may return fewer bytes than requested, so this loops until the frame is full; e.g.
        // with nByteCnt 10, reads of 4 then 6 fill offsets 0-3 and then 4-9.
        while (i < m_nByteCnt)
        {
            nReadByte = SPserialPort.Read(bufRec, i, m_nByteCnt - i);
            i = i + nReadByte;
        }

        // On a header mismatch the pending input is discarded, so the next frame read starts on
        // newly arrived bytes.
        if (bufRec[0] == 0xA5 && bufRec[1] == 0x24) { SendBuffer(bufRec);}
        else { SPserialPort.DiscardInBuffer(); }
    }

    private void ReceString()
    {
        // Blocks until the port's NewLine sequence arrives and decodes the text with the gb2312
        // encoding set at open.
        string strRec = SPserialPort.ReadLine();
        Trace.WriteLine(strRec);

        SendString(strRec);
    }


    public bool OpenSerialPort(SerialPortParm parm)
    {
        try
        {
            // Refuses to open twice. CloseSerialPort clears the field, and so does a failed open.
            if (SPserialPort != null)
            {
                return false;
            }

            SPserialPort = new SerialPort();
            SPserialPort.PortName = parm.strPortName;
            SPserialPort.BaudRate = int.Parse(parm.strBaudRate);
            SPserialPort.DataBits = int.Parse(parm.strDataBits);
            SPserialPort.StopBits = parm.GetStopBits();
            SPserialPort.Parity = parm.GetParity();
          

            // Sets 1 MiB for writing and 2 MiB for reading.
            SPserialPort.WriteBufferSize = 1024 * 1024;
            SPserialPort.ReadBufferSize = 1024 * 1024 * 2;
            SPserialPort.Encoding = Encoding.GetEncoding("gb2312");
            SPserialPort.Handshake = Handshake.None;
            // With handshaking off, RTS is held asserted for as long as the port is open.
            SPserialPort.RtsEnable = true;
            m_nReceType = parm.nReceType;
            m_nByteCnt = parm.nByteCnt;

            // The handler is attached before Open, so the port already has its handler when it
            // starts receiving.
            SPserialPort.DataReceived += new SerialDataReceivedEventHandler(SerialPortDataReceived);
            SPserialPort.Open();
            return true;
        }
        catch (Exception exp)
        {
            Debug.WriteLine(exp.Message);
            SPserialPort = null;
            return false;
        }
    }

    public bool CloseSerialPort()
    {
        try
        {
            // Returns false when no port was opened or it is already closed; the field is cleared
            // only after Close succeeds.
            if (SPserialPort != null && SPserialPort.IsOpen)
            {
                SPserialPort.Close();
                SPserialPort = null;
                return true;
            }
            return false;
        }
        catch (Exception exp)
        {
            Debug.WriteLine(exp.Message);
            return false;
        }

    }
    /// <summary>
    /// Sends the whole array; returns false with no open port or when Write throws, and the
    /// exception is logged, not rethrown.
    /// </summary>
    public bool ComSend(byte[] decBytes)
    {
        try
        {
            if (SPserialPort != null && SPserialPort.IsOpen)
            {
                SPserialPort.Write(decBytes, 0, decBytes.Length);
                return true;
            }
            return false;
        }
        catch (Exception exp)
        {
            Debug.WriteLine(exp.Message);
            return false;
        }
    }

    public bool ComSend(string strIn)
    {
        try
        {
            if (SPserialPort != null && SPserialPort.IsOpen)
            {
                // The string is turned into bytes with the port's gb2312 encoding.
                SPserialPort.Write(strIn);
                return true;
            }
            return false;
        }
        catch (Exception exp)
        {
            Debug.WriteLine(exp.Message);
            return false;
        }
    }
}
