using System;
using Shell32;

namespace MP3Cleaner
{
	/// <summary>
	/// Defines methods to read ID3 Tags out of an MP3 File using the ShellAPI
	/// </summary>
	public struct ShellID3TagReader
	{
	    /// <summary>
		/// This method is used to Read the ID3 tags from a MP3 File using Shell API
		/// </summary>
		/// <param name="FileFullPath">Full path of the Input file</param>
		/// <returns>Returns an MP3File object with ID3 Tags Filled  </returns>
        public static MP3File ReadID3Tags(string FileFullPath)
		{
			MP3File mFile = new MP3File();

			// The path is split at its last directory separator, so it must contain one.
			string fName = FileFullPath.Substring(FileFullPath.LastIndexOf(System.IO.Path.DirectorySeparatorChar)+1);
			string pName = FileFullPath.Substring(0,FileFullPath.LastIndexOf(System.IO.Path.DirectorySeparatorChar));

			Shell32.Shell shell = new Shell32.ShellClass();
			Shell32.Folder folder = shell.NameSpace(pName);
		
			Shell32.FolderItem folderitem = folder.ParseName(fName);
		
			// When the shell finds no item, an MP3File with null strings and zeros is returned.
			if (null != folderitem)
			{
				mFile.FileName		=	fName;
				mFile.ArtistName	=	folder.GetDetailsOf(folderitem,9);
				mFile.AlbumName		=	folder.GetDetailsOf(folderitem,17);
				mFile.SongTitle		=	folder.GetDetailsOf(folderitem,10);
				if ("" != folder.GetDetailsOf(folderitem,22))
				{
					string s = folder.GetDetailsOf(folderitem,22);
					// A trailing "kbps" is cut before parsing; int.Parse throws on other
					// non-numeric text.
					if( s.EndsWith("kbps") )
						mFile.BitRate = int.Parse( s.Substring( 0, s.Length - 4 ) );
					else
						mFile.BitRate = int.Parse( s );
				}
				else
					mFile.BitRate = 0;
				// 0 stands for no track number, which the album/track rule never matches.
				if ("" != folder.GetDetailsOf(folderitem,19))
					mFile.TrackNumber  = int.Parse(folder.GetDetailsOf(folderitem,19));
				else
					mFile.TrackNumber  = 0;
				mFile.FileSize		=	(int)folderitem.Size;
			}
		
			folderitem = null;		
			folder = null;
			shell = null;

			return mFile;
		}

	}
}
