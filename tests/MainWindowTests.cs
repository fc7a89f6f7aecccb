/*
 * Checks that the main window takes its settings from config.cfg and writes them back on Dispose,
 * that a missing, empty or malformed file gives the defaults, that dependent controls enable with
 * their options, and that the folder picker changes the directory box only on OK. Each test starts
 * in a fresh directory with no config.cfg.
 */
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace MP3Cleaner.Tests
{
	public class MainWindowTests : TempFolder
	{
		[Fact]
		public void StartShowsTheSavedSettingsAndClosingWritesThemBack()
		{
			string[] saved = { "0", "1", "0", "1", "0", "80", "1", "0", "1", "0", "0", Music };
			File.WriteAllLines( "config.cfg", saved );
			GUI gui = new GUI();
			// Deleting the file after construction means the file read back below can only have
			// been written by Dispose, so matching lines show the settings made the whole round
			// trip.
			File.Delete( "config.cfg" );

			gui.Dispose();

			Assert.Equal( saved, File.ReadAllLines( "config.cfg" ) );
		}

		[Theory]
		[InlineData( null )]
		[InlineData( "" )]
		[InlineData( "0\n0\n0\n0\n0\nabc\n1\n1\n1\n1\n0\nsomewhere\n" )]
		public void LoadConfigGivesTheDefaultsForAMissingEmptyOrBrokenFile( string file )
		{
			// Null leaves no file at all. In the broken file the sixth line, the percent, is not a
			// number, and its other lines differ from the defaults, so the expected result shows
			// the whole file is dropped, not just the bad line.
			if( null != file )
				File.WriteAllText( "config.cfg", file );
			Config config = new Config();

			config.LoadConfig();

			Assert.Equal( new object[] { true, true, true, true, true, 65, false, false, false, false, true, "" },
				new object[] { config.MatchFileName, config.MatchFileSize, config.MatchSongTitle,
					config.MatchAlbumTrack, config.MatchSimilar, config.MatchPercentSimilar,
					config.DelPromptFileName, config.DelPromptFileSize, config.DelPromptSongTitle,
					config.DelPromptAlbumTrack, config.DelPromptSimilar, config.DirName } );
		}

		[Fact]
		public void OptionBoxesAreEnabledOnlyWhereTheyApply()
		{
			using( GUI gui = OpenMainWindow( "1 1 1 1 1 65 0 0 0 0 1" ) )
			{
				Find<CheckBox>( gui, "cbSimilarFileNames" ).Checked = false;
				Assert.False( Find<NumericUpDown>( gui, "percentWordsMatching" ).Enabled );
				Find<CheckBox>( gui, "cbSimilarFileNames" ).Checked = true;
				Assert.True( Find<NumericUpDown>( gui, "percentWordsMatching" ).Enabled );

				Find<RadioButton>( gui, "rbNotifyOnly" ).Checked = true;
				Assert.False( Find<CheckBox>( gui, "cbDeleteSimilar" ).Enabled );
				Find<RadioButton>( gui, "rbAllowDelete" ).Checked = true;
				Assert.True( Find<CheckBox>( gui, "cbDeleteSimilar" ).Enabled );
			}
		}

		[Theory]
		[InlineData( "OK", true )]
		[InlineData( "Cancel", false )]
		public void BrowseAsksForAFolderAndCancelLeavesTheBoxAsItWas( string button, bool changed )
		{
			using( GUI gui = OpenMainWindow( "1 1 1 1 1 65 0 0 0 0 1" ) )
			{
				TextBox directory = Find<TextBox>( gui, "tbDirectory" );
				directory.Text = "before";
				// The answer is queued before the click because the picker is modal: PerformClick
				// returns only after the timer's handler has pressed a button in it.
				WhenOpen( "Browse For Folder", delegate( Form picker )
				{
					foreach( Control control in picker.Controls )
						if( control is Button && button == control.Text )
							((Button)control).PerformClick();
				} );

				Find<Button>( gui, "btDirectoryBrowse" ).PerformClick();

				Assert.Equal( changed, "before" != directory.Text );
			}
		}
	}
}
