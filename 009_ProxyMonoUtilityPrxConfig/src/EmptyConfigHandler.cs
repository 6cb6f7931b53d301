/*
 * A do-nothing configuration store. Every getter hands back null through its out parameter, and
 * every setter, remover and Save discards its input, so callers reading through it see "no value"
 * and keep their own defaults.
 */
using System.Collections.Generic;
using System.Runtime;
using System.Runtime.CompilerServices;

namespace Proxy.Mono.Utility.PrxConfig
{
	public class EmptyConfigHandler : IPrxConfigHandler
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void RemoveValue(string Name)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void GetValue(string Name, out string Value)
		{
			// This is null rather than an empty string, so parsers such as TryParse reject it and
			// callers fall back to their defaults.
			Value = null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetValue(string Name, string Value)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void GetUserPreferenceValue(string Name, out string Value)
		{
			Value = null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetUserPreferenceValue(string Name, string Value)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void GetValue(string Name, out Dictionary<string, string> Value)
		{
			Value = null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetValue(string Name, Dictionary<string, string> Value)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void GetValue(string Name, out List<Dictionary<string, string>> Value)
		{
			Value = null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetValue(string Name, List<Dictionary<string, string>> Value)
		{
		}

		/// <summary>
		/// Nothing is persisted, so values set earlier are not kept.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Save()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public EmptyConfigHandler()
		{
		}
	}
}
