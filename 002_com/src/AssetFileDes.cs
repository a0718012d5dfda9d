/// <summary>
/// Describes one asset file by its name, MD5 string and length; the name cannot change after
/// construction.
/// </summary>
public class AssetFileDes
{
	public AssetFileDes(string fileName, string md5, int length)
	{
		this.fileName = fileName;
		this.md5 = md5;
		this.length = length;
	}

	public string fileName { get; private set; }

	public string md5 { get; set; }

	public int length { get; set; }
}
