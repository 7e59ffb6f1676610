/*
 * Builds a fullscreen Gtk window with a File menu and a board area, then turns a chosen text file
 * into columns of question buttons. A path comes either from the command line through Load or from
 * the Open dialog, and OpenBYOJFile stores it in FileName before OpenFormat asks which answer
 * format to use. FormatDialogResp then empties ButtonBox and rebuilds it from the file, passing
 * the chosen format into each JButton through the shared RBtnasQuestionJeopardy field.
 */
using System;
using Gtk;
using Gdk;
using System.IO;
using System.Reflection;

namespace BYOJeopardy 
{
	
	public class MainForm : Gtk.Window
	{
		public MainForm() : base ("Jeopardy"){

			//Icon Loading
			
			Gtk.IconFactory factory = new Gtk.IconFactory();
			// PicStream returns null when the resource cannot be loaded, so this icon set may be
			// built from a null pixbuf.
			Gtk.IconSet iconset = new Gtk.IconSet(PicStream("J16.png"));
			factory.Add("BYOJ16", iconset);
			iconset = new Gtk.IconSet(PicStream("BYOJ128.png"));
			factory.Add("BYOJ128", iconset);
			// AddDefault makes these named icons findable by every widget, which the RenderIcon
			// calls here and in both dialogs rely on.
			factory.AddDefault();
			Icon = this.RenderIcon("BYOJ16", Gtk.IconSize.Dialog, "Build Your Own Jeopardy");
			
			Gtk.VBox FullBox = new Gtk.VBox();
			Gtk.MenuBar FullMenu = new Gtk.MenuBar();

			Gtk.MenuItem Item_File = new Gtk.MenuItem("_File");
			Gtk.Menu File_Submenu = new Gtk.Menu();
			Item_File.Submenu = File_Submenu;
			Gtk.ImageMenuItem Item_Open = new Gtk.ImageMenuItem("Open");
			AddImageMenuItem(Item_Open, Gtk.Stock.Open, File_Submenu);
			File_Submenu.Add(new Gtk.SeparatorMenuItem());
			Gtk.ImageMenuItem Item_New = new Gtk.ImageMenuItem("New");
			AddImageMenuItem(Item_New, Gtk.Stock.New, File_Submenu);
			Gtk.ImageMenuItem Item_Edit = new Gtk.ImageMenuItem("Edit");
			AddImageMenuItem(Item_Edit, Gtk.Stock.Convert, File_Submenu);
			File_Submenu.Add(new Gtk.SeparatorMenuItem());
			Gtk.ImageMenuItem Item_Minimize = new Gtk.ImageMenuItem("Minimize");
			AddImageMenuItem(Item_Minimize, Gtk.Stock.Remove, File_Submenu);
			Gtk.ImageMenuItem Item_Quit = new Gtk.ImageMenuItem("Quit");
			AddImageMenuItem(Item_Quit, Gtk.Stock.Quit, File_Submenu);

			FullMenu.Add(Item_File);

			Gtk.Label LBLTitle = new Gtk.Label("Jeopardy");
			Gtk.Image IMGCenter = new Gtk.Image(PicStream("BYOJ128.png"));
			// The welcome image lives in ButtonBox, so ClearScreen removes it when the first board
			// is loaded.
			ButtonBox.Add(IMGCenter);

			LBLTitle.Markup = "<b><span size='xx-large'> Welcome to Jeopardy </span></b>";

			FullBox.Add(FullMenu);
			FullBox.Add(ButtonBox);
			// Packing the menu without expand or fill leaves the rest of the height to the board.
			FullBox.SetChildPacking(FullMenu, false, false, 0, Gtk.PackType.Start);
			
			Add(FullBox);
			
			Item_Minimize.Activated += new System.EventHandler (ItemMin_Clicked);
			Item_Quit.Activated += new System.EventHandler(ItemQuit_Clicked);
			Item_Open.Activated += new System.EventHandler(ItemOpen_Clicked);
			Item_New.Activated += new System.EventHandler(ItemNew_Clicked);
			Item_Edit.Activated += new System.EventHandler(ItemEdit_Clicked);
			Fullscreen();
		}



