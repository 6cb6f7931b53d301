/*
 * Defines integer result codes as public constants, grouped under the headings standard, PrxGw,
 * PrxHost, ProxyCom and NetSession. Under the HRESULT convention, success codes are zero or
 * positive and every E_ constant here is negative, so a caller can test for failure with a
 * less-than-zero check before matching a specific constant. The members are const, so their values
 * are copied into calling assemblies at compile time, and changing one means rebuilding every
 * caller. The class holds no state and no methods.
 */
namespace Proxy.Mono.Utility.PrxCom
{
    /// <summary>
    /// error codes returned by the component's methods
    /// </summary>
    public class HRESULT
    {
        /// <summary>
        /// Both S_OK (0) and S_FALSE (1) pass a non-negative success check, so code that must tell
        /// them apart has to compare against the exact constant.
        /// </summary>
        public const int S_OK = 0;
        public const int S_FALSE = 1;

        /// <summary>
        /// The standard failure codes rise through this list, from E_NOTIMPL, the lowest, up to
        /// E_INVALIDARG.
        /// </summary>
        public const int E_NOTIMPL = -2147467263;
        public const int E_FAIL = -2147467259;
        public const int E_FILENOTFOUND = -2147024894;
        public const int E_PATHNOTFOUND = -2147024893;
        public const int E_ACCESSDENIED = -2147024891;
        public const int E_INVALIDHANDLE = -2147024890;
        public const int E_OUTOFMEMORY = -2147024882;
        public const int E_INVALIDDRIVE = -2147024881;
        public const int E_SHARINGVIOLATION = -2147024864;
        public const int E_INVALIDARG = -2147024809;

        //
        // PrxGw-specific errors
        //
        public const int E_GATEWAY_NOCTRLCONNECTION_NOTMANAGED = -1978916862;
        /// <summary>
        /// The first three gateway codes are one apart, rising from NOTMANAGED to
        /// DUPLICATE_WORKSTATIONID.
        /// </summary>
        public const int E_GATEWAY_NOCTRLCONNECTION_MAXCTRLCONNECTIONS = -1978916861;
        public const int E_GATEWAY_DUPLICATE_WORKSTATIONID = -1978916860;
        /// <summary>
        /// These two gateway codes sit below the three above and apart from each other, so a range
        /// test over the group would not cover them.
        /// </summary>
        public const int E_GATEWAY_HOST_REQUEST_DISCONNECT = -1978924748;
        public const int E_GATEWAY_HOST_REVCONNTIMEOUT = -1978920935;

        //
        // PrxHost-specific errors
        //
        public const int E_HOST_NOWAYTOCONNECTTOSELF = -1978858752;
        /// <summary>
        /// The PrxHost codes step by one, seven values in all from NOWAYTOCONNECTTOSELF to
        /// USER_TERMINATE, and the five TERMINATECONNECTION codes lie together at the top of that
        /// run.
        /// </summary>
        public const int E_HOST_HELPERAPPSHOULDEXIT = -1978858751;
        public const int E_HOST_TERMINATECONNECTION_GATEWAYREQUEST = -1978858750;
        public const int E_HOST_TERMINATECONNECTION_ELEVATION = -1978858749;
        public const int E_HOST_TERMINATECONNECTION_USER_EXIT_HOD = -1978858748;
        public const int E_HOST_TERMINATECONNECTION_SHUTTINGDOWN = -1978858747;
        public const int E_HOST_TERMINATECONNECTION_USER_TERMINATE = -1978858746;

