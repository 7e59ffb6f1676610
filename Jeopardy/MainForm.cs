/*
 * Builds a fullscreen window with a File menu above a horizontal box that first shows a logo and
 * is later refilled with one column of JButton entries per topic read from a .byj text file. A
 * file reaches OpenBYOJFile from the command-line arguments scanned in Load or from the Open
 * dialog. Only an existing path is stored in FileName, after which a format dialog is shown.
 * Pressing OK there clears the box and parses the file, passing the chosen radio option to every
 * JButton. New and Edit hand off to JData.
 */
namespace Jeopardy
{
	using System;
	using System.IO;
	using Gtk;
	using Gdk;
	using System.Reflection;
	public class MainForm : Gtk.Window
	{
		/// <summary>
		/// Holds the logo at start; it is emptied and refilled with topic columns each time a file
		/// is parsed.
		/// </summary>
		internal HBox ButtonBox = new HBox();
		/// <summary>
		/// Set only after File.Exists succeeds, and read later by FormatDialogResp when OK is
		/// pressed.
		/// </summary>
		internal string FileName = "";
		public MainForm() : base("Jeopardy")
		{
			// Registering the icon sets and calling AddDefault makes the names BYOJ16 and BYOJ128
			// resolvable by RenderIcon, here and in every dialog below.
			IconFactory iconFactory = new IconFactory();
			IconSet iSet = new IconSet(PicStream("J16.png"));
			iconFactory.Add("BYOJ16",iSet);
			iSet = new IconSet(PicStream("BYOJ128.png"));
			iconFactory.Add("BYOJ128",iSet);
			iconFactory.AddDefault();
			this.Icon = this.RenderIcon("BYOJ16",Gtk.IconSize.Dialog ,"Build Your Own Jeopardy");
			VBox BasicBox = new VBox();
			MenuBar BasicMenu = new MenuBar();
			MenuItem BMenuMain = new MenuItem("_File");
			Menu SubMenuMain = new Menu();
			ImageMenuItem ItemOpen = new ImageMenuItem("Open");
			ImageMenuItem ItemNew = new ImageMenuItem("New");
			ImageMenuItem ItemEdit = new ImageMenuItem("Edit");
			ImageMenuItem ItemMin = new ImageMenuItem("Minimize");
			ImageMenuItem ItemQuit = new ImageMenuItem("Quit");
			BMenuMain.Submenu = SubMenuMain;
			this.AddImageMenuItem(ItemOpen,Stock.Open,SubMenuMain);
			SubMenuMain.Add(new SeparatorMenuItem());
			this.AddImageMenuItem(ItemNew,Stock.New,SubMenuMain);
			this.AddImageMenuItem(ItemEdit,Stock.Convert,SubMenuMain);
			SubMenuMain.Add(new SeparatorMenuItem());
			this.AddImageMenuItem(ItemMin,Stock.Remove,SubMenuMain);
			this.AddImageMenuItem(ItemQuit,Stock.Quit,SubMenuMain);
			BasicMenu.Add (BMenuMain);
			Label MainJeopardy = new Label("Jeopardy");
			Gtk.Image JAsk = new Gtk.Image(this.PicStream("BYOJ128.png"));
			ButtonBox.Add(JAsk);
			MainJeopardy.Markup = "<b><span size='xx-large'> Welcome to Jeopardy </span></b>";
			BasicBox.Add(BasicMenu);
			BasicBox.Add(ButtonBox);
			// The menu bar is packed without expand or fill, so the button box takes the remaining
			// height.
			BasicBox.SetChildPacking(BasicMenu,false,false,0,PackType.Start);
			this.Add(BasicBox);
			ItemMin.Activated +=new EventHandler(ItemMin_Clicked);
			ItemQuit.Activated +=new EventHandler(ItemQuit_Clicked);
			ItemOpen.Activated +=new EventHandler(ItemOpen_Clicked);
			ItemNew.Activated +=new EventHandler(ItemNew_Clicked);
			ItemEdit.Activated +=new EventHandler(ItemEdit_Clicked);
			this.Fullscreen();
		}
		
