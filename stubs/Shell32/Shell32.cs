// Stand-in for the Windows shell's COM library Shell32, which is not on this machine. It holds
// only the members MP3Cleaner calls: folders and their files, the tag columns read through
// TagLibSharp, and a folder picker shown with Windows Forms' FolderBrowserDialog.
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace Shell32
{
	public interface Shell
	{
		Folder NameSpace( object dir );
	}

	public class ShellClass : Shell
	{
		public Folder NameSpace( object dir )
		{
			return new Folder( (string)dir );
		}

		/// <summary>
		/// Shows a folder picker with this title; null when the user cancels.
		/// </summary>
		public Folder BrowseForFolder( int hwnd, string title, int options, object rootFolder )
		{
			using( FolderBrowserDialog dialog = new FolderBrowserDialog() )
			{
				dialog.Description = title;
				if( DialogResult.OK != dialog.ShowDialog() )
					return null;
				return new Folder2( dialog.SelectedPath );
			}
		}
	}

	public class Folder
	{
		private string path;

		public Folder( string path )
		{
			this.path = path;
		}

		/// <summary>
		/// The item for the file of this name in this folder, or null where there is none.
		/// </summary>
		public FolderItem ParseName( string name )
		{
			string file = System.IO.Path.Combine( path, name );
			if( !File.Exists( file ) )
				return null;
			return new FolderItem( file );
		}

		/// <summary>
		/// The shell's detail columns: 9 artist, 10 song title, 17 album, 19 track number and
		/// 22 bit rate; "" for any other column, or where the file has no such tag or its tags
		/// can't be read. The file is read once per item.
		/// </summary>
		public string GetDetailsOf( object item, int column )
		{
			FolderItem folderItem = (FolderItem)item;
			if( null == folderItem.Details )
				folderItem.Details = ReadDetails( folderItem.Path );
			string detail;
			return folderItem.Details.TryGetValue( column, out detail ) ? detail : "";
		}

		private static Dictionary<int, string> ReadDetails( string path )
		{
			Dictionary<int, string> details = new Dictionary<int, string>();
			try
			{
				using( TagLib.File file = TagLib.File.Create( path ) )
				{
					details[9] = file.Tag.JoinedPerformers ?? "";
					details[10] = file.Tag.Title ?? "";
					details[17] = file.Tag.Album ?? "";
					details[19] = 0 == file.Tag.Track ? "" : file.Tag.Track.ToString();
					details[22] = 0 == file.Properties.AudioBitrate ? "" : file.Properties.AudioBitrate + "kbps";
				}
			}
			catch( Exception )
			{
				details.Clear();
			}
			return details;
		}
	}

	public class Folder2 : Folder
	{
		public Folder2( string path ) : base( path )
		{
			Self = new FolderItem( path );
		}

		public FolderItem Self;
	}

	public class FolderItem
	{
		public FolderItem( string path )
		{
			Path = path;
		}

		public string Path;

		/// <summary>
		/// The file's size in bytes.
		/// </summary>
		public long Size
		{
			get { return new FileInfo( Path ).Length; }
		}

		internal Dictionary<int, string> Details;
	}
}
