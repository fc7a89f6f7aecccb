using System;
using System.IO;
namespace MP3Cleaner
{


	/// <summary>
	/// The main algorithm engine class, aka the meat
	/// </summary>
	class MP3Cleaner
	{

		private Config MyConfig;
		private GUIStatus MyGUIStatus;

		/// <summary>
		/// Set true when a scan starts and cleared by Stop; it is checked before each pair
		/// comparison, so a cancel takes effect between comparisons.
		/// </summary>
		private bool KeepGoing;

		public MP3Cleaner(Config configuration, GUIStatus status)
		{
			MyConfig = configuration;
			MyGUIStatus = status;
		}


		public void Run(  )
		{
			try
			{
				ProcessDir( MyConfig.DirName );
			}
			catch( Exception e )
			{
				// A missing folder, or a file that can't be read or deleted, ends the scan with its
				// message in the status window, where it would otherwise end the program.
				MyGUIStatus.SetStatusInfo( e.Message );
			}
		}

		public void Stop()
		{
			KeepGoing = false;
		}



		/// <summary>
		/// Compares each file with every later one in this folder only. A deleted file's slot is
		/// set to null so no later pass reads it.
		/// </summary>
		public void ProcessDir( string dirName )
		{
            int action = 0;
			MP3File first, second;
            int totalF = 0, totalM = 0;
            int time = 0;

            // The log is named after the last path segment, written relative to the working
            // directory and overwritten each run.
            string outputFileName = dirName.Substring( (dirName.LastIndexOf(Path.DirectorySeparatorChar) + 1) );
            outputFileName = "output_" + outputFileName + ".txt";
            StreamWriter sw = new StreamWriter( outputFileName, false );
            try
            {
			
				DirectoryInfo di = new DirectoryInfo( dirName );
				FileInfo[] info = di.GetFiles("*.mp3");
			
				MyGUIStatus.SetProgressRange( info.Length );
                time = System.Environment.TickCount;
                totalF = info.Length;

				KeepGoing = true;

				for( int i = 0; i < info.Length; i ++ )
				{
					// This slot was cleared when the file was deleted as an inner file, so it is
					// neither compared nor counted in the progress bar.
					if( null == info[i] )
						continue;
					first = ShellID3TagReader.ReadID3Tags( info[i].FullName );
					MyGUIStatus.StepProgress();
					MyGUIStatus.SetStatusInfo( "Processing:\r\n\r\n" + first );

					for( int j = i + 1; j < info.Length; j ++ )
					{
						if( false == KeepGoing )
						{
							MyGUIStatus.SetDone(totalF, totalM, ((System.Environment.TickCount - time)/1000) );
							sw.Flush();
							sw.Close();
							return;
						}

						if( null == info[j])
							continue;
						second = ShellID3TagReader.ReadID3Tags( info[j].FullName );

						// 0 means no match and -1 means keep both; neither deletes anything.
						action = CompareFiles( first, second );

						// Notify-only logs and counts the match, and both files stay.
						if( MyConfig.NotifyOnly && 0 < action )
						{
							sw.WriteLine( "============================" );
							sw.WriteLine( first );
							sw.WriteLine( "Matches---------------------" );
							sw.WriteLine( second );
							sw.WriteLine( "============================\r\n" );
							totalM ++;
							continue;
						}
					
						// 2 deletes the outer file, so the inner loop must stop: every further
						// comparison would be against a file that is gone.
						if( 2 == action )
						{
							sw.WriteLine( "============================" );
							sw.WriteLine( second );
							sw.WriteLine( "Deleted---------------------" );
							sw.WriteLine( first );
							sw.WriteLine( "============================\r\n" );
							info[i].Delete();
							info[i] = null;
							totalM ++;
							break;
						}
						else if( 1 == action )
						{
							// 1 deletes the inner file; the outer file stays and is compared with the
							// rest.
							sw.WriteLine( "============================" );
							sw.WriteLine( first );
							sw.WriteLine( "Deleted---------------" );
							sw.WriteLine( second );
							sw.WriteLine( "============================\r\n" );
							info[j].Delete();
							info[j] = null;
							totalM ++;
						}

					}

				}
                MyGUIStatus.SetDone(totalF, totalM, ((System.Environment.TickCount - time)/1000) );

                sw.Flush();
                sw.Close();
            }
            finally
            {
                // Also where the scan throws, so the log keeps what it was given and its file is freed.
                sw.Close();
            }
            
		}

        /// <summary>
        /// The dialog is shown on the status window's thread; -1, keep both, where it is closed
        /// or the status window is gone.
        /// </summary>
        private int GetUserInputOnMatch( MP3File first, MP3File second, string matchStr )
        {
            int result = -1;
            MyGUIStatus.OnFormThread( delegate
            {
	            GUIMatchDialog diag = new GUIMatchDialog();
                diag.SetFile1( first.ToString() );
	            diag.SetFile2( second.ToString() );
                diag.SetMatchTypeDesc( matchStr );
	            if( System.Windows.Forms.DialogResult.OK == diag.ShowDialog() )
		            result = diag.GetResult();
            } );
	        return result;
        }