		/// <summary>
		/// Loads a named resource embedded in the executing assembly; any failure is swallowed and
		/// yields null.
		/// </summary>
		public Gdk.Pixbuf PicStream(string filename){

			Assembly thisExe;
			thisExe = Assembly.GetExecutingAssembly();
			
			try {
				return new Gdk.Pixbuf(thisExe, filename);
			}
			catch {}
			return null;
		}
		


	
		//attatches images to menu items
		private void AddImageMenuItem (Gtk.ImageMenuItem NewItem, 
		                               string stock_id, 
		                               Gtk.Menu SetMenu) {
			
			NewItem.Image = new Gtk.Image (stock_id,Gtk.IconSize.Menu);
			SetMenu.Add(NewItem);
		}
		//Built to load the file from command args
		public void Load(){
			ShowAll();
			// Index 0 is normally the program path, so only arguments ending in ".byj" (compared
			// case-sensitively) are opened; each match replaces the previous board after its own
			// format dialog.
			for (int i = 0 ; i <= Environment.GetCommandLineArgs().Length-1 ; i++ )
			{
				Console.WriteLine(Environment.GetCommandLineArgs()[i]);
				if(System.IO.Path.GetExtension(Environment.GetCommandLineArgs()[i]) == ".byj")
				{
					OpenBYOJFile(Environment.GetCommandLineArgs()[i]);
				}
			}
		}
		private void ItemQuit_Clicked (object sender, System.EventArgs e) {
			Destroy ();
			Application.Quit ();
		}
		private void ItemMin_Clicked (object sender, System.EventArgs e) {
			Iconify();
		}
		
		private void ItemOpen_Clicked (object sender, System.EventArgs e) {

			// ButtonsType.Ok is passed along with the two added buttons; only the Ok response
			// opens a file.
			Gtk.FileChooserDialog OpenFileBox = new Gtk.FileChooserDialog (
				"Choose Jeopardy File", this, 
				Gtk.FileChooserAction.Open,
				Gtk.ButtonsType.Ok);
			

			OpenFileBox.Icon = this.RenderIcon("BYOJ16", Gtk.IconSize.Dialog, "Build Your Own Jeopardy");
			OpenFileBox.AddButton("Cancel", Gtk.ResponseType.Cancel);
			OpenFileBox.AddButton ("OK", Gtk.ResponseType.Ok);
			// OpenJeopardy handles every response and destroys the dialog, so this method does not
			// clean it up after Run returns.
			OpenFileBox.Response += OpenJeopardy;
			OpenFileBox.Run ();
		}
		private void ItemEdit_Clicked (object sender, System.EventArgs e) {
			JData EditScreen = new JData();
			EditScreen.LoadFile();
			
		}

		private void ItemNew_Clicked (object sender, System.EventArgs e) {

			JData EditScreen = new JData();
			EditScreen.NewFile();
		}

		private void OpenJeopardy(object sender, Gtk.ResponseArgs args) {
			
			Gtk.FileChooserDialog OpenFileBox = (Gtk.FileChooserDialog)sender;
			if (args.ResponseId == Gtk.ResponseType.Ok) {
				// Hiding first keeps the file chooser from sitting behind the format dialog that
				// OpenBYOJFile opens.
				OpenFileBox.HideAll();
				OpenBYOJFile(OpenFileBox.Filename);
			}
			OpenFileBox.Destroy();
		}

		private void OpenBYOJFile(string TryFileName){
			// A path that does not exist is ignored and FileName keeps its previous value.
			if (File.Exists(TryFileName)){
				FileName = TryFileName;
				OpenFormat();
			}

		}


		public void OpenFormat() {
			//Opens a second dialog after opening a file which lets the players choose
			//whether answers are given in the form of a question
			
			Gtk.Dialog OpenFormatDialog = new Gtk.Dialog	(
				"Jeopardy Format",
				this, 
				Gtk.DialogFlags.DestroyWithParent, "");
			OpenFormatDialog.Icon = this.RenderIcon("BYOJ16", Gtk.IconSize.Dialog, "Build Your Own Jeopardy");
			OpenFormatDialog.AddButton ("OK", Gtk.ResponseType.Ok);

			// Each call replaces the field with a new group leader; the second button joins its
			// group, and the first starts active.
			RBtnasQuestionJeopardy = new Gtk.RadioButton (
				"Player must answer in the form of a question");

			Gtk.RadioButton RBtnAnstheQ = new Gtk.RadioButton(
				RBtnasQuestionJeopardy, 
				"Player answers the question");
			
			OpenFormatDialog.VBox.Add(RBtnasQuestionJeopardy);
			OpenFormatDialog.VBox.Add(RBtnAnstheQ);
			
			// Run blocks until a response, and FormatDialogResp hides and destroys the dialog.
			OpenFormatDialog.Response += FormatDialogResp;
			OpenFormatDialog.ShowAll ();
			OpenFormatDialog.Run ();
		}


