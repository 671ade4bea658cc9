/*
 * Turns integer ids into strings read from an embedded manifest resource, and carries
 * length-prefixed, padded packets over a socket. DecodeString is the entry point. On its first
 * miss it opens the resource, reads a key header, and builds a mask from the caller check that the
 * static constructor recorded. For each id it seeks to a position derived from the id, follows
 * redirect entries, undoes the byte transforms, and caches the result in StringTable.
 * SocketConnection pushes received bytes into an IMessageSink such as PacketChannel, which frames
 * them, optionally decrypts them and hands Message objects to an IPacketHandler. Packet builds and
 * parses frames that carry optional cipher and MAC.
 */
#pragma warning disable 1591

using System;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;

internal static class StringDecoder
{
    /// <summary>
    /// Cache of decoded strings keyed by id; DecodeString also locks on this object, so it must
    /// exist before any lookup.
    /// </summary>
    private static StringTable table;
    /// <summary>
    /// Null until the first cache miss opens the resource. It is reset to null once the cache
    /// reaches a set size, so a later miss reopens the stream and rereads the header.
    /// </summary>
    private static ByteStreamReader reader;
    /// <summary>
    /// Set when the header's first count is nonzero; that one key then serves every entry and is
    /// not mixed with seed.
    /// </summary>
    private static byte[] sharedKey;
    /// <summary>
    /// Used only when sharedKey is null; the value -1 means each entry carries its own key length.
    /// </summary>
    private static short keyLength;
    private static int state;
    private static byte[] publicKeyToken;
    /// <summary>
    /// Mask computed on the first load; later calls reuse it as the mask, and it is XORed into
    /// per-entry keys.
    /// </summary>
    private static int seed;
    /// <summary>
    /// Written by the static constructor and consumed once, then zeroed, when DecodeString first
    /// builds the mask.
    /// </summary>
    private static int callerCheck;
    private static CallerFlags callerFlags;

    /// <summary>
    /// Bit values, so one or more kinds can be combined with | in callerFlags.
    /// </summary>
    private enum CallerFlags
    {
        NoCaller = 1,
        ForeignAssembly = 2,
        RuntimeHandle = 4,
        OwnAssembly = 16
    }

    /// <summary>
    /// Inspects the frame that triggered type initialization, sets exactly one CallerFlags bit for
    /// it, and folds a branch-specific value into callerCheck.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    static StringDecoder()
    {
        int start = -1787157513;
        int delta = -657998454 - start;
        // StringTable rounds this computed capacity up to a power of two of at least 16.
        table = new StringTable(start + -1378649114 ^ delta);
        int skip = 1;
        // Skipping one frame leaves out this constructor, so after the decrement GetFrame(0) is
        // the triggering method, and skip then adds zero to the later sums.
        StackTrace trace = new StackTrace(skip, false);
        skip--;
        StackFrame frame = trace.GetFrame(skip);
        int check = -~~-~-(-~~-~(1780138181 - start + delta)) ^ -~-~~-~-(-~~((-1511450536 ^ start) - delta));
        MethodBase method = frame == null ? null : frame.GetMethod();
        if (frame != null)
        {
            check ^= -~~-~-~-(-~~(1132628580 - start ^ delta));
        }
        Type caller = method == null ? null : method.DeclaringType;
        // RuntimeMethodHandle is tested first, so the null branch covers only a missing frame, a
        // missing method or a method without a declaring type.
        if (caller == typeof(RuntimeMethodHandle))
        {
            check ^= (start ^ -700989619) - delta + skip;
            callerFlags |= CallerFlags.RuntimeHandle;
        }
        else if (caller == null)
        {
            callerFlags |= CallerFlags.NoCaller;
            check ^= ~-~-(-~~-~-~(1378687692 - start ^ delta));
        }
        else if (caller.Assembly != typeof(StringDecoder).Assembly)
        {
            callerFlags = CallerFlags.ForeignAssembly | callerFlags;
            check ^= 1382200671 + start + delta;
        }
        else
        {
            check ^= -~~-~-(-~-~~((-701032360 ^ start) - delta)) - skip;
            callerFlags = CallerFlags.OwnAssembly | callerFlags;
        }
        // Added to, not assigned, although callerCheck is still zero when this constructor runs.
        callerCheck = check + callerCheck;
    }

