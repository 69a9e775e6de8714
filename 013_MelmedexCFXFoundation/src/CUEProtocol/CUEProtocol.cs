/*
 * Frames CUE messages over a connected socket. Each message is the command key, a four-byte code,
 * a four-byte big-endian byte count and that many UTF-8 data bytes. WriteMessage sends these parts
 * in that order, and ReadMessage reads them back in the same order. Reads loop through
 * ReceiveFully or ReadLongString because a single Receive may return only part of a field. All
 * calls share the one wrapped socket until Close.
 */
using System;
using System.Text;
using System.Net.Sockets;

namespace Melmedex.CFX.Foundation.CUEProtocol
{
    public class CUEProtocol
    {
        /// Public Nested Classes
        public class Message
        {
            public Message(string code, string data)
            {
                _code = code;
                _data = data;
            }

            public string Code
            { get {return _code ; } }

            public string Data
            { get { return _data; } }

            private string _code;
            private string _data;
        }

        /// Constructor
        public CUEProtocol(Socket sock)
        {
            _sock = sock;
        }

        /// Close the socket
        public void Close()
        {
            _sock.Close();
        }
        
        /// Read the message sent through the socket
        public Message ReadMessage()
        {
            // The key bytes are consumed first. A peer that closed before sending anything shows
            // up as a SocketException, while a truncated key raises a short-read error.
            if (!ReadUntilKey(c_commandKey))
            {
                throw new Exception("Missing command key");
            }

            byte[] codeB = new byte[4];
            // A single Receive may return fewer bytes than asked for even on a live socket; here a
            // partial read is retried until the field is full or the peer closes.
            int count = ReceiveFully(codeB);

            if( count < codeB.Length )
            {
                throw new Exception("short read");
            }
            string code = System.Text.Encoding.UTF8.GetString(codeB);
      
            byte[] lenB = new byte[4];
            count = ReceiveFully(lenB);
            if (count < lenB.Length)
            {
                throw new Exception("short read");
            }
            // A zero or negative length gives empty data and reads no further bytes.
            int strlen = BytesToInt32(lenB);
            string data;
            if (strlen > 0)
            {
                data = ReadLongString(_sock, strlen);
            }
            else
            {
                data = "";
            }
            return new Message(code, data);
        }

        /// Send the message through the socket
        public void WriteMessage(Message msg)
        {
            _sock.Send(System.Text.Encoding.UTF8.GetBytes(c_commandKey));
            // The code is sent without its own length, so it must encode to exactly four UTF-8
            // bytes, or every later field the reader sees is shifted.
            _sock.Send(System.Text.Encoding.UTF8.GetBytes(msg.Code));
            byte[] countB = System.Text.Encoding.UTF8.GetBytes(msg.Data);
            // The prefix counts encoded bytes, not characters: "é" is one char but two bytes, so 2
            // is sent.
            _sock.Send(Int32ToBytes(countB.Length));
            _sock.Send(countB);
        }

        private bool ReadUntilKey(string key)
        {
            byte[] keyB = new byte[key.Length];
            int count = ReceiveFully(keyB);

            if (count < keyB.Length)
            {
                if (count == 0)
                {
                    throw new SocketException(0);
                }
                else
                {
                    throw new Exception("short read: " + count + " of " + keyB.Length);
                }
            }

            return true;
        }

        /// <summary>
        /// Receives until the buffer is full or the peer closes, and returns the bytes read.
        /// </summary>
        private int ReceiveFully(byte[] buffer)
        {
            int count = 0;
            int n;
            while (count < buffer.Length && (n = _sock.Receive(buffer, count, buffer.Length - count, SocketFlags.None)) > 0)
            {
                count += n;
            }
            return count;
        }

        private string ReadLongString(Socket sock, int length)
        {
            // Reads are capped at 8192 bytes per call. A length of 20000 is read in at most 8192,
            // 8192, then 3616 bytes.
            byte[] buffer = new byte[Math.Min(length, 8192)];
            int total = 0;

            using (System.IO.MemoryStream data = new System.IO.MemoryStream())
            {
                while (total < length)
                {
                    int count = sock.Receive(buffer, 0, Math.Min(buffer.Length, length - total), SocketFlags.None);

                    if (count == 0)
                    {
                        throw new Exception("EOF on socket");
                    }

                    data.Write(buffer, 0, count);
                    total += count;
                }

                // GetBuffer may be longer than the written data, so only Length bytes are decoded.
                return System.Text.Encoding.UTF8.GetString(data.GetBuffer(), 0, (int)data.Length);
            }
        }

        private int BytesToInt32(byte[] b)
        {
            // This is a big-endian decode: the bytes 00 00 01 2C give 0x12C = 300.
            return b[3] + (b[2] << 8) + (b[1] << 16) + (b[0] << 24);
        }

        private byte[] Int32ToBytes(int val)
        {
            byte[] b = new byte[4];
            // This is the inverse of BytesToInt32, high byte first: 300 becomes 00 00 01 2C.
            b[3] = (byte)((val) & 0xff);
            b[2] = (byte)((val >> 8) & 0xff);
            b[1] = (byte)((val >> 16) & 0xff);
            b[0] = (byte)((val >> 24) & 0xff);
            return b;
        }

        private const string c_commandKey = "cueDataKey";
        private Socket _sock;

    }

}
