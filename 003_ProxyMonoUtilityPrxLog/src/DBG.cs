/*
 * Names the debug categories that the flag overloads of Logger and InstanceLogger test against
 * LogManager.DebugFlags. Each constant is one bit, so categories combine with bitwise OR into a
 * single ulong. DebugFlagsMap turns a single bit back into its constant's name.
 */
using System;
using System.Runtime.CompilerServices;
using Proxy.Mono.Utility.PrxLog;

namespace Proxy.Mono.Utility.PrxLog {
    public class DBG {
        // Flags 256..2147483648
        public const ulong TRANSPORT = 256;
        public const ulong NETCLIENT = 512;
        public const ulong CONNECTIONNEG = 1024;
        public const ulong TRANSPORTDATAFLOW = 2048;
        public const ulong CERT = 4096;
        public const ulong ASF = 8192;
        public const ulong ASFDATAFLOW = 16384;
        public const ulong MSGSERVER = 32768;
        public const ulong DATASET = 65536;
        public const ulong RPC = 131072;
        public const ulong STATRPT = 262144;
        public const ulong HOSTSETTINGS = 524288;
        public const ulong HOSTSERVER = 1048576;
        public const ulong TOPLEVELAPP = 2097152;
        public const ulong SCREENCAPTURING = 4194304;
        public const ulong SCREENDATA = 8388608;
        public const ulong INPUTINJECTION = 16777216;
        public const ulong _VACANT_ = 33554432;
        public const ulong WEBSOCKETS = 67108864;
        public const ulong WEBSOCKETDATA = 134217728;
        public const ulong RECORDING = 268435456;
        public const ulong REMOTECONTROLAPP = 536870912;
        public const ulong REMOTECONTROLAPPTK = 1073741824;
        public const ulong CLIPBOARD = 2147483648;

        /// <summary>
        /// Keys are single bits only, so a combined mask such as TRANSPORT | CERT (4352) has no
        /// entry and TryGetValue returns false; look up one bit at a time. A constant added without
        /// an entry here has no name.
        /// </summary>
        public static readonly System.Collections.Generic.Dictionary<ulong, string> DebugFlagsMap =
            new System.Collections.Generic.Dictionary<ulong, string> {
                { TRANSPORT, nameof (TRANSPORT) },
                { NETCLIENT, nameof (NETCLIENT) },
                { CONNECTIONNEG, nameof (CONNECTIONNEG) },
                { TRANSPORTDATAFLOW, nameof (TRANSPORTDATAFLOW) },
                { CERT, nameof (CERT) },
                { ASF, nameof (ASF) },
                { ASFDATAFLOW, nameof (ASFDATAFLOW) },
                { MSGSERVER, nameof (MSGSERVER) },
                { DATASET, nameof (DATASET) },
                { RPC, nameof (RPC) },
                { STATRPT, nameof (STATRPT) },
                { HOSTSETTINGS, nameof (HOSTSETTINGS) },
                { HOSTSERVER, nameof (HOSTSERVER) },
                { TOPLEVELAPP, nameof (TOPLEVELAPP) },
                { SCREENCAPTURING, nameof (SCREENCAPTURING) },
                { SCREENDATA, nameof (SCREENDATA) },
                { INPUTINJECTION, nameof (INPUTINJECTION) },
                { _VACANT_, nameof (_VACANT_) },
                { WEBSOCKETS, nameof (WEBSOCKETS) },
                { WEBSOCKETDATA, nameof (WEBSOCKETDATA) },
                { RECORDING, nameof (RECORDING) },
                { REMOTECONTROLAPP, nameof (REMOTECONTROLAPP) },
                { REMOTECONTROLAPPTK, nameof (REMOTECONTROLAPPTK) },
                { CLIPBOARD, nameof (CLIPBOARD) },
            };

    }
}
