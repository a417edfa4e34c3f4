/*
 * Runs whole merges: Source writes small XML stores into a fresh temp folder, Prepare lists them
 * through Form1 and builds MergePST with the options under test, Run shows its window and answers
 * its message boxes, and Output reopens out/output.pst for the checks. Folder, Names and Subjects
 * walk the result and read it in sorted order. Option 0 merges every source into one tree, 1 gives
 * each source its own top folder, and 2 takes mail folders only.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Redemption;
using Xunit;

namespace PSTMerge.Tests
{
	public class MergeTests : IDisposable
	{
		private readonly string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
		private readonly string outPath;

		public MergeTests()
		{
			// The output folder sits inside dir, so Dispose removes it with the sources.
			outPath = Path.Combine(dir, "out");
			Directory.CreateDirectory(outPath);
		}

		public void Dispose()
		{
			Directory.Delete(dir, true);
		}

		[Fact]
		public void TwoSourcesMergeIntoOneNestedTree()
		{
			Source("a.pst", "<folder name='Inbox'>" + Mail("a1") + "<folder name='Projects'>" + Mail("a2") + "</folder></folder>");
			Source("b.pst", "<folder name='Inbox'>" + Mail("b1") + "</folder><folder name='Contacts' class='IPF.Contact'>" + Mail("c1")
				+ "</folder><folder name='Calendar' class='IPF.Appointment'>" + Mail("e1") + "</folder>");
			// Both sources have an Inbox; with option 0 they share one Personal Folders tree,
			// Projects stays nested under Inbox, and b's other folders are added beside it.
			RDOFolder root = Merge(0);
			Assert.Equal(new[] { "Personal Folders" }, Names(root));
			Assert.Equal(new[] { "a1", "b1" }, Subjects(Folder(root, "Personal Folders/Inbox")));
			Assert.Equal(new[] { "a2" }, Subjects(Folder(root, "Personal Folders/Inbox/Projects")));
			// A created folder keeps its kind: a Contacts folder of class IPF.Contact reports
			// IPM.Contact as its item class.
			Assert.Equal("IPM.Contact", Folder(root, "Personal Folders/Contacts").DefaultMessageClass);
			Assert.Equal("IPM.Appointment", Folder(root, "Personal Folders/Calendar").DefaultMessageClass);
		}

		[Fact]
		public void FolderPerSourceOption()
		{
			Source("a.pst", "<folder name='Inbox'>" + Mail("a1") + "</folder>");
			Source("b.pst", "<folder name='Inbox'>" + Mail("b1") + "</folder>");
			RDOFolder root = Merge(1);
			// Each top folder is the file name with _ and the source's place in the list before
			// the extension, so a.pst listed first gives a_0.pst.
			Assert.Equal(new[] { "a_0.pst", "b_1.pst" }, Names(root));
			Assert.Equal(new[] { "b1" }, Subjects(Folder(root, "b_1.pst/Personal Folders/Inbox")));
		}

		[Fact]
		public void MailFoldersOnlyOption()
		{
			Source("a.pst", "<folder name='Inbox'>" + Mail("a1") + "</folder><folder name='Contacts' class='IPF.Contact'>" + Mail("c1") + "</folder>");
			RDOFolder root = Merge(2);
			// The Contacts folder, of class IPF.Contact, is left out.
			Assert.Equal(new[] { "Inbox" }, Names(Folder(root, "Personal Folders")));
			Assert.Equal(new[] { "a1" }, Subjects(Folder(root, "Personal Folders/Inbox")));
		}

		[Fact]
		public void DuplicateRemovalKeepsOneOfEachMail()
		{
			Source("a.pst", "<folder name='Inbox'>" + Mail("same") + Mail("a1") + "</folder>");
			Source("b.pst", "<folder name='Inbox'>" + Mail("same") + Mail("same", "Bob") + "</folder>");
			RDOFolder root = Merge(0, duplicate: true);
			// All mails share one sent time, so only subject and sender tell them apart: the three
			// "same" mails from Ann collapse into one, while Bob's stays.
			Assert.Equal(new[] { "a1", "same", "same" }, Subjects(Folder(root, "Personal Folders/Inbox")));
		}

		[Fact]
		public void IgnoreDeletedItemsLeavesThemOut()
		{
			Source("a.pst", "<folder name='Inbox'>" + Mail("a1") + "</folder><folder name='Deleted Items'>" + Mail("d1") + "</folder>");
			RDOFolder root = Merge(0, ignoreDeleted: true);
			// The folder named Deleted Items is not created at all.
			Assert.Equal(new[] { "Inbox" }, Names(Folder(root, "Personal Folders")));
		}

		[Fact]
		public void EvaluationCopiesTwentyItemsAFolder()
		{
			Source("a.pst", "<folder name='Inbox'>" + string.Concat(Enumerable.Range(0, 25).Select(i => Mail("m" + i))) + "</folder>");
			RDOFolder root = Merge(0, softType: "Evalution Version");
			// 25 items go in and 20 come out, since the evaluation version copies at most 20 per
			// folder.
			Assert.Equal(20, Folder(root, "Personal Folders/Inbox").Items.Count);
		}

		[Fact]
		public void ASourceThatFailsToOpenIsReportedAndTheOneBeforeIsNotCopiedAgain()
		{
			Source("a.pst", "<folder name='Inbox'>" + Mail("a1") + "</folder>");
			string later = Path.Combine(dir, "later");
			Directory.CreateDirectory(later);
			// The file is not XML, so opening it fails; placed in a second folder, it is listed
			// after a.pst.
			File.WriteAllText(Path.Combine(later, "b.pst"), "not a store");
			// After two message boxes, a1 must appear once, so the failure did not make a.pst be
			// copied again.
			Run(Prepare(0, later: later), 2);
			Assert.Equal(new[] { "a1" }, Subjects(Folder(Output(), "Personal Folders/Inbox")));
		}

		[Fact]
		public void AnOutputThatCannotBeOpenedEndsTheRunWithItsErrorAndIsNotReportedCompleted()
		{
			Source("a.pst", "<folder name='Inbox'>" + Mail("a1") + "</folder>");
			Source("b.pst", "");
			// output.pst of an earlier run, made with a password that this run does not give
			File.WriteAllText(Path.Combine(outPath, "output.pst"), "<folder name='Personal Folders' password='old' />");
			MergePST merge = Prepare(0);
			Run(merge);
			// The existing output.pst has a password this run does not give, so opening it fails
			// and the status must not be the completion text.
			Assert.NotEqual("Completed!!!", Ui.Get<Label>(merge, "lblStatus").Text);
		}

		[Fact]
		public void ClosingTheWindowMidMergeStopsTheWorker()
		{
			// 3000 items keep the worker busy long enough to close the window while it runs.
			Source("a.pst", "<folder name='Inbox'>" + string.Concat(Enumerable.Range(0, 3000).Select(i => Mail("m" + i))) + "</folder>");
			Source("b.pst", "");
			MergePST merge = Prepare(0);
			// The window is closed once lblStatus shows any text, meaning the worker has started.
			Ui.Drive(() => merge.ShowDialog(), Ui.On<MergePST>(m => m.Close(), m => Ui.Get<Label>(m, "lblStatus").Text != ""));
			var worker = Ui.Get<Thread>(merge, "workerThread");
			// The worker may answer the abort with a message box of its own before it ends.
			var answer = Ui.Box();
			// Up to 100 joins of 100 ms, answering any message box in between so one box cannot
			// hold the worker.
			for (int i = 0; i < 100 && !worker.Join(100); i++)
				answer()?.Invoke();
			// Passes only if closing the window asked the worker to abort.
			Assert.True(worker.ThreadState.HasFlag(ThreadState.AbortRequested));
		}

		[Fact]
		public void StartChecksShowAMessageAndOpenNoMergeWindow()
		{
			var form = new Form1();
			Source("a.pst", "");
			Ui.Call(form, "AddFiles", dir);
			// With one source listed, Start must answer with a message and open no merge window.
			Start(form);
			Source("b.pst", "");
			Ui.Call(form, "AddFiles", dir);
			// With two sources but no output folder, the answer is again a message.
			Start(form);
			Ui.Get<TextBox>(form, "t_outpath").Text = outPath;
			Ui.Get<CheckBox>(form, "CBboolPasswordType").Checked = true;
			// With the output folder set, ticking CBboolPasswordType makes the third check answer.
			Start(form);
		}

		// Each check answers with one message box; a merge window left open fails the drive.
		private static void Start(Form1 form)
		{
			Ui.Drive(() => Ui.Call(form, "StartProcess", null, EventArgs.Empty), Ui.Box());
		}

		private void Source(string name, string folders)
		{
			// Every source's root is named Personal Folders, the name the merged tree is checked
			// under.
			File.WriteAllText(Path.Combine(dir, name), "<folder name='Personal Folders'>" + folders + "</folder>");
		}

		private static string Mail(string subject, string sender = "Ann")
		{
			// Every mail has the same class and sent time, so tests vary only subject and sender.
			return "<item MessageClass='IPM.Note' Subject='" + subject + "' SenderName='" + sender + "' SentOn='2026-01-05T09:00:00' />";
		}

		// Lists the test folder's sources as Form1 does, then those of later, and makes MergePST with
		// the properties that StartProcess sets.
		private MergePST Prepare(int option, bool duplicate = false, bool ignoreDeleted = false, string softType = "Full Version", string later = null)
		{
			var form = new Form1();
			Ui.Call(form, "AddFiles", dir);
			if (later != null)
				Ui.Call(form, "AddFiles", later);
			// No password is set, to match the empty password Output logs on with, since
			// LogonPstStore throws when the store's password differs.
			return new MergePST
			{
				listView = Ui.InputList(form),
				sOption = option,
				OutPath = outPath,
				Dublicate = duplicate,
				PasswordType = false,
				Password = "",
				IgnoreDeletedItems = ignoreDeleted,
				SoftwaeType = softType
			};
		}

		// Runs the merge, answers its message boxes, and closes the window once the worker has ended.
		private static void Run(MergePST merge, int boxes = 1)
		{
			// The boxes come first in the step list, so each must appear before the close step
			// runs.
			Ui.Drive(() => merge.ShowDialog(), Enumerable.Repeat(Ui.Box(), boxes)
				.Append(Ui.On<MergePST>(m => m.Close(), m => !Ui.Get<Thread>(m, "workerThread").IsAlive)).ToArray());
		}

		private RDOFolder Merge(int option, bool duplicate = false, bool ignoreDeleted = false, string softType = "Full Version")
		{
			Run(Prepare(option, duplicate, ignoreDeleted, softType));
			return Output();
		}

		private RDOFolder Output()
		{
			// output.pst exists after a run, so the display name is unused and the empty password
			// must match the store's.
			return new RDOSessionClass().LogonPstStore(Path.Combine(outPath, "output.pst"), 2, "", "", 0).IPMRootFolder;
		}

		private static RDOFolder Folder(RDOFolder folder, string path)
		{
			// Single fails when a name is missing or repeated, so each path part must match
			// exactly one folder.
			foreach (string name in path.Split('/'))
				folder = folder.Folders.Cast<RDOFolder>().Single(f => f.Name == name);
			return folder;
		}

		private static string[] Names(RDOFolder folder)
		{
			// Sorting keeps the checks independent of folder and item order.
			return folder.Folders.Cast<RDOFolder>().Select(f => f.Name).OrderBy(n => n).ToArray();
		}

		private static string[] Subjects(RDOFolder folder)
		{
			return folder.Items.OfType<RDOMail>().Select(m => m.Subject).OrderBy(s => s).ToArray();
		}
	}
}
