using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PSTMerge.Tests
{
	// Drives the program's modal windows the way a person would, from a timer on the test's thread.
	internal static class Ui
	{
		private static readonly List<Form> answered = new List<Form>();

		// Runs show, which waits in a modal loop, while the timer takes the steps in turn. A step
		// gives the action to take once its window is there, and null before that.
		public static void Drive(Action show, params Func<Action>[] steps)
		{
			int next = 0;
			bool timedOut = false;
			DateTime until = DateTime.Now.AddSeconds(60);
			var timer = new Timer { Interval = 50 };
			timer.Tick += delegate
			{
				Action act = next < steps.Length ? steps[next]() : null;
				if (act != null)
				{
					next++;
					act();
				}
				else if (DateTime.Now > until && !timedOut)
				{
					timedOut = true;
					foreach (Form form in Forms<Form>())
						form.BeginInvoke(new MethodInvoker(form.Dispose));
				}
			};
			timer.Start();
			try
			{
				show();
			}
			finally
			{
				timer.Dispose();
			}
			Assert.False(timedOut, "a window was left open");
			Assert.Equal(steps.Length, next);
		}

		// A step that acts on the open window of type T once ready holds for it. The act is posted
		// to the window's thread, since the timer does not tick again while a tick runs.
		public static Func<Action> On<T>(Action<T> act, Func<T, bool> ready = null) where T : Form
		{
			return delegate
			{
				T form = Forms<T>().FirstOrDefault(f => f.Visible && (ready == null || ready(f)));
				return form == null ? null : (Action)(() => form.BeginInvoke(new MethodInvoker(() => act(form))));
			};
		}

		// A step that answers a message box, which may belong to a worker thread.
		public static Func<Action> Box(DialogResult answer = DialogResult.OK)
		{
			return delegate
			{
				Form box = Forms<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm" && f.Visible && !answered.Contains(f));
				if (box == null)
					return null;
				answered.Add(box);
				return () => box.BeginInvoke(new MethodInvoker(() => box.DialogResult = answer));
			};
		}

		// Form1's input list, with the window that it has once Form1 is shown: MergePST reads it
		// through Invoke, and a selection needs it.
		public static ListView InputList(Form1 form)
		{
			var list = Get<ListView>(form, "listView1");
			list.Handle.ToString();
			return list;
		}

		public static T Get<T>(object owner, string field)
		{
			return (T)owner.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
		}

		public static void Call(object owner, string method, params object[] args)
		{
			owner.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(owner, args);
		}

		private static List<T> Forms<T>()
		{
			// A worker thread may open a message box while the list is read.
			try
			{
				return Application.OpenForms.OfType<T>().ToList();
			}
			catch (InvalidOperationException)
			{
				return new List<T>();
			}
		}
	}
}
