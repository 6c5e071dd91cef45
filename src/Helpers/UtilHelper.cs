/*
 * Static helpers shared across the program. They choose and release the device link from the user
 * configuration, pack dates and 16-bit numbers into big-endian or BCD bytes, compute the CRC-16
 * that frames carry low byte first, and use reflection to clear event handlers or set properties
 * by name. A second group handles recorded data: LoadData reads a tab-separated file,
 * AnalyseChannels turns each row into one ChannelModel per column, and GetDicChannelData or
 * GetDicChannelDataSm group and renumber those readings by channel. GetDataString then writes them
 * back in the layout LoadData reads. The UserConfigHelper<UserConfig> singleton is the shared
 * state read throughout, for comm type and port, display unit, sampling interval and data folder.
 * A colour palette is kept as JSON in colors.txt beside the executable and is created at random on
 * first use.
 */
using IXVEVAN.Comm;
using IXVEVAN.Exceptions;
using IXVEVAN.Models.CommModels;
using IXVEVAN.Models.ViewModels;
using log4net;
using Newtonsoft.Json;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using IXVEVAN.Configs;
using System.IO.Ports;
using System.IO;

namespace IXVEVAN.Helpers
{
    public class UtilHelper
    {
        public static bool bDeviceUnit = false;

        /// <summary>
        /// The configured comm type chooses the link. Type 1 is USB. Type 2 is serial, but if the
        /// saved port name is empty or not among the current port names, USB is used instead. Any
        /// other type throws.
        /// </summary>
        public static IComm Device
        {
            get
            {
                // The config is read on every access and nothing is cached here, so a changed
                // CommType or Com applies to the next read; Device, DestroyComm and IsDeviceReady
                // all see the current choice.
                var val = UserConfigHelper<UserConfig>.Instance.Comm.CommType;
                switch (val)
                {
                    case 2:
                        // Port names are enumerated fresh each time, so a configured serial port
                        // that has disappeared makes the next read fall back to USB.
                        var commList = GetCommList();
                        var commCom = UserConfigHelper<UserConfig>.Instance.Comm.Com;
                        if (string.IsNullOrEmpty(commCom) || !commList.Contains(commCom))
                        {
                            return CommFactory<USB>.Instance;
                        }
                        return CommFactory<SPort>.Instance;
                    case 1:
                        return CommFactory<USB>.Instance;
                    default:
                        throw new CustomException(MultiLang.MultiLangGloble.GetString("Exception_Message_InvalidCommType"));
                }
            }
            // Assignments are discarded; reading Device always recomputes the link from the
            // config.
            set { }
        }

        /// <summary>
        /// Releases the link that Device would return now, by repeating the same type and port
        /// rules and calling DestroyComm on that factory. The null guard itself runs the Device
        /// getter, so an invalid CommType throws there before the switch is reached.
        /// </summary>
        public static void DestroyComm()
        {
            if (Device==null) return;
            var val = UserConfigHelper<UserConfig>.Instance.Comm.CommType;
            switch (val)
            {
                case 2:
                    var commList = GetCommList();
                    var commCom = UserConfigHelper<UserConfig>.Instance.Comm.Com;
                    if (string.IsNullOrEmpty(commCom) || !commList.Contains(commCom))
                    {
                        CommFactory<USB>.DestroyComm();
                    }
                    else
                    {
                        CommFactory<SPort>.DestroyComm();
                    }
                    break;
                case 1:
                    CommFactory<USB>.DestroyComm();
                    break;
                default:
                    throw new CustomException(MultiLang.MultiLangGloble.GetString("Exception_Message_InvalidCommType"));
            }
        }

