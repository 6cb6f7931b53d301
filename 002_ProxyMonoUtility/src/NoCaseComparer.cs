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
	}
}
