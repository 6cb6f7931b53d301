/*
 * Provides the pieces of a header-and-buffer transport layer: a logger registered once for the
 * namespace, string-list wrappers, request and response header records that share one
 * name-to-values field map, parser helpers that group repeated field values under one name, a byte
 * buffer tracked by begin and end offsets after a reserved header area, and big-endian integer
 * writers. The parser helpers add into the field map, and the header records hold that map by
 * reference.
 */
using System;

namespace Proxy
{
    using Mono.Utility.PrxLog;
    internal static class Debug
    {
        internal static Logger Log;

        /// <summary>
        /// The static constructor runs once, before Log is first read, so any logging call such as
        /// DebugOutputStringCollection finds the logger already registered.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] static Debug()
        {
            Log=Logger.Register( "Proxy.Mono.Transport.Websockets" );
        }
    }
}

namespace Proxy.Mono.Transport.Websockets
{
	using System.Collections.Generic;

	public class LineCollection
	{
		private List<string> lines;
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] public LineCollection(int capacity = 0)
		{
			// Zero uses the list's default growth; any other value becomes the initial capacity,
			// and a negative one makes the List constructor throw ArgumentOutOfRangeException.
			if (capacity != 0)
				lines = new List<string>(capacity);
			else
				lines = new List<string>();
		}
		