    /// <summary>
    /// Back-reference decoder that stops once target is full. Each control byte governs the next
    /// eight items, and its bits are tested from low to high. A set bit means a two-byte copy of
    /// earlier output; a clear bit means one literal byte.
    /// </summary>
    private static void Decompress(byte[] source, int offset, byte[] target)
    {
        int written = 0;
        int control = 0;
        int bit = 128;
        int length = target.Length;
        while (written < length)
        {
            // bit starts at 128, so the first shift reaches 256 and a control byte is read before
            // any item.
            if ((bit = bit << 1) == 256)
            {
                bit = 1;
                control = source[offset++];
            }
            if ((control & bit) != 0)
            {
                // The first byte's top six bits give a copy length of 3 to 66, and the low ten
                // bits of both bytes give a distance of 0 to 1023. For example, 0x0C 0x05 gives
                // count (12>>2)+3 = 6 and distance 0x0C05 & 1023 = 5.
                int count = (source[offset] >> 2) + 3;
                int distance = (source[offset] << 8 | source[offset + 1]) & 1023;
                offset += 2;
                int from = written - distance;
                // A distance reaching before the start ends decoding early, and the unwritten tail
                // of target stays zero.
                if (from < 0)
                {
                    return;
                }
                // Copies byte by byte, so a distance shorter than count repeats the pattern:
                // distance 5 with count 6 repeats five bytes and then the first again.
                while ((count = count - 1) >= 0 && written < length)
                {
                    target[written++] = target[from++];
                }
            }
            else
            {
                target[written++] = source[offset++];
            }
        }
    }