		/// <summary>
		/// On an OS whose version string contains neither "unix" nor "macintosh", the embedded
		/// resource name gets the assembly name and a dot as prefix; for an assembly named Foo,
		/// "J16.png" becomes "Foo.J16.png". Elsewhere the bare file name is used. Any load failure
		/// returns null instead of throwing.
		/// </summary>
		public Pixbuf PicStream(string filename)
		{
			Assembly thisExe = Assembly.GetExecutingAssembly();
			string baseDir= "";
			string os =System.Environment.OSVersion.ToString().ToLower();
			if (os.IndexOf("unix") == -1 && os.IndexOf("macintosh") == -1)
				baseDir = thisExe.GetName().Name + ".";
			Console.WriteLine("Pic:" + baseDir + filename);
		 	try
			{
			return new Pixbuf(thisExe,baseDir + filename);
			}
			catch
			{
				return null;
			}
		}
		
		private Button SetToolbarButton(string Label, string stock_id, Toolbar SetToolbar, Gtk.IconSize IconSize1)
		{
			Button setBtn = new Button();
			VBox ToolBarVert = new VBox();
			Gtk.Image BtnImg = new Gtk.Image(stock_id,IconSize1);
			Gtk.Label BtnLbl = new Gtk.Label(Label);
			ToolBarVert.Add(BtnImg);
			ToolBarVert.Add(BtnLbl);
			setBtn.Add(ToolBarVert);
			SetToolbar.Add(setBtn);
			return setBtn;
		}
		private void AddImageMenuItem(ImageMenuItem NewItem, string stock_id, Menu SetMenu)
		{
			NewItem.Image = new Gtk.Image(stock_id,IconSize.Menu);
			SetMenu.Add(NewItem);
		}
		public void Load()
		{
			this.ShowAll();
			// Every argument, including the one at index 0, is checked, and each one with a .byj
			// extension opens its own format dialog in turn.
			for(int i = 0;i <= System.Environment.GetCommandLineArgs().Length-1;i++)
			{
				Console.WriteLine(System.Environment.GetCommandLineArgs()[i]);
				if(	System.IO.Path.GetExtension(System.Environment.GetCommandLineArgs()[i]) == ".byj")
					this.OpenBYOJFile(System.Environment.GetCommandLineArgs()[i]);
			}
		}
		private void ItemQuit_Clicked(object sender, EventArgs e)
		{
			this.Destroy();
			Gtk.Application.Quit();
		}
		private void ItemMin_Clicked(object sender, EventArgs e)
		{
			this.Iconify();
		}
		private void ItemOpen_Clicked(object sender, EventArgs e)
		{
			Gtk.FileChooserDialog ItemOpenDialog = new Gtk.FileChooserDialog("Choose Jeopardy File",this,Gtk.FileChooserAction.Open, Gtk.ButtonsType.Ok);
			ItemOpenDialog.Icon = this.RenderIcon("BYOJ16",Gtk.IconSize.Dialog ,"Build Your Own Jeopardy");
			ItemOpenDialog.AddButton("Cancel", Gtk.ResponseType.Cancel);
			ItemOpenDialog.AddButton("OK", Gtk.ResponseType.Ok);
			// OpenJeopardy does the opening and destroys the dialog; Run blocks until a response
			// arrives.
			ItemOpenDialog.Response += new Gtk.ResponseHandler(OpenJeopardy);
			ItemOpenDialog.Run();
		}
		private void ItemNew_Clicked(object sender, EventArgs e)
		{
			JData NewData = new JData();
			NewData.NewFile();
		}
		private void ItemEdit_Clicked(object sender, EventArgs e)
		{
			JData NewData = new JData();
			NewData.LoadFile();
		}
		private void OpenJeopardy(object sender, Gtk.ResponseArgs args)
		{
			Gtk.FileChooserDialog ItemOpenDialog = ((Gtk.FileChooserDialog)sender);
			if(args.ResponseId == Gtk.ResponseType.Ok)
			{
				// Hidden first because OpenBYOJFile runs the format dialog modally before this
				// handler returns and reaches Destroy.
				ItemOpenDialog.HideAll();
				this.OpenBYOJFile(ItemOpenDialog.Filename);
			}
			ItemOpenDialog.Destroy();
		}
		
