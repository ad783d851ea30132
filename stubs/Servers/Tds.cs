// Stand-in for SQL Server: speaks SQL Server's wire protocol (TDS 7.4, no encryption) to
// System.Data.SqlClient on 127.0.0.1 and hands each call on to MariaDB through MySqlConnector.
// The login's user, password and database open the MariaDB connection; a stored-procedure call
// (RPC) runs the MariaDB procedure of that name, by-reference parameters as OUT; the client's
// transactions are MariaDB transactions on that connection. Only the types that the project
// sends and reads: int, bit, datetime and text.
using System.Data;
using System.Net;
using System.Net.Sockets;
using System.Text;
using MySqlConnector;

sealed class TdsServer
{
    readonly TcpListener listener;
    readonly string mariaDb;

    public TdsServer(int port, string mariaDb)
    {
        listener = new TcpListener(IPAddress.Loopback, port);
        this.mariaDb = mariaDb;
    }

    public void Start()
    {
        listener.Start();
        new Thread(() =>
        {
            while (true)
            {
                var client = listener.AcceptTcpClient();
                new Thread(() => new TdsSession(client, mariaDb).Run()) { IsBackground = true }.Start();
            }
        }) { IsBackground = true }.Start();
    }
}

sealed class TdsSession
{
    static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };
    static readonly Encoding Latin1 = Encoding.Latin1;

    readonly TcpClient client;
    readonly NetworkStream stream;
    readonly string mariaDb;
    MySqlConnection db;
    MySqlTransaction transaction;
    long transactionId;

    sealed class Parameter
    {
        public string Name;
        public bool ByReference;
        public object Value;
        public int Ordinal;
    }

    public TdsSession(TcpClient client, string mariaDb)
    {
        this.client = client;
        stream = client.GetStream();
        this.mariaDb = mariaDb;
    }

    public void Run()
    {
        try
        {
            while (true)
            {
                var (type, data) = ReadMessage();
                if (data == null) break;
                switch (type)
                {
                    case 0x12: Send(new byte[] { 0x01, 0x00, 0x06, 0x00, 0x01, 0xFF, 0x02 }); break;
                    case 0x10: if (!Login(data)) return; break;
                    case 0x03: Rpc(data); break;
                    case 0x0E: Transaction(data); break;
                    case 0x06: Send(Done(0xFD, 0x0020, 0, 0)); break;
                    default: Send(Error(0, "Only stored-procedure calls are served.", ""), Done(0xFD, 0x0002, 0, 0)); break;
                }
            }
        }
        catch (IOException) { }
        finally
        {
            db?.Dispose();
            client.Dispose();
        }
    }

    (byte, byte[]) ReadMessage()
    {
        var message = new MemoryStream();
        while (true)
        {
            byte[] header = ReadExact(8);
            if (header == null) return (0, null);
            byte[] body = ReadExact((header[2] << 8 | header[3]) - 8);
            if (body == null) return (0, null);
            message.Write(body);
            if ((header[1] & 0x01) != 0) return (header[0], message.ToArray());
        }
    }

    byte[] ReadExact(int count)
    {
        var buffer = new byte[count];
        for (int read = 0, n; read < count; read += n)
            if ((n = stream.Read(buffer, read, count - read)) == 0) return null;
        return buffer;
    }

    void Send(params byte[][] tokens)
    {
        byte[] payload = tokens.SelectMany(t => t).ToArray();
        byte packetId = 1;
        for (int offset = 0; offset < payload.Length; offset += 4088)
        {
            int size = Math.Min(4088, payload.Length - offset);
            bool last = offset + size >= payload.Length;
            stream.Write(new byte[] { 0x04, (byte)(last ? 0x01 : 0x00), (byte)((size + 8) >> 8), (byte)(size + 8), 0, 0, packetId++, 0 });
            stream.Write(payload, offset, size);
        }
    }

    bool Login(byte[] data)
    {
        string Field(int at) => Encoding.Unicode.GetString(data, BitConverter.ToUInt16(data, at), BitConverter.ToUInt16(data, at + 2) * 2);
        string user = Field(40), database = Field(68);
        byte[] password = new byte[BitConverter.ToUInt16(data, 46) * 2];
        for (int i = 0; i < password.Length; i++)
        {
            int b = data[BitConverter.ToUInt16(data, 44) + i] ^ 0xA5;
            password[i] = (byte)((b << 4 | b >> 4) & 0xFF);
        }

        var connection = new MySqlConnectionStringBuilder(mariaDb)
        {
            UserID = user,
            Password = Encoding.Unicode.GetString(password),
            Database = database,
        };
        try
        {
            db = new MySqlConnection(connection.ConnectionString);
            db.Open();
        }
        catch (MySqlException e)
        {
            Send(Error(18456, $"Login failed for user '{user}'. {e.Message}", ""), Done(0xFD, 0x0002, 0, 0));
            return false;
        }

        var loginAck = new Writer();
        loginAck.Byte(0x01).Bytes(0x74, 0x00, 0x00, 0x04).BVarChar("MariaDB").Bytes(0x0A, 0x00, 0x00, 0x00);
        Send(EnvChange(7, Collation, Array.Empty<byte>()), loginAck.Token(0xAD), Done(0xFD, 0, 0, 0));
        return true;
    }

    void Transaction(byte[] data)
    {
        int request = BitConverter.ToUInt16(data, BitConverter.ToInt32(data, 0));
        try
        {
            byte[] descriptor = BitConverter.GetBytes(transactionId);
            switch (request)
            {
                case 5:
                    transaction = db.BeginTransaction();
                    descriptor = BitConverter.GetBytes(++transactionId);
                    Send(EnvChange(8, descriptor, Array.Empty<byte>()), Done(0xFD, 0, 0, 0));
                    return;
                case 7:
                case 8:
                    if (request == 7) transaction.Commit(); else transaction.Rollback();
                    transaction = null;
                    Send(EnvChange((byte)(request == 7 ? 9 : 10), Array.Empty<byte>(), descriptor), Done(0xFD, 0, 0, 0));
                    return;
                default:
                    throw new NotSupportedException($"Transaction request {request} is not served.");
            }
        }
        catch (Exception e) when (e is MySqlException || e is NotSupportedException || e is InvalidOperationException)
        {
            Send(Error(3902, e.Message, ""), Done(0xFD, 0x0002, 0, 0));
        }
    }

    void Rpc(byte[] data)
    {
        var reader = new Reader(data, BitConverter.ToInt32(data, 0));
        string procedure = "";
        var response = new List<byte[]>();
        try
        {
            int nameLength = reader.UInt16();
            if (nameLength == 0xFFFF) throw new NotSupportedException("Procedures are called by name only.");
            procedure = reader.Text(nameLength * 2);
            reader.UInt16();

            var parameters = new List<Parameter>();
            while (!reader.AtEnd)
            {
                var parameter = new Parameter { Name = reader.Text(reader.Byte() * 2), Ordinal = parameters.Count };
                parameter.ByReference = (reader.Byte() & 0x01) != 0;
                parameter.Value = reader.Value();
                parameters.Add(parameter);
            }

            using var command = new MySqlCommand(procedure, db, transaction) { CommandType = CommandType.StoredProcedure };
            MySqlCommandBuilder.DeriveParameters(command);
            var declared = command.Parameters.Select(p => p.ParameterName.TrimStart('@')).ToList();
            command.Parameters.Clear();
            foreach (var parameter in parameters)
            {
                if (!declared.Contains(parameter.Name.TrimStart('@'), StringComparer.OrdinalIgnoreCase))
                    throw new ArgumentException($"Procedure {procedure} has no parameter named {parameter.Name}.");
                command.Parameters.Add(new MySqlParameter(parameter.Name.TrimStart('@'), parameter.Value ?? DBNull.Value)
                {
                    Direction = parameter.ByReference ? ParameterDirection.InputOutput : ParameterDirection.Input,
                });
            }

            int affected;
            using (var results = command.ExecuteReader())
            {
                do
                {
                    if (results.FieldCount > 0) response.AddRange(ResultSet(results));
                } while (results.NextResult());
                affected = Math.Max(results.RecordsAffected, 0);
            }

            response.Add(new Writer().Byte(0x79).Int32(0).Data());
            foreach (var parameter in parameters.Where(p => p.ByReference))
            {
                object value = command.Parameters[parameter.Ordinal].Value;
                var returnValue = new Writer().Byte(0xAC).UInt16(parameter.Ordinal).BVarChar(parameter.Name)
                    .Byte(0x01).Int32(0).UInt16(0x0001).Bytes(0x26, 0x04);
                if (value == null || value is DBNull) returnValue.Byte(0);
                else returnValue.Byte(4).Int32(Convert.ToInt32(value));
                response.Add(returnValue.Data());
            }
            response.Add(Done(0xFE, 0x0010, 0xE0, affected));
        }
        catch (Exception e) when (e is MySqlException || e is NotSupportedException || e is InvalidOperationException || e is ArgumentException)
        {
            response.Clear();
            response.Add(Error(e is MySqlException m ? m.Number : 50000, e.Message, procedure));
            response.Add(Done(0xFE, 0x0002, 0xE0, 0));
        }
        Send(response.ToArray());
    }

    static IEnumerable<byte[]> ResultSet(MySqlDataReader results)
    {
        var columns = new Writer().Byte(0x81).UInt16(results.FieldCount);
        var kinds = new TypeCode[results.FieldCount];
        for (int i = 0; i < results.FieldCount; i++)
        {
            kinds[i] = Type.GetTypeCode(results.GetFieldType(i));
            columns.Int32(0).UInt16(0x0009);
            switch (kinds[i])
            {
                case TypeCode.Boolean: columns.Bytes(0x68, 0x01); break;
                case TypeCode.DateTime: columns.Bytes(0x6F, 0x08); break;
                case TypeCode.SByte: case TypeCode.Byte: case TypeCode.Int16: case TypeCode.UInt16:
                case TypeCode.Int32: case TypeCode.UInt32: case TypeCode.Int64: case TypeCode.UInt64:
                    kinds[i] = TypeCode.Int32;
                    columns.Bytes(0x26, 0x04);
                    break;
                default:
                    kinds[i] = TypeCode.String;
                    columns.Byte(0xE7).UInt16(8000).Bytes(Collation);
                    break;
            }
            columns.BVarChar(results.GetName(i));
        }
        yield return columns.Data();

        long rows = 0;
        while (results.Read())
        {
            var row = new Writer().Byte(0xD1);
            for (int i = 0; i < kinds.Length; i++)
            {
                object value = results.GetValue(i);
                bool isNull = value is DBNull;
                switch (kinds[i])
                {
                    case TypeCode.Boolean:
                        if (isNull) row.Byte(0); else row.Byte(1).Byte((byte)(Convert.ToBoolean(value) ? 1 : 0));
                        break;
                    case TypeCode.DateTime:
                        if (isNull) row.Byte(0); else row.Byte(8).DateTime((DateTime)value);
                        break;
                    case TypeCode.Int32:
                        if (isNull) row.Byte(0); else row.Byte(4).Int32(Convert.ToInt32(value));
                        break;
                    default:
                        if (isNull) row.UInt16(0xFFFF);
                        else
                        {
                            byte[] text = Encoding.Unicode.GetBytes(Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture));
                            row.UInt16(text.Length).Bytes(text);
                        }
                        break;
                }
            }
            rows++;
            yield return row.Data();
        }
        yield return Done(0xFF, 0x0011, 0xC1, rows);
    }

    static byte[] Done(byte token, int status, int command, long count) =>
        new Writer().Byte(token).UInt16(status).UInt16(command).Int64(count).Data();

    static byte[] EnvChange(byte type, byte[] newValue, byte[] oldValue) =>
        new Writer().Byte(type).Byte((byte)newValue.Length).Bytes(newValue).Byte((byte)oldValue.Length).Bytes(oldValue).Token(0xE3);

    static byte[] Error(int number, string message, string procedure)
    {
        byte[] text = Encoding.Unicode.GetBytes(message);
        return new Writer().Int32(number).Byte(1).Byte(16).UInt16(message.Length).Bytes(text)
            .BVarChar("MariaDB").BVarChar(procedure).Int32(1).Token(0xAA);
    }

    sealed class Writer
    {
        readonly MemoryStream buffer = new MemoryStream();

        public Writer Byte(int value) { buffer.WriteByte((byte)value); return this; }
        public Writer Bytes(params byte[] values) { buffer.Write(values); return this; }
        public Writer UInt16(int value) => Bytes(BitConverter.GetBytes((ushort)value));
        public Writer Int32(int value) => Bytes(BitConverter.GetBytes(value));
        public Writer Int64(long value) => Bytes(BitConverter.GetBytes(value));
        public Writer BVarChar(string value) => Byte(value.Length).Bytes(Encoding.Unicode.GetBytes(value));

        public Writer DateTime(DateTime value)
        {
            var days = (int)(value.Date - new DateTime(1900, 1, 1)).TotalDays;
            var ticks = (uint)Math.Min(Math.Round(value.TimeOfDay.TotalMilliseconds * 0.3), 300 * 86400 - 1);
            return Int32(days).Bytes(BitConverter.GetBytes(ticks));
        }

        public byte[] Data() => buffer.ToArray();

        // A token whose body follows a 2-byte length
        public byte[] Token(byte token)
        {
            byte[] body = Data();
            return new Writer().Byte(token).UInt16(body.Length).Bytes(body).Data();
        }
    }

    sealed class Reader
    {
        readonly byte[] data;
        int position;

        public Reader(byte[] data, int position)
        {
            this.data = data;
            this.position = position;
        }

        public bool AtEnd => position >= data.Length;
        public byte Byte() => data[position++];
        public int UInt16() { position += 2; return BitConverter.ToUInt16(data, position - 2); }
        public int Int32() { position += 4; return BitConverter.ToInt32(data, position - 4); }
        public string Text(int bytes) { position += bytes; return Encoding.Unicode.GetString(data, position - bytes, bytes); }

        byte[] Take(int count)
        {
            position += count;
            return data[(position - count)..position];
        }

        // A parameter's type info and value
        public object Value()
        {
            byte type = Byte();
            switch (type)
            {
                case 0x63:
                {
                    Int32();
                    Take(5);
                    int length = Int32();
                    return length == -1 ? null : Text(length);
                }
                case 0xA7:
                {
                    UInt16();
                    Take(5);
                    int length = UInt16();
                    return length == 0xFFFF ? null : Latin1.GetString(Take(length));
                }
                case 0x26:
                case 0x68:
                case 0x6F:
                {
                    Byte();
                    byte[] value = Take(Byte());
                    if (value.Length == 0) return null;
                    if (type == 0x68) return value[0] != 0;
                    if (type == 0x6F)
                        return new DateTime(1900, 1, 1).AddDays(BitConverter.ToInt32(value, 0))
                            .AddMilliseconds(Math.Round(BitConverter.ToUInt32(value, 4) / 0.3));
                    return BitConverter.ToInt32(value);
                }
                default:
                    throw new NotSupportedException($"Parameter type 0x{type:X2} is not served.");
            }
        }
    }
}
