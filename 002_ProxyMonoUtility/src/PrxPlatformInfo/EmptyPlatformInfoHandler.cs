/*
 * Supplies a do-nothing implementation of the platform information contract in which every
 * reported value is its type's default. Strings, the version and the web proxy configuration are
 * null, numbers are zero and IsDCReachable is false. It can be stored in Global.Handler when no
 * real platform source is available, and readers then get empty answers instead of host data.
 */
using System;
using System.Runtime.CompilerServices;

namespace Proxy.Mono.Utility.PrxPlatformInfo
{
	public class EmptyPlatformInfoHandler : IPrxPlatformInfoHandler
	{
		/// <summary>
		/// Like the other getter-only auto-properties here, this one is never assigned in the
		/// constructor, so it stays at its default for the object's whole life.
		/// </summary>
		public string CurrentUsername
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
		}

		public string MachineName
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
		}

		public string PlatformName
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
		}

		public Version PlatformVersion
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
		}

		public string PlatformVersionAsString
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get {
				return null;
			}
			// The setter throws the value away, so a read after any write still returns null.
			[MethodImpl(MethodImplOptions.NoInlining)]
			set {
			}
		}

		public ushort PlatformID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
		}

		public string PlatformVersionName
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
		}

		public string FullyQualifiedDomainName
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
		}

		public string MACAddresses
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
		}

		public int SessionId
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
		}

		public bool IsDCReachable
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
		}

		public IWebProxyConfiguration WebProxyConfiguration
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
		}

		public string IPv4Address
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
		}

		/// <summary>
		/// Every output is zero because out parameters must be assigned before the method returns.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void GetConnectionNegotiatorEncryptionKeyLengths(out uint Min, out uint Max, out uint Desired)
		{
			Min = 0;
			Max = 0;
			Desired = 0;
		}

		public string ClientUniqueCode
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
		}

		public string SystemUserName
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public EmptyPlatformInfoHandler()
		{
		}
	}
}
