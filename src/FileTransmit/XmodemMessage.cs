/*
 * Pairs an XmodemMessageType with an optional untyped value; both are fixed at construction and
 * exposed read-only.
 */
using System;

namespace iEdge4.FileTransmit
{
    internal class XmodemMessage
    {
        private XmodemMessageType _MessageType;
        private Object _Value;

        /// <summary>
        /// For message types that carry no value; Value is then null.
        /// </summary>
        public XmodemMessage(XmodemMessageType type)
            : this(type, null)
        { }

        public XmodemMessage(XmodemMessageType type, Object value)
        {
            this._MessageType = type;
            this._Value = value;
        }

        public XmodemMessageType MessageType
        {
            get
            {
                return this._MessageType;
            }
        }

        public Object Value
        {
            get
            {
                return this._Value;
            }
        }
    }
}
