/*
 * A Windows Forms window that takes a class file path and a test file path. The Nutt It button
 * reads both files into a NuttAction, sends its messages to the output box and its progress to the
 * bar, and runs it on the UI thread. The form stays unresponsive until that run finishes. Both
 * Browse buttons share one lazily created OpenFileDialog and set its title on each click.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Nutt.Actions;
using Message = NCover.Message;

namespace Nutt
{
	public class Nutt : System.Windows.Forms.Form
	{
		private OpenFileDialog _openDialog;
		private TextBox ClassFileName;
		private TextBox TestFilename;
		private Label ClassLabel;
		private Label TestLabel;
		private Button BrowseClassFilename;
		private Button BrowseTestFilename;
		private Button NuttButton;
		private TextBox outputTextBox;
		private ProgressBar progressBar;

		private System.ComponentModel.Container components = null;
	
		public Nutt()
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
			this.ClassFileName = new System.Windows.Forms.TextBox();
			this.TestFilename = new System.Windows.Forms.TextBox();
			this.ClassLabel = new System.Windows.Forms.Label();
			this.TestLabel = new System.Windows.Forms.Label();
			this.BrowseClassFilename = new System.Windows.Forms.Button();
			this.BrowseTestFilename = new System.Windows.Forms.Button();
			this.NuttButton = new System.Windows.Forms.Button();
			this.outputTextBox = new System.Windows.Forms.TextBox();
			this.progressBar = new System.Windows.Forms.ProgressBar();
			this.SuspendLayout();
			// 
			// ClassFileName
			// 
			this.ClassFileName.Location = new System.Drawing.Point(48, 24);
			this.ClassFileName.Name = "ClassFileName";
			this.ClassFileName.Size = new System.Drawing.Size(392, 22);
			this.ClassFileName.TabIndex = 0;
			this.ClassFileName.Text = @"C:\tools\eclipse3M6\workspace\ncover\src\NCover\Utilities\TextFile.cs";
			// 
			// TestFilename
			// 
			this.TestFilename.Location = new System.Drawing.Point(48, 56);
			this.TestFilename.Name = "TestFilename";
			this.TestFilename.Size = new System.Drawing.Size(392, 22);
			this.TestFilename.TabIndex = 1;
			this.TestFilename.Text = @"C:\tools\eclipse3M6\workspace\ncover\tests\NCoverTests\NCover\Utilities\TextFileTest.cs";
			// 
			// ClassLabel
			// 
			this.ClassLabel.Location = new System.Drawing.Point(8, 32);
			this.ClassLabel.Name = "ClassLabel";
			this.ClassLabel.Size = new System.Drawing.Size(40, 23);
			this.ClassLabel.TabIndex = 2;
			this.ClassLabel.Text = "Class";
			// 
			// TestLabel
			// 
			this.TestLabel.Location = new System.Drawing.Point(8, 56);
			this.TestLabel.Name = "TestLabel";
			this.TestLabel.Size = new System.Drawing.Size(40, 23);
			this.TestLabel.TabIndex = 3;
			this.TestLabel.Text = "Test";
			// 
			// BrowseClassFilename
			// 
			this.BrowseClassFilename.Location = new System.Drawing.Point(448, 24);
			this.BrowseClassFilename.Name = "BrowseClassFilename";
			this.BrowseClassFilename.TabIndex = 4;
			this.BrowseClassFilename.Text = "Browse";
			this.BrowseClassFilename.Click += new System.EventHandler(this.BrowseClassFilename_Click);
			// 
			// BrowseTestFilename
			// 
			this.BrowseTestFilename.Location = new System.Drawing.Point(448, 56);
			this.BrowseTestFilename.Name = "BrowseTestFilename";
			this.BrowseTestFilename.TabIndex = 5;
			this.BrowseTestFilename.Text = "Browse";
			this.BrowseTestFilename.Click += new System.EventHandler(this.BrowseTestFilename_Click);
			// 
			// NuttButton
			// 
			this.NuttButton.Location = new System.Drawing.Point(448, 88);
			this.NuttButton.Name = "NuttButton";
			this.NuttButton.TabIndex = 6;
			this.NuttButton.Text = "Nutt It";
			this.NuttButton.Click += new System.EventHandler(this.NuttButton_Click);
			// 
			// outputTextBox
			// 
			this.outputTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.outputTextBox.Location = new System.Drawing.Point(8, 152);
			this.outputTextBox.Multiline = true;
			this.outputTextBox.Name = "outputTextBox";
			this.outputTextBox.Size = new System.Drawing.Size(520, 296);
			this.outputTextBox.TabIndex = 7;
			this.outputTextBox.Text = "Output";
			// 
			// progressBar
			// 
			this.progressBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.progressBar.Location = new System.Drawing.Point(8, 128);
			this.progressBar.Name = "progressBar";
			this.progressBar.Size = new System.Drawing.Size(520, 23);
			this.progressBar.TabIndex = 8;
			// 
			// Nutt
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 15);
			this.ClientSize = new System.Drawing.Size(536, 459);
			this.Controls.Add(this.progressBar);
			this.Controls.Add(this.outputTextBox);
			this.Controls.Add(this.NuttButton);
			this.Controls.Add(this.BrowseTestFilename);
			this.Controls.Add(this.BrowseClassFilename);
			this.Controls.Add(this.TestLabel);
			this.Controls.Add(this.ClassLabel);
			this.Controls.Add(this.TestFilename);
			this.Controls.Add(this.ClassFileName);
			this.Name = "Nutt";
			this.Text = "Nutt - NUnit Test Tester";
			this.ResumeLayout(false);

		}
		#endregion
		
		/// <summary>
		/// Windows Forms common dialogs such as OpenFileDialog need a single-threaded apartment.
		/// </summary>
		[STAThread]
		private static void Main() 
		{
			Application.Run( new Nutt() );
		}

		private void BrowseClassFilename_Click(object sender, System.EventArgs e)
		{
			OpenFileDialog dlg = Dialog;
			dlg.Title = "Select a c# class file.";
			// FileName keeps the previous choice when the dialog is cancelled, so the box is
			// only set on OK.
			if (dlg.ShowDialog(this) == DialogResult.OK)
				ClassFileName.Text = dlg.FileName;
		}
		private void BrowseTestFilename_Click(object sender, System.EventArgs e)
		{
			OpenFileDialog dlg = Dialog;
			dlg.Title = "Select a c# nunit test file.";
			if (dlg.ShowDialog(this) == DialogResult.OK)
				TestFilename.Text = dlg.FileName;
		}

		private void NuttButton_Click(object sender, System.EventArgs e)
		{
			NuttAction action = new NuttAction();
			action.ClassFilename = ClassFileName.Text;
			action.TestFilename = TestFilename.Text;
			// Replaces the default no-op, so every report lands in the output box.
			action.Info = new Message(Output);
			action.progress = progressBar;
			action.Execute();
		}

		private void Output(string x)
		{
			// Builds the whole text again for each message, so the box grows by one line per
			// report after its initial "Output" text.
			outputTextBox.Text = outputTextBox.Text + "\r\n" + x;
		}

		/// <summary>
		/// Created on first use and then reused, so options set here apply to both Browse buttons.
		/// </summary>
		private OpenFileDialog Dialog
		{
			get
			{
				if (_openDialog == null)
				{
					_openDialog =  new OpenFileDialog();
					_openDialog.Title = "Select a c# class file.";
					_openDialog.DefaultExt = "cs";
					_openDialog.DereferenceLinks = true;
					_openDialog.Multiselect = false;
					_openDialog.InitialDirectory = System.Environment.CurrentDirectory;
				}
				return _openDialog;
			}
		}
	}
}
