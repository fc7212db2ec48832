// Stands in for a meter answering Modbus TCP or SEAbus TCP (the device that 016's and 009's Modbus stacks and the drivers talk to).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace ModbusDeviceStandIn
{
    /// <summary>
    /// Listens on 127.0.0.1 and answers Modbus TCP requests for its unit id from the register map it is given:
    /// 0x01 read coils, 0x02 read discrete inputs, 0x03 read holding registers, 0x04 read input registers, 0x05 write single coil,
    /// 0x06 write single register, 0x10 write multiple registers, 0x11 report slave id,
    /// 0x17 read/write multiple registers (the holding registers written first, then read),
    /// 0x2B/0x0E read device identification (the objects it is given, from the object asked for on),
    /// 0x68 read holding registers followed by four status bytes,
    /// 0x64 read event memory (the records from the object id on), 0x6C read a device file (open, packets of 240 bytes, close),
    /// 0x67 write multiple registers with
    /// password (the frame ends in the CRC of the frame with the password in its place; another one
    /// gets exception 03).
    /// An address not in the map gets exception 02, another function code exception 01; while
    /// WriteProtected is set, writes (0x05, 0x06, 0x10) get exception 07; while PasswordRegister is set, a write
    /// (0x10) starting there whose second word is not Password gets exception 03 (a wrong password).
    /// Requests for another unit id get no answer (as behind a gateway with no such device), unless the
    /// map says "unit any" (a meter on Ethernet answering every unit id). A write (0x06, 0x10) starting at a register of
    /// Unanswered is taken but not answered (a command after which the device reboots or switches to update mode), and so is a
    /// coil write (0x05) to a coil of Unanswered; one
    /// starting at a register of OnWrite then sets the holding registers given there (the state a command puts the device in).
    /// 0x6C also writes a device file of the map (open for writing, packets, close): the packets replace its bytes.
    /// A connection whose first frame starts with 0x14 0xF1 speaks SEAbus IP frames (0x14 0xF1, transaction id, length, unit
    /// id, PDU, CRC), answered in kind (0x27 in place of 0x14, the CRC over the frame); another one Modbus TCP. Seabus, when
    /// set, fixes the framing instead (true: SEAbus IP frames only, as at a device's SEAbus port; false: Modbus TCP only).
    /// </summary>
    public class ModbusDevice : IDisposable
    {
        public readonly Dictionary<ushort, ushort> HoldingRegisters = new Dictionary<ushort, ushort>();
        public readonly Dictionary<ushort, ushort> InputRegisters = new Dictionary<ushort, ushort>();
        public readonly Dictionary<ushort, bool> Coils = new Dictionary<ushort, bool>();
        public readonly Dictionary<ushort, bool> DiscreteInputs = new Dictionary<ushort, bool>();
        public byte[] StatusBytes = new byte[4];
        public byte[] SlaveIdData = new byte[0];
        public readonly List<byte[]> EventRecords = new List<byte[]>();
        public readonly List<string> DeviceIdentification = new List<string>();
        public readonly Dictionary<DateTime, float[]> DailyEnergy = new Dictionary<DateTime, float[]>();
        public readonly Dictionary<ushort, List<byte>> Files = new Dictionary<ushort, List<byte>>();
        public readonly HashSet<ushort> Unanswered = new HashSet<ushort>();
        public readonly Dictionary<ushort, List<ushort[]>> OnWrite = new Dictionary<ushort, List<ushort[]>>();
        public byte UnitId = 1;
        public bool AnyUnit;
        public bool? Seabus;
        public ushort Password;
        public bool WriteProtected;
        public ushort PasswordRegister;
        public ushort LastBlockRegister;
        public IPlessDevice IPless;

        private readonly TcpListener m_Listener;
        private readonly object m_Lock = new object();
        private readonly Dictionary<ushort, byte[]> m_OpenFiles = new Dictionary<ushort, byte[]>();
        private readonly Dictionary<ushort, List<byte>> m_WrittenFiles = new Dictionary<ushort, List<byte>>();

        public ModbusDevice(int port)
        {
            m_Listener = new TcpListener(IPAddress.Loopback, port);
        }

        public int Port { get { return ((IPEndPoint)m_Listener.LocalEndpoint).Port; } }

        /// <summary>
        /// Reads a map with one entry a line: "holding|input ADDRESS VALUE", "coil ADDRESS 0|1",
        /// "discrete ADDRESS 0|1", "status HEXBYTES" (the four status bytes after a 0x68 read),
        /// "slaveid HEXBYTES", "devid TEXT" (the next device identification object), "event HEXBYTES" (one event memory record), "unit ID|any",
        /// "daily YYYY-MM-DD VALUES" (a day's ten energy counters, channel 1 to 5 each tariff 1 and 2; data log 2 of function 0x64),
        /// "writeprotected 1|0" (WriteProtected), "password REGISTER VALUE" (PasswordRegister and Password),
        /// "file DEVICE STREAM HEXBYTES" (bytes added to the device file of that device and stream id, read by function 0x6C),
        /// "lastblock ADDRESS" (LastBlockRegister: a block write (0x10) there whose first word is its second less one, the last
        /// block of a transfer numbered from 0, is taken and not answered, as the device then stores what it was sent),
        /// "unanswered ADDRESS" (a holding register or coil whose write gets no answer), "onwrite ADDRESS REGISTER VALUE" (a write starting at
        /// ADDRESS sets holding REGISTER to VALUE), "ipless MAC IP ORDERNUMBER" (IPless: the IP-less query on UDP 17008 is answered
        /// with that MAC address (e.g. 08:00:06:01:02:03), IP address and order number), "seabus 1|0" (Seabus: SEAbus IP frames only or Modbus TCP only);
        /// '#' starts a comment.
        /// </summary>
        public void Load(TextReader map)
        {
            string line;
            while ((line = map.ReadLine()) != null)
            {
                string[] parts = line.Split('#')[0].Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                if (parts.Length < 2) continue;
                switch (parts[0].ToLowerInvariant())
                {
                    case "holding": HoldingRegisters[ushort.Parse(parts[1])] = ushort.Parse(parts[2]); break;
                    case "input": InputRegisters[ushort.Parse(parts[1])] = ushort.Parse(parts[2]); break;
                    case "coil": Coils[ushort.Parse(parts[1])] = parts[2] != "0"; break;
                    case "discrete": DiscreteInputs[ushort.Parse(parts[1])] = parts[2] != "0"; break;
                    case "status": for (int i = 1; i < parts.Length && i <= 4; i++) StatusBytes[i - 1] = Convert.ToByte(parts[i], 16); break;
                    case "unit": if (parts[1] == "any") AnyUnit = true; else UnitId = byte.Parse(parts[1]); break;
                    case "devid": DeviceIdentification.Add(string.Join(" ", parts, 1, parts.Length - 1)); break;
                    case "unanswered": Unanswered.Add(ushort.Parse(parts[1])); break;
                    case "onwrite":
                        if (!OnWrite.ContainsKey(ushort.Parse(parts[1]))) OnWrite[ushort.Parse(parts[1])] = new List<ushort[]>();
                        OnWrite[ushort.Parse(parts[1])].Add(new[] { ushort.Parse(parts[2]), ushort.Parse(parts[3]) });
                        break;
                    case "writeprotected": WriteProtected = parts[1] != "0"; break;
                    case "seabus": Seabus = parts[1] != "0"; break;
                    case "password": PasswordRegister = ushort.Parse(parts[1]); Password = ushort.Parse(parts[2]); break;
                    case "lastblock": LastBlockRegister = ushort.Parse(parts[1]); break;
                    case "ipless": IPless = new IPlessDevice { EthernetAddress = Array.ConvertAll(parts[1].Split(':', '-'), x => Convert.ToByte(x, 16)), IpAddress = IPAddress.Parse(parts[2]).GetAddressBytes(), OrderID = parts[3].PadRight(20) }; break;
                    case "slaveid":
                        SlaveIdData = new byte[parts.Length - 1];
                        for (int i = 1; i < parts.Length; i++) SlaveIdData[i - 1] = Convert.ToByte(parts[i], 16);
                        break;
                    case "event":
                        byte[] record = new byte[parts.Length - 1];
                        for (int i = 1; i < parts.Length; i++) record[i - 1] = Convert.ToByte(parts[i], 16);
                        EventRecords.Add(record);
                        break;
                    case "file":
                        ushort fileId = (ushort)(byte.Parse(parts[1]) << 8 | byte.Parse(parts[2]));
                        if (!Files.ContainsKey(fileId)) Files[fileId] = new List<byte>();
                        for (int i = 3; i < parts.Length; i++) Files[fileId].Add(Convert.ToByte(parts[i], 16));
                        break;
                    case "daily":
                        float[] energy = new float[10];
                        for (int i = 2; i < parts.Length && i < 12; i++) energy[i - 2] = float.Parse(parts[i], System.Globalization.CultureInfo.InvariantCulture);
                        DailyEnergy[DateTime.ParseExact(parts[1], "yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture)] = energy;
                        break;
                    default: throw new FormatException("Unknown map entry: " + line);
                }
            }
        }

        public void Start()
        {
            m_Listener.Start();
            IPless?.Start();
            new Thread(AcceptLoop) { IsBackground = true, Name = "ModbusDevice accept" }.Start();
        }

        public void Dispose()
        {
            m_Listener.Stop();
            IPless?.Dispose();
        }

        private void AcceptLoop()
        {
            try
            {
                while (true)
                {
                    TcpClient client = m_Listener.AcceptTcpClient();
                    new Thread(() => Serve(client)) { IsBackground = true, Name = "ModbusDevice client" }.Start();
                }
            }
            catch (SocketException) { }
            catch (ObjectDisposedException) { }
            catch (InvalidOperationException) { } // stopped before the loop reached its first accept
        }

        private void Serve(TcpClient client)
        {
            using (client)
            using (NetworkStream stream = client.GetStream())
            {
                byte[] header = new byte[7];
                bool? seabus = Seabus;
                try
                {
                    while (ReadFully(stream, header, 5))
                    {
                        // the unit id ends the header: byte 4 of a SEAbus IP frame, byte 6 of a Modbus TCP frame (whose byte 3, the
                        // protocol id's low byte, is 0 where a SEAbus frame's length is not, whatever its transaction id)
                        seabus = seabus ?? (header[0] == 0x14 && header[1] == 0xF1 && header[3] != 0);
                        int unit = seabus.Value ? 4 : 6;
                        if (!ReadFully(stream, header, unit + 1, 5)) break;
                        byte[] pdu = new byte[seabus.Value ? Math.Max(0, header[3] - 2) : header[4] * 256 + header[5] - 1];
                        if (!ReadFully(stream, pdu, pdu.Length) || seabus.Value && !ReadFully(stream, new byte[2], 2)) break;
                        if (header[unit] != UnitId && !AnyUnit || pdu.Length == 0) continue;
                        byte[] answer = Answer(pdu);
                        if (answer == null) continue;
                        byte[] adu = new byte[7 + answer.Length];
                        Array.Copy(header, adu, 4);
                        adu[4] = (byte)((answer.Length + 1) >> 8);
                        adu[5] = (byte)(answer.Length + 1);
                        adu[unit] = header[unit];
                        Array.Copy(answer, 0, adu, unit + 1, answer.Length);
                        if (seabus.Value)
                        {
                            adu[0] = 0x27;
                            adu[3] = (byte)(answer.Length + 2);
                            ushort crc = Crc(adu, adu.Length - 2);
                            adu[adu.Length - 2] = (byte)crc;
                            adu[adu.Length - 1] = (byte)(crc >> 8);
                        }
                        stream.Write(adu, 0, adu.Length);
                    }
                }
                catch (IOException) { }
            }
        }

        private static bool ReadFully(Stream stream, byte[] buffer, int count, int got = 0)
        {
            while (got < count)
            {
                int n = stream.Read(buffer, got, count - got);
                if (n == 0) return false;
                got += n;
            }
            return true;
        }

        /// <summary>
        /// The response PDU for a request PDU (null: none, for the last block of a transfer at LastBlockRegister).
        /// </summary>
        public byte[] Answer(byte[] pdu)
        {
            byte function = pdu[0];
            ushort address = pdu.Length >= 3 ? (ushort)(pdu[1] << 8 | pdu[2]) : (ushort)0;
            ushort count = pdu.Length >= 5 ? (ushort)(pdu[3] << 8 | pdu[4]) : (ushort)0;
            lock (m_Lock)
            {
                if (WriteProtected && (function == 0x05 || function == 0x06 || function == 0x10)) return Exception(function, 0x07);
                switch (function)
                {
                    case 0x01:
                        {
                            byte[] result = new byte[2 + (count + 7) / 8];
                            result[0] = function;
                            result[1] = (byte)(result.Length - 2);
                            for (int i = 0; i < count; i++)
                            {
                                bool value;
                                if (!Coils.TryGetValue((ushort)(address + i), out value)) return Exception(function, 0x02);
                                if (value) result[2 + i / 8] |= (byte)(1 << (i % 8));
                            }
                            return result;
                        }
                    case 0x03:
                    case 0x04:
                        {
                            Dictionary<ushort, ushort> registers = function == 0x03 ? HoldingRegisters : InputRegisters;
                            byte[] result = new byte[2 + 2 * count];
                            result[0] = function;
                            result[1] = (byte)(2 * count);
                            for (int i = 0; i < count; i++)
                            {
                                ushort value;
                                if (!registers.TryGetValue((ushort)(address + i), out value)) return Exception(function, 0x02);
                                result[2 + 2 * i] = (byte)(value >> 8);
                                result[3 + 2 * i] = (byte)value;
                            }
                            return result;
                        }
                    case 0x02:
                        {
                            byte[] result = new byte[2 + (count + 7) / 8];
                            result[0] = function;
                            result[1] = (byte)(result.Length - 2);
                            for (int i = 0; i < count; i++)
                            {
                                bool value;
                                if (!DiscreteInputs.TryGetValue((ushort)(address + i), out value)) return Exception(function, 0x02);
                                if (value) result[2 + i / 8] |= (byte)(1 << (i % 8));
                            }
                            return result;
                        }
                    case 0x68:
                        {
                            // the holding registers as 0x03 reads them, then the four status bytes
                            byte[] result = new byte[2 + 2 * count + 4];
                            result[0] = function;
                            result[1] = (byte)(result.Length - 2);
                            for (int i = 0; i < count; i++)
                            {
                                ushort value;
                                if (!HoldingRegisters.TryGetValue((ushort)(address + i), out value)) return Exception(function, 0x02);
                                result[2 + 2 * i] = (byte)(value >> 8);
                                result[3 + 2 * i] = (byte)value;
                            }
                            Array.Copy(StatusBytes, 0, result, 2 + 2 * count, 4);
                            return result;
                        }
                    case 0x05:
                        if (!Coils.ContainsKey(address)) return Exception(function, 0x02);
                        Coils[address] = pdu[3] == 0xFF;
                        return Unanswered.Contains(address) ? null : (byte[])pdu.Clone();
                    case 0x06:
                        if (!HoldingRegisters.ContainsKey(address)) return Exception(function, 0x02);
                        HoldingRegisters[address] = count;
                        return Written(address, (byte[])pdu.Clone());
                    case 0x10:
                        if (PasswordRegister != 0 && address == PasswordRegister && count >= 2 && (pdu[8] << 8 | pdu[9]) != Password) return Exception(function, 0x03);
                        for (int i = 0; i < count; i++)
                        {
                            if (!HoldingRegisters.ContainsKey((ushort)(address + i))) return Exception(function, 0x02);
                        }
                        for (int i = 0; i < count; i++)
                        {
                            HoldingRegisters[(ushort)(address + i)] = (ushort)(pdu[6 + 2 * i] << 8 | pdu[7 + 2 * i]);
                        }
                        if (LastBlockRegister != 0 && address == LastBlockRegister && count >= 2 && HoldingRegisters[address] + 1 == HoldingRegisters[(ushort)(address + 1)]) return null;
                        return Written(address, new byte[] { function, pdu[1], pdu[2], pdu[3], pdu[4] });
                    case 0x17:
                        {
                            // read start and count in pdu[1..4], write start, count and byte count in pdu[5..9], then the values
                            ushort writeAddress = (ushort)(pdu[5] << 8 | pdu[6]);
                            ushort writeCount = (ushort)(pdu[7] << 8 | pdu[8]);
                            for (int i = 0; i < writeCount; i++)
                            {
                                if (!HoldingRegisters.ContainsKey((ushort)(writeAddress + i))) return Exception(function, 0x02);
                            }
                            for (int i = 0; i < count; i++)
                            {
                                if (!HoldingRegisters.ContainsKey((ushort)(address + i))) return Exception(function, 0x02);
                            }
                            for (int i = 0; i < writeCount; i++)
                            {
                                HoldingRegisters[(ushort)(writeAddress + i)] = (ushort)(pdu[10 + 2 * i] << 8 | pdu[11 + 2 * i]);
                            }
                            byte[] result = new byte[2 + 2 * count];
                            result[0] = function;
                            result[1] = (byte)(2 * count);
                            for (int i = 0; i < count; i++)
                            {
                                result[2 + 2 * i] = (byte)(HoldingRegisters[(ushort)(address + i)] >> 8);
                                result[3 + 2 * i] = (byte)HoldingRegisters[(ushort)(address + i)];
                            }
                            return result;
                        }
                    case 0x11:
                        {
                            byte[] result = new byte[2 + SlaveIdData.Length];
                            result[0] = function;
                            result[1] = (byte)SlaveIdData.Length;
                            Array.Copy(SlaveIdData, 0, result, 2, SlaveIdData.Length);
                            return result;
                        }
                    case 0x2B:
                        {
                            // a device given no identification objects has no device identification (a 3WL's is in registers)
                            if (DeviceIdentification.Count == 0) return Exception(function, 0x01);
                            // MEI type, read device id code, conformity level, more follows, next object id, number of objects, then id, length, text each
                            int first = pdu.Length > 3 ? Math.Min((int)pdu[3], DeviceIdentification.Count) : 0;
                            List<byte> result = new List<byte> { function, 0x0E, pdu[2], 0x01, 0x00, 0x00, (byte)(DeviceIdentification.Count - first) };
                            for (int i = first; i < DeviceIdentification.Count; i++)
                            {
                                result.Add((byte)i);
                                result.Add((byte)DeviceIdentification[i].Length);
                                result.AddRange(System.Text.Encoding.ASCII.GetBytes(DeviceIdentification[i]));
                            }
                            return result.ToArray();
                        }
                    case 0x64:
                        if (pdu.Length > 2 && pdu[1] == 2)
                        {
                            // data log 2, the daily energy counters: request data id 0x10 (single days), counter data id,
                            // first day (day, month, year of the century), number of days; or data id 0 (the sum), counter
                            // data id, first and last day. Answer: byte count, data log, data id, then the single days
                            // (5 header bytes ending in their number, each day its record number and ten floats; 5 at
                            // most, none past today) or the sum (7 header bytes and ten floats).
                            DateTime first = new DateTime(2000 + pdu[6], pdu[5], pdu[4]);
                            List<byte> result = new List<byte> { function, 0, pdu[1], pdu[2] };
                            int days = pdu[2] == 0x10 ? Math.Min(Math.Min((int)pdu[7], 5), (DateTime.Today - first).Days + 1) : 1;
                            result.AddRange(pdu[2] == 0x10 ? new byte[] { pdu[3], pdu[4], pdu[5], pdu[6], (byte)days } : new byte[] { pdu[3], pdu[4], pdu[5], pdu[6], pdu[7], pdu[8], pdu[9] });
                            DateTime last = pdu[2] == 0x10 ? first : new DateTime(2000 + pdu[9], pdu[8], pdu[7]);
                            for (int day = 0; day < days; day++)
                            {
                                float[] sum = new float[10];
                                foreach (KeyValuePair<DateTime, float[]> entry in DailyEnergy)
                                {
                                    if (entry.Key < first.AddDays(day) || entry.Key > last.AddDays(day)) continue;
                                    for (int i = 0; i < 10; i++) sum[i] += entry.Value[i];
                                }
                                if (pdu[2] == 0x10) result.Add((byte)day);
                                foreach (float value in sum)
                                {
                                    byte[] bytes = BitConverter.GetBytes(value);
                                    Array.Reverse(bytes);
                                    result.AddRange(bytes);
                                }
                            }
                            result[1] = (byte)(result.Count - 2);
                            return result.ToArray();
                        }
                        {
                            // request: data log id, data id, object id (4 bytes), number of records;
                            // answer: byte count, the same seven bytes with the number sent, then per record its length (counting itself) and bytes,
                            // as many records as fit in one frame (a PDU of 253 bytes)
                            if (pdu.Length != 8) return Exception(function, 0x03);
                            int objectId = pdu[3] << 24 | pdu[4] << 16 | pdu[5] << 8 | pdu[6];
                            if (objectId > EventRecords.Count) return Exception(function, 0x02);
                            List<byte> result = new List<byte> { function, 0 };
                            result.AddRange(new[] { pdu[1], pdu[2], pdu[3], pdu[4], pdu[5], pdu[6], (byte)0 });
                            int sent = 0;
                            for (int i = objectId; i < EventRecords.Count && sent < pdu[7] && result.Count + EventRecords[i].Length + 1 <= 253; i++, sent++)
                            {
                                result.Add((byte)(EventRecords[i].Length + 1));
                                result.AddRange(EventRecords[i]);
                            }
                            result[8] = (byte)sent;
                            result[1] = (byte)(result.Count - 2);
                            return result.ToArray();
                        }
                    case 0x67:
                        {
                            byte[] check = (byte[])pdu.Clone();
                            check[check.Length - 2] = (byte)(Password >> 8);
                            check[check.Length - 1] = (byte)Password;
                            ushort crc = Crc(check, check.Length);
                            if (pdu[pdu.Length - 2] != (byte)crc || pdu[pdu.Length - 1] != (byte)(crc >> 8)) return Exception(function, 0x03);
                            for (int i = 0; i < count; i++)
                            {
                                if (!HoldingRegisters.ContainsKey((ushort)(address + i))) return Exception(function, 0x02);
                            }
                            for (int i = 0; i < count; i++)
                            {
                                HoldingRegisters[(ushort)(address + i)] = (ushort)(pdu[6 + 2 * i] << 8 | pdu[7 + 2 * i]);
                            }
                            return new byte[] { function, pdu[1], pdu[2], pdu[3], pdu[4] };
                        }
                    case 0x6C:
                        {
                            // opcode 01 opens the file (file type, device and stream id) for reading: file type, file id,
                            // size (4 bytes) and a transaction id; 02 reads a packet (transaction id, packet number):
                            // transaction id, packet number, its size and bytes; 05 closes the transaction
                            ushort transaction = pdu.Length >= 4 ? (ushort)(pdu[2] << 8 | pdu[3]) : (ushort)0;
                            byte[] file;
                            switch (pdu[1])
                            {
                                case 0x01:
                                    List<byte> content;
                                    if (pdu.Length < 6 || !Files.TryGetValue((ushort)(pdu[4] << 8 | pdu[5]), out content)) return Exception(function, 0x02);
                                    transaction = (ushort)(m_OpenFiles.Count + 1);
                                    m_OpenFiles[transaction] = content.ToArray();
                                    return new byte[] { function, 0x01, pdu[2], pdu[3], pdu[4], pdu[5], (byte)(content.Count >> 24), (byte)(content.Count >> 16), (byte)(content.Count >> 8), (byte)content.Count, (byte)(transaction >> 8), (byte)transaction };
                                case 0x02:
                                    if (pdu.Length < 8 || !m_OpenFiles.TryGetValue(transaction, out file)) return Exception(function, 0x02);
                                    int packet = pdu[4] << 24 | pdu[5] << 16 | pdu[6] << 8 | pdu[7];
                                    int size = Math.Max(0, Math.Min(240, file.Length - 240 * packet));
                                    List<byte> result = new List<byte> { function, 0x02, pdu[2], pdu[3], pdu[4], pdu[5], pdu[6], pdu[7], (byte)size };
                                    for (int i = 0; i < size; i++) result.Add(file[240 * packet + i]);
                                    return result.ToArray();
                                case 0x03:
                                    // opens a file of the map for writing (file type, device and stream id, size): file type, file id, transaction id
                                    List<byte> target;
                                    if (pdu.Length < 10 || !Files.TryGetValue((ushort)(pdu[4] << 8 | pdu[5]), out target)) return Exception(function, 0x02);
                                    target.Clear();
                                    transaction = (ushort)(0x8000 + m_WrittenFiles.Count + 1);
                                    m_WrittenFiles[transaction] = target;
                                    return new byte[] { function, 0x03, pdu[2], pdu[3], pdu[4], pdu[5], (byte)(transaction >> 8), (byte)transaction };
                                case 0x04:
                                    // a packet (transaction id, packet number, size, bytes), added to the file: transaction id, packet number
                                    List<byte> written;
                                    if (pdu.Length < 9 || pdu.Length < 9 + pdu[8] || !m_WrittenFiles.TryGetValue(transaction, out written)) return Exception(function, 0x02);
                                    for (int i = 0; i < pdu[8]; i++) written.Add(pdu[9 + i]);
                                    return new byte[] { function, 0x04, pdu[2], pdu[3], pdu[4], pdu[5], pdu[6], pdu[7] };
                                case 0x05:
                                    if (!m_OpenFiles.Remove(transaction) && !m_WrittenFiles.Remove(transaction)) return Exception(function, 0x02);
                                    return new byte[] { function, 0x05, pdu[2], pdu[3] };
                                default:
                                    return Exception(function, 0x01);
                            }
                        }
                    default:
                        return Exception(function, 0x01);
                }
            }
        }

        /// <summary>
        /// The answer to a write starting at the address, after the state it sets (null: none).
        /// </summary>
        private byte[] Written(ushort address, byte[] answer)
        {
            List<ushort[]> effects;
            if (OnWrite.TryGetValue(address, out effects)) foreach (ushort[] effect in effects) HoldingRegisters[effect[0]] = effect[1];
            return Unanswered.Contains(address) ? null : answer;
        }

        /// <summary>
        /// The Modbus CRC-16 of the first length bytes (sent low byte first).
        /// </summary>
        private static ushort Crc(byte[] data, int length)
        {
            ushort crc = 0xFFFF;
            for (int i = 0; i < length; i++)
            {
                crc ^= data[i];
                for (int bit = 0; bit < 8; bit++) crc = (crc & 1) != 0 ? (ushort)((crc >> 1) ^ 0xA001) : (ushort)(crc >> 1);
            }
            return crc;
        }

        private static byte[] Exception(byte function, byte code)
        {
            return new byte[] { (byte)(function | 0x80), code };
        }
    }
}
