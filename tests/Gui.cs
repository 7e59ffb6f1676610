// Test helpers: GTK start-up, finding widgets as a user would, reading internal fields,
// and answering modal dialogs (Dialog.Run) from a GLib timeout, the way a user clicks.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Gtk;
using NUnit.Framework;

[SetUpFixture]
public class GtkSetUp
{
	[SetUp]
	public void Init()
	{
		Application.Init();
	}
}

public static class Gui
{
	static Queue<Func<Dialog, ResponseType?>> steps = new Queue<Func<Dialog, ResponseType?>>();

	// Each step sees the open dialog and gives the response to send, or null to wait a tick.
	public static void Answer(params Func<Dialog, ResponseType?>[] answers)
	{
		steps = new Queue<Func<Dialog, ResponseType?>>(answers);
		Tick();
	}

	// A new timeout every tick, so a response that opens a nested dialog does not block the next tick.
	static void Tick()
	{
		GLib.Timeout.Add(20, delegate {
			Dialog open = Array.Find(Window.ListToplevels(), w => w is Dialog && w.Visible) as Dialog;
			if (steps.Count == 0)
				return false;
			Tick();
			if (open != null) {
				ResponseType? response = steps.Peek()(open);
				if (response != null) {
					steps.Dequeue();
					open.Respond(response.Value);
				}
			}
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

	// Types text into the dialog's entries in order, then OK.
	public static Func<Dialog, ResponseType?> Type(params string[] texts)
	{
		return d => {
			List<Entry> entries = FindAll<Entry>(d);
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
			if (chooser.Filename == file)
				return ResponseType.Ok;
			chooser.SetFilename(file);
			return null;
		};
	}

	// Runs the main loop until every step is answered.
	public static void Flush()
	{
		for (int i = 0; i < 200 && (steps.Count > 0 || Application.EventsPending()); i++) {
			while (Application.EventsPending())
				Application.RunIteration();
			System.Threading.Thread.Sleep(10);
		}
		Assert.AreEqual(0, steps.Count, "dialogs left unanswered");
	}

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
		return (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(o);
	}

	public static T Toplevel<T>() where T : Window
	{
		return (T)Array.FindLast(Window.ListToplevels(), w => w is T && w.Visible);
	}

	public static string GameFile(string text)
	{
		string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".byj");
		File.WriteAllText(file, text);
		return file;
	}

	public const string Game = "Science\n100;What is water?;H2O\n200;What is Mars?;The red planet\nHistory\n100;Who is George Washington?;The first US president\n";
}
