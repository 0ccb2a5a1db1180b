/*
 * Turns the bytes a clock sends back after a request into a parsed response. A caller sends
 * CommandBytes, then passes each chunk it reads to Receive. When HasAck is true, Receive first
 * waits for the 0x08 acknowledge byte. It then buffers the remaining bytes and cuts them into
 * fixed packets of ResponseByteCount bytes. Each packet goes to the subclass's ProcessPacket,
 * which sets Response and decides when IsComplete becomes true.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Fabric.JobClock.Commanding
{
    public abstract class Command
    {
        #region Private Fields

        private List<byte> _byteBuffer;

        #endregion Private Fields

        #region Protected Methods

        protected Command()
        {
            _byteBuffer = new List<byte>();
            _acked = false;
        }

        #endregion Protected Methods

        #region Public Properties

        public abstract int ResponseByteCount { get; }
        public abstract bool HasAck { get; }

        public ICommandRequest Request { get; protected set; }

        public ICommandResponse Response { get; protected set; }

        public bool IsComplete { get; protected set; }

        public byte[] CommandBytes
        {
            get { return Request.ToBytes(); }
        }

        /// <summary>
        /// Becomes true once the 0x08 byte has been seen and then stays true, so later Receive
        /// calls skip the acknowledge scan and treat every byte as payload.
        /// </summary>
        private bool _acked;

        #endregion Public Properties

        #region Public Methods

        public void Receive(byte[] bytes)
        {
            var start = 0;
            if (!_acked && HasAck)
            {
                //first validate that the first byte is the ACK byte.
                if (bytes[0] != 0x08)
                {
                    Trace.Message("BAD ACK:");
                    Trace.Message(CommandBytes.ToHexString());
                    Trace.Message(bytes.ToHexString());
                }
                // Drops everything up to and including the first 0x08. If the chunk holds none,
                // start ends at bytes.Length, nothing is buffered, and the next chunk is scanned
                // again.
                for (start = 0; start < bytes.Length; start++)
                {
                    if (bytes[start] == 0x08)
                    {
                        start++;
                        _acked = true;
                        break;
                    }
                }
            }
            for (var i = start; i < bytes.Length; i++)
                _byteBuffer.Add(bytes[i]);
            
            // With ResponseByteCount 0 this runs as soon as the ack arrives, with an empty buffer.
            // ProcessPacket then gets an empty array and marks the command complete.
            // Once IsComplete is set, later bytes stay in the buffer unprocessed.
            while ((_acked || !HasAck) && _byteBuffer.Count >= ResponseByteCount && !IsComplete)
            {
                var packetBytes = new byte[ResponseByteCount];
                Array.Copy(_byteBuffer.ToArray(), packetBytes, ResponseByteCount);
                // Example with ResponseByteCount 11: after the acknowledge, a 23-byte buffer
                // yields two packets and keeps 1 byte for the next Receive, unless the first
                // packet completes the command.
                _byteBuffer = _byteBuffer.Skip(ResponseByteCount).ToList();
                ProcessPacket(packetBytes);
            }
        }

        public abstract void ProcessPacket(byte[] bytes);

        #endregion Public Methods
    }
}