    /// <summary>
    /// Runs entirely under the table lock, because it seeks the shared stream and mutates static
    /// state. The loop repeats while an entry is a redirect to another id. Decoded text is interned
    /// and cached unless its entry says otherwise.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static string DecodeString(int id)
    {
        int baseKey = 1156605104;
        int offsetKey = -661162129 - baseKey;
        string result;
        lock (table)
        {
            int mask;
            int flags;
            byte[] xorKey;
            while (true)
            {
                // A cached id returns at once and never touches the stream.
                result = table.Get(id);
                if (result != null)
                {
                    return result;
                }
                if (reader == null)
                {
                    Assembly assembly = Assembly.GetExecutingAssembly();
                    state = state | baseKey ^ -682630003 ^ offsetKey;
                    // The resource name is assembled two UTF-16 characters per int, low half first
                    // for the first four values and high half first for the last three.
                    StringBuilder name = new StringBuilder();
                    int chars = -782994957 - baseKey + offsetKey;
                    name.Append((char)chars).Append((char)(chars >> 16));
                    chars = (-145140112 ^ baseKey) - offsetKey;
                    name.Append((char)chars).Append((char)(chars >> 16));
                    chars = 1198303383 + baseKey + offsetKey;
                    name.Append((char)chars).Append((char)(chars >> 16));
                    chars = -123824275 - baseKey ^ offsetKey;
                    name.Append((char)chars).Append((char)(chars >> 16));
                    chars = (baseKey ^ -144812529) - offsetKey;
                    name.Append((char)(chars >> 16)).Append((char)chars);
                    chars = baseKey + 1198434451 + offsetKey;
                    name.Append((char)(chars >> 16)).Append((char)chars);
                    chars = baseKey ^ -144812535 ^ offsetKey;
                    name.Append((char)(chars >> 16)).Append((char)chars);
                    // If no resource has this name the stream is null, and the first ReadInt16
                    // below then throws NullReferenceException.
                    Stream stream = assembly.GetManifestResourceStream(name.ToString());
                    int depth = 1;
                    // Repeats the static constructor's caller inspection, folding the outcome into
                    // state instead of callerCheck.
                    StackTrace trace = new StackTrace(depth, false);
                    state ^= -1320588489 - baseKey + offsetKey | depth;
                    depth--;
                    StackFrame frame = trace.GetFrame(depth);
                    MethodBase method = frame == null ? null : frame.GetMethod();
                    state ^= depth + ((-682133617 ^ baseKey) - offsetKey);
                    Type caller = method == null ? null : method.DeclaringType;
                    if (frame == null)
                    {
                        state ^= -1320375644 - baseKey + offsetKey;
                    }
                    bool suspicious = caller == typeof(RuntimeMethodHandle);
                    state ^= baseKey + 1320595119 - offsetKey;
                    if (!suspicious)
                    {
                        suspicious = caller == null;
                        if (suspicious)
                        {
                            state ^= (baseKey ^ 682369380) + offsetKey;
                        }
                    }
                    // A newly constructed StackTrace is never null, so 32 is XORed in exactly when
                    // the caller was RuntimeMethodHandle or absent.
                    if (suspicious == (trace != null))
                    {
                        state ^= 32;
                    }
                    state ^= baseKey + 1320601461 - offsetKey | 1 + depth;
                    reader = new ByteStreamReader(stream);
                    // Header: a decoded Int16 count. A nonzero count is followed by a shared key
                    // of that many bytes; zero is followed by a second Int16 giving keyLength.
                    short count = (short)(reader.ReadInt16() ^ (short)~-(-~~-~-~-~(baseKey ^ 682134225 ^ offsetKey)));
                    if (count == 0)
                    {
                        keyLength = (short)(reader.ReadInt16() ^ (short)~-(-~~-(-~-~~(baseKey + 661132868 + offsetKey))));
                    }
                    else
                    {
                        sharedKey = reader.ReadBytes(count);
                    }
                    AssemblyName assemblyName;
                    try
                    {
                        // If GetName throws, the name is parsed from FullName instead.
                        assemblyName = assembly.GetName();
                    }
                    catch
                    {
                        assemblyName = new AssemblyName(assembly.FullName);
                    }
                    publicKeyToken = assemblyName.GetPublicKeyToken();
                    // An empty token is treated the same as no token, so unsigned assemblies skip
                    // the token XOR condition below.
                    if (publicKeyToken != null && publicKeyToken.Length == 0)
                    {
                        publicKeyToken = null;
                    }
                    mask = callerCheck;
                    callerCheck = 0;
                    // Only the low 32 bits of the timestamp enter the mask.
                    long ticks = Stopwatch.GetTimestamp();
                    mask ^= (int)(uint)ticks;
                    mask ^= 134820753 - baseKey ^ offsetKey;
                    mask ^= -~-~-~~-~((baseKey ^ 361773687) + offsetKey);
                    seed = mask;
                    state = state & (-515288451 - baseKey ^ offsetKey) ^ 1320601747 + baseKey - offsetKey;
                    // If none of the masked callerFlags bits is set, state is overwritten with a
                    // fixed value, which steers the later state comparisons.
                    if (((int)callerFlags & -~~-~-~-~(-1320594942 - baseKey ^ offsetKey)) == 0)
                    {
                        state = 1320638921 + baseKey - offsetKey;
                    }
                }
                else
                {
                    mask = seed;
                }
                // For one particular state value a fixed three-character string is returned
                // without reading any entry or caching.
                if (state == -1320550997 - baseKey + offsetKey)
                {
                    char[] marker = new char[3];
                    marker[0] = (char)(baseKey ^ -682133929 ^ offsetKey);
                    marker[1] = '0';
                    marker[2] = (char)(-1320594871 - baseKey + offsetKey);
                    result = new string(marker);
                    return result;
                }
                // Absolute stream offset of the entry, derived from id, constants and mask; a
                // redirected id seeks again here.
                int position = id ^ baseKey + -1847481747 - offsetKey ^ mask;
                position ^= -328426760 - baseKey ^ offsetKey;
                reader.GetStream().Position = (long)position;
                if (sharedKey != null)
                {
                    xorKey = sharedKey;
                }
                else
                {
                    short length;
                    // With keyLength -1 each entry starts with its own Int16 length, decoded with
                    // the position so it differs per entry.
                    if (keyLength == -1)
                    {
                        length = (short)(reader.ReadInt16() ^ (baseKey ^ 682104800) + offsetKey ^ position);
                    }
                    else
                    {
                        length = keyLength;
                    }
                    // A zero length passes a null key to Transform.Apply.
                    if (length == 0)
                    {
                        xorKey = null;
                    }
                    else
                    {
                        xorKey = reader.ReadBytes(length);
                        // Each key byte is XORed with one byte of seed in little-endian order,
                        // cycling every four: i = 0 uses bits 0-7, and i = 5 uses shift (3 & 5) <<
                        // 3 = 8.
                        for (int i = 0; i != xorKey.Length; i++)
                        {
                            xorKey[i] ^= (byte)(seed >> ((3 & i) << 3));
                        }
                    }
                }
                // The decoded flags word; one specific value marks a redirect entry instead of
                // text.
                flags = reader.ReadInt32() ^ position ^ -~-~~-(-~~(baseKey + 1861324049 ^ offsetKey)) ^ mask;
                if (flags != (baseKey ^ 682133903) + offsetKey)
                {
                    break;
                }
                // Redirect bytes form the next id with index 1 as the high byte, then 3, then 0,
                // then 2 as the low byte. The loop then checks the cache for that id first. The
                // result is later cached under the final id, not the one requested.
                byte[] redirect = reader.ReadBytes(4);
                id = -1861324052 - baseKey ^ offsetKey ^ mask;
                id = (redirect[2] | redirect[3] << 16 | redirect[0] << 8 | redirect[1] << 24) ^ -id;
            }
            // Three flag bits select no caching, compression and one-byte characters; the
            // remaining bits give the byte count to read.
            bool noCache = (flags & (-1755875825 ^ baseKey ^ offsetKey)) != 0;
            bool compressed = (flags & -826888689 + baseKey - offsetKey) != 0;
            bool narrow = (flags & (-928478735 ^ baseKey) + offsetKey) != 0;
            flags &= 1589030414 + baseKey - offsetKey;
            // ReadBytes returns fewer bytes if the stream ends early, but the loops below still
            // use flags as the count.
            byte[] data = Transform.Apply(xorKey, reader.ReadBytes(flags));
            // Applied when token presence differs from the state test. Each token byte is rotated
            // left by 3 bits, and token indexes cycle 0 to 7: byte 0x81 becomes 0x0C.
            if ((publicKeyToken != null) != (state != -1318987145 - baseKey + offsetKey))
            {
                for (int i = 0; i < flags; i++)
                {
                    byte value = publicKeyToken[7 & i];
                    value = (byte)(value << 3 | value >> 5);
                    data[i] = (byte)(data[i] ^ value);
                }
            }
            // check gates the character-width choice and the final comparison, so changes to state
            // also change output.
            int check = state - 12;
            int size;
            byte[] text;
            if (!compressed)
            {
                text = data;
                size = flags;
            }
            else
            {
                // Compressed data starts with the decoded size, whose bytes run from index 1 as
                // the high byte, then 0, 3, 2; decompression starts after these four bytes.
                size = data[2] | data[0] << 16 | data[3] << 8 | data[1] << 24;
                text = new byte[size];
                Decompress(data, 4, text);
            }
            // One-byte mode widens each byte to a char in the range 0 to 255; otherwise the bytes
            // are read as UTF-16 little-endian.
            if (narrow && check == baseKey + 1322202761 - offsetKey)
            {
                char[] characters = new char[size];
                for (int i = 0; i < size; i = 1 + i)
                {
                    characters[i] = (char)text[i];
                }
                result = new string(characters);
            }
            else
            {
                result = Encoding.Unicode.GetString(text, 0, text.Length);
            }
            // Addition binds tighter than shift, so this adds ((constant + (check & 3)) << 5) to
            // check.
            check += -1320594832 - baseKey + offsetKey + (check & 3) << 5;
            // On a mismatch, the decoded text is replaced by a number built from id, flags and
            // check, formatted with a one-character format string.
            if (check != (baseKey + 1322198389 ^ offsetKey))
            {
                int number = id + flags ^ -660225561 - baseKey - offsetKey ^ check & (-682134782 ^ baseKey ^ offsetKey);
                StringBuilder format = new StringBuilder();
                int formatChar = 661162217 + baseKey + offsetKey;
                format.Append((char)(byte)formatChar);
                result = number.ToString(format.ToString());
            }
            // Entries flagged no-cache are read and decoded again on every call.
            if (!noCache)
            {
                result = string.Intern(result);
                table.Set(id, result);
                // At a fixed entry count the stream closes and the keys clear. The next miss
                // reopens the resource and rereads the header, but it reuses the stored seed.
                if (table.Count() == -661160515 - baseKey - offsetKey)
                {
                    reader.CloseStream();
                    reader = null;
                    publicKeyToken = null;
                    sharedKey = null;
                }
            }
        }
        return result;
    }

