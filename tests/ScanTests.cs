/*
 * Runs whole scans from the main window's Start button over small tagged files, then checks which
 * files remain, the status text and the output_music.txt log. The config string sets which rules
 * run and which ask before deleting; Scan waits for All Done, while Start is used where a test
 * acts on a scan still running or failing.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace MP3Cleaner.Tests
{
	public class ScanTests : TempFolder
	{
		private string Log()
		{
			return File.ReadAllText( "output_music.txt" );
		}

		/// <summary>
		/// The file name in a file's description, whose first line is "Name:" and the name.
		/// </summary>
		private static string NameIn( string description )
		{
			// For a first line "Name: Yellow Sun.mp3", cutting the five characters of "Name:" and
			// trimming gives "Yellow Sun.mp3".
			return description.Split( '\r', '\n' )[0].Substring( "Name:".Length ).Trim();
		}

		/// <summary>
		/// The name of the file logged under the first Deleted line.
		/// </summary>
		private string LoggedAsDeleted()
		{
			string[] lines = File.ReadAllLines( "output_music.txt" );
			int at = Array.FindIndex( lines, line => line.StartsWith( "Deleted" ) );
			// ReadAllLines has already split the log, so the line after Deleted is the
			// description's first line, which NameIn needs.
			return NameIn( lines[at + 1] );
		}

		[Fact]
		public void StartDeletesTheSmallerCopyAndLogsIt()
		{
			WriteSong( "Yellow Sun.mp3", 10, "Yellow Sun", "Sun", 1 );
			WriteSong( "Copy of Yellow Sun (Live).mp3", 20, "Yellow Sun", "Sun", 1 );
			WriteSong( "Blue Moon.mp3", 15, "Blue Moon", "Moon", 2 );

			string status;
			// Every prompt flag is off, so the match is deleted without a dialog; the 10-frame
			// file is the smaller, so it goes and the 20-frame copy stays.
			using( GUI gui = OpenMainWindow( "1 1 1 1 1 65 0 0 0 0 0" ) )
				status = Scan( gui );

			Assert.Equal( new[] { "Blue Moon.mp3", "Copy of Yellow Sun (Live).mp3" }, Songs() );
			Assert.Contains( "Total Files: 3\r\nMatches Found: 1", status );
			Assert.Equal( "Yellow Sun.mp3", LoggedAsDeleted() );
		}

		[Theory]
		[InlineData( false, 2 )]
		[InlineData( true, 1 )]
		public void AMatchRuleAppliesOnlyWhileItsBoxIsChecked( bool songTitle, int left )
		{
			// The names share no word, the sizes differ and neither file has album or track, so
			// only the shared title can make them match.
			WriteSong( "First.mp3", 10, "Same Song" );
			WriteSong( "Second.mp3", 12, "Same Song" );

			using( GUI gui = OpenMainWindow( "1 1 1 1 1 65 0 0 0 0 0" ) )
			{
				Find<CheckBox>( gui, "cbSongTitle" ).Checked = songTitle;
				Scan( gui );
			}

			Assert.Equal( left, Songs().Length );
		}

		[Theory]
		[InlineData( 65, 1 )]
		[InlineData( 70, 2 )]
		public void SimilarNamesMatchFromTheWordsMatchingPercent( int percent, int left )
		{
			// Four of six words alike: 66%.
			WriteSong( "a b c d e f.mp3", 10 );
			WriteSong( "a b c d x y.mp3", 12 );

			using( GUI gui = OpenMainWindow( "1 1 1 1 1 65 0 0 0 0 0" ) )
			{
				// With 66% of words alike, 65 lets the pair match and one file is deleted, while
				// 70 is above it and both stay.
				Find<NumericUpDown>( gui, "percentWordsMatching" ).Value = percent;
				Scan( gui );
			}

			Assert.Equal( left, Songs().Length );
		}

		[Fact]
		public void NotifyOnlyLogsAndCountsTheMatchButDeletesNothing()
		{
			WriteSong( "Yellow Sun.mp3", 10 );
			WriteSong( "Copy of Yellow Sun (Live).mp3", 20 );

			string status;
			// Every prompt is on, yet nothing here answers a prompt, so the scan has to reach All
			// Done without showing one.
			using( GUI gui = OpenMainWindow( "1 1 1 1 1 65 1 1 1 1 1" ) )
			{
				Find<RadioButton>( gui, "rbNotifyOnly" ).Checked = true;
				status = Scan( gui );
			}

			string log = Log();
			Assert.Equal( 2, Songs().Length );
			Assert.Contains( "Matches Found: 1", status );
			Assert.Contains( "Yellow Sun.mp3", log );
			Assert.Contains( "Copy of Yellow Sun (Live).mp3", log );
			Assert.DoesNotContain( "Deleted", log );
		}

		[Theory]
		[InlineData( "btDel1", "tb1" )]
		[InlineData( "btDel2", "tb2" )]
		[InlineData( "btDelNone", null )]
		public void ThePromptDeletesTheFileItsAnswerNames( string button, string shown )
		{
			WriteSong( "Yellow Sun.mp3", 10 );
			WriteSong( "Copy of Yellow Sun (Live).mp3", 20 );
			string deleted = null;
			// The prompt is modal and opens during the scan, so the answer is queued first; the
			// name is read from tb1 or tb2 before the click, so deleted is the file that button
			// chose.
			WhenOpen( "Possible Match Found", delegate( Form dialog )
			{
				if( null != shown )
					deleted = NameIn( Find<RichTextBox>( dialog, shown ).Text );
				Find<Button>( dialog, button ).PerformClick();
			} );

			using( GUI gui = OpenMainWindow( "1 1 1 1 1 65 1 0 0 0 0" ) )
				Scan( gui );

			Assert.Equal( null == deleted ? 2 : 1, Songs().Length );
			Assert.DoesNotContain( deleted, Songs() );
			if( null != deleted )
				Assert.Equal( deleted, LoggedAsDeleted() );
		}

		[Fact]
		public void CancelStopsTheScanAndClosesItsWindowAndLog()
		{
			WriteSong( "One.mp3", 10 );
			WriteSong( "Two.mp3", 10 );

			using( GUI gui = OpenMainWindow( "1 1 1 1 1 65 0 0 0 0 0" ) )
			{
				GUIStatus status = Start( gui );
				// Clicked while the scan waits for its first status text, before any comparison.
				Find<RichTextBox>( status, "tbStatus" ).TextChanged += delegate
				{
					Find<Button>( status, "btCancel" ).PerformClick();
				};
				PumpUntil( delegate { return status.IsDisposed && LogClosed(); } );
			}

			// The files are the same size with the size rule on; both remaining and an empty log
			// show no comparison ran.
			Assert.Equal( 2, Songs().Length );
			Assert.Equal( "", Log() );
		}

		[Fact]
		public void AMissingFolderIsShownInTheStatusAndTheLogClosed()
		{
			Directory.Delete( Music );
			bool closed;

			using( GUI gui = OpenMainWindow( "1 1 1 1 1 65 0 0 0 0 0" ) )
			{
				GUIStatus status = Start( gui );
				RichTextBox text = Find<RichTextBox>( status, "tbStatus" );
				PumpUntil( delegate { return text.Text.Contains( Music ); } );
				// Taken before Cancel is clicked, so it shows the log was released when the
				// missing folder was reported, not when the window closed.
				closed = LogClosed();
				Find<Button>( status, "btCancel" ).PerformClick();
			}

			Assert.True( closed );
		}

		private static bool LogClosed()
		{
			try
			{
				// FileShare.None fails with IOException while another handle holds the file; a
				// missing log throws FileNotFoundException, also an IOException, so it counts as
				// not closed.
				new FileStream( "output_music.txt", FileMode.Open, FileAccess.ReadWrite, FileShare.None ).Dispose();
				return true;
			}
			catch( IOException )
			{
				return false;
			}
		}
	}
}
