/*
 * Compares strings for equality while ignoring letter case under ordinal rules, so keyed
 * collections treat "Host" and "host" as the same key.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Proxy.Mono.Utility
{
	public partial class NoCaseComparer : IEqualityComparer<string>
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public NoCaseComparer()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool Equals(string x, string y)
		{
			return string.Equals(x, y, System.StringComparison.OrdinalIgnoreCase);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public int GetHashCode(string obj)
		{
			// Hashing with the same ordinal ignore-case rule keeps it consistent with Equals, so
			// any two strings that compare equal also hash equally.
			return System.StringComparer.OrdinalIgnoreCase.GetHashCode(obj);
		}
	}
}
