/*
 * A process-wide holder for the active configuration handler and a version value, kept in static
 * fields; the config classes here reach the store through Handler.
 */
using System;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Security;
using System.Security.Principal;

namespace Proxy.Mono.Utility.PrxConfig
{
	public class Global
	{
		private static Version version;
		private static Object versionlock = new object();
		/// <summary>
		/// Stays null until a caller assigns Handler.
		/// </summary>
		private static IPrxConfigHandler config;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Global()
		{
		}

		public static IPrxConfigHandler Handler
		{
			get => config;
			[MethodImpl(MethodImplOptions.NoInlining)] set => config = value;
		}

		public static Version Version
		{
			[MethodImpl(MethodImplOptions.NoInlining)] set
			{
				lock(versionlock) { version = value; }
			}
		}
	}
}