        //
        // ProxyCom-specific errors
        //
        public const int E_DATASET_SCHEMA_NOTFOUND = -1978728192;
        /// <summary>
        /// The first thirteen ProxyCom codes, from SCHEMA_NOTFOUND to REMOTETABLE_TIMEOUT, increase
        /// by one on each line.
        /// </summary>
        public const int E_DATASET_DATASET_NOTFOUND = -1978728191;
        public const int E_DATASET_RECORD_NOTFOUND = -1978728190;
        public const int E_DIRECTORY_INVALID_TABLENAME = -1978728189;
        public const int E_DIRECTORY_NO_CURRENT_RECORD = -1978728188;
        public const int E_LOCALTABLE_READSCHEMA_NOFACTORY = -1978728187;
        public const int E_LOCALTABLE_OPENDATASET_NOFACTORY = -1978728186;
        public const int E_REMOTETABLE_NO_MSGSERVER = -1978728185;
        public const int E_SCHEMACACHE_NO_SUCH_SCHEMA = -1978728184;
        public const int E_SCHEMACACHE_NO_CURRENT_RECORD = -1978728183;
        public const int E_SCHEMADATASET_NO_FACTORY = -1978728182;
        public const int E_DATASET_NO_SCHEMA = -1978728181;
        public const int E_REMOTETABLE_TIMEOUT = -1978728180;

        /// <summary>
        /// This second ProxyCom block is neither consecutive nor in order: values are skipped
        /// between entries, and the two DBSERVER request and notification codes fall below
        /// REPLYTARGET_GOT_ERR_DISCONNECT, so each code has to be matched exactly.
        /// </summary>
        public const int E_REPLYTARGET_GOT_ERR_DISCONNECT = -1978727928;
        public const int E_RPCLIENT_NOT_READY_TO_ACCEPT_REQUESTS = -1978727926;
        public const int E_RPCCLIENT_REPLY_GOT_ERR_DISCONNECT = -1978727924;
        public const int E_REPLYTARGET_INVALID_DATA = -1978727920;
        public const int E_RPCCLIENT_INVALID_DATA = -1978727919;
        public const int E_REMOTETABLE_GOT_ERR_DISCONNECT = -1978727918;
        public const int E_DBSERVER_REQUEST_UNKNOWN_TYPE = -1978727932;
        public const int E_DBSERVER_NOTIFICATION_INVALIDARGS = -1978727931;
        public const int E_DBSERVER_QUERY_UNKNOWN_DATASET = -1978727915;

