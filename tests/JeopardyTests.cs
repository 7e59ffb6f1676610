// NUnit tests of Build Your Own Jeopardy, through the BYOJeopardy classes as GtkStart and MainForm join them,
// and through the Jeopardy copy's MainForm and JData.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using Gtk;
using NUnit.Framework;
using BYOJeopardy;

/// <summary>
/// The tests drive the program through menu items, buttons and tree rows. Every dialog such a click
/// opens is answered in advance through Gui.Answer, whose timeouts fire while the dialog's modal
/// loop runs. CloseWindows then clears all windows after each test.
/// </summary>
[TestFixture]
public class JeopardyTests
{
	// With a .byj file on the command line: runs the program's own Main, answers the format
	// dialog, prints the board and closes the main window.
	public static void Main(string[] args)
	{
		// Run as a program, NUnit's set-up fixture does not run, so GTK is started here.
		Application.Init();
		// The one step answers the format dialog with OK. It first schedules a 100 ms timeout so
		// the board is read after the dialog has closed and the file has been loaded.
		Gui.Answer(new Func<Dialog, ResponseType?>(d => {
			GLib.Timeout.Add(100, delegate {
				MainForm form = Gui.Toplevel<MainForm>();
				// CommandLineGameOpensBoard looks for this line, the ButtonBox labels joined by
				// commas, e.g. "board: Science,$100,$200,History,$100".
				Console.WriteLine("board: " + string.Join(",", Gui.Labels(Gui.Field<HBox>(form, "ButtonBox")).ToArray()));
				// A delete event, as a window close sends; the test expects the process to end
				// afterwards.
				form.ProcessEvent(Gdk.EventHelper.New(Gdk.EventType.Delete));
				return false;
			});
			return ResponseType.Ok;
		}));
		// The queued answer and the board timeout both fire from inside the loop this call runs.
		GtkStart.Main(args);
	}

	[TearDown]
	public void CloseWindows()
	{
		// The window named gtk-tooltip is left alone; every other toplevel is destroyed so the
		// next test's Toplevel lookups find only its own windows.
		foreach (Window w in Window.ListToplevels())
			if (w.Name != "gtk-tooltip")
				w.Destroy();
		// Crash is cleared before asserting, so an exception caught in this test is not reported
		// again by the next one.
		object crash = Gui.Crash;
		Gui.Crash = null;
		Assert.IsNull(crash, "exception in a GTK callback");
	}

	/// <summary>
	/// The answers are queued before Activate because Activate runs the chooser's modal loop. Pick
	/// fills in the file and presses OK, then format answers the format dialog that follows.
	/// </summary>
	MainForm Open(string file, Func<Dialog, ResponseType?> format)
	{
		MainForm form = new MainForm();
		form.ShowAll();
		Gui.Answer(Gui.Pick(file), format);
		Gui.MenuItem(form, "Open").Activate();
		return form;
	}

	/// <summary>
	/// The form is never shown; activating its New item still opens the template dialog, and the
	/// newest visible JData is the editor it made.
	/// </summary>
	JData NewGame(string template)
	{
		MainForm form = new MainForm();
		Gui.Answer(Gui.Choose(template));
		Gui.MenuItem(form, "New").Activate();
		return Gui.Toplevel<JData>();
	}

	// Selects a row of the editor's tree, and clicks the editor button, if any, with dialogs answered.
	TreeView Select(Window editor, string row, string button, params Func<Dialog, ResponseType?>[] answers)
	{
		TreeView list = Gui.Field<TreeView>(editor, "JList");
		// Paths are "topic" or "topic:clue" indices; the topic is expanded so a clue row can be
		// selected.
		list.ExpandToPath(new TreePath(row));
		list.Selection.SelectPath(new TreePath(row));
		// Calling Answer with no steps still replaces any leftover steps from an earlier call.
		Gui.Answer(answers);
		if (button != null)
			Gui.Field<Button>(editor, button).Click();
		return list;
	}