    /// <summary>
    /// Little-endian reader over the resource stream, using a four-byte scratch buffer for
    /// integers.
    /// </summary>
    private sealed class ByteStreamReader
    {
        private Stream stream;
        private byte[] buffer;

        public ByteStreamReader(Stream stream)
        {
            this.stream = stream;
            buffer = new byte[4];
        }

        public Stream GetStream()
        {
            return stream;
        }

        public short ReadInt16()
        {
            Fill(2);
            return (short)(buffer[0] | buffer[1] << 8);
        }

        public int ReadInt32()
        {
            Fill(4);
            return buffer[0] | buffer[1] << 8 | buffer[2] << 16 | buffer[3] << 24;
        }

        private void ThrowEndOfStream()
        {
            throw new EndOfStreamException();
        }

        /// <summary>
        /// Reads exactly count bytes, with count at most 4 to fit the buffer, and throws
        /// EndOfStreamException on early end. A count of 1 takes the ReadByte path.
        /// </summary>
        private void Fill(int count)
        {
            int offset = 0;
            int read = 0;
            if (count == 1)
            {
                read = stream.ReadByte();
                if (read == -1)
                {
                    ThrowEndOfStream();
                }
                buffer[0] = (byte)read;
                return;
            }
            do
            {
                read = stream.Read(buffer, offset, count - offset);
                if (read == 0)
                {
                    ThrowEndOfStream();
                }
                offset += read;
            } while (offset < count);
        }

