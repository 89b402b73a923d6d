namespace Welrinor
{
	/// <summary>
	/// Receives the text that WelrinorDownloadLib downloaded.
	/// </summary>
	public interface IDownload
	{
		void TextDownloaded(string text);
	}
}
