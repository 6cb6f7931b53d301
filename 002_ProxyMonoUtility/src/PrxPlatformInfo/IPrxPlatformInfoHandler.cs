/*
 * Defines the contract for reporting facts about the host and current user, covering identity,
 * platform version, network details, session, domain reachability, web proxy settings and
 * encryption key lengths. Global.Handler stores one implementation, and EmptyPlatformInfoHandler
 * is one whose answers are all defaults.
 */
using System;
using System.Runtime.CompilerServices;

namespace Proxy.Mono.Utility.PrxPlatformInfo
{
	public interface IPrxPlatformInfoHandler
	{
		string CurrentUsername
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
		}

		string MachineName
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
		}

		string PlatformName
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
		}

		Version PlatformVersion
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
		}

		/// <summary>
		/// This is the only member with a setter, so implementations must accept writes; the empty
		/// handler ignores them.
		/// </summary>
		string PlatformVersionAsString
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}

		ushort PlatformID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
		}

		string PlatformVersionName
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
		}

		string FullyQualifiedDomainName
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
		}

		string MACAddresses
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
		}

		int SessionId
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
		}

		bool IsDCReachable
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
		}

		/// <summary>
		/// Gives the object that picks proxies per URL; the empty handler returns null here.
		/// </summary>
		IWebProxyConfiguration WebProxyConfiguration
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
		}

		string IPv4Address
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
		}

		/// <summary>
		/// Reports three key lengths through out parameters, so an implementation has to assign
		/// each one; the empty handler sets all of them to zero.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		void GetConnectionNegotiatorEncryptionKeyLengths(out uint Min, out uint Max, out uint Desired);

		string ClientUniqueCode
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
		}

		string SystemUserName
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
		}
	}
}
