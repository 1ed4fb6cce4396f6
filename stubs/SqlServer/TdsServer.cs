// Stand-in for SQL Server on the network: a small TDS listener on a loopback port that serves one
// SQLite database file per database name (FOLDER/NAME.db) and runs each statement through
// TSqlDatabase. Only what Mono's SqlClient needs for what this project does: PRELOGIN without
// encryption, LOGIN7, SQL batches and sp_executesql calls, string and int columns, errors.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace SqlServer
{
    public class TdsServer
    {
        const byte PreLogin = 0x12, Login7 = 0x10, SqlBatch = 0x01, Rpc = 0x03, Reply = 0x04;
        const byte TypeNVarChar = 0xE7, TypeNText = 0x63, TypeIntN = 0x26;
        static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };

        private readonly TcpListener listener;
        private readonly string sFolder;

        public TdsServer(int iPort, string sDatabaseFolder)
        {
            listener = new TcpListener(IPAddress.Loopback, iPort);
            sFolder = sDatabaseFolder;
        }

        public int Port { get { return ((IPEndPoint)listener.LocalEndpoint).Port; } }

        public static void Main(string[] args)
        {
            if (args.Length != 2)
            {
                Console.Error.WriteLine("usage: SqlServer.exe PORT DATABASE_FOLDER");
                Environment.Exit(2);
            }
            TdsServer server = new TdsServer(int.Parse(args[0]), args[1]);
            server.Start();
            Console.WriteLine("Listening on 127.0.0.1," + server.Port + " for the databases in " + Path.GetFullPath(args[1]));
            Thread.Sleep(Timeout.Infinite);
        }

        public void Start()
        {
            listener.Start();
            new Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        TcpClient client = listener.AcceptTcpClient();
                        new Thread(() => Serve(client)) { IsBackground = true }.Start();
                    }
                }
                catch (SocketException) { }
                catch (ObjectDisposedException) { }
            }) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            listener.Stop();
        }

        private void Serve(TcpClient client)
        {
            TSqlDatabase db = null;
            try
            {
                using (client)
                using (NetworkStream stream = client.GetStream())
                {
                    byte iType;
                    byte[] msg;
                    while ((msg = ReadMessage(stream, out iType)) != null)
                    {
                        MemoryStream reply = new MemoryStream();
                        // Request types other than these four get only an empty DONE token and
                        // have no other effect, whereas SQL Server acts on requests such as
                        // attention and transaction-manager messages.
                        if (iType == PreLogin)
                            reply.Write(new byte[] { 0x00, 0, 16, 0, 6, 0x01, 0, 22, 0, 1, 0x04, 0, 23, 0, 1, 0xFF, 14, 0, 0, 0, 0, 0, 0x02, 0x00 }, 0, 24);
                        else if (iType == Login7)
                        {
                            // Only the database name is taken from LOGIN7; the user name and
                            // password are ignored and every login succeeds, unlike SQL Server,
                            // which checks them and can refuse the login.
                            db = new TSqlDatabase(Path.Combine(sFolder, LoginDatabase(msg) + ".db"));
                            WriteLoginAck(reply);
                        }
                        else if (iType == SqlBatch)
                            Run(db, reply, Encoding.Unicode.GetString(msg, SkipHeaders(msg), msg.Length - SkipHeaders(msg)), null);
                        else if (iType == Rpc)
                        {
                            Dictionary<string, object> parameters = new Dictionary<string, object>();
                            // Any RPC request is read as sp_executesql without checking which
                            // procedure it names, whereas SQL Server runs the procedure the
                            // request names.
                            string sStatement = ReadExecuteSql(msg, parameters);
                            Run(db, reply, sStatement, parameters);
                        }
                        else
                            WriteDone(reply, 0, 0, 0);
                        WriteMessage(stream, reply.ToArray());
                    }
                }
            }
            catch (IOException) { }
            finally
            {
                if (db != null)
                    db.Dispose();
            }
        }

        private static byte[] ReadMessage(Stream stream, out byte iType)
        {
            MemoryStream msg = new MemoryStream();
            byte[] header = new byte[8];
            iType = 0;
            do
            {
                if (!ReadFully(stream, header, 8))
                    return null;
                iType = header[0];
                byte[] body = new byte[(header[2] << 8 | header[3]) - 8];
                if (!ReadFully(stream, body, body.Length))
                    return null;
                msg.Write(body, 0, body.Length);
            } while ((header[1] & 0x01) == 0);
            return msg.ToArray();
        }

        private static bool ReadFully(Stream stream, byte[] buffer, int iCount)
        {
            int iRead = 0, n;
            while (iRead < iCount && (n = stream.Read(buffer, iRead, iCount - iRead)) > 0)
                iRead += n;
            return iRead == iCount;
        }

        private static void WriteMessage(Stream stream, byte[] data)
        {
            const int iMax = 4096 - 8;
            int iPos = 0, iPacket = 1;
            do
            {
                int iLen = Math.Min(iMax, data.Length - iPos);
                byte[] packet = new byte[iLen + 8];
                packet[0] = Reply;
                packet[1] = (byte)(iPos + iLen >= data.Length ? 0x01 : 0x00);
                packet[2] = (byte)(packet.Length >> 8);
                packet[3] = (byte)packet.Length;
                packet[6] = (byte)iPacket++;
                Buffer.BlockCopy(data, iPos, packet, 8, iLen);
                stream.Write(packet, 0, packet.Length);
                iPos += iLen;
            } while (iPos < data.Length);
        }

        /// <summary>
        /// LOGIN7 names the database at offset 68 (offset and length in characters, little-endian).
        /// </summary>
        private static string LoginDatabase(byte[] msg)
        {
            int iOffset = BitConverter.ToUInt16(msg, 68), iChars = BitConverter.ToUInt16(msg, 70);
            return Encoding.Unicode.GetString(msg, iOffset, iChars * 2);
        }

        private static void WriteLoginAck(MemoryStream reply)
        {
            byte[] name = Encoding.Unicode.GetBytes("SqlServer");
            reply.WriteByte(0xAD);
            WriteUInt16(reply, 1 + 4 + 1 + name.Length + 4);
            reply.WriteByte(1);
            reply.Write(new byte[] { 0x74, 0x00, 0x00, 0x04 }, 0, 4);
            reply.WriteByte((byte)(name.Length / 2));
            reply.Write(name, 0, name.Length);
            reply.Write(new byte[] { 16, 0, 0, 0 }, 0, 4);
            reply.WriteByte(0xE3);
            WriteUInt16(reply, 1 + 1 + Collation.Length + 1);
            reply.WriteByte(7);
            reply.WriteByte((byte)Collation.Length);
            reply.Write(Collation, 0, Collation.Length);
            reply.WriteByte(0);
            WriteDone(reply, 0, 0, 0);
        }

        /// <summary>
        /// Where the text of a request starts: after ALL_HEADERS, whose first four bytes give its
        /// whole length.
        /// </summary>
        private static int SkipHeaders(byte[] msg)
        {
            uint iLen = msg.Length >= 4 ? BitConverter.ToUInt32(msg, 0) : 0;
            return iLen >= 4 && iLen <= msg.Length ? (int)iLen : 0;
        }

        /// <summary>
        /// Reads a call to sp_executesql: @stmt, @params, then the named parameters.
        /// </summary>
        private static string ReadExecuteSql(byte[] msg, Dictionary<string, object> parameters)
        {
            int iPos = SkipHeaders(msg);
            int iNameLen = BitConverter.ToUInt16(msg, iPos);
            iPos += iNameLen == 0xFFFF ? 4 : 2 + iNameLen * 2;
            iPos += 2;
            string sStatement = null;
            for (int i = 0; iPos < msg.Length; i++)
            {
                string sName = Encoding.Unicode.GetString(msg, iPos + 1, msg[iPos] * 2);
                iPos += 1 + msg[iPos] * 2 + 1;
                object value = ReadParameterValue(msg, ref iPos);
                // The @params declaration in the second parameter is skipped, so parameters get no
                // declared types, unlike SQL Server, which types them from it.
                if (i == 0)
                    sStatement = (string)value;
                else if (i > 1)
                    parameters[sName] = value;
            }
            return sStatement;
        }

        private static object ReadParameterValue(byte[] msg, ref int iPos)
        {
            byte iType = msg[iPos++];
            if (iType == TypeIntN)
            {
                iPos++;
                int iLen = msg[iPos++];
                iPos += iLen;
                return iLen == 0 ? (object)DBNull.Value : iLen == 8 ? BitConverter.ToInt64(msg, iPos - 8) : (object)BitConverter.ToInt32(msg, iPos - 4);
            }
            if (iType == TypeNText)
            {
                iPos += 4 + Collation.Length;
                int iLen = BitConverter.ToInt32(msg, iPos);
                iPos += 4 + Math.Max(iLen, 0);
                return iLen < 0 ? (object)DBNull.Value : Encoding.Unicode.GetString(msg, iPos - iLen, iLen);
            }
            // Parameter types other than intn, ntext and nvarchar throw NotSupportedException
            // here, while SQL Server accepts its other types too.
            if (iType != TypeNVarChar)
                throw new NotSupportedException("Parameter type 0x" + iType.ToString("X2"));
            int iMaxLen = BitConverter.ToUInt16(msg, iPos);
            iPos += 2 + Collation.Length;
            if (iMaxLen != 0xFFFF)
            {
                int iLen = BitConverter.ToUInt16(msg, iPos);
                iPos += 2;
                if (iLen == 0xFFFF)
                    return DBNull.Value;
                iPos += iLen;
                return Encoding.Unicode.GetString(msg, iPos - iLen, iLen);
            }
            ulong iTotal = BitConverter.ToUInt64(msg, iPos);
            iPos += 8;
            if (iTotal == ulong.MaxValue)
                return DBNull.Value;
            MemoryStream text = new MemoryStream();
            int iChunk;
            while ((iChunk = BitConverter.ToInt32(msg, iPos)) > 0)
            {
                text.Write(msg, iPos + 4, iChunk);
                iPos += 4 + iChunk;
            }
            iPos += 4;
            return Encoding.Unicode.GetString(text.ToArray());
        }

        private static void Run(TSqlDatabase db, MemoryStream reply, string sSql, Dictionary<string, object> parameters)
        {
            TSqlResult result;
            try
            {
                result = db.Execute(sSql, parameters);
            }
            catch (Exception e)
            {
                WriteError(reply, e.Message);
                WriteDone(reply, 0x02, 0, 0);
                return;
            }
            if (result.Columns.Count == 0)
            {
                WriteDone(reply, 0x10, 0xC5, Math.Max(result.RecordsAffected, 0));
                return;
            }
            // Columns are sent only as int, when the first non-null value is an int, short or
            // bool, or else as nvarchar text, so every other kind of value reaches the client as a
            // string; SQL Server sends each column in its own type.
            bool[] bInt = new bool[result.Columns.Count];
            reply.WriteByte(0x81);
            WriteUInt16(reply, result.Columns.Count);
            for (int i = 0; i < bInt.Length; i++)
            {
                foreach (object[] row in result.Rows)
                {
                    if (!(row[i] is DBNull))
                    {
                        bInt[i] = row[i] is int || row[i] is short || row[i] is bool;
                        break;
                    }
                }
                reply.Write(new byte[] { 0, 0, 0, 0, 0x01, 0x00 }, 0, 6);
                if (bInt[i])
                    reply.Write(new byte[] { TypeIntN, 4 }, 0, 2);
                else
                {
                    reply.WriteByte(TypeNVarChar);
                    WriteUInt16(reply, 8000);
                    reply.Write(Collation, 0, Collation.Length);
                }
                byte[] name = Encoding.Unicode.GetBytes(result.Columns[i]);
                reply.WriteByte((byte)(name.Length / 2));
                reply.Write(name, 0, name.Length);
            }
            foreach (object[] row in result.Rows)
            {
                reply.WriteByte(0xD1);
                for (int i = 0; i < row.Length; i++)
                {
                    if (bInt[i])
                    {
                        reply.WriteByte((byte)(row[i] is DBNull ? 0 : 4));
                        if (!(row[i] is DBNull))
                            reply.Write(BitConverter.GetBytes(Convert.ToInt32(row[i])), 0, 4);
                    }
                    else if (row[i] is DBNull)
                        WriteUInt16(reply, 0xFFFF);
                    else
                    {
                        byte[] text = Encoding.Unicode.GetBytes(Convert.ToString(row[i], System.Globalization.CultureInfo.InvariantCulture));
                        WriteUInt16(reply, text.Length);
                        reply.Write(text, 0, text.Length);
                    }
                }
            }
            WriteDone(reply, 0x10, 0xC1, result.Rows.Count);
        }

        private static void WriteError(MemoryStream reply, string sMessage)
        {
            byte[] text = Encoding.Unicode.GetBytes(sMessage);
            // Every failure is sent with one fixed error number, state and class plus the
            // exception message, whereas SQL Server gives each error its own number and severity.
            reply.WriteByte(0xAA);
            WriteUInt16(reply, 4 + 1 + 1 + 2 + text.Length + 1 + 1 + 4);
            reply.Write(BitConverter.GetBytes(50000), 0, 4);
            reply.WriteByte(1);
            reply.WriteByte(16);
            WriteUInt16(reply, text.Length / 2);
            reply.Write(text, 0, text.Length);
            reply.WriteByte(0);
            reply.WriteByte(0);
            reply.Write(BitConverter.GetBytes(1), 0, 4);
        }

        private static void WriteDone(MemoryStream reply, int iStatus, int iCurCmd, long iRows)
        {
            reply.WriteByte(0xFD);
            WriteUInt16(reply, iStatus);
            WriteUInt16(reply, iCurCmd);
            reply.Write(BitConverter.GetBytes(iRows), 0, 8);
        }

        private static void WriteUInt16(Stream stream, int iValue)
        {
            stream.WriteByte((byte)iValue);
            stream.WriteByte((byte)(iValue >> 8));
        }
    }
}
