using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior( DisableTestParallelization = true )]

namespace MP3Cleaner.Tests
{
	/// <summary>
	/// Runs each test in a new, empty working directory, where the program writes config.cfg and
	/// its log, with a folder of small tagged MP3 files for it to scan.
	/// </summary>
	public abstract class TempFolder : IDisposable
	{
		protected readonly string Dir = Path.Combine( Path.GetTempPath(), Path.GetRandomFileName() );
		protected readonly string Music;
		private readonly string oldDir = Environment.CurrentDirectory;

		protected TempFolder()
		{
			Music = Path.Combine( Dir, "music" );
			Directory.CreateDirectory( Music );
			Environment.CurrentDirectory = Dir;
		}

		public void Dispose()
		{
			Environment.CurrentDirectory = oldDir;
			Directory.Delete( Dir, true );
		}

		/// <summary>
		/// Writes frames of silent 128 kbps MPEG audio into the music folder, then the tags through
		/// TagLibSharp; more frames make a larger file.
		/// </summary>
		protected void WriteSong( string name, int frames, string title = null, string album = null, uint track = 0 )
		{
			string path = Path.Combine( Music, name );
			byte[] frame = new byte[417];
			frame[0] = 0xFF; frame[1] = 0xFB; frame[2] = 0x90; frame[3] = 0x64;
			using( FileStream file = File.Create( path ) )
				for( int i = 0; i < frames; i ++ )
					file.Write( frame, 0, frame.Length );
			using( TagLib.File song = TagLib.File.Create( path ) )
			{
				song.Tag.Title = title;
				song.Tag.Album = album;
				song.Tag.Track = track;
				song.Save();
			}
		}

		protected string[] Songs()
		{
			string[] names = Directory.GetFiles( Music );
			for( int i = 0; i < names.Length; i ++ )
				names[i] = Path.GetFileName( names[i] );
			Array.Sort( names );
			return names;
		}

		/// <summary>
		/// Opens the main window on this config: the five match flags, the percent and the five
		/// prompt flags, with the music folder as the twelfth line.
		/// </summary>
		protected GUI OpenMainWindow( string flags )
		{
			File.WriteAllText( "config.cfg", flags.Replace( ' ', '\n' ) + "\n" + Music + "\n" );
			GUI gui = new GUI();
			gui.Show();
			return gui;
		}

		protected static T Find<T>( Control form, string name ) where T : Control
		{
			return (T)form.Controls.Find( name, true )[0];
		}

		/// <summary>
		/// The first open window that fits, or null.
		/// </summary>
		private static Form OpenWindow( Predicate<Form> fits )
		{
			foreach( Form form in Application.OpenForms )
				if( fits( form ) )
					return form;
			return null;
		}

		/// <summary>
		/// Once a window with this title is open, hands it to the action, on this thread.
		/// </summary>
		protected static void WhenOpen( string title, Action<Form> action )
		{
			System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
			timer.Interval = 50;
			timer.Tick += delegate
			{
				Form form = OpenWindow( window => window.Text == title && window.Visible );
				if( null == form )
					return;
				timer.Dispose();
				action( form );
			};
			timer.Start();
		}

		/// <summary>
		/// Runs this thread's messages, as the program's message loop does, until the condition holds.
		/// </summary>
		protected static void PumpUntil( Func<bool> done )
		{
			DateTime end = DateTime.Now.AddSeconds( 20 );
			while( !done() )
			{
				Assert.True( DateTime.Now < end, "timed out" );
				Application.DoEvents();
				Thread.Sleep( 10 );
			}
		}

		/// <summary>
		/// Clicks Start, which shows the status window and starts the scan's thread; gives the
		/// status window.
		/// </summary>
		protected static GUIStatus Start( GUI gui )
		{
			Find<Button>( gui, "btStart" ).PerformClick();
			return (GUIStatus)OpenWindow( window => window is GUIStatus );
		}

		/// <summary>
		/// Clicks Start, runs the messages until the status window says the scan is done, and
		/// closes that window with its OK button; gives what it said.
		/// </summary>
		protected static string Scan( GUI gui )
		{
			GUIStatus status = Start( gui );
			RichTextBox text = Find<RichTextBox>( status, "tbStatus" );
			PumpUntil( delegate { return text.Text.StartsWith( "All Done" ); } );
			string done = text.Text;
			Find<Button>( status, "btCancel" ).PerformClick();
			return done;
		}
	}
}
