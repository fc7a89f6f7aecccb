/*
 * Shows two possibly duplicate MP3 files side by side, with the reason they matched, and records
 * which one the user chose to delete. The caller fills the heading and both text boxes through the
 * three setters before ShowDialog. Every button carries DialogResult.OK, so any of them closes the
 * dialog as OK, and its Click handler stores the choice that GetResult then returns.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace MP3Cleaner
{
	/// <summary>
	/// Summary description for GUIMatchDialog.
	/// </summary>
	public class GUIMatchDialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button btDel1;
		private System.Windows.Forms.Button btDel2;
		private System.Windows.Forms.Button btDelNone;
		private System.Windows.Forms.RichTextBox tb1;
		private System.Windows.Forms.RichTextBox tb2;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.GroupBox groupBox2;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Starts at -1, keep both, and stays there unless a delete button is clicked; the caller
		/// reads it only when ShowDialog returned OK.
		/// </summary>
		private int Result = -1;

		public GUIMatchDialog()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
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
			this.btDel1 = new System.Windows.Forms.Button();
			this.btDel2 = new System.Windows.Forms.Button();
			this.btDelNone = new System.Windows.Forms.Button();
			this.tb1 = new System.Windows.Forms.RichTextBox();
			this.tb2 = new System.Windows.Forms.RichTextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.SuspendLayout();
			// 
			// btDel1
			// 
			this.btDel1.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btDel1.Location = new System.Drawing.Point(80, 192);
			this.btDel1.Name = "btDel1";
			this.btDel1.Size = new System.Drawing.Size(136, 40);
			this.btDel1.TabIndex = 0;
			this.btDel1.Text = "Delete 1";
			this.btDel1.Click += new System.EventHandler(this.btDel1_Click);
			// 
			// btDel2
			// 
			this.btDel2.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btDel2.Location = new System.Drawing.Point(432, 192);
			this.btDel2.Name = "btDel2";
			this.btDel2.Size = new System.Drawing.Size(136, 40);
			this.btDel2.TabIndex = 1;
			this.btDel2.Text = "Delete 2";
			this.btDel2.Click += new System.EventHandler(this.btDel2_Click);
			// 
			// btDelNone
			// 
			this.btDelNone.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btDelNone.Location = new System.Drawing.Point(256, 192);
			this.btDelNone.Name = "btDelNone";
			this.btDelNone.Size = new System.Drawing.Size(136, 40);
			this.btDelNone.TabIndex = 2;
			this.btDelNone.Text = "Delete None";
			this.btDelNone.Click += new System.EventHandler(this.btDelNone_Click);
			// 
			// tb1
			// 
			this.tb1.Location = new System.Drawing.Point(8, 56);
			this.tb1.Name = "tb1";
			this.tb1.Size = new System.Drawing.Size(312, 120);
			this.tb1.TabIndex = 8;
			this.tb1.Text = "";
			// 
			// tb2
			// 
			this.tb2.Location = new System.Drawing.Point(336, 56);
			this.tb2.Name = "tb2";
			this.tb2.Size = new System.Drawing.Size(312, 120);
			this.tb2.TabIndex = 9;
			this.tb2.Text = "";
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label1.Location = new System.Drawing.Point(8, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(424, 24);
			this.label1.TabIndex = 10;
			this.label1.Text = "Match found";
			// 
			// groupBox1
			// 
			this.groupBox1.Location = new System.Drawing.Point(0, 40);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(328, 144);
			this.groupBox1.TabIndex = 11;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "File 1";
			// 
			// groupBox2
			// 
			this.groupBox2.Location = new System.Drawing.Point(328, 40);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(328, 144);
			this.groupBox2.TabIndex = 12;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "File 2";
			// 
			// GUIMatchDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(656, 237);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.tb2);
			this.Controls.Add(this.tb1);
			this.Controls.Add(this.btDelNone);
			this.Controls.Add(this.btDel2);
			this.Controls.Add(this.btDel1);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.groupBox2);
			this.Name = "GUIMatchDialog";
			this.Text = "Possible Match Found";
			this.ResumeLayout(false);

		}
		#endregion

		private void label2_Click(object sender, System.EventArgs e)
		{

		}

		/// <summary>
		/// Replaces the designer's default "Match found" heading with the rule that matched.
		/// </summary>
		public void SetMatchTypeDesc( string desc )
		{
			this.label1.Text = desc;
		}

		public void SetFile1( string file1 )
		{
			this.tb1.Text = file1;
		}

		public void SetFile2( string file2 )
		{
			this.tb2.Text = file2;
		}

		/// <summary>
		/// Passed straight back to the scan as its action code: 2 deletes file 1, the scan's outer
		/// file; 1 deletes file 2, the inner one; -1 deletes neither.
		/// </summary>
		public int GetResult()
		{
			return Result;
		}

		private void btDel1_Click(object sender, System.EventArgs e)
		{
			Result = 2;
		}

		private void btDel2_Click(object sender, System.EventArgs e)
		{
			Result = 1;
		}

		private void btDelNone_Click(object sender, System.EventArgs e)
		{
			Result = -1;
		}

	}
}
