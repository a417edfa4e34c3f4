/*
 * Checks Form1's list of input files and its Search dialog by driving the real windows through Ui,
 * which calls private handlers by reflection and answers modal windows from a timer. Each test
 * gets a new Form1 and its own temporary folder, which Dispose deletes with its contents. The
 * Search tests chain steps that wait for the search thread to end before acting again.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using TextResources;
using Xunit;

namespace PSTMerge.Tests
{
	public class InputTests : IDisposable
	{
		/// <summary>
		/// xUnit makes a new instance for each test, so each test gets its own random folder and no
		/// two tests share files.
		/// </summary>
		private readonly string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
		private readonly Form1 form = new Form1();

		public InputTests()
		{
			Directory.CreateDirectory(dir);
		}

		public void Dispose()
		{
			Directory.Delete(dir, true);
		}

		[Fact]
		public void AddFolderListsEachPstOnceAndRemoveDropsTheSelectedRows()
		{
			File.WriteAllText(Path.Combine(dir, "a.pst"), "aaa");
			File.WriteAllText(Path.Combine(dir, "b.pst"), "bb");
			File.WriteAllText(Path.Combine(dir, "notes.txt"), "");
			// Adding the folder twice checks that a listed file is not listed again, and notes.txt
			// checks that only .pst files are taken.
			Ui.Call(form, "AddFiles", dir);
			Ui.Call(form, "AddFiles", dir);
			// Each row is full path, file name and size in bytes, so "aaa" gives 3 and "bb" gives
			// 2.
			Assert.Equal(new[] { Path.Combine(dir, "a.pst") + "|a.pst|3", Path.Combine(dir, "b.pst") + "|b.pst|2" }, Rows());
			Ui.InputList(form).Items.Cast<ListViewItem>().First(r => r.SubItems[1].Text == "a.pst").Selected = true;
			Ui.Call(form, "clklblrem", null, EventArgs.Empty);
			Assert.Equal(new[] { Path.Combine(dir, "b.pst") + "|b.pst|2" }, Rows());
		}

		[Fact]
		public void SearchWalksSubfoldersOnlyWhenTickedThenShowsTheCount()
		{
			Directory.CreateDirectory(Path.Combine(dir, "sub"));
			string inner = Path.Combine(dir, "sub", "inner.pst");
			File.WriteAllText(inner, "");
			var shown = new List<string>();
			bool visitedUnticked = true;
			string caption = null, status = null;
			// The steps are a search without subfolders, then one with subfolders ticked once that
			// walk has ended, then a read of the dialog after the second walk.
			Ui.Drive(() => Ui.Call(form, "clklblsearch", null, EventArgs.Empty),
				Ui.On<Search>(s =>
				{
					// The status label shows each path the walk visits, so its text changes record
					// the walk.
					Ui.Get<Label>(s, "statusLabel").TextChanged += (sender, e) => shown.Add(((Label)sender).Text);
					Ui.Get<TextBox>(s, "folderTextBox").Text = dir;
					Ui.Get<Button>(s, "searchButton").PerformClick();
				}),
				Ui.On<Search>(s =>
				{
					// Taken before the tick, this tells whether the first walk entered sub.
					visitedUnticked = shown.Contains(inner);
					Ui.Get<CheckBox>(s, "subfoldersCheckBox").Checked = true;
					Ui.Get<Button>(s, "searchButton").PerformClick();
				}, Ended),
				Ui.On<Search>(s =>
				{
					caption = Ui.Get<Button>(s, "searchButton").Text;
					status = Ui.Get<Label>(s, "statusLabel").Text;
					Ui.Get<Button>(s, "cancelButton").PerformClick();
				}, Ended));
			Assert.False(visitedUnticked);
			Assert.Contains(inner, shown);
			Assert.Equal(StringLookup.PPDNb8a77P(312), caption);
			Assert.Equal(StringLookup.PPDNb8a77P(662) + "0", status);
		}

		[Fact]
		public void SearchWithoutAFolderKeepsOldResultsAndOkWantsASelection()
		{
			var old = new ListViewItem("old.pst");
			bool kept = false;
			Ui.Drive(() => Ui.Call(form, "clklblsearch", null, EventArgs.Empty),
				Ui.On<Search>(s =>
				{
					Ui.Get<ListView>(s, "resultsListView").Items.Add(old);
					Ui.Get<Button>(s, "searchButton").PerformClick();
				}),
				Ui.On<Search>(s =>
				{
					kept = Ui.Get<ListView>(s, "resultsListView").Items.Contains(old);
					Ui.Get<Button>(s, "okButton").PerformClick();
				}, Ended),
				Ui.Box(),
				Ui.Box(),
				Ui.On<Search>(s => Ui.Get<Button>(s, "cancelButton").PerformClick()));
			// The empty folder box must not clear earlier results, and OK without a selection is
			// expected to raise two message boxes and add nothing to Form1's list.
			Assert.True(kept);
			Assert.Empty(Rows());
		}

		[Fact]
		public void ClosingSearchMidWalkStopsTheWalk()
		{
			// Enough files that the walk is still running when the dialog is closed.
			for (int i = 0; i < 2000; i++)
				File.WriteAllText(Path.Combine(dir, i + ".txt"), "");
			Thread walk = null;
			Ui.Drive(() => Ui.Call(form, "clklblsearch", null, EventArgs.Empty),
				Ui.On<Search>(s =>
				{
					Ui.Get<TextBox>(s, "folderTextBox").Text = dir;
					Ui.Get<Button>(s, "searchButton").PerformClick();
				}),
				Ui.On<Search>(s => { walk = Ui.Get<Thread>(s, "searchThread"); s.Close(); }, s => Ui.Get<Label>(s, "statusLabel").Text.StartsWith(dir)));
			// The dialog was closed once its status showed a path under dir, so the walk had
			// begun; the join waits at most ten seconds.
			walk.Join(10000);
			Assert.True(walk.ThreadState.HasFlag(ThreadState.AbortRequested));
		}

		/// <summary>
		/// Ready condition: true once a search thread exists and has finished, so the next click
		/// never overlaps a running walk.
		/// </summary>
		private static bool Ended(Search search)
		{
			var walk = Ui.Get<Thread>(search, "searchThread");
			return walk != null && !walk.IsAlive;
		}

		/// <summary>
		/// Rows are sorted, so the order in which files were added does not matter.
		/// </summary>
		private string[] Rows()
		{
			return Ui.InputList(form).Items.Cast<ListViewItem>()
				.Select(r => string.Join("|", r.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(c => c.Text))).OrderBy(r => r).ToArray();
		}
	}
}
