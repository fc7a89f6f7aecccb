/*
 * Holds one MP3's file name, tag fields, size and bit rate as plain read/write properties. The tag
 * reader fills them, and the cleaner compares them. ToString gives the tab-aligned, multi-line
 * text shown in the status and match windows and written to the log.
 */
namespace MP3Cleaner
{
	/// <summary>
	/// Summary description for MP3File.
	/// </summary>
	public class MP3File
	{
		private string fileName;
		private string artistName;
		private string albumName;
		/// <summary>
		/// Holds 0 where the tag has no track number, and album-track matching never treats 0 as a
		/// match.
		/// </summary>
		private int trackNumber;
		private string songTitle;
		private int fileSize;
		private int bitRate;


		public int FileSize
		{
			get { return fileSize; }
			set { fileSize = value; }
		}

		public string FileName
		{
			get { return fileName; }
			set { fileName = value; }
		}
		public string ArtistName
		{
			get { return artistName; }
			set { artistName = value; }
		}
		public string AlbumName
		{
			get { return albumName; }
			set { albumName = value; }
		}
		public int TrackNumber
		{
			get { return trackNumber; }
			set { trackNumber = value; }
		}
		public string SongTitle
		{
			get { return songTitle; }
			set { songTitle = value; }
		}
		public int BitRate
		{
			get { return bitRate; }
			set { bitRate = value; }
		}
		public override string ToString()
		{
			string ret =  "Name:\t\t" + fileName;
			ret += "\r\nArtist:\t\t" + artistName;
			ret += "\r\nAlbum:\t\t" + albumName;
			ret += "\r\nFilesize:\t" + fileSize;
			ret += "\r\nSong Title:\t" + songTitle;
			ret += "\r\nTrack #:\t\t" + trackNumber;
			ret += "\r\nBit Rate #:\t\t" + bitRate;
			return ret;
		}
	}

}