			/// <summary>
			/// Rules run in this order, each only where its Match setting is on, and the first match
			/// decides, so a pair matching by name never reaches the size rule. Each DelPrompt flag
			/// chooses asking over acting at once.
			/// </summary>
			int CompareFiles( MP3File first, MP3File second )
			{
				int retVal = 0;
				if( MyConfig.MatchFileName && -1 != (retVal = CompareFileName( first, second )) )
					if( MyConfig.DelPromptFileName )
						return GetUserInputOnMatch( first, second, "Match found on the filename" );
					else
						return retVal;
				if( MyConfig.MatchFileSize && -1 != (retVal = CompareFileSize( first, second )) )
					if( MyConfig.DelPromptFileSize )
						return GetUserInputOnMatch( first, second, "Match found on the filesize" );
					else
						return retVal;
				if( MyConfig.MatchSongTitle && -1 != (retVal = CompareSongTitle( first, second )) )
					if( MyConfig.DelPromptSongTitle )
						return GetUserInputOnMatch( first, second, "Match found on the song title" );
					else
						return retVal;
				if( MyConfig.MatchAlbumTrack && -1 != (retVal = CompareAlbumTrack( first, second )) )
					if( MyConfig.DelPromptAlbumTrack )
						return GetUserInputOnMatch( first, second, "Match found on album and track" );
					else
						return retVal;
				if( MyConfig.MatchSimilar && -1 != (retVal = CompareSimilarFileNames( first, second )) )
					if( MyConfig.DelPromptSimilar )
						return GetUserInputOnMatch( first, second, "Match found on similar file names" );
					else
						return retVal;

				return 0;
			}

		/// <summary>
		/// Keeps the larger file: 1 if the first is larger, else 2, so on equal sizes the first is
		/// deleted. The title, album/track and similar-name rules do the same.
		/// </summary>
		int CompareFileName( MP3File first, MP3File second )
		{
			string first_n = CleanFileName( first .FileName);
			string second_n = CleanFileName( second.FileName);
			if( 0 == first_n.CompareTo( second_n ) )
			{
				if( first.FileSize > second.FileSize )
					return 1;
				else
					return 2;
			}
			return -1;
		}

		/// <summary>
		/// Equal byte size alone counts as a match, and the first file is deleted.
		/// </summary>
		int CompareFileSize( MP3File first, MP3File second )
		{
			if( first.FileSize == second.FileSize )
				return 2;
			return -1;
		}

		int CompareSongTitle( MP3File first, MP3File second )
		{
			if( "" != first.SongTitle && "" != second.SongTitle &&
				0 == first.SongTitle.ToLower().CompareTo( second.SongTitle.ToLower() ) )
			{
				if( first.FileSize > second.FileSize )
					return 1;
				else
					return 2;
			}
			return -1;
		}

		int CompareAlbumTrack( MP3File first, MP3File second )
		{
			if( "" != first.AlbumName && "" != second.AlbumName &&
				0 == first.AlbumName.ToLower().CompareTo( second.AlbumName.ToLower() )
				&& 0 != first.TrackNumber && first.TrackNumber == second.TrackNumber )
			{
				if( first.FileSize > second.FileSize )
					return 1;
				else
					return 2;
			}
			return -1;
		}

		
		int CompareSimilarFileNames( MP3File first, MP3File second )
		{
			if( AreStringsSimilar( first.FileName, second.FileName ) )
			{
				if( first.FileSize > second.FileSize )
					return 1;
				else
					return 2;
			}
			return -1;
		}

		/// <summary>
		/// Words of the first name are searched in the second in order, each search starting after
		/// the previous hit. Score is hits times 100 over the longer word count, in integer math,
		/// and it matches from MatchPercentSimilar on: at the default 65, 4 hits of 6 words gives
		/// 66 and matches, 3 of 5 gives 60 and does not.
		/// </summary>
		bool AreStringsSimilar( string first, string second )
		{
			string[] firstA = first.Split( ' ' );
			string[] secondA = second.Split( ' ' );
			int count = 0, strt_j = -1, temp;


			for( int i = 0; i < firstA.Length; i ++ )
			{
				// A "-" among the last two words of the first name rejects the pair.
				if( 0 == firstA[i].CompareTo("-") && i + 2 >= firstA.Length )
					return false;
				for( int j = (strt_j + 1); j < secondA.Length; j ++ )
				{
					if( 0 == firstA[i].ToLower().CompareTo( secondA[j].ToLower() ) )
					{
						strt_j = j;
						count ++;
						break;
					}
				}
			}
			temp = firstA.Length>secondA.Length?firstA.Length:secondA.Length;
			temp = count * 100 / temp;
			if( MyConfig.MatchPercentSimilar <= temp )
				return true;

			return false;
		}

		/// <summary>
		/// Names come from the *.mp3 search, so a dot exists; everything from the first dot on is
		/// cut. "Copy of Song (Live) [1].mp3" becomes "song". An unclosed bracket ends its pass.
		/// </summary>
		string CleanFileName( string filename )
		{
			string cleanedup = filename.ToLower();
			int indx = cleanedup.IndexOf(".");
			cleanedup = cleanedup.Substring( 0, indx );
			indx = cleanedup.IndexOf("copy of ");
			while( -1 != indx )
			{
				if( 0 == indx )
				    cleanedup = cleanedup.Substring( 8 );
				else
					cleanedup = cleanedup.Substring( 0, indx ) + cleanedup.Substring( indx+8 );
				indx = cleanedup.IndexOf("copy of ");
			}

			indx = cleanedup.IndexOf("(");
			while( -1 != indx )
			{
				int rindx = cleanedup.IndexOf( ")", indx );
				if( -1 == rindx )
					break;
				cleanedup = cleanedup.Substring( 0, indx ) +
					cleanedup.Substring( rindx+1 );
				indx = cleanedup.IndexOf("(");
			}

			indx = cleanedup.IndexOf("[");
			while( -1 != indx )
			{
				int rindx = cleanedup.IndexOf( "]", indx );
				if( -1 == rindx )
					break;
				cleanedup = cleanedup.Substring( 0, indx ) +
					cleanedup.Substring( rindx+1 );
				indx = cleanedup.IndexOf("[");
			}

			cleanedup = cleanedup.Trim();
			return cleanedup;
		}
		
	}// MP3Cleaner
}// MP3Cleaner
