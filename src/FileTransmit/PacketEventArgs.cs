/*
 * Carries one numbered packet to event handlers and holds its own copy of the packet bytes. Later
 * changes to the caller's buffer therefore do not reach the handler.
 */
using System;

namespace iEdge4.FileTransmit
{
    public class PacketEventArgs : EventArgs
    {
        private readonly Int32 _PacketNo;
        private readonly Int32 _PacketLen;
        private readonly Byte[] _Packet;

        /// <summary>
        /// Treats the whole buffer as the packet; a null packet throws here because Length is read
        /// before the other constructor's null check.
        /// </summary>
        public PacketEventArgs(Int32 packetNo, Byte[] packet)
            : this(packetNo, packet, packet.Length)
        { }

        public PacketEventArgs(Int32 packetNo, Byte[] packet, Int32 packetLen)
        {
            this._PacketNo = packetNo;
            // A null packet leaves Packet null and PacketLen 0.
            if (packet != null)
            {
                // A partly filled buffer gives its first packetLen bytes; a packetLen beyond the
                // buffer leaves PacketLen 0.
                if (!(packet.Length < packetLen))
                {
                    this._PacketLen = packetLen;
                }
                // The bytes are copied, so the caller can refill its buffer for the next packet
                // without changing this one.
                this._Packet = new byte[this._PacketLen];
                Array.Copy(packet, 0, this._Packet, 0, this._PacketLen);
            }
        }

        public Int32 PacketNo
        {
            get
            {
                return this._PacketNo;
            }
        }

        public Int32 PacketLen
        {
            get
            {
                return this._PacketLen;
            }
        }

        public Byte[] Packet
        {
            get
            {
                return this._Packet;
            }
        }
    }
}
