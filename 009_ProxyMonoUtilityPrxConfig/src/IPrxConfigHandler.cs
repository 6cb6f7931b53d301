/*
 * A contract for a named-value configuration store. A value under a name may be a string, a string
 * map or a list of string maps. There is a separate string-only user-preference area, and a Save
 * that callers invoke after setting values.
 */
using System.Collections.Generic;
using System.Runtime;
using System.Runtime.CompilerServices;

namespace Proxy.Mono.Utility.PrxConfig
{
	public interface IPrxConfigHandler
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		void GetValue(string Name, out string Value);

		[MethodImpl(MethodImplOptions.NoInlining)]
		void GetValue(string Name, out Dictionary<string, string> Value);

		[MethodImpl(MethodImplOptions.NoInlining)]
		void GetValue(string Name, out List<Dictionary<string, string>> Value);

		[MethodImpl(MethodImplOptions.NoInlining)]
		void SetValue(string Name, string Value);

		[MethodImpl(MethodImplOptions.NoInlining)]
		void SetValue(string Name, Dictionary<string, string> Value);

		[MethodImpl(MethodImplOptions.NoInlining)]
		void SetValue(string Name, List<Dictionary<string, string>> Value);

		[MethodImpl(MethodImplOptions.NoInlining)]
		void RemoveValue(string Name);

		[MethodImpl(MethodImplOptions.NoInlining)]
		void GetUserPreferenceValue(string Name, out string Value);

		[MethodImpl(MethodImplOptions.NoInlining)]
		void SetUserPreferenceValue(string Name, string Value);

		/// <summary>
		/// PrxDebugLogConfig calls this right after each SetUserPreferenceValue.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		void Save();
	}
}