	[Test]
	public void StartShowsWindowWithFileMenuAndIcons()
	{
		MainForm form = new MainForm();
		form.ShowAll();

		Assert.AreEqual("Jeopardy", form.Title);
		Assert.IsNotNull(form.Icon, "BYOJ16 window icon");
		Assert.IsNotNull(IconFactory.LookupDefault("BYOJ128"));
		// A match that is always true gives the first Image in the window, expected to be the
		// 128-pixel logo.
		Assert.AreEqual(128, Gui.Find<Gtk.Image>(form, i => true).Pixbuf.Width, "BYOJ128 logo");
		foreach (string item in new string[] { "File", "Open", "New", "Edit", "Minimize", "Quit" })
			Assert.IsNotNull(Gui.MenuItem(form, item), item);
	}

	[Test]
	public void OpenShowsOneColumnPerTopicWithValueButtons()
	{
		MainForm form = Open(Gui.GameFile(Gui.Game), Gui.Ok);

		Widget[] columns = Gui.Field<HBox>(form, "ButtonBox").Children;
		Assert.AreEqual(2, columns.Length);
		Assert.AreEqual(new string[] { "Science", "$100", "$200" }, Gui.Labels(columns[0]).ToArray());
		Assert.AreEqual(new string[] { "History", "$100" }, Gui.Labels(columns[1]).ToArray());
		// Three clue buttons: two Science clues and one History clue.
		Assert.AreEqual(3, Gui.FindAll<JButton>(form).Count);
	}

	[Test]
	public void CommandLineGameOpensBoard()
	{
		// Runs this test assembly as a program, so Main above runs in its own process with the
		// game file as its argument.
		string exe = Assembly.GetExecutingAssembly().Location;
		ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + exe + "\" \"" + Gui.GameFile(Gui.Game) + "\"");
		start.UseShellExecute = false;
		start.RedirectStandardOutput = true;
		Process program = Process.Start(start);
		// After 20 seconds the process is killed, and ended stays false so the second assert
		// fails.
		bool ended = program.WaitForExit(20000);
		if (!ended)
			program.Kill();