        /// <summary>
        /// Clears both stream and buffer, so the reader cannot be reused; DecodeString drops it
        /// right after this call.
        /// </summary>
        public void CloseStream()
        {
            Stream current = stream;
            stream = null;
            if (current != null)
            {
                current.Close();
            }
            buffer = null;
        }

        /// <summary>
        /// Unlike Fill, an early end of stream returns a shorter array instead of throwing. A count
        /// of zero gives an empty array, and a negative count throws.
        /// </summary>
        public byte[] ReadBytes(int count)
        {
            if (count < 0)
            {
                throw new ArgumentOutOfRangeException();
            }
            byte[] result = new byte[count];
            int offset = 0;
            do
            {
                int read = stream.Read(result, offset, count);
                if (read == 0)
                {
                    break;
                }
                offset += read;
                count -= read;
            } while (count > 0);
            if (offset != result.Length)
            {
                byte[] properlySized = new byte[offset];
                Buffer.BlockCopy(result, 0, properlySized, 0, offset);
                result = properlySized;
            }
            return result;
        }
    }

    /// <summary>
    /// Open-addressing map from int to string using linear probing. Its size is a power of two, so
    /// the home slot is key &amp; (length - 1). A null Value marks a free slot.
    /// </summary>
    [DefaultMember("Item")]
    internal sealed class StringTable
    {
        private Slot[] slots;
        private int count;

        internal struct Slot
        {
            public int Key;
            public string Value;
        }

        public StringTable()
        {
            slots = new Slot[16];
        }

        /// <summary>
        /// Picks the smallest power of two of at least 16 that reaches twice the capacity: 20
        /// becomes 40, giving 16, 32, then 64. A negative or overflowing request falls back to 16.
        /// </summary>
        public StringTable(int capacity)
        {
            int size = 16;
            capacity <<= 1;
            for (; size < capacity && size > 0; size <<= 1)
            {
            }
            if (size < 0)
            {
                size = 16;
            }
            slots = new Slot[size];
        }

        public int Count()
        {
            return count;
        }

        /// <summary>
        /// Doubles the array and reinserts every occupied slot. count is recomputed from what was
        /// moved. If doubling overflows the method returns, leaving the table unchanged.
        /// </summary>
        private void Grow()
        {
            Slot[] oldSlots = slots;
            int oldLength = oldSlots.Length;
            int newLength = oldLength * 2;
            if (newLength <= 0)
            {
                return;
            }
            Slot[] newSlots = new Slot[newLength];
            int added = 0;
            for (int i = 0; i < oldLength; i++)
            {
                string value = oldSlots[i].Value;
                if (value == null)
                {
                    continue;
                }
                int key = oldSlots[i].Key;
                int index = key & newLength - 1;
                while (true)
                {
                    if (newSlots[index].Value == null)
                    {
                        newSlots[index].Value = value;
                        newSlots[index].Key = key;
                        added++;
                        break;
                    }
                    index++;
                    if (index >= newLength)
                    {
                        index = 0;
                    }
                }
            }
            slots = newSlots;
            count = added;
        }

        /// <summary>
        /// Probes from the home slot until the key matches or a free slot ends the chain. The loop
        /// ends only because Set keeps at least half the slots free.
        /// </summary>
        public string Get(int key)
        {
            Slot[] current = slots;
            int length = current.Length;
            int index = key & length - 1;
            string value = null;
            while (true)
            {
                if (current[index].Key == key)
                {
                    value = current[index].Value;
                    break;
                }
                if (current[index].Value == null)
                {
                    break;
                }
                index++;
                if (index >= length)
                {
                    index = 0;
                }
            }
            return value;
        }

        /// <summary>
        /// Overwrites a matching key or claims the first free slot. Only a new key raises count.
        /// With 16 slots the limit is 8, so the ninth new key grows the table to 32.
        /// </summary>
        public void Set(int key, string value)
        {
            Slot[] current = slots;
            int length = current.Length;
            int limit = length >> 1;
            int index = key & length - 1;
            while (true)
            {
                int existing = current[index].Key;
                bool empty = current[index].Value == null;
                if (existing == key || empty)
                {
                    current[index].Value = value;
                    if (empty)
                    {
                        current[index].Key = key;
                        count++;
                        if (count > limit)
                        {
                            Grow();
                        }
                    }
                    return;
                }
                index++;
                if (index >= length)
                {
                    index = 0;
                }
            }
        }
    }
}