        /// <summary>
        /// Normalises the base directory so it uses backslashes and ends with exactly one: C:/App/
        /// and C:\App both become C:\App\, which lets callers append a file name directly or
        /// through Path.Combine.
        /// </summary>
        public static string GetCurrentDirectory()
        {
            var dir = AppDomain.CurrentDomain.BaseDirectory;
            dir = dir.Replace(@"/", @"\").TrimEnd(new[] { '\\' }) + "\\";
            return dir;
        }

        /// <summary>
        /// Lists the serial port names present at this moment; Device and DestroyComm check the
        /// configured port against this list.
        /// </summary>
        public static List<string> GetCommList()
        {
            return SerialPort.GetPortNames().ToList();
        }

        /// <summary>
        /// Packs a timestamp into seven packed-BCD bytes by formatting it as fourteen digits and
        /// parsing each pair as hex through GetBcdByte. Example: 2024-03-05 14:07:09 gives
        /// "20240305140709" and the bytes 0x20 0x24 0x03 0x05 0x14 0x07 0x09, with the year taking
        /// two bytes.
        /// </summary>
        public static List<byte> GetBcdDate(DateTime dt)
        {
            var strDt = dt.ToString("yyyyMMddHHmmss");
            var list = new List<byte>();
            list.Add(GetBcdByte(strDt.Substring(0, 2)));
            list.Add(GetBcdByte(strDt.Substring(2, 2)));
            list.Add(GetBcdByte(strDt.Substring(4, 2)));
            list.Add(GetBcdByte(strDt.Substring(6, 2)));
            list.Add(GetBcdByte(strDt.Substring(8, 2)));
            list.Add(GetBcdByte(strDt.Substring(10, 2)));
            list.Add(GetBcdByte(strDt.Substring(12, 2)));
            return list;
        }

        /// <summary>
        /// Binary date layout of 8 bytes: two year bytes big-endian, then month, day, hour, minute
        /// and second as plain binary values, not BCD, and a zero pad byte.
        /// </summary>
        public static List<byte> GetDateBytes(DateTime dt)
        {
            var list = new List<byte>();
            // Example: year 2024 is 0x07E8; BitConverter yields E8 07 on a little-endian host, and
            // the reversal below puts it out as 07 E8.
            var bytesY = BitConverter.GetBytes((UInt16)dt.Year);
            if (BitConverter.IsLittleEndian)
                bytesY = bytesY.Reverse().ToArray();
            list.AddRange(bytesY);
            // Month through second fit in a byte as plain binary, e.g. 14:07:09 gives 0x0E 0x07
            // 0x09.
            list.Add((byte) dt.Month);
            list.Add((byte) dt.Day);
            list.Add((byte) dt.Hour);
            list.Add((byte) dt.Minute);
            list.Add((byte) dt.Second);
            list.Add(0x00);
            return list;
        }

        /// <summary>
        /// Parses the text as hexadecimal, so two decimal digits come out as their packed BCD byte:
        /// "59" gives 0x59. Non-hex characters throw FormatException, and a value above 0xFF such
        /// as "100" throws OverflowException.
        /// </summary>
        public static byte GetBcdByte(string str)
        {
            return Convert.ToByte(str, 16);
        }

        /// <summary>
        /// Reverses GetBcdByte: BitConverter.ToString renders the byte as two hex digits, and those
        /// digits are read as a decimal number, so 0x59 gives 59. A byte with a nibble above 9,
        /// such as 0x5A, renders as "5A" and makes Convert.ToInt32 throw FormatException.
        /// </summary>
        public static int BcdByteToInt(byte b)
        {
            var s = BitConverter.ToString(new[] { b }, 0);
            return Convert.ToInt32(s);
        }

        /// <summary>
        /// Computes the reflected CRC-16 with polynomial 0xA001 and start value 0xFFFF, the
        /// CRC-16/MODBUS form, taking each byte's bits least significant first. The result comes
        /// back low byte first, so a CRC of 0x1234 is returned as { 0x34, 0x12 }, the order
        /// CheckCrc compares against. An empty array yields { 0x00, 0x00 } rather than the start
        /// value.
        /// </summary>
        public static byte[] CRC16(byte[] data)
        {
            int len = data.Length;
            if (len > 0)
            {
                ushort crc = 0xFFFF;

                for (int i = 0; i < len; i++)
                {
                    // Each data byte is folded into the low byte of the register before its eight
                    // shift steps.
                    crc = (ushort)(crc ^ (data[i]));
                    for (int j = 0; j < 8; j++)
                    {
                        // One step per bit: shift right, and when the bit shifted out was 1, XOR
                        // in the reflected polynomial.
                        crc = (crc & 1) != 0 ? (ushort)((crc >> 1) ^ 0xA001) : (ushort)(crc >> 1);
                    }
                }
                byte hi = (byte)((crc & 0xFF00) >> 8);  //高位置
                byte lo = (byte)(crc & 0x00FF);         //低位置
                return new byte[] { lo, hi };
            }
            return new byte[2];
        }

        /// <summary>
        /// Reads hex text as a signed 16-bit value in two's complement: "7FFF" gives 32767 and
        /// "FFFF" gives -1, while more than four significant hex digits overflow.
        /// </summary>
        public static short StringToInt16(string str)
        {
            return Convert.ToInt16(str, 16);
        }

        /// <summary>
        /// Reads two bytes as a big-endian signed value: { 0xFF, 0xFE } gives -2 and { 0x01, 0x00 }
        /// gives 256. Reverse().ToArray() builds a new array, so the caller's bytes keep their
        /// order. Pass exactly two bytes, because with a longer array the reversal makes it read
        /// the last two.
        /// </summary>
        public static short BytesToInt16(byte[] bs)
        {
            if (BitConverter.IsLittleEndian)
                bs = bs.Reverse().ToArray();
            return BitConverter.ToInt16(bs, 0);
        }

        /// <summary>
        /// Unsigned counterpart of BytesToInt16 with the same big-endian rule: { 0x07, 0xE8 } gives
        /// 2024.
        /// </summary>
        public static UInt16 BytesToUInt16(byte[] bs)
        {
            if (BitConverter.IsLittleEndian)
                bs = bs.Reverse().ToArray();
            return BitConverter.ToUInt16(bs, 0);
        }

        /// <summary>
        /// Inverse of BytesToInt16, producing big-endian order: -2 gives { 0xFF, 0xFE }.
        /// </summary>
        public static List<byte> Int16ToBytes(short val)
        {
            var bs = BitConverter.GetBytes(val);
            if (BitConverter.IsLittleEndian)
                bs = bs.Reverse().ToArray();
            return bs.ToList();
        }

        /// <summary>
        /// Inverse of BytesToUInt16: 2024 gives { 0x07, 0xE8 }, the same layout GetDateBytes uses
        /// for the year.
        /// </summary>
        public static List<byte> UInt16ToBytes(UInt16 val)
        {
            var bs = BitConverter.GetBytes(val);
            if (BitConverter.IsLittleEndian)
                bs = bs.Reverse().ToArray();
            return bs.ToList();
        }

        /// <summary>
        /// Compares length first, then element by element, and stops at the first difference. Two
        /// empty arrays are equal, and a null argument throws when its Length is read.
        /// </summary>
        public static bool BytesEquals(byte[] bs1, byte[] bs2)
        {
            if (bs1.Length != bs2.Length)
            {
                return false;
            }
            for (var i = 0; i < bs1.Length; i++)
            {
                if (bs1[i] == bs2[i])
                {
                    continue;
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// True when crc holds the CRC16 of bs in the low-byte-first order CRC16 returns; a pair
        /// given high byte first fails the check.
        /// </summary>
        public static bool CheckCrc(byte[] bs, byte[] crc)
        {
            return BytesEquals(CRC16(bs), crc);
        }

        /// <summary>
        /// Reports readiness without throwing: an invalid CommType raised by the Device getter, or
        /// any error while reading IsConnected, becomes false.
        /// </summary>
        public static bool IsDeviceReady()
        {
            try
            {
                var comm = Device;
                if (!comm.IsConnected) return false;
                return true;
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        /// <summary>
        /// Detaches handlers by reflection. For each instance event of the object's runtime type,
        /// it looks for a field with the event's name on the declaring type and sets that field to
        /// null, which drops every subscriber at once. This works for field-like events, whose
        /// delegate sits in a field of that name; events with explicit add and remove accessors
        /// have no such field and are passed over. With an empty eventName every such event is
        /// cleared; otherwise only the first event with that exact name is cleared, and the loop
        /// then stops.
        /// </summary>
        public static void ClearAllEvents(object objectHasEvents, string eventName = "")
        {
            // A null target is reported as a localised CustomException rather than a
            // NullReferenceException.
            if (objectHasEvents == null)
                throw new CustomException(MultiLang.MultiLangGloble.GetString("Text_EmptyObject"));

            var evtInfs = objectHasEvents.GetType().GetEvents(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (evtInfs == null || evtInfs.Length < 1) return;

            for (int i = 0; i < evtInfs.Length; i++)
            {
                var evtInf = evtInfs[i];
                var evtFld = evtInf.DeclaringType.GetField(evtInf.Name,
                       BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                // Events with no matching field cannot be cleared this way and are skipped.
                if (evtFld == null) continue;
                if (string.IsNullOrEmpty(eventName))
                    evtFld.SetValue(objectHasEvents, null);//移除所有事件
                else if (evtInf.Name == eventName)
                {
                    if (evtFld != null)
                    {
                        evtFld.SetValue(objectHasEvents, null);//移除指定名称的事件
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// Returns a value in [min, max) with max exclusive, so the defaults give 0 to 9999. Each
        /// call builds a new Random seeded from a fresh Guid's hash, so each call gets its own seed
        /// instead of a clock-based one. A min greater than max makes Random.Next throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        public static int GetRandom(int min = 0,int max=10000)
        {
            int i = Guid.NewGuid().GetHashCode();
            Random random = new Random(i);
            return random.Next(min, max);
        }

        /// <summary>
        /// Removes leading 0x00 bytes from the list in place, so the caller sees the change: { 0,
        /// 0, 5, 0 } becomes { 5, 0 }, and a list of only zeros becomes empty. Null or empty input
        /// is left as it is.
        /// </summary>
        public static void TrimLeftByteArray(List<byte> src)
        {
            if (src == null || src.Count == 0)
                return;

            while (true)
            {
                if (src.Count == 0) return;
                if (src[0] == 0x00)
                    src.RemoveAt(0);
                else
                    break;
            }
        }

        /// <summary>
        /// Removes b (by default the zero padding) from both ends, always from the front before the
        /// back. Works on a copy, so the source is untouched.
        /// </summary>
        public static IEnumerable<byte> TrimBytes(IEnumerable<byte> bs, byte b = 0x00)
        {
            // One byte is removed per pass: { 0, 0, 7, 0 } loses both leading zeros and then the
            // trailing one, leaving { 7 }, and a sequence made only of b ends empty.
            var src = bs.ToList();
            while (src.Any())
            {
                var first = src.First();
                var last = src.Last();
                bool hasTrimed = false;
                if (first == b)
                {
                    src.RemoveAt(0);
                    hasTrimed = true;
                }
                else if (last == b)
                {
                    src.RemoveAt(src.Count - 1);
                    hasTrimed = true;
                }
                if (!hasTrimed)
                {
                    break;
                }
            }
            return src;
        }

        /// <summary>
        /// True when every byte equals InstructionSet.InvalidByte, so a reply made only of that
        /// byte counts as invalid. An empty sequence also returns true, and any other byte returns
        /// false at once.
        /// </summary>
        public static bool IsInvalidBytes(IEnumerable<byte> bs)
        {
            foreach (var b in bs)
            {
                if (b != InstructionSet.InvalidByte) return false;
            }
            return true;
        }

        /// <summary>
        /// Loads the palette saved in colors.txt. When the file is absent or cannot be read or
        /// parsed, it builds cnt distinct random colours, appends Transparent and writes them to
        /// the file, so later calls and SaveColors share one palette. A saved file is returned as
        /// it is, whatever its length, so cnt only matters when a palette is generated; a generated
        /// palette holds cnt + 1 entries.
        /// </summary>
        public static List<System.Windows.Media.Color> GetColorList(int cnt= 128)
        {
            var filename = Path.Combine(GetCurrentDirectory(), "colors.txt");
            try
            {
                if (File.Exists(filename))
                {
                    var colorFileStream = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                    var r = new StreamReader(colorFileStream);
                    var json = r.ReadToEnd();
                    r.Close();
                    r.Dispose();
                    colorFileStream.Close();
                    colorFileStream.Dispose();
                    // The file holds a JSON array of System.Windows.Media.Color, the same format
                    // that SaveColors and the generation branch below write.
                    var list = JsonConvert.DeserializeObject<List<System.Windows.Media.Color>>(json);
                    return list;
                }
            }
            catch
            {
            }
            List<System.Windows.Media.Color> colorList = new List<System.Windows.Media.Color>();
            while (colorList.Count < cnt)
            {
                // GetRandom(255, 10000) yields 255 to 9999, and the byte cast keeps only the low
                // eight bits, so each component can take any value from 0 to 255: 300 becomes 44
                // and 511 becomes 255.
                byte r = (byte)UtilHelper.GetRandom(255, 10000);
                byte g = (byte)UtilHelper.GetRandom(255, 10000);
                byte b = (byte)UtilHelper.GetRandom(255, 10000);
                var color = System.Windows.Media.Color.FromRgb(r, g, b);
                // A colour already in the list is drawn again, so the loop ends only after cnt
                // distinct RGB triples have been found.
                if (colorList.Any(x => x.R == r && x.G == g && x.B == b))
                    continue;
                colorList.Add(color);
            }
            // Transparent is added after the loop, outside the uniqueness check, as the last
            // entry.
            colorList.Add(System.Windows.Media.Colors.Transparent);
            var colorJson = JsonConvert.SerializeObject(colorList);
            var path = Path.Combine(GetCurrentDirectory(), "colors.txt");
            // FileMode.Create truncates any older colors.txt, including one that failed to parse.
            var fileStream = new FileStream(path, FileMode.Create, FileAccess.Write, FileShare.ReadWrite);
            var sw = new StreamWriter(fileStream);
            sw.Write(colorJson);
            sw.Close();
            sw.Dispose();
            fileStream.Close();
            fileStream.Dispose();
            return colorList;
        }

        /// <summary>
        /// Overwrites colors.txt with the given palette in the JSON form GetColorList reads back,
        /// so the next GetColorList returns exactly this list.
        /// </summary>
        public static void SaveColors(List<System.Windows.Media.Color> colors)
        {
            var colorJson = JsonConvert.SerializeObject(colors);
            var path = Path.Combine(GetCurrentDirectory(), "colors.txt");
            var fileStream = new FileStream(path, FileMode.Create, FileAccess.Write, FileShare.ReadWrite);
            var sw = new StreamWriter(fileStream);
            sw.Write(colorJson);
            sw.Close();
            sw.Dispose();
            fileStream.Close();
            fileStream.Dispose();
        }

        /// <summary>
        /// Builds the text lines of a tab-separated export. The first line holds fendu and unit,
        /// and the header holds localised number, date and time captions followed by one chN
        /// caption per dictionary key. Then comes one row per reading index. Rows stop at the
        /// shortest non-empty channel, timestamps come from the highest non-empty channel id, and
        /// values are written with two decimals. Every line ends in a tab, which AnalyseChannels
        /// reads back as a trailing empty cell.
        /// </summary>
        public static List<string> GetDataString(Dictionary<int, List<ChannelModel>> dic, string fendu, string unit)
        {
            var list = new List<string>();
            list.Add($"{fendu}\t{unit}\t");
            var sHeader = $"{MultiLang.MultiLangGloble.GetString("Enum_TimeLineTypes_Number")}\t";
            sHeader += $"{MultiLang.MultiLangGloble.GetString("Enum_TimeLineTypes_Date")}\t";
            sHeader += $"{MultiLang.MultiLangGloble.GetString("Enum_TimeLineTypes_Time")}\t";
            foreach (var chid in dic.Keys)
            {
                sHeader += "ch" + chid + "\t";
            }
            list.Add(sHeader);

            // Only channels holding readings count; if every list is empty, Max throws
            // InvalidOperationException.
            var chids = dic.Where(x => x.Value.Count > 0).Select(x => x.Key).ToList();
            int maxChid = chids.Max();
            var datas = dic.Values.Where(x => x.Count > 0).ToList();
            // Each list's largest Number equals its length once GetDicChannelData has renumbered
            // it 1..count, so minCnt is the length of the shortest non-empty channel: lists of 10,
            // 8 and 12 readings give 8 rows.
            var minCnt = datas.Select(x => x.Max(y => y.Number)).Min();
            // Starting at DateTime's default value, year 1, puts the first row outside the window
            // below, so that row takes its reading's own time.
            DateTime lastDt = default(DateTime);
            for (var i = 0; i < minCnt; i++)
            {
                var line = $"{i}\t";
                var d = dic[maxChid][i];
                var cfg = UserConfigHelper<UserConfig>.Instance.Measure;
                var sp = d.DateTime - lastDt;
                // Interval is divided by 1000 to give the step in seconds, e.g. 5000 gives 5.
                var intervalSec = cfg.Interval / 1000;
                // A reading within 6 s plus one interval of the previous printed time is treated
                // as on schedule, and the printed time advances by exactly one interval; otherwise
                // the printed time resynchronises to the reading. With a 5 s interval the window
                // is ±11 s: after 10:00:00, a reading at 10:00:06 prints 10:00:05, while one at
                // 10:00:30 prints 10:00:30.
                if (sp.TotalSeconds < 6 + intervalSec && sp.TotalSeconds > -6 - intervalSec)
                {
                    lastDt = lastDt.AddSeconds(intervalSec);
                }
                else
                {
                    lastDt = d.DateTime;
                }
                line += lastDt.ToString("yyyy-MM-dd") + "\t";
                line += lastDt.ToString("HH:mm:ss") + "\t";
                // Columns run over ids 1 to maxChid by index, so every id in that range must be a
                // key of dic, or the indexer throws KeyNotFoundException; GetDicChannelData
                // produces such contiguous keys.
                for (int j = 1; j<=maxChid; j++)
                {
                    // A channel without a reading in this row, such as one dropped for holding only
                    // marker values, prints as a blank cell.
                    if (dic[j].Count <= i)
                    {
                        line += "\t";
                        continue;
                    }
                    d = dic[j][i];
                    var sd = "";
                    // Two specific values print as empty cells: 3631.82 when the device unit
                    // setting is 3, and any value whose tenfold is 19999, that is 1999.9. Every
                    // other value is rounded to two decimals.
                    if (d.Value == 3631.82m && UserConfigHelper<UserConfig>.Instance.Device.Unit == 3)
                        sd = "";
                    else if(d.Value*10 != 19999)
                        sd = d.Value.ToString("F2");
                    line += sd + "\t";
                }
                list.Add(line);
            }
            return list;
        }

        /// <summary>
        /// Groups a model's readings into one list per channel id, from 1 to the highest id
        /// present, so the keys are contiguous and ids with no readings get empty lists. Each list
        /// is then sorted by Number and renumbered 1..count. The ChannelModel objects are shared
        /// with model.DataList, so their Number changes there too. Example: Numbers 3, 1, 7 on one
        /// channel become 1, 2, 3 in that order. An empty DataList makes Max throw.
        /// </summary>
        public static Dictionary<int, List<ChannelModel>> GetDicChannelData(CurrentDataModel model)
        {
            Dictionary<int, List<ChannelModel>> ls = new Dictionary<int, List<ChannelModel>>();
            var chid = model.DataList.Select(x => x.ChannelId).Max();
            for (int i = 1; i <= chid; i++)
            {
                var list = model.DataList.Where(x => x.ChannelId == i).ToList();
                ls.Add(i, list);
            }
            // ls.Keys.Max() equals chid here, since every id from 1 to chid was added above.
            for (var i=1;i<=ls.Keys.Max();i++)
            {
                var cnt = ls[i].Count;
                ls[i] = ls[i].OrderBy(x => x.Number).ToList();
                for (int j = 0; j < cnt; j++)
                {
                    ls[i][j].Number = j + 1;
                }
            }
            return ls;
        }

        /// <summary>
        /// Keeps a channel only if it has readings and none of them equals
        /// InstructionSet.Invalid_Decimal. Because AnalyseChannels stores blank or non-numeric
        /// cells as that value, a channel with even one gap is left out. Unlike the keys from
        /// GetDicChannelData, the kept ids can have gaps.
        /// </summary>
        public static Dictionary<int, List<ChannelModel>> GetDicChannelDataSm(CurrentDataModel model)
        {
            Dictionary<int, List<ChannelModel>> ls = new Dictionary<int, List<ChannelModel>>();
            var chid = model.DataList.Select(x => x.ChannelId).Max();
            List<int> chids = new List<int>();
            for (int i = 1; i <= chid; i++)
            {
                var list = model.DataList.Where(x => x.ChannelId == i).ToList();
                var temp = list.Where(x => x.Value == InstructionSet.Invalid_Decimal).ToList();
                if (list.Count > 0 && temp.Count == 0)
                { 
                    ls.Add(i, list);
                    chids.Add(i);
                }
            }
            // Walks the kept ids in ascending order by index, sorting and renumbering each list
            // 1..count as GetDicChannelData does, and leaves after the last index. When no channel
            // qualifies, chids is empty and chids[0] throws ArgumentOutOfRangeException.
            for (int i = 0; ;)
            {
                var chId = chids[i];
                List<ChannelModel> models;
                ls.TryGetValue(chId, out models);
                if (models.Count == 0)
                {
                    ls.Remove(chId);
                    i++;
                    continue;
                }
                var cnt = ls[chId].Count;
                ls[chId] = ls[chId].OrderBy(x => x.Number).ToList();
                for (int j = 0; j < cnt; j++)
                {
                    ls[chId][j].Number = j + 1;
                }
                if (i >= chids.Count - 1) break;
                i++;
            }
            return ls;
        }

        /// <summary>
        /// 加载数据
        /// </summary>
        /// <param name="filename"></param>
        /// <returns></returns>
        public static CurrentDataModel LoadData(string filename)
        {
            // Reads lines until the first empty line or the end of the file, so a blank line
            // truncates the data there. Encoding.Default is the platform's default encoding, which
            // must match the file for the °C and °F suffixes to compare equal.
            List<string> lines = new List<string>();
            FileStream sf = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            StreamReader sr = new StreamReader(sf, Encoding.Default);
            var line = sr.ReadLine();
            while (!string.IsNullOrEmpty(line))
            {
                lines.Add(line);
                line = sr.ReadLine();
            }
            sf.Close();
            sf.Dispose();
            // Fewer than three lines means no data row after the two heading lines.
            if (lines == null || lines.Count < 3) return null;//如果解析出来数据不对，则返回空
            line = lines[0];
            // The first line has the layout of GetDataString's first line, a device-type field and
            // a unit field separated by a tab. Empty fields are dropped, so at least two non-empty
            // fields are needed.
            var ls = line.Split(new[] { "\t" }, StringSplitOptions.RemoveEmptyEntries).ToList();
            var s = ls[0];
            // Only the last two characters of the first field are used, with a leading '-'
            // dropped: "T-5" gives "-5" and device type 5, and "A12" gives 12. A field shorter
            // than two characters throws, and non-digits make int.Parse throw FormatException.
            s = s.Substring(s.Length - 2);
            if (s.StartsWith("-"))
                s = s.Substring(1);
            var deviceType = int.Parse(s);//读取设备类型
            s = ls[1];
            s = s.Substring(s.Length - 2);
            int unitType = (int)Enums.UnitTypes.C;
            // The unit field's last two characters are either '-' plus a digit, parsed as the unit
            // type ("U-2" gives 2), or the text °C or °F; any other ending keeps Celsius.
            if (s.StartsWith("-"))
            {
                s = s.Substring(1);
                unitType = int.Parse(s);
            }
            else
            {
                if (s == "°C")
                {
                    unitType = (int)Enums.UnitTypes.C;
                }
                else if (s == "°F")
                {
                    unitType = (int)Enums.UnitTypes.F;
                }
            }
            var model = new CurrentDataModel()
            {
                DeviceType = deviceType,
                UnitType = unitType,
            };
            // Drops the two heading lines so AnalyseChannels sees only data rows. model.UnitType
            // is already set here because AnalyseChannels converts values according to it.
            lines.RemoveRange(0, 2);
            model.DataList = AnalyseChannels(lines, model);
            return model;
        }

        /// <summary>
        /// 分析数据
        /// </summary>
        /// <param name="lines"></param>
        /// <param name="model"></param>
        /// <returns></returns>
        public static List<ChannelModel> AnalyseChannels(List<string> lines, CurrentDataModel model)
        {
            // Turns each data row into one ChannelModel per cell after the first three columns.
            // Channels are numbered by column position from 1, and all cells of a row get the same
            // Number and timestamp. Empty or non-numeric cells become
            // InstructionSet.Invalid_Decimal. Values are converted between Celsius and Fahrenheit
            // when the file's unit differs from the device's configured unit, and channels left
            // holding nothing but Invalid_Decimal are removed at the end.
            List<ChannelModel> ls = new List<ChannelModel>();
            int num = 1;
            foreach (var line in lines)
            {
                try
                {
                    // Splitting keeps empty entries so blank cells stay in their column. Column 0,
                    // the row index, is ignored, and columns 1 and 2 are joined into the
                    // timestamp, which is parsed with the current culture.
                    var ss = line.Split(new[] { "\t" }, StringSplitOptions.None).ToList();
                    var sDateTime = ss[1] + " " + ss[2];
                    var dtTime = DateTime.Parse(sDateTime);
                    ss.RemoveRange(0, 3);
                    // A row with no values at all is skipped without using up a Number, so Numbers
                    // stay consecutive over the kept rows.
                    if (ss.All(x => x.ToUpper() == "")) continue;//过滤无效数据行
                    short channelId = 1;
                    var device = UserConfigHelper<UserConfig>.Instance.Device;
                    foreach (var s in ss)
                    {
                        var val = InstructionSet.Invalid_Decimal;
                        if (s.ToUpper() != "")
                        {
                            var tempVal = 0m;
                            if (decimal.TryParse(s, out tempVal))
                            {
                                val = tempVal;
                                // Example: a file in °C read with the device set to °F turns 25
                                // into 77, and the reverse case turns 77 into 25. Cells left as
                                // Invalid_Decimal are never converted.
                                if (model.UnitType == (int)Enums.UnitTypes.C && device.Unit == (int)Enums.UnitTypes.F)
                                {
                                    val = val * 1.8m + 32;
                                }
                                else if (model.UnitType == (int)Enums.UnitTypes.F && device.Unit == (int)Enums.UnitTypes.C)
                                {
                                    val = (val - 32) / 1.8m;
                                }
                            }
                        }//排除非数字类型
                        ls.Add(new ChannelModel()
                        {
                            ChannelId = channelId++,
                            Number = num,
                            DateTime = dtTime,
                            Value = val,
                        });
                    }
                    num++;//行数量加1
                }
                catch (Exception)
                {
                    // A row whose split or date parsing fails throws before any of its cells are
                    // added, so it is skipped whole and its Number is not consumed.
                    continue;//排除无效行
                }
            }
            // With no valid rows, ls is empty and Max throws InvalidOperationException. Every
            // GetDataString row ends in a tab, so reading such a file yields one extra trailing
            // column made only of Invalid_Decimal, and this loop removes it; removed ids leave
            // gaps in ChannelId.
            short maxChannelId = ls.Max(x => x.ChannelId);
            for (int i = 1; i <= maxChannelId; i++)
            {
                var channelDatas = ls.Where(x => x.ChannelId == i).ToList();
                if (channelDatas.All(x => x.Value == InstructionSet.Invalid_Decimal))
                    ls = ls.Where(x => x.ChannelId != i).ToList();
            }
            return ls;
        }

        /// <summary>
        /// Creates a Data folder under the application directory if needed, records it as the data
        /// folder in the shared UserConfig instance, and returns the path.
        /// </summary>
        public static string SetDefaultFolder()
        {
            var dir = GetCurrentDirectory();
            dir = Path.Combine(dir, "Data");
            if (!Directory.Exists(dir))
                Directory.CreateDirectory(dir);
            UserConfigHelper<UserConfig>.Instance.File.Folder = dir;
            return dir;
        }

        /// <summary>
        /// Assigns value to every writable public property whose name matches exactly,
        /// case-sensitively; with no match the object is left unchanged. A value of the wrong type
        /// makes PropertyInfo.SetValue throw ArgumentException.
        /// </summary>
        public static void SetInstancePropertyValue(object model, string propertyname, object value)
        {
            var ps = model.GetType().GetProperties();
            foreach (var p in ps)
            {
                if (!p.CanWrite)
                {
                    continue;
                }
                if (p.Name != propertyname)
                {
                    continue;
                }
                p.SetValue(model, value);
            }
        }

        /// <summary>
        /// Case-insensitive version that stops at the first matching name. Its filter skips only
        /// properties that are neither readable nor writable, so a match on a read-only property
        /// reaches SetValue and throws ArgumentException.
        /// </summary>
        public static void SetInstancePropValue(object instance, string propname, object value)
        {
            var ps = instance.GetType().GetProperties();
            foreach (var p in ps)
            {
                if (!p.CanRead && !p.CanWrite)
                {
                    continue;
                }
                if (p.Name.ToLower() != propname.ToLower())
                {
                    continue;
                }
                p.SetValue(instance, value);
                break;
            }
        }

        /// <summary>
        /// Copies a reading into the ValueN property matching its channel id, for ids 1 to 128; any
        /// other id is ignored without error. GetDataList calls it once per reading.
        /// </summary>
        public static void SetDeviceDataViewModel(DeviceDataViewModel model, int channelId, decimal dec)
        {
            switch (channelId)
            {
                case 1:
                    model.Value1 = dec;
                    break;
                case 2:
                    model.Value2 = dec;
                    break;
                case 3:
                    model.Value3 = dec;
                    break;
                case 4:
                    model.Value4 = dec;
                    break;
                case 5:
                    model.Value5 = dec;
                    break;
                case 6:
                    model.Value6 = dec;
                    break;
                case 7:
                    model.Value7 = dec;
                    break;
                case 8:
                    model.Value8 = dec;
                    break;
                case 9:
                    model.Value9 = dec;
                    break;
                case 10:
                    model.Value10 = dec;
                    break;
                case 11:
                    model.Value11 = dec;
                    break;
                case 12:
                    model.Value12 = dec;
                    break;
                case 13:
                    model.Value13 = dec;
                    break;
                case 14:
                    model.Value14 = dec;
                    break;
                case 15:
                    model.Value15 = dec;
                    break;
                case 16:
                    model.Value16 = dec;
                    break;
                case 17:
                    model.Value17 = dec;
                    break;
                case 18:
                    model.Value18 = dec;
                    break;
                case 19:
                    model.Value19 = dec;
                    break;
                case 20:
                    model.Value20 = dec;
                    break;
                case 21:
                    model.Value21 = dec;
                    break;
                case 22:
                    model.Value22 = dec;
                    break;
                case 23:
                    model.Value23 = dec;
                    break;
                case 24:
                    model.Value24 = dec;
                    break;
                case 25:
                    model.Value25 = dec;
                    break;
                case 26:
                    model.Value26 = dec;
                    break;
                case 27:
                    model.Value27 = dec;
                    break;
                case 28:
                    model.Value28 = dec;
                    break;
                case 29:
                    model.Value29 = dec;
                    break;
                case 30:
                    model.Value30 = dec;
                    break;
                case 31:
                    model.Value31 = dec;
                    break;
                case 32:
                    model.Value32 = dec;
                    break;
                case 33:
                    model.Value33 = dec;
                    break;
                case 34:
                    model.Value34 = dec;
                    break;
                case 35:
                    model.Value35 = dec;
                    break;
                case 36:
                    model.Value36 = dec;
                    break;
                case 37:
                    model.Value37 = dec;
                    break;
                case 38:
                    model.Value38 = dec;
                    break;
                case 39:
                    model.Value39 = dec;
                    break;
                case 40:
                    model.Value40 = dec;
                    break;
                case 41:
                    model.Value41 = dec;
                    break;
                case 42:
                    model.Value42 = dec;
                    break;
                case 43:
                    model.Value43 = dec;
                    break;
                case 44:
                    model.Value44 = dec;
                    break;
                case 45:
                    model.Value45 = dec;
                    break;
                case 46:
                    model.Value46 = dec;
                    break;
                case 47:
                    model.Value47 = dec;
                    break;
                case 48:
                    model.Value48 = dec;
                    break;
                case 49:
                    model.Value49 = dec;
                    break;
                case 50:
                    model.Value50 = dec;
                    break;
                case 51:
                    model.Value51 = dec;
                    break;
                case 52:
                    model.Value52 = dec;
                    break;
                case 53:
                    model.Value53 = dec;
                    break;
                case 54:
                    model.Value54 = dec;
                    break;
                case 55:
                    model.Value55 = dec;
                    break;
                case 56:
                    model.Value56 = dec;
                    break;
                case 57:
                    model.Value57 = dec;
                    break;
                case 58:
                    model.Value58 = dec;
                    break;
                case 59:
                    model.Value59 = dec;
                    break;
                case 60:
                    model.Value60 = dec;
                    break;
                case 61:
                    model.Value61 = dec;
                    break;
                case 62:
                    model.Value62 = dec;
                    break;
                case 63:
                    model.Value63 = dec;
                    break;
                case 64:
                    model.Value64 = dec;
                    break;
                case 65:
                    model.Value65 = dec;
                    break;
                case 66:
                    model.Value66 = dec;
                    break;
                case 67:
                    model.Value67 = dec;
                    break;
                case 68:
                    model.Value68 = dec;
                    break;
                case 69:
                    model.Value69 = dec;
                    break;
                case 70:
                    model.Value70 = dec;
                    break;
                case 71:
                    model.Value71 = dec;
                    break;
                case 72:
                    model.Value72 = dec;
                    break;
                case 73:
                    model.Value73 = dec;
                    break;
                case 74:
                    model.Value74 = dec;
                    break;
                case 75:
                    model.Value75 = dec;
                    break;
                case 76:
                    model.Value76 = dec;
                    break;
                case 77:
                    model.Value77 = dec;
                    break;
                case 78:
                    model.Value78 = dec;
                    break;
                case 79:
                    model.Value79 = dec;
                    break;
                case 80:
                    model.Value80 = dec;
                    break;
                case 81:
                    model.Value81 = dec;
                    break;
                case 82:
                    model.Value82 = dec;
                    break;
                case 83:
                    model.Value83 = dec;
                    break;
                case 84:
                    model.Value84 = dec;
                    break;
                case 85:
                    model.Value85 = dec;
                    break;
                case 86:
                    model.Value86 = dec;
                    break;
                case 87:
                    model.Value87 = dec;
                    break;
                case 88:
                    model.Value88 = dec;
                    break;
                case 89:
                    model.Value89 = dec;
                    break;
                case 90:
                    model.Value90 = dec;
                    break;
                case 91:
                    model.Value91 = dec;
                    break;
                case 92:
                    model.Value92 = dec;
                    break;
                case 93:
                    model.Value93 = dec;
                    break;
                case 94:
                    model.Value94 = dec;
                    break;
                case 95:
                    model.Value95 = dec;
                    break;
                case 96:
                    model.Value96 = dec;
                    break;
                case 97:
                    model.Value97 = dec;
                    break;
                case 98:
                    model.Value98 = dec;
                    break;
                case 99:
                    model.Value99 = dec;
                    break;
                case 100:
                    model.Value100 = dec;
                    break;
                case 101:
                    model.Value101 = dec;
                    break;
                case 102:
                    model.Value102 = dec;
                    break;
                case 103:
                    model.Value103 = dec;
                    break;
                case 104:
                    model.Value104 = dec;
                    break;
                case 105:
                    model.Value105 = dec;
                    break;
                case 106:
                    model.Value106 = dec;
                    break;
                case 107:
                    model.Value107 = dec;
                    break;
                case 108:
                    model.Value108 = dec;
                    break;
                case 109:
                    model.Value109 = dec;
                    break;
                case 110:
                    model.Value110 = dec;
                    break;
                case 111:
                    model.Value111 = dec;
                    break;
                case 112:
                    model.Value112 = dec;
                    break;
                case 113:
                    model.Value113 = dec;
                    break;
                case 114:
                    model.Value114 = dec;
                    break;
                case 115:
                    model.Value115 = dec;
                    break;
                case 116:
                    model.Value116 = dec;
                    break;
                case 117:
                    model.Value117 = dec;
                    break;
                case 118:
                    model.Value118 = dec;
                    break;
                case 119:
                    model.Value119 = dec;
                    break;
                case 120:
                    model.Value120 = dec;
                    break;
                case 121:
                    model.Value121 = dec;
                    break;
                case 122:
                    model.Value122 = dec;
                    break;
                case 123:
                    model.Value123 = dec;
                    break;
                case 124:
                    model.Value124 = dec;
                    break;
                case 125:
                    model.Value125 = dec;
                    break;
                case 126:
                    model.Value126 = dec;
                    break;
                case 127:
                    model.Value127 = dec;
                    break;
                case 128:
                    model.Value128 = dec;
                    break;
            }
        }

        /// <summary>
        /// Same mapping for the string-valued model. The value is formatted with two decimals (12.3
        /// gives "12.30"), and anything at or above InstructionSet.Invalid_Decimal becomes an empty
        /// string, so it shows as a blank cell. Ids outside 1 to 128 are ignored.
        /// </summary>
        public static void SetNewChannelsDataViewModel(NewChannelsDataViewModel model, int channelId, decimal val)
        {
            var s = val.ToString("F2");
            if (val >= InstructionSet.Invalid_Decimal) s = "";
            switch (channelId)
            {
                case 1:
                    model.Value1 = s;
                    break;
                case 2:
                    model.Value2 = s;
                    break;
                case 3:
                    model.Value3 = s;
                    break;
                case 4:
                    model.Value4 = s;
                    break;
                case 5:
                    model.Value5 = s;
                    break;
                case 6:
                    model.Value6 = s;
                    break;
                case 7:
                    model.Value7 = s;
                    break;
                case 8:
                    model.Value8 = s;
                    break;
                case 9:
                    model.Value9 = s;
                    break;
                case 10:
                    model.Value10 = s;
                    break;
                case 11:
                    model.Value11 = s;
                    break;
                case 12:
                    model.Value12 = s;
                    break;
                case 13:
                    model.Value13 = s;
                    break;
                case 14:
                    model.Value14 = s;
                    break;
                case 15:
                    model.Value15 = s;
                    break;
                case 16:
                    model.Value16 = s;
                    break;
                case 17:
                    model.Value17 = s;
                    break;
                case 18:
                    model.Value18 = s;
                    break;
                case 19:
                    model.Value19 = s;
                    break;
                case 20:
                    model.Value20 = s;
                    break;
                case 21:
                    model.Value21 = s;
                    break;
                case 22:
                    model.Value22 = s;
                    break;
                case 23:
                    model.Value23 = s;
                    break;
                case 24:
                    model.Value24 = s;
                    break;
                case 25:
                    model.Value25 = s;
                    break;
                case 26:
                    model.Value26 = s;
                    break;
                case 27:
                    model.Value27 = s;
                    break;
                case 28:
                    model.Value28 = s;
                    break;
                case 29:
                    model.Value29 = s;
                    break;
                case 30:
                    model.Value30 = s;
                    break;
                case 31:
                    model.Value31 = s;
                    break;
                case 32:
                    model.Value32 = s;
                    break;
                case 33:
                    model.Value33 = s;
                    break;
                case 34:
                    model.Value34 = s;
                    break;
                case 35:
                    model.Value35 = s;
                    break;
                case 36:
                    model.Value36 = s;
                    break;
                case 37:
                    model.Value37 = s;
                    break;
                case 38:
                    model.Value38 = s;
                    break;
                case 39:
                    model.Value39 = s;
                    break;
                case 40:
                    model.Value40 = s;
                    break;
                case 41:
                    model.Value41 = s;
                    break;
                case 42:
                    model.Value42 = s;
                    break;
                case 43:
                    model.Value43 = s;
                    break;
                case 44:
                    model.Value44 = s;
                    break;
                case 45:
                    model.Value45 = s;
                    break;
                case 46:
                    model.Value46 = s;
                    break;
                case 47:
                    model.Value47 = s;
                    break;
                case 48:
                    model.Value48 = s;
                    break;
                case 49:
                    model.Value49 = s;
                    break;
                case 50:
                    model.Value50 = s;
                    break;
                case 51:
                    model.Value51 = s;
                    break;
                case 52:
                    model.Value52 = s;
                    break;
                case 53:
                    model.Value53 = s;
                    break;
                case 54:
                    model.Value54 = s;
                    break;
                case 55:
                    model.Value55 = s;
                    break;
                case 56:
                    model.Value56 = s;
                    break;
                case 57:
                    model.Value57 = s;
                    break;
                case 58:
                    model.Value58 = s;
                    break;
                case 59:
                    model.Value59 = s;
                    break;
                case 60:
                    model.Value60 = s;
                    break;
                case 61:
                    model.Value61 = s;
                    break;
                case 62:
                    model.Value62 = s;
                    break;
                case 63:
                    model.Value63 = s;
                    break;
                case 64:
                    model.Value64 = s;
                    break;
                case 65:
                    model.Value65 = s;
                    break;
                case 66:
                    model.Value66 = s;
                    break;
                case 67:
                    model.Value67 = s;
                    break;
                case 68:
                    model.Value68 = s;
                    break;
                case 69:
                    model.Value69 = s;
                    break;
                case 70:
                    model.Value70 = s;
                    break;
                case 71:
                    model.Value71 = s;
                    break;
                case 72:
                    model.Value72 = s;
                    break;
                case 73:
                    model.Value73 = s;
                    break;
                case 74:
                    model.Value74 = s;
                    break;
                case 75:
                    model.Value75 = s;
                    break;
                case 76:
                    model.Value76 = s;
                    break;
                case 77:
                    model.Value77 = s;
                    break;
                case 78:
                    model.Value78 = s;
                    break;
                case 79:
                    model.Value79 = s;
                    break;
                case 80:
                    model.Value80 = s;
                    break;
                case 81:
                    model.Value81 = s;
                    break;
                case 82:
                    model.Value82 = s;
                    break;
                case 83:
                    model.Value83 = s;
                    break;
                case 84:
                    model.Value84 = s;
                    break;
                case 85:
                    model.Value85 = s;
                    break;
                case 86:
                    model.Value86 = s;
                    break;
                case 87:
                    model.Value87 = s;
                    break;
                case 88:
                    model.Value88 = s;
                    break;
                case 89:
                    model.Value89 = s;
                    break;
                case 90:
                    model.Value90 = s;
                    break;
                case 91:
                    model.Value91 = s;
                    break;
                case 92:
                    model.Value92 = s;
                    break;
                case 93:
                    model.Value93 = s;
                    break;
                case 94:
                    model.Value94 = s;
                    break;
                case 95:
                    model.Value95 = s;
                    break;
                case 96:
                    model.Value96 = s;
                    break;
                case 97:
                    model.Value97 = s;
                    break;
                case 98:
                    model.Value98 = s;
                    break;
                case 99:
                    model.Value99 = s;
                    break;
                case 100:
                    model.Value100 = s;
                    break;
                case 101:
                    model.Value101 = s;
                    break;
                case 102:
                    model.Value102 = s;
                    break;
                case 103:
                    model.Value103 = s;
                    break;
                case 104:
                    model.Value104 = s;
                    break;
                case 105:
                    model.Value105 = s;
                    break;
                case 106:
                    model.Value106 = s;
                    break;
                case 107:
                    model.Value107 = s;
                    break;
                case 108:
                    model.Value108 = s;
                    break;
                case 109:
                    model.Value109 = s;
                    break;
                case 110:
                    model.Value110 = s;
                    break;
                case 111:
                    model.Value111 = s;
                    break;
                case 112:
                    model.Value112 = s;
                    break;
                case 113:
                    model.Value113 = s;
                    break;
                case 114:
                    model.Value114 = s;
                    break;
                case 115:
                    model.Value115 = s;
                    break;
                case 116:
                    model.Value116 = s;
                    break;
                case 117:
                    model.Value117 = s;
                    break;
                case 118:
                    model.Value118 = s;
                    break;
                case 119:
                    model.Value119 = s;
                    break;
                case 120:
                    model.Value120 = s;
                    break;
                case 121:
                    model.Value121 = s;
                    break;
                case 122:
                    model.Value122 = s;
                    break;
                case 123:
                    model.Value123 = s;
                    break;
                case 124:
                    model.Value124 = s;
                    break;
                case 125:
                    model.Value125 = s;
                    break;
                case 126:
                    model.Value126 = s;
                    break;
                case 127:
                    model.Value127 = s;
                    break;
                case 128:
                    model.Value128 = s;
                    break;
            }
        }

        /// <summary>
        /// Pivots flat readings into one row per Number. The first reading with a given Number
        /// creates the row and supplies its number, date and time strings, and each reading then
        /// fills its channel's column through SetDeviceDataViewModel. Rows keep the order in which
        /// their Numbers first appear, and a later reading with the same Number and channel
        /// overwrites the earlier value.
        /// </summary>
        public static List<DeviceDataViewModel> GetDataList(List<ChannelModel> list)
        {
            var ls = new List<DeviceDataViewModel>();
            foreach (var item in list)
            {
                var n = ls.FirstOrDefault(x => x.Number == item.Number);
                if (n == null)
                {
                    n = new DeviceDataViewModel()
                    {
                        Number = item.Number,
                        SNum = item.Number.ToString(),
                        Date = item.StrDate,
                        Time = item.StrTime,
                    };
                    ls.Add(n);
                }
                SetDeviceDataViewModel(n, item.ChannelId, item.Value);
            }
            return ls;
        }
    }
}