		StringAssert.Contains("board: Science,$100,$200,History,$100\n", program.StandardOutput.ReadToEnd());
		Assert.IsTrue(ended, "closing the main window ends the program");
	}

	[Test]
	public void PlayClueShowsAnswerSwapsAndReturns()
	{
		MainForm form = Open(Gui.GameFile(Gui.Game), Gui.Ok);
		JButton clue = Gui.FindAll<JButton>(form)[0];
		clue.Click();

		Window window = Gui.Field<Window>(clue, "QuestionWindow");
		Assert.IsTrue(window.Visible);
		// With the OK format the answer is shown first, between the topic and the Return button.
		Assert.AreEqual(StateType.Insensitive, clue.State, "played button greys out");
		Assert.AreEqual(new string[] { "$100", "Science", "H2O", "Return", "Question" }, Gui.Labels(window).ToArray());

		Button swap = Gui.Find<Button>(window, b => Gui.Labels(b).Contains("Question"));
		// The arrow is captured before the clicks so its stock icon can be checked after each
		// swap.
		Gtk.Image arrow = Gui.Find<Gtk.Image>(swap, i => true);
		swap.Click();
		Assert.AreEqual(new string[] { "$100", "Science", "What is water?", "Return", "Answer" }, Gui.Labels(window).ToArray());
		Assert.AreEqual(Stock.GoBack, arrow.Stock);
		swap.Click();
		Assert.AreEqual("H2O", Gui.Labels(window)[2]);
		Assert.AreEqual(Stock.GoForward, arrow.Stock);

		Gui.Find<Button>(window, b => Gui.Labels(b).Contains("Return")).Click();
		Assert.AreEqual(-1, Array.IndexOf(Window.ListToplevels(), window), "Return closes the clue");
	}

	/// <summary>
	/// Ampersands and angle brackets would be malformed Pango markup if labels parsed it.
	/// </summary>
	const string MarkupGame = "Arts & Letters\n100;Is 1 < 2?;Tom & Jerry\n";

	// The clue window of MarkupGame shows the answer, and one press of Question swaps to the question.
	static void ShowsAnswerThenQuestion(Window window)
	{
		Assert.AreEqual(new string[] { "$100", "Arts & Letters", "Tom & Jerry", "Return", "Question" }, Gui.Labels(window).ToArray());
		Gui.Find<Button>(window, b => Gui.Labels(b).Contains("Question")).Click();
		Assert.AreEqual("Is 1 < 2?", Gui.Labels(window)[2]);
	}

	[Test]
	public void AmpersandsAndAngleBracketsShowAsTyped()
	{
		// Gtk warnings mentioning "markup" are collected while the clue is opened and swapped;
		// none are expected.
		string warnings = Gui.Warnings("markup", delegate {
			MainForm form = Open(Gui.GameFile(MarkupGame), Gui.Ok);
			JButton clue = Gui.FindAll<JButton>(form)[0];
			clue.Click();
			ShowsAnswerThenQuestion(Gui.Field<Window>(clue, "QuestionWindow"));
		});
		Assert.AreEqual("", warnings);
	}

	// The Jeopardy copy's clue button stays clickable: each click opens the whole clue, and one press swaps once.
	[Test]
	public void JeopardyCopyClueOpensWholeEachClick()
	{
		Jeopardy.MainForm form = new Jeopardy.MainForm();
		form.ShowAll();
		// Queued before Warnings so the Open dialogs are answered within the delegate's run.
		Gui.Answer(Gui.Pick(Gui.GameFile(MarkupGame)), Gui.Ok);
		string warnings = Gui.Warnings("markup", delegate {
			Gui.MenuItem(form, "Open").Activate();
			Jeopardy.JButton clue = Gui.FindAll<Jeopardy.JButton>(form)[0];
			clue.Click();
			Gui.Find<Button>(Gui.Field<Window>(clue, "QuestionWindow"), b => Gui.Labels(b).Contains("Return")).Click();
			// Two more clicks on the same button are expected to reopen the clue showing the
			// answer, with the swap still flipping once.
			clue.Click();
			clue.Click();
			ShowsAnswerThenQuestion(Gui.Field<Window>(clue, "QuestionWindow"));
		});
		Assert.AreEqual("", warnings);
	}

	[Test]
	public void FormatChoiceDecidesWhatAClueShowsFirst()
	{
		MainForm form = Open(Gui.GameFile(Gui.Game), Gui.Choose("Player answers the question"));
		JButton clue = Gui.FindAll<JButton>(form)[0];
		clue.Click();

		List<string> shown = Gui.Labels(Gui.Field<Window>(clue, "QuestionWindow"));
		Assert.AreEqual("What is water?", shown[2]);
		Assert.AreEqual("Answer", shown[4]);
	}

	[Test]
	public void ClueLineWithoutAnswerShowsCouldNotOpen()
	{
		// The clue line lacks its answer field.
		MainForm form = Open(Gui.GameFile("Science\n100;What is water?\n"), Gui.Ok);

		Assert.AreEqual(new string[] { "Error: Could not open file" }, Gui.Labels(Gui.Field<HBox>(form, "ButtonBox")).ToArray());
	}

	[Test]
	public void NewGameFillsTheChosenTemplate()
	{
		// Expected dumps: five topics of five clues, valued j*100 or j*200, e.g. j=3 gives 300 and
		// 600.
		string normal = "", twice = "";
		for (int i = 1; i <= 5; i++) {
			normal += "Edit Topic " + i + " Here\n";
			twice += "Edit Topic " + i + " Here\n";
			for (int j = 1; j <= 5; j++) {
				normal += j * 100 + ";Edit Question Here;Edit Answer Here\n";
				twice += j * 200 + ";Edit Question Here;Edit Answer Here\n";
			}
		}

		Assert.AreEqual(normal, Gui.Dump(NewGame("Create Normal Jeopardy Template")));
		// Closing between templates leaves only the new editor visible when NewGame looks for it.
		CloseWindows();
		Assert.AreEqual(twice, Gui.Dump(NewGame("Create Double Jeopardy Template")));
		CloseWindows();
		JData empty = NewGame("Create empty Jeopardy");
		Assert.AreEqual("Jeopardy Database", empty.Title);
		Assert.AreEqual("", Gui.Dump(empty));
	}

	[Test]
	public void EditLoadsTheFileIntoTheEditor()
	{
		MainForm form = new MainForm();
		// Edit asks only for the file, so there is no format step.
		Gui.Answer(Gui.Pick(Gui.GameFile(Gui.Game)));
		Gui.MenuItem(form, "Edit").Activate();

		Assert.AreEqual(Gui.Game, Gui.Dump(Gui.Toplevel<JData>()));
	}

	[Test]
	public void DoubleClickOpensEditTopicOrEditQuestion()
	{
		JData editor = NewGame("Create Normal Jeopardy Template");

		// No button is clicked; ActivateRow, as a double-click, opens the dialog. Read records the
		// title and entries before Type fills them and presses OK.
		TreeView list = Select(editor, "0", null, Gui.Read(Gui.Type("Science")));
		list.ActivateRow(new TreePath("0"), list.Columns[0]);
		Assert.AreEqual("Edit Topic:Edit Topic 1 Here", Gui.Seen);
		Select(editor, "0:1", null, Gui.Read(Gui.Type("250", "What is water?", "H2O")));
		list.ActivateRow(new TreePath("0:1"), list.Columns[0]);
		// Row 0:1 is the second clue of the first topic, valued 200 before it is typed over with
		// 250.
		Assert.AreEqual("Edit Question:200,Edit Question Here,Edit Answer Here", Gui.Seen);

		StringAssert.StartsWith("Science\n100;Edit Question Here;Edit Answer Here\n250;What is water?;H2O\n300;", Gui.Dump(editor));
	}

	[Test]
	public void AddQuestionProposesLastValuePlusStepOrFirstValue()
	{
		// Each row holds a template, the value proposed after its last clue (500+100=600,
		// 1000+200=1200), and the value proposed for an empty topic.
		string[][] games = {
			new string[] { "Create Normal Jeopardy Template", "600", "100" },
			new string[] { "Create Double Jeopardy Template", "1200", "200" } };
		foreach (string[] game in games) {
			JData editor = NewGame(game[0]);
			// Read then OK leaves question and answer blank, hence ",,".
			Select(editor, "0", "BtnAddQues", Gui.Read(Gui.Ok));
			Assert.AreEqual("Add Question:" + game[1] + ",,", Gui.Seen, game[0]);
			Select(editor, "0", "BtnAddTopic", Gui.Type("Art"));
			// The added topic is row 5, after the five template topics, and has no clues yet.
			Select(editor, "5", "BtnAddQues", Gui.Read(Gui.Ok));
			Assert.AreEqual("Add Question:" + game[2] + ",,", Gui.Seen, game[0] + ", new topic");
			CloseWindows();
		}
	}

	[Test]
	public void DeleteRemovesTheClueOrTheWholeTopic()
	{
		JData editor = NewGame("Create Normal Jeopardy Template");
		// GTK logs VALID_ITER warnings when an iterator goes stale; deleting a clue must give
		// none.
		Assert.AreEqual("", Gui.Warnings("VALID_ITER", delegate { Select(editor, "0:0", "BtnDelete"); }));
		Assert.AreEqual("False,False,False", Gui.Enabled(editor), "nothing is selected after Delete");
		Select(editor, "1", "BtnDelete");
		// The second click, with nothing selected, is expected to change nothing.
		Gui.Field<Button>(editor, "BtnDelete").Click();

		string topics = Gui.Dump(editor);
		StringAssert.StartsWith("Edit Topic 1 Here\n200;", topics);
		StringAssert.DoesNotContain("Edit Topic 2 Here", topics);
		// 4 topic lines, 4 clues left in the first topic and 3 topics of 5 clues; Split leaves one
		// empty piece after the final newline, hence the -1.
		Assert.AreEqual(4 + 4 + 3 * 5, topics.Split('\n').Length - 1);
	}

	[Test]
	public void JeopardyCopyEditorButtonsFollowTheSelection()
	{
		Jeopardy.JData editor = new Jeopardy.JData();
		Gui.Answer(Gui.Choose("Create Normal Jeopardy Template"));
		editor.NewFile();
		Assert.AreEqual("False,False,False", Gui.Enabled(editor), "nothing is selected at first");
		Select(editor, "0:0", null);
		Assert.AreEqual("True,True,True", Gui.Enabled(editor));
		Select(editor, "0", null);
		// A topic row enables Edit Topic and Add Question but not Edit Question.
		Assert.AreEqual("True,True,False", Gui.Enabled(editor), "a topic has no question to edit");
		Assert.AreEqual("", Gui.Warnings("VALID_ITER", delegate { Select(editor, "0:0", "BtnDelete"); }));
		Assert.AreEqual("False,False,False", Gui.Enabled(editor), "nothing is selected after Delete");
		Select(editor, "1", "BtnDelete");
		Gui.Field<Button>(editor, "BtnDelete").Click();
		// Four topics remain, so the second Delete removed nothing.
		Assert.AreEqual(4, Gui.Field<TreeStore>(editor, "Store").IterNChildren());
	}

	[Test]
	public void SemicolonsTypedBecomeDots()
	{
		JData editor = NewGame("Create Normal Jeopardy Template");
		// Semicolons separate the fields of a .byj line, so typed ones are expected to come back
		// as dots.
		Select(editor, "0", "BtnAddTopic", Gui.Type("Art;Music"));
		Select(editor, "5", "BtnAddQues", Gui.Type("1;00", "What is a;b?", "c;d"));
		TreeView list = Select(editor, "0:0", null);
		// Starting an edit on column 1 puts an Entry inside the tree; activating it commits the
		// text.
		list.SetCursor(new TreePath("0:0"), list.Columns[1], true);
		Entry cell = Gui.Find<Entry>(list, e => true);
		cell.Text = "What is x;y?";
		cell.Activate();

		StringAssert.StartsWith("Edit Topic 1 Here\n100;What is x.y?;Edit Answer Here\n", Gui.Dump(editor));
		StringAssert.EndsWith("Art.Music\n1.00;What is a.b?;c.d\n", Gui.Dump(editor));
	}

	[Test]
	public void SaveWritesTheTreeAsAGameThatOpensAgain()
	{
		string file = Gui.GameFile(Gui.Game);
		MainForm form = new MainForm();
		Gui.Answer(Gui.Pick(file));
		Gui.MenuItem(form, "Edit").Activate();
		JData editor = Gui.Toplevel<JData>();
		Select(editor, "0", "BtnAddTopic", Gui.Type("Art"));
		// The new topic Art is row 2, after Science and History.
		Select(editor, "2", "BtnAddQues", Gui.Type("300", "What is paint?", "Colour"));

		// Save's chooser is expected to hold the name Edit opened; the step waits until it does,
		// and Gui sends Cancel after 100 ticks.
		Gui.Answer(new Func<Dialog, ResponseType?>(d => ((FileChooserDialog)d).Filename == file ? ResponseType.Ok : (ResponseType?)null));
		Gui.Find<Button>(editor, b => Gui.Labels(b).Contains("Save")).Click();
		Assert.AreEqual(Gui.Game + "Art\n300;What is paint?;Colour\n", File.ReadAllText(file), "saved under the name Edit opened");

		// Reopening through Open checks that the saved text loads as a board.
		string[] board = Gui.Labels(Gui.Field<HBox>(Open(file, Gui.Ok), "ButtonBox")).ToArray();
		Assert.AreEqual(new string[] { "Science", "$100", "$200", "History", "$100", "Art", "$300" }, board);
	}

	[Test]
	public void MinimizeIconifiesAndQuitEndsTheProgram()
	{
		MainForm form = new MainForm();
		// Realize creates the GdkWindow, whose state is read after Minimize, without showing the
		// form.
		form.Realize();
		Gui.MenuItem(form, "Minimize").Activate();
		Assert.AreEqual(Gdk.WindowState.Iconified, form.GdkWindow.State & Gdk.WindowState.Iconified);

		bool quit = true;
		// If Quit does not stop the loop within 2 seconds, this fallback stops it and marks the
		// test failed.
		uint stop = GLib.Timeout.Add(2000, delegate { quit = false; Application.Quit(); return false; });
		// Quit is activated from a timeout so it acts while Application.Run is running.
		GLib.Timeout.Add(10, delegate { Gui.MenuItem(form, "Quit").Activate(); return false; });
		Application.Run();
		// Removing the fallback keeps it from firing in a later test.
		GLib.Source.Remove(stop);
		Assert.IsTrue(quit, "File > Quit ends the main loop");
		Assert.AreEqual(-1, Array.IndexOf(Window.ListToplevels(), form));
	}
}
