// Test helpers: GTK start-up, finding widgets as a user would, reading internal fields,
// and answering modal dialogs (Dialog.Run) from a GLib timeout, the way a user clicks.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Gtk;
using NUnit.Framework;
using BYOJeopardy;

/// <summary>
/// Runs once before the tests. GTK must be initialised before any widget is created.
/// </summary>
[SetUpFixture]
public class GtkSetUp
{
	[SetUp]
	public void Init()
	{
		Application.Init();
		// An exception in a GTK callback is kept instead of ending the test run. CloseWindows
		// fails the test that caused it.
		GLib.ExceptionManager.UnhandledException += delegate(GLib.UnhandledExceptionArgs args) {
			args.ExitApplication = false;
			Gui.Crash = args.ExceptionObject;
		};
	}
}

public static class Gui
{
	static Queue<Func<Dialog, ResponseType?>> steps = new Queue<Func<Dialog, ResponseType?>>();
	/// <summary>
	/// Counts the ticks the current step has waited. After 100 ticks of 20 ms, about two seconds,
	/// the open dialog gets Cancel instead.
	/// </summary>
	static int waited = 0;
	public static string Seen;
	public static object Crash;

	// Each step sees the open dialog and gives the response to send, or null to wait a tick.
	public static void Answer(params Func<Dialog, ResponseType?>[] answers)
	{
		// Replaces any steps still pending from an earlier call.
		steps = new Queue<Func<Dialog, ResponseType?>>(answers);
		waited = 0;
		Tick();
	}

	// A new timeout every tick, so a response that opens a nested dialog does not block the next tick.
	static void Tick()
	{
		GLib.Timeout.Add(20, delegate {
			// Once the steps run out, the chain of timeouts stops.
			if (steps.Count == 0)
				return false;
			Tick();
			// Answers the first visible dialog. Without one, the tick passes without using up a
			// step.
			Dialog open = Array.Find(Window.ListToplevels(), w => w is Dialog && w.Visible) as Dialog;
			if (open != null) {
				ResponseType? response = ++waited > 100 ? ResponseType.Cancel : steps.Peek()(open);
				if (response != null) {
					waited = 0;
					steps.Dequeue();
					open.Respond(response.Value);
				}
			}
			// Each timeout fires once. The chain continues through the Tick() call above.
			return false;
		});
	}

	public static ResponseType? Ok(Dialog d)
	{
		return ResponseType.Ok;
	}

	// Picks the radio button labelled text, then OK.
	public static Func<Dialog, ResponseType?> Choose(string text)
	{
		return d => {
			Find<RadioButton>(d, r => r.Label == text).Active = true;
			return ResponseType.Ok;
		};
	}

	// Notes the dialog's title and the text of its entries in Seen, then answers with next.
	public static Func<Dialog, ResponseType?> Read(Func<Dialog, ResponseType?> next)
	{
		return d => {
			// For example "Edit Topic:Edit Topic 1 Here". The entries are read before next changes
			// them.
			Seen = d.Title + ":" + string.Join(",", FindAll<Entry>(d).ConvertAll(e => e.Text).ToArray());
			return next(d);
		};
	}

	// Types text into the dialog's entries in order, then OK.
	public static Func<Dialog, ResponseType?> Type(params string[] texts)
	{
		return d => {
			List<Entry> entries = FindAll<Entry>(d);
			// Extra entries keep their text. More texts than entries throws.
			for (int i = 0; i < texts.Length; i++)
				entries[i].Text = texts[i];
			return ResponseType.Ok;
		};
	}

	// Gives a file chooser its file name, and OK once the chooser holds it.
	public static Func<Dialog, ResponseType?> Pick(string file)
	{
		return d => {
			FileChooserDialog chooser = (FileChooserDialog)d;
			// The name is only set here. OK is sent on a later tick, once the chooser reads it
			// back.
			if (chooser.Filename == file)
				return ResponseType.Ok;
			chooser.SetFilename(file);
			return null;
		};
	}

	/// <summary>
	/// Depth-first, the root before its children. Submenus are searched explicitly because the
	/// Children walk alone does not reach them.
	/// </summary>
	public static List<T> FindAll<T>(Widget root) where T : Widget
	{
		List<T> found = new List<T>();
		if (root is T)
			found.Add((T)root);
		if (root is MenuItem && ((MenuItem)root).Submenu != null)
			found.AddRange(FindAll<T>(((MenuItem)root).Submenu));
		if (root is Container)
			foreach (Widget child in ((Container)root).Children)
				found.AddRange(FindAll<T>(child));
		return found;
	}

	public static T Find<T>(Widget root, Predicate<T> match) where T : Widget
	{
		return FindAll<T>(root).Find(match);
	}

	public static MenuItem MenuItem(Widget root, string text)
	{
		return Find<MenuItem>(root, m => m.Child is Label && ((Label)m.Child).Text == text);
	}

	public static List<string> Labels(Widget root)
	{
		return FindAll<Label>(root).ConvertAll(l => l.Text);
	}

	public static T Field<T>(object o, string name)
	{
		// Reads public or private instance fields by name. An unknown name throws.
		return (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(o);
	}

	// GTK's warnings and criticals that mention about, given while act runs.
	public static string Warnings(string about, System.Action act)
	{
		string warnings = "";
		// Only warnings and criticals from the Gtk log domain are caught. The handler is removed
		// even if act throws.
		uint handler = GLib.Log.SetLogHandler("Gtk", GLib.LogLevelFlags.Warning | GLib.LogLevelFlags.Critical, delegate(string domain, GLib.LogLevelFlags level, string message) {
			if (message.Contains(about))
				warnings += message + "\n";
		});
		try {
			act();
		} finally {
			GLib.Log.RemoveLogHandler("Gtk", handler);
		}
		return warnings;
	}

	// Whether the editor's Edit Topic, Add Question and Edit Question buttons can be clicked.
	public static string Enabled(Window editor)
	{
		// For example "True,True,False".
		return string.Join(",", Array.ConvertAll(new string[] { "BtnEditTopic", "BtnAddQues", "BtnEditQues" }, b => Field<Button>(editor, b).Sensitive.ToString()));
	}

	public static T Toplevel<T>() where T : Window
	{
		// The most recently listed visible window of type T.
		return (T)Array.FindLast(Window.ListToplevels(), w => w is T && w.Visible);
	}

	// The editor's tree in the .byj format.
	public static string Dump(JData editor)
	{
		// Columns 0, 2 and 4 of the store are value, question and answer, so the result matches
		// what a game file holds.
		TreeStore store = Field<TreeStore>(editor, "Store");
		string text = "";
		TreeIter topic, clue;
		for (int i = 0; store.IterNthChild(out topic, i); i++) {
			text += store.GetValue(topic, 0) + "\n";
			for (int j = 0; store.IterNthChild(out clue, topic, j); j++)
				text += store.GetValue(clue, 0) + ";" + store.GetValue(clue, 2) + ";" + store.GetValue(clue, 4) + "\n";
		}
		return text;
	}

	public static string GameFile(string text)
	{
		// A fresh name per call keeps tests from sharing a file.
		string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".byj");
		File.WriteAllText(file, text);
		return file;
	}

	/// <summary>
	/// Two topics: Science with two clues and History with one.
	/// </summary>
	public const string Game = "Science\n100;What is water?;H2O\n200;What is Mars?;The red planet\nHistory\n100;Who is George Washington?;The first US president\n";
}
