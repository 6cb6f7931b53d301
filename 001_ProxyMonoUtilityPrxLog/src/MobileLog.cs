/*
 * Logs each entry twice: it forwards the entry to a native IPrxLog and appends a timestamped UTF-8
 * line to rotating files in one directory. Lines collect in a fixed byte buffer under StreamLock
 * and are written when the buffer fills or Flush is called. A write that would pass the file size
 * limit moves to the next activity file. When each file opens, the oldest files are trimmed to the
 * directory size limit. The constructor maps every name the primary pattern can produce to its
 * batch, which lets the class find its own files and continue after the newest batch. An
 * IOException or DeleteLogFiles stops file output, while native logging goes on.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;

namespace Proxy.Mono.Utility.PrxLog
{
    public class MobileLog : IPrxLog
    {
        public const string LOG_TIME_PATTERN = @"yyyy-MM-dd HH:mm:ss.fff";
        private byte[] _streamBuffer;
        /// <summary>
        /// Number of pending bytes in _streamBuffer, kept between 0 and its length by the
        /// StreamBufferPos setter.
        /// </summary>
        private int _streamBufferPos;
        private LogNamePattern _primaryLogPattern;
        private LogNamePattern _extensionLogPattern;
        private LogZipPattern _zipLogPattern;
        private string _loggingDir;
        private int _logBufferSize;
        private int _logFileSizeLimit;
        private int _logDirSizeLimit;
        private IPrxLog _nativeLog;
        /// <summary>
        /// Once true, FlushNoLock and WriteString write nothing more to files; nothing here sets it
        /// back to false.
        /// </summary>
        private bool _hadAnErrorOrStopped;
        private int _currentBatch;
        private int _currentActivity;
        private string _currentLogFileFullName;
        private FileStream _currentLoggingFileStream;
        /// <summary>
        /// Every file name the primary pattern can produce, mapped to its batch.
        /// </summary>
        private Dictionary<string, int> _batchOfLogFile;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void WriteError(string module, int threadId, string format, params object[] arguments)
        {
            // The native logger gets the raw format and arguments. The file copy is formatted
            // here, so a bad format string throws only after the native call.
            _nativeLog.WriteError(module, threadId, format, arguments);
            WriteEntry(LogLevel.Error, module, threadId, string.Format(format, arguments));
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void WriteDebug(string module, int threadId, string format, params object[] arguments)
        {
            _nativeLog.WriteDebug(module, threadId, format, arguments);
            WriteEntry(LogLevel.Debug, module, threadId, string.Format(format, arguments));
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void WriteInfo(string module, int threadId, string format, params object[] arguments)
        {
            _nativeLog.WriteInfo(module, threadId, format, arguments);
            WriteEntry(LogLevel.Info, module, threadId, string.Format(format, arguments));
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void WriteWarning(string module, int threadId, string format, params object[] arguments)
        {
            _nativeLog.WriteWarning(module, threadId, format, arguments);
            WriteEntry(LogLevel.Warning, module, threadId, string.Format(format, arguments));
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public void WriteException(string module, int threadId, Exception ex)
        {
            _nativeLog.WriteException(module, threadId, ex);
            WriteEntry(LogLevel.Error, module, threadId, ex.ToString());
        }

        private void WriteEntry(LogLevel level, string module, int threadId, string message)
        {
            // Entry layout: local time, level, module, thread id and message, then a newline.
            WriteString($"{DateTime.Now.ToString(LOG_TIME_PATTERN)} {level} {module} {threadId} {message}{Environment.NewLine}");
        }
        public IntPtr LoggerContext { [MethodImpl(MethodImplOptions.NoInlining)]get => throw new NotSupportedException(); [MethodImpl(MethodImplOptions.NoInlining)]set => throw new NotSupportedException(); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Flush()
        {
            lock (StreamLock)
                FlushNoLock();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void FlushNoLock()
        {
            // Callers must hold StreamLock. Nothing pending, or output stopped, means nothing to
            // do.
            if (_hadAnErrorOrStopped || _streamBufferPos == 0)
                return;
            try
            {
                // A limit of 0 turns rotation off, and an empty file always takes the write. With
                // a 1000-byte limit, a 900-byte file and 200 pending bytes, 1100 > 1000, so the
                // next activity file is opened. Past MaxActivityNumber the activity wraps to 0 in
                // the same batch, and that file is recreated empty.
                if (_logFileSizeLimit > 0 && _currentLoggingFileStream.Length > 0
                    && _currentLoggingFileStream.Length + _streamBufferPos > _logFileSizeLimit)
                {
                    CurrentActivity = _currentActivity + 1;
                    OpenLogFile();
                }
                _currentLoggingFileStream.Write(_streamBuffer, 0, _streamBufferPos);
                _currentLoggingFileStream.Flush();
                // The position is reset only after a successful write, so on IOException the
                // pending bytes remain but are never written.
                StreamBufferPos = 0;
            }
            catch (IOException)
            {
                HadAnErrorOrStopped = true;
                _currentLoggingFileStream?.Dispose();
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DeleteLogFiles()
        {
            lock (StreamLock)
            {
                // Output stops and the stream closes before deleting, because LogFiles also lists
                // the file now open.
                HadAnErrorOrStopped = true;
                _currentLoggingFileStream?.Dispose();
                DeleteFiles(LogFiles());
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void WriteString(string logString)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(logString);
            lock (StreamLock)
            {
                // An entry that fits in the buffer stays whole in one file.
                if (_streamBufferPos + bytes.Length > _streamBuffer.Length)
                    FlushNoLock();
                // Chunks are copied until the entry is done or output stops. For example, with an
                // 8-byte buffer holding 5 bytes, a 10-byte entry forces a flush, fills 8 bytes and
                // flushes again, then leaves 2 pending. An entry longer than the buffer can
                // therefore span a rotation.
                for (int done = 0; done < bytes.Length && !_hadAnErrorOrStopped;)
                {
                    int count = Math.Min(bytes.Length - done, _streamBuffer.Length - _streamBufferPos);
                    Array.Copy(bytes, done, _streamBuffer, _streamBufferPos, count);
                    StreamBufferPos = _streamBufferPos + count;
                    done += count;
                    if (_streamBufferPos == _streamBuffer.Length)
                        FlushNoLock();
                }
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DeleteFiles(IEnumerable<string> fileList)
        {
            foreach (string file in fileList)
                File.Delete(file);
        }
        // This log's files in the logging directory, oldest first.
        private List<string> LogFiles()
        {
            // Only names present in _batchOfLogFile are counted, ordered by last write time in
            // UTC.
            return Directory.GetFiles(_loggingDir).Where(f => _batchOfLogFile.ContainsKey(Path.GetFileName(f)))
                .OrderBy(File.GetLastWriteTimeUtc).ToList();
        }
        // Opens the file of the current batch and activity, after trimming the older files to the directory size limit.
        private void OpenLogFile()
        {
            _currentLoggingFileStream?.Dispose();
            // The name comes from the current batch and activity, set beforehand by the
            // constructor or FlushNoLock.
            CurrentLogFileFullName = Path.Combine(_loggingDir, _primaryLogPattern.GetFileName(_currentBatch, _currentActivity));
            if (_logDirSizeLimit > 0)
            {
                // The file about to be recreated is left out. The oldest files go until the rest
                // total no more than the limit: with a limit of 100 and older sizes 60, 50 and 30,
                // only the 60-byte file is deleted. The new file's own size is not counted.
                List<string> older = LogFiles().Where(f => f != _currentLogFileFullName).ToList();
                long total = older.Sum(f => new FileInfo(f).Length);
                int count = 0;
                for (; count < older.Count && total > _logDirSizeLimit; count++)
                    total -= new FileInfo(older[count]).Length;
                DeleteFiles(older.Take(count));
            }
            // FileMode.Create truncates an existing file of that name; the share flags let other
            // handles read, write or delete it while it is open.
            CurrentLoggingFileStream = new FileStream(_currentLogFileFullName, FileMode.Create, FileAccess.Write, FileShare.ReadWrite | FileShare.Delete);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public MobileLog(string loggingDir, LogNamePattern primaryLogPattern, LogNamePattern extensionLogPattern,
            LogZipPattern zipLogPattern, int logBufferSize, int logFileSizeLimit, int logDirSizeLimit, IPrxLog nativeLog)
        {
            // Order matters: LogBufferSize allocates the buffer, and PrimaryLogPattern must be set
            // before CurrentBatch reads it. _batchOfLogFile must be filled before LogFiles is
            // called.
            LoggingDir = loggingDir;
            PrimaryLogPattern = primaryLogPattern;
            ExtensionLogPattern = extensionLogPattern;
            ZipLogPattern = zipLogPattern;
            LogBufferSize = logBufferSize;
            LogFileSizeLimit = logFileSizeLimit;
            LogDirSizeLimit = logDirSizeLimit;
            NativeLogger = nativeLog;
            StreamLock = new object();

            _batchOfLogFile = new Dictionary<string, int>();
            // Both bounds are inclusive, so maxima of 2 and 3 give 3 × 4 = 12 names; if two pairs
            // yield one name, the later batch wins.
            for (int batch = 0; batch <= primaryLogPattern.MaxBatchNumber; batch++)
                for (int activity = 0; activity <= primaryLogPattern.MaxActivityNumber; activity++)
                    _batchOfLogFile[primaryLogPattern.GetFileName(batch, activity)] = batch;
            // A new batch follows the one of the newest file left by an earlier run.
            string newest = LogFiles().LastOrDefault();
            // The CurrentBatch setter wraps past MaxBatchNumber to 0 and resets the activity, so
            // with a maximum of 2 a newest file in batch 2 starts batch 0.
            CurrentBatch = newest == null ? 0 : _batchOfLogFile[Path.GetFileName(newest)] + 1;
            OpenLogFile();
        }
        private byte[] StreamBuffer
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value == null || value.Length == 0)
                    throw new ArgumentException("Argument cannot be null.", nameof(value));
                _streamBuffer = value;
                // The buffer must be assigned first, because the StreamBufferPos setter checks
                // against its length.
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

                // Directory.CreateDirectory also makes missing parents and does nothing if the
                // directory exists.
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
                // The buffer size is the largest amount written per flush.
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
                // 0 means no per-file limit.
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
                // 0 means no directory limit.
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
                // Any new batch starts at activity 0.
                _currentBatch = value > _primaryLogPattern.MaxBatchNumber ? 0 : value;
                _currentActivity = 0;
            }
        }

        private int CurrentActivity
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // The activity wraps to 0 after MaxActivityNumber without changing the batch.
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
        /// <summary>
        /// Guards the buffer, its position, the counters and the open stream for all writers.
        /// </summary>
        object StreamLock;
    }
}
