// NUnit tests of Build Your Own Jeopardy, through the BYOJeopardy classes as GtkStart and MainForm join them.
using System;
using System.Collections.Generic;
using System.IO;
using Gtk;
using NUnit.Framework;
using BYOJeopardy;

[TestFixture]
public class JeopardyTests
{
	[TearDown]
	public void CloseWindows()
	{
		foreach (Window w in Window.ListToplevels())
			w.Destroy();
	}

	[Test]
	public void StartShowsWindowWithFileMenuAndIcons()
	{
		MainForm form = new MainForm();
		form.ShowAll();

		Assert.AreEqual("Jeopardy", form.Title);
		Assert.IsNotNull(form.Icon, "BYOJ16 window icon");
		Assert.IsNotNull(IconFactory.LookupDefault("BYOJ128"));
		Assert.AreEqual(128, Gui.Find<Gtk.Image>(form, i => true).Pixbuf.Width, "BYOJ128 logo");
		foreach (string item in new string[] { "File", "Open", "New", "Edit", "Minimize", "Quit" })
			Assert.IsNotNull(Gui.MenuItem(form, item), item);
	}
}
