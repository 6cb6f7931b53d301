using System;
using System.IO;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Proxy.Mono.Utility.PrxLog
{
    public class MobileLog : IPrxLog
    {
        public const string LOG_TIME_PATTERN = @"yyyy-MM-dd HH:mm:ss.fff";
        private byte[] _streamBuffer;
        private int _streamBufferPos;
        private LogNamePattern _primaryLogPattern;
        private LogNamePattern _extensionLogPattern;
        private LogZipPattern _zipLogPattern;
        private string _loggingDir;
        private int _logBufferSize;
        private int _logFileSizeLimit;
        private int _logDirSizeLimit;
        private IPrxLog _nativeLog;
        private bool _hadAnErrorOrStopped;
        private int _currentBatch;
        private int _currentActivity;
        private string _currentLogFileFullName;
        private FileStream _currentLoggingFileStream;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void WriteError(string module, int threadId, string format, params object[] arguments)
        {

        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void WriteDebug(string module, int threadId, string format, params object[] arguments)
        {

        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void WriteInfo(string module, int threadId, string format, params object[] arguments)
        {

        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void WriteWarning(string module, int threadId, string format, params object[] arguments)
        {

        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public void WriteException(string module, int threadId, Exception ex)
        {
        }
        public IntPtr LoggerContext { [MethodImpl(MethodImplOptions.NoInlining)]get => throw new NotSupportedException(); [MethodImpl(MethodImplOptions.NoInlining)]set => throw new NotSupportedException(); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Flush()
        {
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void FlushNoLock()
        {
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DeleteLogFiles()
        {

        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void WriteString(string logString)
        {

        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DeleteFiles(IEnumerable<string> fileList)
        {

        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public MobileLog()
        {
        }
        private byte[] StreamBuffer
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value == null || value.Length == 0)
                    throw new ArgumentException("Argument cannot be null.", nameof(value));
                _streamBuffer = value;
                StreamBufferPos = 0;
            }
        }
        private int StreamBufferPos
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value < 0 || value > _streamBuffer.Length)
                    throw new InvalidOperationException(
                        $"Value {nameof(value)} of operation position like must be within 0 to {_streamBuffer.Length}.");
                _streamBufferPos = value;
            }
        }
        private LogNamePattern PrimaryLogPattern
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _primaryLogPattern =
                    value ?? throw new ArgumentException("Argument cannot be null.", nameof(value));
            }
        }

        private LogNamePattern ExtensionLogPattern
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _extensionLogPattern = value; // The value can be null
            }
        }

        private LogZipPattern ZipLogPattern
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _zipLogPattern = value; // The value can be null
            }
        }

        private string LoggingDir
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (!Path.IsPathRooted(value))
                {
                    throw new ArgumentException("Argument must be absolute path local to Java.NET package dir",
                        nameof(value));
                }

                _loggingDir = value;
                if (!string.IsNullOrEmpty(_loggingDir))
                    Directory.CreateDirectory(_loggingDir);
            }
        }

        private int LogBufferSize
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value <= 0)
                    throw new ArgumentException(
                        $"Value {nameof(value)} of argument must be greater than 0");

                _logBufferSize = value;
                StreamBuffer = new byte[_logBufferSize];
            }
        }

        private int LogFileSizeLimit
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value < 0)
                    throw new ArgumentException($"Value {nameof(value)} of argument must be greater than or equal to 0",
                        nameof(value));
                _logFileSizeLimit = value;
            }
        }

        private int LogDirSizeLimit
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value < 0)
                    throw new ArgumentException($"Value {nameof(value)} of argument must be greater than or equal to 0",
                        nameof(value));
                _logDirSizeLimit = value;
            }
        }

        private IPrxLog NativeLogger
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _nativeLog = value ?? throw new ArgumentException("Argument cannot be null.", nameof(value));
            }
        }

        private bool HadAnErrorOrStopped
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _hadAnErrorOrStopped = value;
            }
        }

        private int CurrentBatch
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _currentBatch = value > _primaryLogPattern.MaxBatchNumber ? 0 : value;
                _currentActivity = 0;
            }
        }

        private int CurrentActivity
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _currentActivity = value > _primaryLogPattern.MaxActivityNumber
                    ? 0
                    : value;
            }
        }

        private string CurrentLogFileFullName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _currentLogFileFullName = value ??
                                          throw new ArgumentException("Argument cannot be null or empty string.",
                                              nameof(value));
            }
        }

        private FileStream CurrentLoggingFileStream
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _currentLoggingFileStream = value ?? throw new ArgumentException("Argument cannot be null.",
                    nameof(value));
            }
        }
        object StreamLock;
    }
}
