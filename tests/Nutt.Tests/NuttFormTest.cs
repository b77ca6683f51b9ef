/*
 * Drives the Nutt form end to end from NUnit. Each test gets a fresh temp folder and a shown form,
 * and both are torn down afterwards. NuttIt writes a class and a fixed test fixture into the
 * folder, fills the form's file name boxes, clicks the run button and returns the output box text
 * split into lines. The browse test answers the file dialog from a timer that ticks while the
 * dialog is up.
 */
using System.IO;
using System.Threading;
using System.Windows.Forms;
using NUnit.Framework;

namespace NuttTests
{
	/// <summary>
	/// Windows Forms file dialogs need an STA thread.
	/// </summary>
	[TestFixture, Apartment(ApartmentState.STA)]
	public class NuttFormTest
	{
		private const string TestSource = "using NUnit.Framework;\n[TestFixture]\npublic class CounterTest\n{\n\t[Test]\n\tpublic void Add()\n\t{\n\t\tCounter c = new Counter();\n\t\tc.Add();\n\t\tAssert.AreEqual(1, c.Count);\n\t}\n}\n";
		private Form form;
		private string folder;

		[SetUp]
		public void ShowForm()
		{
			// A random folder per test keeps files written by different runs apart.
			folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
			Directory.CreateDirectory(folder);
			form = new Nutt.Nutt();
			form.Show();
		}

		[TearDown]
		public void CloseForm()
		{
			form.Close();
			Directory.Delete(folder, true);
		}

		private string[] NuttIt(string classSource)
		{
			form.Controls["ClassFileName"].Text = Write("Counter.cs", classSource);
			form.Controls["TestFilename"].Text = Write("CounterTest.cs", TestSource);
			((Button)form.Controls["NuttButton"]).PerformClick();
			return form.Controls["outputTextBox"].Text.Split(new string[] {"\r\n"}, System.StringSplitOptions.None);
		}

		private string Write(string name, string source)
		{
			string path = Path.Combine(folder, name);
			File.WriteAllText(path, source);
			return path;
		}

		[Test]
		public void NuttItMarksEachLineWhoseRemovalStillCompiles()
		{
			string[] output = NuttIt("public class Counter\n{\n\tpublic int Count;\n\n\t// Adds one\n\tpublic void Add() { Count++; }\n\tpublic void Reset() { Count = 0; }\n}\n");
			// Blank and comment lines are left out, and other lines start with a space; only
			// removing Reset still compiles with the test, so only it gets X.
			Assert.AreEqual(new string[] {"Output", "Starting testing...", " public class Counter", " {", " \tpublic int Count;", " \tpublic void Add() { Count++; }", "X\tpublic void Reset() { Count = 0; }", " }"}, output);
		}

		[Test]
		public void NuttItSaysWhenTheClassDoesNotCompile()
		{
			// Without its closing brace the class fails to compile, so nothing else is listed.
			Assert.AreEqual(new string[] {"Output", "Doesn't compile"}, NuttIt("public class Counter\n{\n"));
		}

		[Test]
		public void BrowseFillsItsBoxOnOpenAndLeavesItOnCancel()
		{
			string picked = Write("Counter.cs", "");
			Browse("BrowseClassFilename", picked, "Open");
			Assert.AreEqual(picked, form.Controls["ClassFileName"].Text);
			string test = form.Controls["TestFilename"].Text;
			Browse("BrowseTestFilename", "", "Cancel");
			Assert.AreEqual(test, form.Controls["TestFilename"].Text);
		}

		// Fills the shown dialog's file name and clicks its button, from a timer that ticks
		// while the dialog runs.
		private void Browse(string browseButton, string fileName, string dialogButton)
		{
			System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
			timer.Tick += delegate
			{
				foreach (Form dialog in Application.OpenForms)
				{
					if (dialog == form)
						continue;
					// Stopped before clicking so no later tick acts on a dialog again.
					timer.Stop();
					Button button = null;
					foreach (Control control in dialog.Controls)
					{
						ComboBox box = control as ComboBox;
						// The editable combo box is taken as the file name field.
						if (box != null && box.DropDownStyle == ComboBoxStyle.DropDown)
							box.Text = fileName;
						if (control is Button && control.Text == dialogButton)
							button = (Button)control;
					}
					button.PerformClick();
					return;
				}
			};
			timer.Start();
			((Button)form.Controls[browseButton]).PerformClick();
			timer.Dispose();
		}
	}
}
