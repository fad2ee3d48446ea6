// Stand-in for the host's SQL Server workspace (not SQL Server itself): it listens on loopback,
// speaks the part of TDS that SqlClient uses here (PRELOGIN, LOGIN7, SQL batches) and runs each
// batch in SQLite over a database built from a seed SQL file, answering every column as NVARCHAR.
using System;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Mono.Data.Sqlite;

namespace SqlServer
{
    public static class Program
    {
        private const byte PACKET_SQL_BATCH = 0x01;
        private const byte PACKET_REPLY = 0x04;
        private const byte PACKET_LOGIN7 = 0x10;
        private const byte PACKET_PRELOGIN = 0x12;
        private const int PACKET_SIZE = 4096;

        /// <summary>
        /// Arguments: the port (1433 by default) and the seed file (workspace.sql beside the program).
        /// </summary>
        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 1433;
            string seedFile = args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "workspace.sql");
            Start(port, seedFile);
            Console.WriteLine("SQL Server stand-in listening on 127.0.0.1:{0}", port);
            Thread.Sleep(Timeout.Infinite);
        }

        /// <summary>
        /// Builds the database from the seed file and serves each connection on its own thread;
        /// port 0 takes a free one, which the returned listener's LocalEndpoint tells.
        /// </summary>
        public static TcpListener Start(int port, string seedFile)
        {
            var database = new SqliteConnection("Data Source=:memory:");
            database.Open();
            using (var seed = new SqliteCommand(File.ReadAllText(seedFile), database))
                seed.ExecuteNonQuery();

            var listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            new Thread(() =>
            {
                while (true)
                {
                    TcpClient client = listener.AcceptTcpClient();
                    new Thread(() => Serve(client, database)) { IsBackground = true }.Start();
                }
            }) { IsBackground = true }.Start();
            return listener;
        }

        private static void Serve(TcpClient client, SqliteConnection database)
        {
            using (client)
            using (NetworkStream stream = client.GetStream())
            {
                try
                {
                    byte type;
                    byte[] message;
                    while ((message = ReadMessage(stream, out type)) != null)
                    {
                        if (type == PACKET_PRELOGIN)
                            // VERSION and ENCRYPTION options; encryption 2 is "not supported", so no TLS follows.
                            Send(stream, new byte[] { 0x00, 0, 11, 0, 6, 0x01, 0, 17, 0, 1, 0xFF, 15, 0, 0x07, 0xD0, 0, 0, 0x02 });
                        else if (type == PACKET_LOGIN7)
                            Send(stream, LoginAck());
                        else if (type == PACKET_SQL_BATCH)
                        {
                            // The batch text follows ALL_HEADERS, whose first four bytes give its length.
                            int headersLength = BitConverter.ToInt32(message, 0);
                            string sql = Encoding.Unicode.GetString(message, headersLength, message.Length - headersLength);
                            lock (database)
                                Send(stream, RunBatch(database, sql));
                        }
                    }
                }
                catch (Exception e)
                {
                    Console.WriteLine("SQL Server stand-in: connection closed: " + e.Message);
                }
            }
        }

        /// <summary>
        /// Reads the packets of one message up to the one marked end of message; null when the
        /// client has closed the connection.
        /// </summary>
        private static byte[] ReadMessage(Stream stream, out byte type)
        {
            var message = new MemoryStream();
            byte[] header = new byte[8];
            type = 0;
            do
            {
                if (!ReadFully(stream, header))
                    return null;
                type = header[0];
                byte[] body = new byte[(header[2] << 8 | header[3]) - header.Length];
                if (!ReadFully(stream, body))
                    return null;
                message.Write(body, 0, body.Length);
            }
            while ((header[1] & 0x01) == 0);
            return message.ToArray();
        }

        private static bool ReadFully(Stream stream, byte[] buffer)
        {
            int read = 0, count;
            while (read < buffer.Length && (count = stream.Read(buffer, read, buffer.Length - read)) > 0)
                read += count;
            return read == buffer.Length;
        }

        private static void Send(Stream stream, byte[] message)
        {
            int offset = 0;
            byte packetId = 1;
            do
            {
                int length = Math.Min(PACKET_SIZE - 8, message.Length - offset);
                bool last = offset + length == message.Length;
                int total = length + 8;
                stream.Write(new byte[] { PACKET_REPLY, (byte)(last ? 0x01 : 0x00), (byte)(total >> 8), (byte)total, 0, 0, packetId++, 0 }, 0, 8);
                stream.Write(message, offset, length);
                offset += length;
            }
            while (offset < message.Length);
        }

        /// <summary>
        /// LOGINACK for TDS 7.4, then DONE.
        /// </summary>
        private static byte[] LoginAck()
        {
            var tokens = new MemoryStream();
            var writer = new BinaryWriter(tokens);
            string programName = "SqlServer stand-in";
            writer.Write((byte)0xAD);
            writer.Write((ushort)(1 + 4 + 1 + 2 * programName.Length + 4));
            writer.Write((byte)0x01);
            writer.Write(new byte[] { 0x74, 0x00, 0x00, 0x04 });
            WriteName(writer, programName);
            writer.Write(new byte[] { 11, 0, 0, 0 });
            WriteDone(writer, 0x0000, 0);
            return tokens.ToArray();
        }

        /// <summary>
        /// COLMETADATA with every column as a nullable NVARCHAR, a ROW token a row, then DONE with the row count.
        /// </summary>
        private static byte[] RunBatch(SqliteConnection database, string sql)
        {
            var tokens = new MemoryStream();
            var writer = new BinaryWriter(tokens);
            using (var command = new SqliteCommand(sql, database))
            using (SqliteDataReader reader = command.ExecuteReader())
            {
                long rows = 0;
                if (reader.FieldCount > 0)
                {
                    writer.Write((byte)0x81);
                    writer.Write((ushort)reader.FieldCount);
                    for (int i = 0; i < reader.FieldCount; i++)
                    {
                        writer.Write(0u);
                        writer.Write((ushort)0x0001);
                        writer.Write((byte)0xE7);
                        writer.Write((ushort)8000);
                        writer.Write(new byte[] { 0x09, 0x04, 0xD0, 0x00, 0x34 });
                        WriteName(writer, reader.GetName(i));
                    }

                    while (reader.Read())
                    {
                        writer.Write((byte)0xD1);
                        for (int i = 0; i < reader.FieldCount; i++)
                        {
                            if (reader.IsDBNull(i))
                            {
                                writer.Write((ushort)0xFFFF);
                                continue;
                            }
                            byte[] value = Encoding.Unicode.GetBytes(Convert.ToString(reader.GetValue(i), CultureInfo.InvariantCulture));
                            writer.Write((ushort)value.Length);
                            writer.Write(value);
                        }
                        rows++;
                    }
                }
                else
                    rows = reader.RecordsAffected;

                WriteDone(writer, 0x0010, rows);
            }
            return tokens.ToArray();
        }

        private static void WriteName(BinaryWriter writer, string name)
        {
            writer.Write((byte)name.Length);
            writer.Write(Encoding.Unicode.GetBytes(name));
        }

        private static void WriteDone(BinaryWriter writer, ushort status, long rowCount)
        {
            writer.Write((byte)0xFD);
            writer.Write(status);
            writer.Write((ushort)0);
            writer.Write(rowCount);
        }
    }
}
