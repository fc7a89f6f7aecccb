using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace MP3Cleaner
{
	/// <summary>
	/// Summary description for GUIStatus.
	/// </summary>
	public class GUIStatus : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button btCancel;
		private System.Windows.Forms.ProgressBar pbProgress;
		private Config Config;
		private System.Windows.Forms.RichTextBox tbStatus;
		private MP3Cleaner MyMP3Cleaner;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public GUIStatus( Config configuration )
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			this.Config = configuration;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.btCancel = new System.Windows.Forms.Button();
            this.pbProgress = new System.Windows.Forms.ProgressBar();
            this.tbStatus = new System.Windows.Forms.RichTextBox();
            this.SuspendLayout();
            // 
            // btCancel
            // 
            this.btCancel.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btCancel.Location = new System.Drawing.Point(312, 152);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new System.Drawing.Size(88, 24);
            this.btCancel.TabIndex = 0;
            this.btCancel.Text = "Cancel";
            this.btCancel.Click += new System.EventHandler(this.btCancel_Click);
            // 
            // pbProgress
            // 
            this.pbProgress.Location = new System.Drawing.Point(0, 152);
            this.pbProgress.Name = "pbProgress";
            this.pbProgress.Size = new System.Drawing.Size(304, 24);
            this.pbProgress.TabIndex = 1;
            // 
            // tbStatus
            // 
            this.tbStatus.Name = "tbStatus";
            this.tbStatus.Size = new System.Drawing.Size(400, 144);
            this.tbStatus.TabIndex = 4;
            this.tbStatus.Text = "";
            // 
            // GUIStatus
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(400, 181);
            this.Controls.Add(this.tbStatus);
            this.Controls.Add(this.pbProgress);
            this.Controls.Add(this.btCancel);
            this.Name = "GUIStatus";
            this.Text = "GUIStatus";
            this.Load += new System.EventHandler(this.GUIStatus_Load);
            this.ResumeLayout(false);

		}
		#endregion

		private void GUIStatus_Load(object sender, System.EventArgs e)
		{
		
		}

		/// <summary>
		/// The scan runs on a new thread; its progress, status and done calls and the match dialog
		/// are run through OnFormThread on the thread that created this form.
		/// </summary>
		public void Run()
		{
			MyMP3Cleaner = new MP3Cleaner( Config, this );

			System.Threading.ThreadStart myMP3CleanerThreadStart =  // define the callback
				new System.Threading.ThreadStart(MyMP3Cleaner.Run);
			System.Threading.Thread myMP3CleanerThread =           // Create thread and name it.
				new System.Threading.Thread(myMP3CleanerThreadStart);
			myMP3CleanerThread.IsBackground = true;    // So it ends with the program
			myMP3CleanerThread.Start();                // Start the thread

		}

		/// <summary>
		/// Runs a call of the scan on the thread that created this form, which Windows Forms
		/// needs; once the form is closed, the call is dropped.
		/// </summary>
		internal void OnFormThread( MethodInvoker call )
		{
			try
			{
				if( InvokeRequired )
					Invoke( new MethodInvoker( delegate { OnFormThread( call ); } ) );
				else if( !IsDisposed )
					call();
			}
			catch( InvalidOperationException )
			{
				// The form was closed before the call could be handed to its thread.
			}
		}

		public void SetProgressRange( int maxValue )
		{
			OnFormThread( delegate
			{
				this.pbProgress.Maximum = maxValue;
			} );
		}

		/// <summary>
		/// Called once per file still present, so Value never passes the Maximum set from the file
		/// count.
		/// </summary>
		public void StepProgress()
		{
			OnFormThread( delegate
			{
				this.pbProgress.Value += 1;
			} );
		}

		public void SetStatusInfo( string status )
		{
			OnFormThread( delegate
			{
				this.tbStatus.Text = status;
			} );
		}
		public void SetDone( int totalFiles, int totalMatches, int totalTime )
		{
			OnFormThread( delegate
			{
				this.tbStatus.Text = "All Done" +
					"\r\n\r\n" +
					"Total Files: " + totalFiles + "\r\n" +
					"Matches Found: " + totalMatches + "\r\n" +
					"Total Time: " + totalTime + " (s)\r\n";
				this.btCancel.Text = "OK";
				// Fills the bar even when a cancel or skipped deleted files left it short.
				this.pbProgress.Value = this.pbProgress.Maximum;
			} );
		}

		private void btCancel_Click(object sender, System.EventArgs e)
		{
			// Stop only sets a flag; the scan ends at its next comparison and flushes and closes
			// the log itself.
			MyMP3Cleaner.Stop();
			this.Close();
		}

	}
}