/// <summary>
/// ChannelBase over a connected Socket. One 4096-byte buffer is reused by every receive, so the
/// sink must copy what it is given before the next receive is started.
/// </summary>
internal sealed class SocketConnection : ChannelBase
{
    private Socket socket;
    private byte[] buffer;
    private bool closed;

    internal SocketConnection(Socket socket, IMessageSink sink) : base(sink)
    {
        this.socket = socket;
        buffer = new byte[4096];
        closed = false;
    }

    internal override void Send(byte[] data, int offset, int count)
    {
        socket.Send(data, offset, count, SocketFlags.None);
    }

    internal override void SendByte(byte value)
    {
        byte[] data = new byte[1];
        data[0] = value;
        socket.Send(data, 0, 1, SocketFlags.None);
    }

    /// <summary>
    /// Send writes straight to the socket, so there is nothing to flush.
    /// </summary>
    internal override void Flush() { }

    internal override void Disconnect()
    {
        socket.Close();
        // Once set, receive errors are reported as Closed instead of being logged.
        closed = true;
    }

    /// <summary>
    /// Must be called once to start receiving; each completed receive in OnReceive starts the next.
    /// </summary>
    internal void StartReceive()
    {
        socket.BeginReceive(buffer, 0, buffer.Length, SocketFlags.None, new AsyncCallback(OnReceive), null);
    }

    internal override bool HasData()
    {
        return socket.Available > 0;
    }

    /// <summary>
    /// Forwards each chunk to the sink and starts the next receive. A zero-byte read means the peer
    /// closed, so Sink.Closed is called and receiving stops.
    /// </summary>
    private void OnReceive(IAsyncResult result)
    {
        try
        {
            int bytesRead = socket.EndReceive(result);
            if (bytesRead > 0)
            {
                Sink.WriteBytes(buffer, 0, bytesRead);
                socket.BeginReceive(buffer, 0, buffer.Length, SocketFlags.None, new AsyncCallback(OnReceive), null);
            }
            else if (bytesRead < 0)
            {
                socket.BeginReceive(buffer, 0, buffer.Length, SocketFlags.None, new AsyncCallback(OnReceive), null);
            }
            else
            {
                Sink.Closed();
            }
        }
        catch (Exception error)
        {
            SocketException socketError = error as SocketException;
            // Error code 995 is the aborted-operation code, for which the receive is started again
            // instead of being reported, unless Disconnect closed the socket.
            if (socketError != null && socketError.ErrorCode == 995 && !closed)
            {
                socket.BeginReceive(buffer, 0, buffer.Length, SocketFlags.None, new AsyncCallback(OnReceive), null);
                return;
            }
            if (!closed)
            {
                Sink.LogError(error, error.Message);
            }
            else
            {
                Sink.Closed();
            }
        }
    }
}

internal sealed class Localizer
{
    private static Translator translator;

    /// <summary>
    /// Creates the translator on first use; later calls reuse it.
    /// </summary>
    public static string Translate(string text)
    {
        if (translator == null)
        {
            InitTranslator();
        }
        return translator.Translate(text);
    }

    public static void InitTranslator()
    {
        translator = new Translator(StringDecoder.DecodeString(-1874461091), typeof(Localizer).Assembly);
    }
}

/// <summary>
/// Wire layout: a four-byte length, a padding-length byte, the payload, the padding and an optional
/// MAC. length counts the padding byte, payload and padding, but not itself or the MAC.
/// </summary>
internal sealed class Packet
{
    private int length;
    private byte[] payload;
    private byte[] padding;
    private byte[] mac;

    public byte[] GetPayload()
    {
        return payload;
    }

    /// <summary>
    /// The MAC input is the four-byte sequence followed by the packet without MAC; 8 + length
    /// covers sequence, length prefix and body. Call this before SendTo so the MAC is appended.
    /// </summary>
    public void WriteEncrypted(IMacProvider macProvider, int sequence)
    {
        byte[] buffer = new byte[8 + length];
        ByteComparer.WriteInt32(buffer, 0, sequence);
        WriteTo(buffer, 4, false);
        mac = macProvider.ComputeHash(buffer);
    }

    public void SendTo(ChannelBase channel, ICipher cipher)
    {
        int size = 4 + length;
        byte[] buffer = new byte[size + (mac == null ? 0 : mac.Length)];
        WriteTo(buffer, 0, false);
        if (cipher != null)
        {
            // Only the 4 + length packet bytes are encrypted in place; the MAC copied after them
            // stays as computed.
            cipher.Encrypt(buffer, 0, size, buffer, 0);
        }
        if (mac != null) Array.Copy(mac, 0, buffer, size, mac.Length);
        channel.Send(buffer, 0, buffer.Length);
        channel.Flush();
    }

