/*
 * SharpZipLib zip option enums and extension points. CompressionMethod values match the method
 * codes stored in zip headers: Stored 0, Deflated 8, Deflate64 9, BZip2 12, WinZipAES 99.
 * IArchiveStorage supplies temporary and final streams for updating an archive in Safe or Direct
 * mode, data sources hand entry content back as streams, and the test enums and handler report
 * archive checks.
 */
using System.IO;

namespace ICSharpCode.SharpZipLib.Zip
{
	public enum CompressionMethod
	{
		Stored = 0,
		Deflated = 8,
		Deflate64 = 9,
		BZip2 = 12,
		WinZipAES = 99
	}

	public enum FileUpdateMode
	{
		Safe,
		Direct
	}

	public interface IArchiveStorage
	{
		FileUpdateMode UpdateMode { get; }

		Stream GetTemporaryOutput();

		Stream ConvertTemporaryToFinal();

		Stream MakeTemporaryCopy(Stream stream);

		Stream OpenForDirectUpdate(Stream stream);

		void Dispose();
	}

	public interface IDynamicDataSource
	{
		Stream GetSource(ZipEntry entry, string name);
	}

	public interface IStaticDataSource
	{
		Stream GetSource();
	}

	internal interface ITaggedDataFactory
	{
		ITaggedData Create(short tag, byte[] data, int offset, int count);
	}

	public enum TestOperation
	{
		Initialising,
		EntryHeader,
		EntryData,
		EntryComplete,
		MiscellaneousTests,
		Complete
	}

	public enum TestStrategy
	{
		FindFirstError,
		FindAllErrors
	}

	public enum UseZip64
	{
		Off,
		On,
		Dynamic
	}

	public delegate void ZipTestResultHandler(TestStatus status, string message);
}
