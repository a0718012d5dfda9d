/*
 * SharpZipLib core hook types: handler delegates for file and directory scan events, scan failures
 * and progress, plus name transforms and name filters. Each handler takes a sender and a typed
 * event-args object.
 */
namespace ICSharpCode.SharpZipLib.Core
{
	public delegate void CompletedFileHandler(object sender, ScanEventArgs e);

	public delegate void DirectoryFailureHandler(object sender, ScanFailureEventArgs e);

	public delegate void FileFailureHandler(object sender, ScanFailureEventArgs e);

	public interface INameTransform
	{
		string TransformFile(string name);

		string TransformDirectory(string name);
	}

	public interface IScanFilter
	{
		bool IsMatch(string name);
	}

	public delegate void ProcessDirectoryHandler(object sender, DirectoryEventArgs e);

	public delegate void ProcessFileHandler(object sender, ScanEventArgs e);

	public delegate void ProgressHandler(object sender, ProgressEventArgs e);
}