		/// <summary>
		/// The setter replaces the whole list, so other holders of the old list no longer see this
		/// object's contents.
		/// </summary>
		public List<string> Lines { get { return lines; } [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]set { lines = value; } }
	}
	
	public class ValuesCollection
	{
		private List<string> values;

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] public ValuesCollection(int capacity = 0)
		{
			if (capacity != 0)
				values = new List<string>(capacity);
			else
				values = new List<string>();
		}

		public List<string> Values { get { return values; } [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]set { values = value; } }
	}
	
	public class HeaderFieldsWithValues
	{
		/// <summary>
		/// Each field name maps to every value seen for it; the default string comparer is
		/// case-sensitive, so "Host" and "host" become separate keys.
		/// </summary>
		private Dictionary<string, ValuesCollection> fields;

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] public HeaderFieldsWithValues(int capacity = 0)
		{
			if (capacity != 0)
				fields = new Dictionary<string, ValuesCollection>(capacity);
			else
				fields = new Dictionary<string, ValuesCollection>();
		}
		
		public Dictionary<string, ValuesCollection> Fields { get { return fields; } [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]set { fields = value; } }
	}
	
	public class HTTPRequestHeader
	{
		private string method;
		private string uri;
		private string version;
		private HeaderFieldsWithValues fields;

		/// <summary>
		/// The fields object is stored as given, so later additions to it through the parser
		/// helpers show up through this header.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] public HTTPRequestHeader(string method, string uri, string version, HeaderFieldsWithValues fields)
		{
			Method = method;
			Uri = uri;
			Version = version;
			Fields = fields;
		}
		
		public string Method { get { return method; } [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]private set { method = value; } }
		public string Uri { get { return uri; } [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]private set { uri = value; } }
		public string Version { get { return version; } [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]private set { version = value; } }
		public HeaderFieldsWithValues Fields { get { return fields; } [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]private set { fields = value; } }
	}
	
	public class HTTPResponseHeader
	{
		private string code;
		private string version;
		private string reason;
		private HeaderFieldsWithValues fields;

		/// <summary>
		/// The parameter order is version, code, reason, unlike the property order below, so
		/// positional callers must follow this signature.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] public HTTPResponseHeader(string version, string code, string reason, HeaderFieldsWithValues fields)
		{
			Version = version;
			Code = code;
			Reason = reason;
			Fields = fields;
		}
		
		public string Code { get { return code; } [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]private set { code = value; } }
		public string Version { get { return version; } [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]private set { version = value; } }
		public string Reason { get { return reason; } [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]private set { reason = value; } }
		public HeaderFieldsWithValues Fields { get { return fields; } [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]private set { fields = value; } }
	}
	
	public class ParseHttpHeader
	{
		private const int MAX_LINE_SIZE = 16384;
		private const int MAX_LINES_IN_HEADER = 64;
		private const int CAP_FIELDS_IN_HEADER = 128;
		private const int CAP_VALUES_IN_FIELD = 32;

		/// <summary>
		/// Value splitting also breaks on commas, so a list value such as "a, b" yields "a" and
		/// "b", while names split only on spaces and line ends.
		/// </summary>
		private static readonly char[] WHITE_SPACE_DELIM = new char[] { ' ' };
		private static readonly char[] HEADER_NAME_DELIM = new char[] { ' ', '\n', '\r' };
		private static readonly char[] HEADER_VALUE_DELIM = new char[] { ',', ' ', '\n', '\r' };

		/// <summary>
		/// The first value for a name creates its collection with room for 32 values, and later
		/// values are appended in order with duplicates kept; adding "X","1" then "X","2" leaves
		/// one key "X" holding ["1","2"].
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] private static void AddValueToHeaderField(string field_name, string field_value, ref HeaderFieldsWithValues header_fields)
		{
			ValuesCollection value;
			if(!header_fields.Fields.TryGetValue(field_name, out value))
			{
				value = new ValuesCollection(CAP_VALUES_IN_FIELD);
				value.Values.Add(field_value);
				header_fields.Fields.Add(field_name, value);
			}
			else
				value.Values.Add(field_value);
		}

		/// <summary>
		/// Builds one string with the explanation first and each header line after it, each ending
		/// in a newline, so the whole set goes out in a single debug write.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] private static void DebugOutputStringCollection(LineCollection http_header_lines, string explanation)
		{
			var builder = new System.Text.StringBuilder();
			builder.AppendLine(explanation);
			foreach(var it in http_header_lines.Lines)
				builder.AppendLine(it);

			Debug.Log.WriteDebug(builder.ToString());
		}
	}
	
	/// <summary>
	/// Bytes before HeaderSize are kept free, and live data lies from dataBegin up to but not
	/// including dataEnd.
	/// </summary>
	public class TransportBuffer
	{
		private int totalSpace;
		private int headerSize;
		private int dataBegin;
		private int dataEnd;
		private byte[] buffer;

		/// <summary>
		/// Both data offsets start at zero here; Clear moves them to HeaderSize, so the reserved
		/// area is honoured only after Clear has been called.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]public TransportBuffer(int totalSpace, int headerSize = 0)
		{
			TotalSpace = totalSpace;
			HeaderSize = headerSize;
			Buffer = new byte[TotalSpace];
		}
		
		public int TotalSpace { get { return totalSpace; } [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]private set { totalSpace = value; } }
		public int HeaderSize { get { return headerSize; } [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]private set { headerSize = value; } }
		/// <summary>
		/// For total 100 and header 10 with data from 30 to 50: DataSize is 20, AvailableSpace is
		/// 50 after the end, and TotalAvailableSpace is 70, the free room if the data sat right
		/// after the header.
		/// </summary>
		public int DataSize { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]get { return dataEnd - dataBegin; } }
		public int AvailableSpace { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]get { return totalSpace - dataEnd; } }
		public int TotalAvailableSpace { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]get { return totalSpace - DataBufferBegin - DataSize; } }

		private int DataBegin { get { return dataBegin; } [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]set { dataBegin = value; } }
		private int DataEnd { get { return dataEnd; } [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]set { dataEnd = value; } }
		
		private byte[] Buffer { get { return buffer; } [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]set { buffer = value; } }
		
		private int DataBufferBegin { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]get { return HeaderSize; } }

		/// <summary>
		/// Empties the buffer by moving both offsets back to the header boundary; the bytes
		/// themselves are left in place.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]public void Clear()
		{
			DataBegin = HeaderSize;
			DataEnd = HeaderSize;
		}

		/// <summary>
		/// Call this after writing size bytes at DataEnd; size must fit within AvailableSpace, as
		/// nothing here checks it.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]public void PushBack(int size)
		{
			DataEnd += size;
		}

		/// <summary>
		/// Call this after consuming size bytes from the front; size must not exceed DataSize, or
		/// DataBegin passes DataEnd and DataSize turns negative.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]public void PopFront(int size)
		{
			DataBegin += size;
		}
	}

	internal class Utils
	{
		/// <summary>
		/// Signed values are cast to their unsigned twin so the same bit pattern is written; -1 as
		/// a short goes out as 0xFF 0xFF.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]public static void SwapInt16(byte[] buffer, int offset, short v)
		{
			SwapUInt16(buffer, offset, (ushort)v);
		}

		/// <summary>
		/// Writes most significant byte first; 0x1234 at offset 0 gives buffer[0]=0x12 and
		/// buffer[1]=0x34.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]public static void SwapUInt16(byte[] buffer, int offset, ushort v)
		{
			buffer[offset] = (byte)(v >> 8 & 255);
			buffer[offset + 1] = (byte)(v >> 0 & 255);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]public static void SwapInt32(byte[] buffer, int offset, int v)
		{
			SwapUInt32(buffer, offset, (uint)v);
		}

		/// <summary>
		/// Four bytes from bits 31..24 down to 7..0; 0x01020304 becomes 01 02 03 04. An offset
		/// closer than 4 to the end throws IndexOutOfRangeException after the earlier bytes have
		/// already been written.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]public static void SwapUInt32(byte[] buffer, int offset, uint v)
		{
			buffer[offset] = (byte)(v >> 24 & 255);
			buffer[offset + 1] = (byte)(v >> 16 & 255);
			buffer[offset + 2] = (byte)(v >> 8 & 255);
			buffer[offset + 3] = (byte)(v >> 0 & 255);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]public static void SwapInt64(byte[] buffer, int offset, long v)
		{
			SwapUInt64(buffer, offset, (ulong)v);
		}

		/// <summary>
		/// Eight bytes from bits 63..56 down to 7..0, the same big-endian order as the shorter
		/// writers, needing offset+8 within the array.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]public static void SwapUInt64(byte[] buffer, int offset, ulong v)
		{
			buffer[offset] = (byte)(v >> 56 & 255);
			buffer[offset + 1] = (byte)(v >> 48 & 255);
			buffer[offset + 2] = (byte)(v >> 40 & 255);
			buffer[offset + 3] = (byte)(v >> 32 & 255);
			buffer[offset + 4] = (byte)(v >> 24 & 255);
			buffer[offset + 5] = (byte)(v >> 16 & 255);
			buffer[offset + 6] = (byte)(v >> 8 & 255);
			buffer[offset + 7] = (byte)(v >> 0 & 255);
		}
	}
}
