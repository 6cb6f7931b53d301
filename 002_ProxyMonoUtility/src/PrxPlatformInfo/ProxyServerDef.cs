/*
 * Holds one proxy server's address and port in public fields; the parameterless constructor leaves
 * Address null and Port zero.
 */
using System.Runtime.CompilerServices;

namespace Proxy.Mono.Utility.PrxPlatformInfo
{
	public class ProxyServerDef
	{
		public string Address;
		public int Port;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public ProxyServerDef(string Address, int Port)
		{
			this.Address = Address;
			this.Port = Port;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public ProxyServerDef()
		{
		}
	}
}