    public void WriteTo(byte[] buffer, int offset, bool includeMac)
    {
        ByteComparer.WriteInt32(buffer, offset, length);
        buffer[offset + 4] = (byte)padding.Length;
        Array.Copy(payload, 0, buffer, offset + 5, payload.Length);
        Array.Copy(padding, 0, buffer, offset + 5 + payload.Length, padding.Length);
        if (includeMac) if (mac != null) Array.Copy(mac, 0, buffer, offset + 5 + payload.Length + padding.Length, mac.Length);
    }

    public static Packet CreatePadded(byte[] payload, int blockSize, Random random)
    {
        Packet packet = new Packet();
        // Padding is raised by blockSize until it is at least 4. With blockSize 16 and a 12-byte
        // payload, 11 - 12 = -1 becomes 15, and 5 + 12 + 15 = 32 fills two blocks.
        int paddingLength = 11 - payload.Length % blockSize;
        for (; paddingLength < 4; paddingLength += blockSize) ;
        packet.padding = new byte[paddingLength];
        random.NextBytes(packet.padding);
        packet.payload = payload;
        packet.length = 1 + payload.Length + packet.padding.Length;
        return packet;
    }

    /// <summary>
    /// Parses an unencrypted frame. It requires length above zero and under 512 KiB and padding of
    /// at least 4, then copies only the payload, skipping padding and any MAC.
    /// </summary>
    public static Packet ParseHeader(byte[] data, int offset)
    {
        Packet packet = new Packet();
        packet.length = ByteComparer.ReadInt32(data, offset);
        if (packet.length <= 0 || packet.length >= 512 * 1024) throw new ChannelStateException(string.Format(StringDecoder.DecodeString(-1874463610), packet.length));
        offset += 4;
        byte paddingLength = data[offset++];
        if (paddingLength < 4) throw new ChannelStateException(string.Format(StringDecoder.DecodeString(-1874463641), paddingLength));
        packet.payload = new byte[packet.length - 1 - paddingLength];
        Array.Copy(data, offset, packet.payload, 0, packet.payload.Length);
        return packet;
    }

    /// <summary>
    /// header must already hold the plaintext first block, since its length is read directly. The
    /// rest is decrypted from data, and sequence plus header plus rest rebuild the same input
    /// WriteEncrypted hashed.
    /// </summary>
    public static Packet ParseEncrypted(byte[] header, byte[] data, int offset, ICipher cipher, int sequence, IMacProvider macProvider)
    {
        Packet packet = new Packet();
        packet.length = ByteComparer.ReadInt32(header, 0);
        if (packet.length <= 0 || packet.length >= 512 * 1024) throw new ChannelStateException(string.Format(StringDecoder.DecodeString(-1874463610), packet.length));
        ValueEncoder encoder = new ValueEncoder();
        encoder.WriteInt32(sequence);
        encoder.Write(header);
        if (packet.length > cipher.GetBlockSize() - 4)
        {
            // Remaining bytes beyond the first block: blockSize 16 and length 28 decrypt 28 - 12 =
            // 16 more bytes.
            byte[] rest = new byte[packet.length - (cipher.GetBlockSize() - 4)];
            cipher.Decrypt(data, offset, rest.Length, rest, 0);
            offset += rest.Length;
            encoder.Write(rest);
        }
        byte[] plain = encoder.ToArray();
        // Index 8 follows the four-byte sequence and four-byte length; the payload starts at 9.
        int paddingLength = plain[8];
        if (paddingLength < 4) throw new ChannelStateException(StringDecoder.DecodeString(-1874463677));
        byte[] body = new byte[plain.Length - 9 - paddingLength];
        Array.Copy(plain, 9, body, 0, body.Length);
        packet.payload = body;
        if (macProvider != null)
        {
            packet.mac = macProvider.ComputeHash(plain);
            // The received MAC sits in data right after the decrypted rest; any nonzero comparison
            // result rejects the packet.
            if (ByteComparer.Compare(packet.mac, 0, data, offset, macProvider.GetDigestLength()) != 0) throw new ChannelStateException(StringDecoder.DecodeString(-1874463709));
        }
        return packet;
    }
}

/// <summary>
/// Sink for SocketConnection that collects raw bytes and splits them into Message objects for the
/// handler. Bytes between readPosition and writePosition are received but not yet framed.
/// </summary>
internal sealed class PacketChannel : IChannelObserver, IMessageSink
{
    private IPacketHandler handler;
    private byte[] buffer;
    private int readPosition;
    private int writePosition;
    private ICipher cipher;
    private bool messageFlag;
    private ManualResetEvent readyEvent;