		private void OpenBYOJFile(string TryFileName)
		{
			if(File.Exists(TryFileName))
			{
				FileName = TryFileName;
				this.OpenFormat();
			}
		}
		public void OpenFormat()
		{
			Gtk.Dialog FormatDialog = new Gtk.Dialog("Jeopardy Format",this,Gtk.DialogFlags.DestroyWithParent,"");
			FormatDialog.Icon = this.RenderIcon("BYOJ16",Gtk.IconSize.Dialog ,"Build Your Own Jeopardy");
			FormatDialog.AddButton("OK", Gtk.ResponseType.Ok);
			// The field is replaced with a fresh button on every call, and the second button joins
			// its group, so Active on this one is false when the exam style is picked.
			RBtnasQuestionJeopardy = new RadioButton("Player must answer in the form of a Question");
			Gtk.RadioButton RBtnasQuestionExam = new RadioButton(RBtnasQuestionJeopardy,"Player answers the question");
			FormatDialog.VBox.Add(RBtnasQuestionJeopardy);
			FormatDialog.VBox.Add(RBtnasQuestionExam);
			FormatDialog.Response += new Gtk.ResponseHandler(FormatDialogResp);
			FormatDialog.ShowAll();
			FormatDialog.Run();
		}
		internal RadioButton RBtnasQuestionJeopardy = new RadioButton("Create Normal Jeopardy Template");
		/// <summary>
		/// The file is read as groups: a title line, then value;question;answer lines. A line
		/// without ';' ends the column and is reused as the next title. For "History", "100;Q;A",
		/// "Science", this gives a History column with a $100 button, then a Science column.
		/// </summary>
		private void FormatDialogResp(object sender, Gtk.ResponseArgs args)
		{
			if(args.ResponseId == Gtk.ResponseType.Ok)
			{
				try
				{
					// Removes the logo or the previous board before building the new one.
					this.ClearScreen();
					StreamReader TReader = new StreamReader(FileName);
					string InString = TReader.ReadLine();
					while(InString != null)
					{
						VBox VTitle = new VBox();
						EventBox PrimaryTitle = new EventBox();
						Label TopicLabel = new Label(InString);
						// The title is escaped so that characters such as < or & do not break the
						// markup.
						TopicLabel.Markup = "<b><span size='xx-large'>" + GLib.Markup.EscapeText(InString) + "</span></b>";
						TopicLabel.Wrap = true;
						TopicLabel.SetSizeRequest(100,75);
						PrimaryTitle.Add(TopicLabel);
						VTitle.Add(PrimaryTitle);
							InString = TReader.ReadLine();
							while(InString != null)
							{
								string[] QuestionData;
								JButton NewButton;
								QuestionData = InString.Split(';');
								if(QuestionData.Length > 1)
								{
									// TopicLabel.Text returns the plain title without the markup
									// tags.
									NewButton = new	JButton("$" + QuestionData[0],TopicLabel.Text,QuestionData[1],QuestionData[2],this.RBtnasQuestionJeopardy.Active);
									VTitle.Add(NewButton);
								}
								else
								{
									break;
								}
								InString = TReader.ReadLine();
							}
						VTitle.WidthRequest = 100;
						ButtonBox.Add(VTitle);
						ButtonBox.SetChildPacking(VTitle,true,true,0,PackType.Start);
						ButtonBox.ShowAll();
					}
					TReader.Close();
				}
				catch(Exception ex)
				{
					Console.WriteLine("Error: opening file..." + ex.Message);
					return;
				}
			}
			// Cancel or closing the window also reaches this point, so the dialog is destroyed on
			// every non-error path.
			Gtk.Dialog FormatDialog = ((Gtk.Dialog)sender);
			FormatDialog.Destroy();
		}
		private void ClearScreen()
		{
			// Destroying a child removes it from the box, so index 0 is re-read until no children
			// remain.
			if(ButtonBox.Children.Length > 0)
			{
				do
				{
					ButtonBox.Children[0].Destroy();
				}while(ButtonBox.Children.Length > 0);
			}
		}
	}
}
