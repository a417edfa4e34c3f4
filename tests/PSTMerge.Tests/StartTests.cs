/*
 * Checks start-up and the main window's dialogs: opening Form1 first shows StarterWindow, whose
 * choice sets the title; activation writes the MAIL and SERIAL values that Form1's check reads;
 * closing Form1 asks for confirmation; and the About item disables Form1 while AboutForm is open.
 * Each test drives the real modal windows through Ui.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace PSTMerge.Tests
{
	public class StartTests
	{
		[Fact]
		public void StartShowsStarterWindowThenTheEvaluationVersion()
		{
			string title = null;
			// Main runs through the assembly's entry point, so the real start-up order is tested;
			// Form1 is only used once enabled, after StarterWindow has closed.
			Ui.Drive(() => typeof(Form1).Assembly.EntryPoint.Invoke(null, null),
				Ui.On<StarterWindow>(w => Ui.Get<Button>(w, "btn_evaluation").PerformClick()),
				Ui.On<Form1>(f => { title = f.Text; f.Close(); }, f => f.Enabled),
				Ui.Box(DialogResult.Yes));
			// The title joins the program name and the softType that StarterWindow set.
			Assert.Equal("MergePst - Evalution Version", title);
		}

		[Fact]
		public void ActivationStoresWhatTheCheckReadsAndAWrongSerialKeepsTheEvaluation()
		{
			var form = new Form1();
			try
			{
				// StarterWindow and ActivationForm open during Show, and Close then asks to exit,
				// answered Yes.
				Ui.Drive(() => { form.Show(); form.Close(); },
					Ui.On<StarterWindow>(w => Ui.Get<Button>(w, "btn_activate").PerformClick()),
					Ui.On<ActivationForm>(a =>
					{
						Ui.Get<TextBox>(a, "txt_Email").Text = "user@example.org";
						Ui.Get<TextBox>(a, "txt_Serial").Text = "0123456789ABCDEF0123456789ABCDEF";
						Ui.Get<Button>(a, "btn_activate").PerformClick();
					}),
					Ui.Box(DialogResult.Yes));
				// A serial that fails the check leaves the evaluation title.
				Assert.Equal("MergePst - Evalution Version", form.Text);
				using (var key = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\Merge Pst"))
				{
					Assert.Equal("user@example.org", key.GetValue("MAIL"));
					Assert.Equal("0123456789ABCDEF0123456789ABCDEF", key.GetValue("SERIAL"));
				}
				// validate_software_activation reads the stored values and must reject this
				// serial.
				Assert.False(form.validate_software_activation());
			}
			finally
			{
				// This runs even when an assertion fails, and false makes a missing key no error,
				// so no values stay behind for other tests.
				Registry.CurrentUser.DeleteSubKeyTree(@"SOFTWARE\Merge Pst", false);
			}
		}

		[Fact]
		public void ExitAsksAndNoKeepsTheWindowOpen()
		{
			var form = new Form1();
			bool keptOpen = false;
			// The first Close is answered No, so the form stays visible; the second is answered
			// Yes.
			Ui.Drive(() => { form.Show(); form.Close(); keptOpen = form.Visible; form.Close(); },
				Ui.On<StarterWindow>(w => Ui.Get<Button>(w, "btn_evaluation").PerformClick()),
				Ui.Box(DialogResult.No),
				Ui.Box(DialogResult.Yes));
			Assert.True(keptOpen);
			Assert.False(form.Visible);
		}

		[Fact]
		public void AboutShowsAboutFormAndEnablesTheMainWindowAgain()
		{
			var form = new Form1();
			bool disabled = false;
			// The menu handler opens AboutForm modally; Form1 must be disabled while it is open
			// and enabled again after OK.
			Ui.Drive(() => Ui.Call(form, "downloadResidenzeToolStripMenuItem_Click", null, EventArgs.Empty),
				Ui.On<SoftwareActivation.AboutForm>(a => { disabled = !form.Enabled; Ui.Get<Button>(a, "btn_ok").PerformClick(); }));
			Assert.True(disabled);
			Assert.True(form.Enabled);
		}
	}
}