    public PacketChannel(IPacketHandler handler)
    {
        this.handler = handler; buffer = new byte[4096]; readPosition = 0;
        writePosition = 0; cipher = null; messageFlag = false; readyEvent = null;
    }

    /// <summary>
    /// The first call creates the event signaled; before that, ReadMessage does not wait at all.
    /// </summary>
    public void SetReady(bool ready)
    {
        if (readyEvent == null) readyEvent = new ManualResetEvent(true);
        if (ready) readyEvent.Set(); else readyEvent.Reset();
    }

    /// <summary>
    /// Applies to frames read after this call; flag is passed to every later Message.SetBody.
    /// </summary>
    public void SetCipher(ICipher cipher, bool flag) { this.cipher = cipher; messageFlag = flag; }

    public IPacketHandler GetHandler()
    {
        return handler;
    }

    public void SetHandler(IPacketHandler handler) { this.handler = handler; }

    /// <summary>
    /// Appends a received chunk, hands every complete message to the handler in arrival order, then
    /// compacts; any exception goes to LogError instead of up to the socket callback.
    /// </summary>
    public void WriteBytes(byte[] data, int offset, int count)
    {
        Message message;
        try
        {
            while (buffer.Length - writePosition < count) GrowBuffer();
            // Copying here is what lets SocketConnection reuse its receive buffer.
            Array.Copy(data, offset, buffer, writePosition, count);
            writePosition = writePosition + count;
            message = ReadMessage();
            while (message != null)
            {
                handler.Notify(message);
                message = ReadMessage();
            }
            Compact();
        }
        catch (Exception error) { LogError(error, error.Message); }
    }

    private Message ReadMessage()
    {
        // When a ready event exists, reading blocks for up to 3000 ms until SetReady(true); a
        // timeout throws, and WriteBytes routes that to LogError.
        if (readyEvent != null && !readyEvent.WaitOne(3000, false)) throw new Exception(StringDecoder.DecodeString(-1874461436));
        if (writePosition - readPosition < 4) return null;
        int length = ByteComparer.ReadInt32(buffer, readPosition);
        // The upper bound keeps length plus up to 8 padding bytes and the 4-byte prefix from
        // overflowing.
        if (length < 0 || length > int.MaxValue - 12) throw new ChannelStateException(string.Format(StringDecoder.DecodeString(-1874463610), length));
        // Padding is 1 to 8 bytes, never 0: length 13 gives 3 for a total of 16, and length 16
        // gives 8 for a total of 24.
        int paddingLength = 8 - length % 8;
        int total = length + paddingLength;
        // Returns null until the 4-byte length prefix plus the whole padded body have arrived; the
        // read position is left untouched so the next WriteBytes retries the same frame.
        if (writePosition - readPosition < 4 + total) return null;
        byte[] data = new byte[total];
        if (cipher != null)
        {
            // The length prefix is read in plain form; only the padded body after it is decrypted.
            cipher.Decrypt(buffer, readPosition + 4, total, data, 0);
        }
        else
        {
            Array.Copy(buffer, readPosition + 4, data, 0, total);
        }
        readPosition += 4 + total;
        Message message = new Message();
        // The Message receives the real length and padding count so it can separate the body from
        // the padding.
        message.SetBody(data, length, paddingLength, messageFlag);
        return message;
    }

    private void GrowBuffer()
    {
        // Doubles each call; WriteBytes repeats it until the free tail can hold the incoming
        // chunk.
        byte[] larger = new byte[buffer.Length * 2];
        Array.Copy(buffer, 0, larger, 0, buffer.Length);
        buffer = larger;
    }

    /// <summary>
    /// Moves unread bytes to the start of the buffer after each WriteBytes, so the next read always
    /// begins at offset zero and the free tail is as large as possible.
    /// </summary>
    private void Compact()
    {
        if (readPosition == writePosition)
        {
            readPosition = 0;
            writePosition = 0;
        }
        else
        {
            byte[] remaining = new byte[writePosition - readPosition];
            Array.Copy(buffer, readPosition, remaining, 0, remaining.Length);
            Array.Copy(remaining, 0, buffer, 0, remaining.Length);
            readPosition = 0;
            writePosition = remaining.Length;
        }
    }

    public void LogError(Exception error, string message)
    {
        handler.LogError(error, message);
    }

    /// <summary>
    /// Closes the ready event after notifying the handler, so a thread waiting in ReadMessage is no
    /// longer gated by it.
    /// </summary>
    public void Closed()
    {
        handler.Closed();
        if (readyEvent != null) readyEvent.Close();
    }
}
