using System;
using System.Collections.Generic;
using Proxy.Mono.Transport.TransportWebSockets;
using Proxy.Mono.Transport.Websockets;
using Proxy.Mono.Utility;
using Proxy.Mono.Utility.PrxCom;
using Proxy.Mono.Utility.PrxException;
using Proxy.Mono.Utility.PrxPlatformInfo;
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
}
