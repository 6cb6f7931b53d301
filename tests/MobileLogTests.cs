using System;
using System.IO;
using System.Linq;
using System.Threading;
using Proxy.Mono.Utility.PrxLog;
using Xunit;

public class MobileLogTests : IDisposable
{
	readonly string dir = Path.Combine(Path.GetTempPath(), "mobilelog-" + Guid.NewGuid().ToString("N"));
	readonly RecordingLog native = new RecordingLog();

	public void Dispose()
	{
		if (Directory.Exists(dir))
			Directory.Delete(dir, true);
	}

	// "mobile0.log": the batch is the digit at 6, the activity follows it.
	MobileLog Open(int bufferSize = 4096, int fileLimit = 0, int dirLimit = 0) =>
		new MobileLog(dir, new LogNamePattern("mobile0.log", 6, 1, 9, 99), null, null, bufferSize, fileLimit, dirLimit, native);

	string[] Names() => Directory.GetFiles(dir).Select(Path.GetFileName).OrderBy(n => n).ToArray();

	[Fact]
	public void ModuleLoggerEntriesReachTheFileAfterFlushAndTheNativeLog()
	{
		var log = Open();
		RecordingLog.Install();
		LogManager.PrxLog = log;
		Logger.Register("Mobile.File").WriteInfo("hello {0}", "file");
		Assert.Equal(0, new FileInfo(Path.Combine(dir, "mobile00.log")).Length);

		log.Flush();

		string line = File.ReadAllLines(Path.Combine(dir, "mobile00.log")).Single();
		Assert.Matches($@"^\d{{4}}-\d\d-\d\d \d\d:\d\d:\d\d\.\d{{3}} Info Mobile\.File {Thread.CurrentThread.ManagedThreadId} hello file$", line);
		Assert.Equal($"Info Mobile.File {Thread.CurrentThread.ManagedThreadId} hello file", native.Entries.Single());
	}

	[Fact]
	public void FilesRollOverAtTheFileSizeLimitWithEntriesKeptWhole()
	{
		var log = Open(bufferSize: 64, fileLimit: 100);
		for (int i = 0; i < 10; i++)
			log.WriteDebug("m", 1, "entry number {0}", i);
		log.Flush();

		Assert.True(Names().Length > 3);
		Assert.Equal("mobile00.log", Names()[0]);
		Assert.Equal("mobile01.log", Names()[1]);
		var lines = Names().SelectMany(n => File.ReadAllLines(Path.Combine(dir, n))).ToArray();
		Assert.Equal(Enumerable.Range(0, 10).Select(i => $"entry number {i}"), lines.Select(l => l.Substring(l.IndexOf("entry"))));
		Assert.All(Names(), n => Assert.True(new FileInfo(Path.Combine(dir, n)).Length <= 100));
	}

	[Fact]
	public void DirectoryIsTrimmedOldestFirstAndANewRunStartsTheNextBatch()
	{
		var log = Open(bufferSize: 64, fileLimit: 100, dirLimit: 200);
		for (int i = 0; i < 20; i++)
			log.WriteDebug("m", 1, "entry number {0}", i);
		log.Flush();

		var kept = Names();
		Assert.DoesNotContain("mobile00.log", kept);
		Assert.Contains("entry number 19", File.ReadAllText(Path.Combine(dir, kept.Last())));
		Assert.True(kept.Take(kept.Length - 1).Sum(n => new FileInfo(Path.Combine(dir, n)).Length) <= 200);

		Open();
		Assert.Contains("mobile10.log", Names());
	}

	[Fact]
	public void DeleteLogFilesRemovesThisLogsFilesAndOnlyTheNativeLogGoesOn()
	{
		var log = Open(bufferSize: 64, fileLimit: 100);
		File.WriteAllText(Path.Combine(dir, "notes.txt"), "keep");
		for (int i = 0; i < 5; i++)
			log.WriteWarning("m", 1, "entry number {0}", i);
		log.Flush();

		log.DeleteLogFiles();
		log.WriteError("m", 1, "after");
		log.Flush();

		Assert.Equal(new[] { "notes.txt" }, Names());
		Assert.Equal("Error m 1 after", native.Entries.Last());
	}

	[Fact]
	public void ZipNamePatternTakesEachGroupOnceAndRefusesARepeatedOne()
	{
		var log = new MobileLog(dir, new LogNamePattern("mobile0.log", 6, 1, 9, 99), null, new LogZipPattern("mobile-d{yy}-n{2}.zip"), 64, 0, 0, native);
		log.WriteInfo("m", 1, "zipped later");
		log.Flush();

		Assert.EndsWith("zipped later", File.ReadAllLines(Path.Combine(dir, "mobile00.log")).Single());
		Assert.Throws<ArgumentException>(() => new LogZipPattern("mobile-n{1}-n{2}.zip"));
	}

	[Fact]
	public void RelativeLoggingDirectoryIsRefused()
	{
		Assert.Throws<ArgumentException>(() => new MobileLog("relative/logs", new LogNamePattern("mobile0.log", 6, 1, 9, 99), null, null, 64, 0, 0, native));
	}
}
