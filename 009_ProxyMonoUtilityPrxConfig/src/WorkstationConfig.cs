/*
 * Writes workstation settings to Global.Handler under their property names. The properties are
 * write-only and do not call Save.
 */
using System;
using System.Runtime;
using System.Runtime.CompilerServices;

namespace Proxy.Mono.Utility.PrxConfig
{
	public class WorkstationConfig
	{
		public static WorkstationConfig Instance = new WorkstationConfig();

		[MethodImpl(MethodImplOptions.NoInlining)]
		public WorkstationConfig()
		{
		}

		public Guid WorkstationId
		{
			[MethodImpl(MethodImplOptions.NoInlining)] set
			{
				// Guid.ToString gives the hyphenated 36-character form.
				Global.Handler.SetValue(nameof(WorkstationId), value.ToString());
			}
		}

		public string HostPIN
		{
			[MethodImpl(MethodImplOptions.NoInlining)] set
			{
				Global.Handler.SetValue(nameof(HostPIN), value);
			}
		}
	}
}
