using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Proxy.Mono.Transport.TransportWebSockets;
using Proxy.Mono.Transport.Websockets;
using Proxy.Mono.Utility;
using Proxy.Mono.Utility.PrxCom;
using Proxy.Mono.Utility.PrxException;
using Proxy.Mono.Utility.PrxPlatformInfo;
using Proxy.Mono.Utility.PrxSecSSL;
using Xunit;

public class UtilityTests
{
	[Fact]
	public void NoCaseComparerMakesDictionaryKeysCaseInsensitive()
	{
		var headers = new Dictionary<string, string>(new NoCaseComparer());
		headers["Content-Type"] = "text/plain";

		Assert.True(headers.ContainsKey("CONTENT-TYPE"));
		Assert.Throws<ArgumentException>(() => headers.Add("content-type", "x"));
		Assert.False(headers.ContainsKey("Content-Length"));
	}

	[Fact]
	public void ExceptionsCarryMessageInnerExceptionAndTheirValues()
	{
		var inner = new InvalidOperationException("inner");

		ProxyException web = new ProxyWebException("web", inner);
		Assert.Equal("web", web.Message);
		Assert.Same(inner, web.InnerException);
		Assert.Same(inner, new ProxyDataException("data", inner).InnerException);
		Assert.Same(inner, new ProxySecurityException("sec", inner).InnerException);

		var sdk = new ProxySDKException("sdk", inner, HRESULT.E_ACCESSDENIED, "denied");
		Assert.Equal(HRESULT.E_ACCESSDENIED, sdk.PrxHResult);
		Assert.Equal("denied", sdk.PrxErrorInfo);
		Assert.Same(inner, sdk.InnerException);

		var certError = new ProxyCertError();
		var proxy = new ProxyServerDef("proxy.local", 8080);
		var connection = new WebsocketConnectionException(inner, certError, proxy);
		Assert.Same(inner, connection.Exception);
		Assert.Same(certError, connection.CertError);
		Assert.Same(proxy, connection.WebProxy);

		Assert.Equal("closed", new WSException("closed", HRESULT.E_FAIL).Message);
	}

	[Fact]
	public void TransportBufferTracksDataBetweenHeaderAndEnd()
	{
		var buffer = new TransportBuffer(100, 10);
		buffer.Clear();
		Assert.Equal(0, buffer.DataSize);
		Assert.Equal(90, buffer.AvailableSpace);
		Assert.Equal(90, buffer.TotalAvailableSpace);

		buffer.PushBack(30);
		buffer.PopFront(12);
		Assert.Equal(18, buffer.DataSize);
		Assert.Equal(60, buffer.AvailableSpace);
		Assert.Equal(72, buffer.TotalAvailableSpace);

		buffer.Clear();
		Assert.Equal(0, buffer.DataSize);
		Assert.Equal(90, buffer.AvailableSpace);
	}

	[Fact]
	public void PlatformInfoKeepsItsHandlerAndProxyDefinitionsTheirValues()
	{
		var handler = new EmptyPlatformInfoHandler();
		Proxy.Mono.Utility.PrxPlatformInfo.Global.Handler = handler;
		var proxy = new ProxyServerDef("proxy.local", 3128);

		Assert.Same(handler, Proxy.Mono.Utility.PrxPlatformInfo.Global.Handler);
		Assert.Equal("proxy.local", proxy.Address);
		Assert.Equal(3128, proxy.Port);
	}

	[Fact]
	public void CertificateErrorRecordsKeepWhatIsSet()
	{
		var cert = new ProxyEncodedCert { Encoding = 1, Data = new byte[] { 1, 2 }, Thumbprint = new byte[] { 3 }, Name = "CN=host",
			NotBefore = new DateTime(2026, 1, 1), NotAfter = new DateTime(2027, 1, 1) };
		var error = new ProxyCertError { Cert = cert, Error = HRESULT.E_FAIL, Action = CertErrorAction.Accept };
		var validation = new SSLCertificateValidation(true, error, "host");

		Assert.Same(cert, validation.CertErrorWithAction.Cert);
		Assert.Equal(HRESULT.E_FAIL, error.Error);
		Assert.Equal(CertErrorAction.Accept, error.Action);
		Assert.Equal(new byte[] { 1, 2 }, cert.Data);
		Assert.Equal("CN=host", cert.Name);
		Assert.Equal(new DateTime(2027, 1, 1), cert.NotAfter);
		Assert.True(validation.AllowUnstrustedCertificate);
		Assert.Equal("host", validation.HostName);
		Assert.Equal("ffffffff-ffff-ffff-ffff-ffffffffffff", UniqueGuid.GUID_ALLONES.ToString());
	}

	[Fact]
	public void CriticalSectionRunsCodeInsideItReentrantlyOnItsThread()
	{
		var section = new PrxCriticalSection();
		int depth = 0;
		section.Lock(() => section.Lock(() => depth = section.enterCount));

		Assert.Equal(2, depth);
		Assert.False(section.acquiredLock);
		Assert.Equal(0, section.enterCount);
	}

	[Fact]
	public void SimpleLockIsReentrantOnItsThreadAndAnotherThreadWaitsUntilDispose()
	{
		var section = new PrxCriticalSection();
		var entered = new ManualResetEventSlim();
		Task other;
		using (var outer = new SimpleLock(ref section, true))
		{
			using (var inner = new SimpleLock(ref section, true))
				Assert.Equal(2, section.enterCount);
			Assert.True(section.acquiredLock);

			other = Task.Run(() => section.Lock(entered.Set));
			Assert.False(entered.Wait(200));
		}
		Assert.True(entered.Wait(5000));
		other.Wait();
		Assert.False(section.acquiredLock);
	}

	[Fact]
	public void SimpleLockUnlockReleasesAndDisposeReleasesNothingMore()
	{
		var section = new PrxCriticalSection();
		var simple = new SimpleLock(ref section);
		Assert.False(section.acquiredLock);
		simple.Lock();
		simple.Lock();
		Assert.Equal(1, section.enterCount);
		simple.Unlock();
		simple.Dispose();
		Assert.Equal(0, section.enterCount);
		Assert.True(Task.Run(() => section.Lock(() => { })).Wait(5000));
	}
}