        //
        // NetSession-specific errors
        //
        public const int E_NETSESSION_PROTOCOL_NOT_USABLE = -1073430528;
        /// <summary>
        /// NetSession codes from PROTOCOL_NOT_USABLE to UNKNOWN_ERROR_SSL rise by one per line, 49
        /// values in all. For example, OUT_OF_MEMORY is -1073430528 + 27 = -1073430501.
        /// </summary>
        public const int E_NETSESSION_HOST_NOT_FOUND = -1073430527;
        public const int E_NETSESSION_INCOMPATIBLE_VERSION = -1073430526;
        public const int E_NETSESSION_ACCESS_DENIED = -1073430525;
        public const int E_NETSESSION_NOT_CONNECTED = -1073430524;
        public const int E_NETSESSION_PEER_DISCONNECT = -1073430523;
        public const int E_NETSESSION_TRANSPORT_TIMEOUT = -1073430522;
        public const int E_NETSESSION_INVALID_SERVER_TYPE = -1073430521;
        public const int E_NETSESSION_INVALID_PROTOCOL = -1073430520;
        public const int E_NETSESSION_REQUIRES_OLD_PASSWORD = -1073430519;
        public const int E_NETSESSION_REQUIRES_USERNAME_PASSWORD = -1073430518;
        public const int E_NETSESSION_EXCEPTION_OCCURRED = -1073430517;
        public const int E_NETSESSION_NO_INTEROPERABILITYID = -1073430516;
        public const int E_NETSESSION_SERVER_ONLY_FUNCTION = -1073430515;
        public const int E_NETSESSION_SESSIONID_UNKNOWN = -1073430514;
        public const int E_NETSESSION_INVALID_ITEM_TYPE = -1073430513;
        public const int E_NETSESSION_CANCELED = -1073430512;
        public const int E_NETSESSION_SELF_DISCONNECT = -1073430511;
        public const int E_NETSESSION_SERVER_INUSE = -1073430510;
        public const int E_NETSESSION_SERVER_LOCKED = -1073430509;
        public const int E_NETSESSION_SIMPLE_PASSWORD = -1073430508;
        public const int E_NETSESSION_REQUESTED_SERVICE_NOTAVAIL = -1073430507;
        public const int E_NETSESSION_CANNOT_SELFCONNECT_RC = -1073430506;
        public const int E_NETSESSION_CANNOT_CONNECT_REMOTELY = -1073430505;
        public const int E_NETSESSION_KNOWN_GATEWAY_ONLY = -1073430504;
        public const int E_NETSESSION_INVALID_PARAMETERID = -1073430503;
        public const int E_NETSESSION_WIRE_PROTOCOL_VIOLATION = -1073430502;
        public const int E_NETSESSION_OUT_OF_MEMORY = -1073430501;
        public const int E_NETSESSION_CONNECT_ACCESS_DENIED = -1073430500;
        public const int E_NETSESSION_SERVERSIDE_ABORT_SESSION = -1073430499;
        public const int E_NETSESSION_HOST_LICENSE_INVALID = -1073430498;
        public const int E_NETSESSION_SERVER_STOPPING = -1073430497;
        public const int E_NETSESSION_USER_PERMISSION_DENIED = -1073430496;
        public const int E_NETSESSION_PROTOCOL_TIMEOUT = -1073430495;
        public const int E_NETSESSION_ALREADY_LISTENING = -1073430494;
        public const int E_NETSESSION_NO_SUCH_LISTENER = -1073430493;
        public const int E_NETSESSION_NOT_INTEROPERABLE = -1073430492;
        public const int E_NETSESSION_OUT_OF_PORTS = -1073430491;
        public const int E_NETSESSION_REVCONN_HANDLED = -1073430490;
        public const int E_NETSESSION_REQUIRES_SECURITY = -1073430489;
        public const int E_NETSESSION_GATEWAY_LICENSE_INVALID = -1073430488;
        public const int E_NETSESSION_NO_AUTHENTICATION_OBJECT = -1073430487;
        public const int E_NETSESSION_PEER_REPORTED_FAILURE = -1073430486;
        public const int E_NETSESSION_FILE_ERROR = -1073430485;
        public const int E_NETSESSION_CLOSED_BY_EXCEPTION = -1073430484;
        public const int E_NETSESSION_ADH_SSL = -1073430483;
        public const int E_NETSESSION_WRONG_NAME_SSL = -1073430482;
        public const int E_NETSESSION_UNTRUSTED_ROOT_SSL = -1073430481;
        public const int E_NETSESSION_UNKNOWN_ERROR_SSL = -1073430480;
        /// <summary>
        /// SSL_LAST jumps 16 above UNKNOWN_ERROR_SSL (-1073430480 to -1073430464), and no constant
        /// here takes the values in between. From SSL_LAST the codes again step by one up to
        /// INCOMPATIBLE_SCREEN_KMSC.
        /// </summary>
        public const int E_NETSESSION_SSL_LAST = -1073430464;
        public const int E_NETSESSION_UNSUPPORTED_OS = -1073430463;
        public const int E_NETSESSION_RESTRICTED_ADMINISTRATOR = -1073430462;
        public const int E_NETSESSION_SSL_LISTENER_INIT_FAILED = -1073430461;
        public const int E_NETSESSION_SSL_NO_CERTERROROUT = -1073430460;
        public const int E_NETSESSION_SSL_CERTERROROUT_GETERROR = -1073430459;
        public const int E_NETSESSION_SSL_CERTERROROUT_NOCODE = -1073430458;
        public const int E_NETSESSION_ADDRESS_IS_RESTRICTED = -1073430457;
        public const int E_NETSESSION_OUTBOUND_RESTRICTION = -1073430456;
        public const int E_NETSESSION_WOL_INVALID_ADDRESS_LIST = -1073430455;
        public const int E_NETSESSION_WOL_INVALID_MAC_LIST = -1073430454;
        public const int E_NETSESSION_SERVERSIDE_ENDSESSION = -1073430453;
        public const int E_NETSESSION_SERVER_SLEEPING = -1073430452;
        public const int E_NETSESSION_CONNECTION_REFUSED = -1073430451;
        public const int E_NETSESSION_WSAEADDRINUSE = -1073430450;
        public const int E_NETSESSION_VNC_PASSWORD_TOO_LONG = -1073430449;
        public const int E_NETSESSION_CANNOT_RESOLVE_SPECIFIER = -1073430448;
        public const int E_NETSESSION_MAX_CONNECTION_TIME = -1073430447;
        public const int E_NETSESSION_HANDSHAKE_FAILURE = -1073430446;
        public const int E_NETSESSION_CLOSED_BY_CLIENT_REQUEST = -1073430445;
        public const int E_NETSESSION_END2ENDAUTH_FAILURE = -1073430444;
        public const int E_NETSESSION_TOO_MANY_NEGOTIATORS = -1073430443;
        public const int E_NETSESSION_OUT_OF_ADDRSPACE = -1073430442;
        public const int E_NETSESSION_SRV_CERT_NOT_FOUND = -1073430441;
        public const int E_NETSESSION_SRV_CERT_NO_PRIVATE_KEY = -1073430440;
        public const int E_NETSESSION_SRV_CERT_EXPIRED = -1073430439;
        public const int E_NETSESSION_SRV_CERT_WRONG_PURPOSE = -1073430438;
        public const int E_NETSESSION_ASF_NO_FIRST_RESPONSE = -1073430437;
        public const int E_NETSESSION_ASF_WRONG_FIRST_RESPONSE = -1073430436;
        public const int E_NETSESSION_HOST_KERNEL_TIMEOUT = -1073430435;
        public const int E_NETSESSION_AUTH_METHOD_NOT_SUPPORTED = -1073430434;
        public const int E_NETSESSION_SERVICE_NOT_ENABLED = -1073430433;
        public const int E_NETSESSION_WEBSOCKET_PROTOCOL_ERROR = -1073430432;
        public const int E_NETSESSION_WEBSOCKET_INVALID_URI = -1073430431;
        public const int E_NETSESSION_CORRUPT_INPUTCONTROL = -1073430430;
        public const int E_NETSESSION_GWS_CONN_NOT_LICENSED = -1073430429;
        public const int E_NETSESSION_DISK_LIMIT_REACHED = -1073430428;
        public const int E_NETSESSION_BAD_PASSWORD_THROTTLE = -1073430427;
        public const int E_NETSESSION_REQUIRES_TOKENAUTH = -1073430426;
        public const int E_NETSESSION_INCOMPATIBLE_VERSION_PRXGW = -1073430425;
        public const int E_NETSESSION_INCOMPATIBLE_SCREEN_KMSC = -1073430424;
        /// <summary>
        /// WEBSOCKET_RESULT_404 skips one value after INCOMPATIBLE_SCREEN_KMSC (-1073430424 to
        /// -1073430422), and the run then goes on by one through REVCONNTEST_COMPLETED.
        /// </summary>
        public const int E_NETSESSION_WEBSOCKET_RESULT_404 = -1073430422;
        public const int E_NETSESSION_WEBSOCKET_RESULT_503 = -1073430421;
        public const int E_NETSESSION_UNEXPECTED_CERT_ERROR = -1073430420;
        public const int E_NETSESSION_REVERSECONNECTION_SERVICE_NOTAVAIL = -1073430419;
        public const int E_NETSESSION_REVCONNTEST_COMPLETED = -1073430418;
        /// <summary>
        /// ENCRYPTION_MISMATCH lies 7743 above REVCONNTEST_COMPLETED, outside the NetSession run,
        /// so a range check bounded by that run would miss it.
        /// </summary>
        public const int E_NETSESSION_ENCRYPTION_MISMATCH = -1073422675;
    }
}