		//Build the default format set in the line list
		private void FormatDialogResp(object sender, Gtk.ResponseArgs args) {

			Gtk.Dialog OpenFormatDialog = (Gtk.Dialog)sender;
			OpenFormatDialog.Hide();

			if (args.ResponseId == Gtk.ResponseType.Ok) {

				try {
					ClearScreen();

				//Read the file and make the buttons markup is filled properly, 
				//input into text data must be on a single line if not the reader will exit and show nothing
					StreamReader ReadFile = new StreamReader(FileName);
					string LineIn;
					LineIn = ReadFile.ReadLine();
					
					// An empty file leaves the cleared board blank.
					if(LineIn != null){
					do
					{
						Gtk.VBox TopicBox = new Gtk.VBox();
						Gtk.EventBox TopicLabelBox = new Gtk.EventBox();
						Gtk.Label lblQCat = new Gtk.Label(LineIn);
						// The category is escaped because Markup parses Pango tags; lblQCat.Text,
						// passed to each button, is the plain line.
						lblQCat.Markup = "<b><span size='xx-large'>" + GLib.Markup.EscapeText(LineIn) + "</span></b>";
						lblQCat.Wrap = true;
						lblQCat.SetSizeRequest(100,75);
						lblQCat.Xpad = 10;
						lblQCat.Justify = Justification.Center;
						TopicLabelBox.Add(lblQCat);
						TopicBox.Add(TopicLabelBox);

						LineIn = ReadFile.ReadLine();
						if(LineIn != null){
						do{
							string[] QuestionData = LineIn.Split(';');
							// For "200;Capital of France?;Paris" this makes a "$200" button. A
							// line with exactly one ';' passes this check but has no [2], so the
							// catch block replaces the board with the error label.
							if (QuestionData.Length > 1){
								
								//Make buttons
								
								//Value [0], question [1] and answer [2]
								JButton QuestionButton = new JButton(
									"$" + QuestionData[0], 	lblQCat.Text,
									QuestionData[1], 
									QuestionData[2], RBtnasQuestionJeopardy.Active);
								TopicBox.Add(QuestionButton);
							} else {
								// Leaving the loop keeps LineIn unchanged, so the outer loop uses
								// that line as the next category header.
								break;
							}
							LineIn = ReadFile.ReadLine();
							
						} while( LineIn != null);}
						
						TopicBox.WidthRequest = 100;
						ButtonBox.Add(TopicBox);
						ButtonBox.SetChildPacking(TopicBox, true, true, 0, Gtk.PackType.Start);
						ButtonBox.ShowAll();
					} while( LineIn != null);}

					ReadFile.Close();

				}
				catch(Exception e) {
					// Any read or parse failure discards partial columns and shows only the error
					// label.
					Console.WriteLine("Error: opening file..."+e.Message);
					ClearScreen ();
					Gtk.Label CantOpen = new Gtk.Label("Error: Could not open file");
					ButtonBox.Add(CantOpen);
					ButtonBox.ShowAll();
				}
			}

			OpenFormatDialog.Destroy();
		}
		private void ClearScreen() {
		 	// Children is read again on each pass, and the first child is destroyed until none
		 	// remain.
		 	if (ButtonBox.Children.Length > 0){
		 		do{
		 			ButtonBox.Children[0].Destroy();//Delete items to clear screen
		 		}while (ButtonBox.Children.Length>0);
		 	}
		}

		/// <summary>
		/// The horizontal box holding the category columns, shared by the constructor, ClearScreen
		/// and FormatDialogResp.
		/// </summary>
		internal  HBox ButtonBox = new Gtk.HBox();
		internal  string FileName = "";
		/// <summary>
		/// Replaced in OpenFormat; FormatDialogResp reads its Active state when making buttons.
		/// </summary>
		internal  RadioButton RBtnasQuestionJeopardy = new Gtk.RadioButton(
			"Create Normal Jeopardy Template");
		

	}
}
