/*
 * Editor window for a Jeopardy game file. A TreeStore holds topics as top-level rows and questions
 * as their children, shown in an editable three-column TreeView beside a vertical toolbar. Toolbar
 * buttons and row activation open small dialogs whose Response handlers write back into the store.
 * Those handlers use the SelectedTopic and SelectedQues iterators, kept current by the selection
 * handler, and the AddTopic and AddQues flags set before each dialog runs. Loading, templates and
 * saving move the store to and from a text file in which each topic line is followed by
 * value;question;answer lines, so every semicolon the user types is replaced with a full stop.
 */
using Gdk;
using Gtk;
using Window = Gtk.Window;
using Image = Gtk.Image;
using System;
using System.IO;


namespace BYOJeopardy
{
  public class JData:Window
      {
	  /// <summary>
	  /// When true, suggested values for new questions step by 200 instead of 100; only the Double
	  /// Jeopardy template sets it.
	  /// </summary>
	  internal bool DoubleJeopardy = false;
	  /// <summary>
	  /// Column 0 is the topic name on topic rows and the point value on question rows, 2 is the
	  /// question and 4 the answer; 1, 3 and 5 are the matching editable flags bound to the
	  /// renderers.
	  /// </summary>
	  internal  TreeStore Store = new TreeStore(typeof (string), typeof (bool),typeof (string), typeof (bool),typeof (string), typeof (bool));
	  internal  TreeView JList = new TreeView();
	  internal  Button BtnAddTopic = new Button();
	  internal Button BtnEditTopic = new Button();
	  internal Button BtnAddQues = new Button();
	  internal Button BtnEditQues = new Button();
	  internal Button BtnDelete = new Button();
	  internal Entry Topic = new Entry();
	  internal  bool AddTopic = true;
	  internal Entry Value = new Entry();
	  internal Entry Question = new Entry();
	  internal Entry Answer = new Entry();
	  internal bool AddQues = true;
	  /// <summary>
	  /// A default TreeIter means nothing is selected, and BtnDelete_Clicked relies on that
	  /// comparison.
	  /// </summary>
	  internal  TreeIter SelectedTopic = new TreeIter();
	  internal TreeIter SelectedQues = new TreeIter();
	  internal RadioButton RBtnNormalJeopardy = new RadioButton("Create Normal Jeopardy Template");
	  internal RadioButton RBtnDoubleJeopardy = new RadioButton("Create Double Jeopardy Template");
	  /// <summary>
	  /// Path of the last opened file, prefilled into the save dialog.
	  /// </summary>
	  internal string FileName = "";
	  
	  public JData() : base("Jeopardy Database")
	      {
		  HBox EditSpace = new HBox();
		  
	      Icon = RenderIcon("BYOJ16", Gtk.IconSize.Dialog,"Build Your Own Jeopardy");          
		  		  
		  Toolbar toolbar1 = new Toolbar();
		  

		toolbar1.Orientation = Orientation.Vertical;
		BtnAddTopic = SetToolbarButton("Add Topic", Stock.Add, toolbar1, IconSize.LargeToolbar);
		BtnEditTopic = SetToolbarButton("Edit Topic", Stock.Convert, toolbar1, IconSize.LargeToolbar);
		BtnAddQues = SetToolbarButton("Add Question",Stock.DialogQuestion , toolbar1, IconSize.LargeToolbar);
		BtnEditQues = SetToolbarButton("Edit Question",Stock.Convert , toolbar1, IconSize.LargeToolbar);
		BtnDelete = SetToolbarButton("Delete",Stock.Delete , toolbar1, IconSize.LargeToolbar);
		Button BtnSave =  SetToolbarButton("Save",Stock.Save , toolbar1, IconSize.LargeToolbar);
		// These stay disabled until SelectionChanged sees a selected row, because their handlers
		// read SelectedTopic.
		BtnEditTopic.State = StateType.Insensitive;
		BtnAddQues.State = StateType.Insensitive;
		BtnEditQues.State = StateType.Insensitive;
		/* Create a model and a view */
  
		JList = new TreeView(Store);
	
		ScrolledWindow ScrolledResults = new ScrolledWindow ();
		Viewport JDataViewPort = new Viewport();
		
		JList.HeadersVisible = true;
		
		CellRendererText topicRenderer = new CellRendererText ();
		topicRenderer.Edited += CellEdited;
		TreeViewColumn topicColumn = new TreeViewColumn ();
		topicColumn.Title = "Topic";
		topicColumn.PackStart (topicRenderer, true);
		topicColumn.AddAttribute (topicRenderer, "text", 0);
		topicColumn.AddAttribute (topicRenderer, "editable", 1);
		topicColumn.Expand = true;
		JList.AppendColumn (topicColumn);
		
		CellRendererText questionRenderer = new CellRendererText ();
		questionRenderer.Edited += CellEdited;
		TreeViewColumn questionColumn = new TreeViewColumn ();
		questionColumn.Title = "Question";
		questionColumn.PackStart (questionRenderer, true);
		questionColumn.AddAttribute (questionRenderer, "text", 2);
		questionColumn.AddAttribute (questionRenderer, "editable", 3);
		questionColumn.Expand = true;
		JList.AppendColumn (questionColumn);
		
		CellRendererText answerRenderer = new CellRendererText ();
		answerRenderer.Edited += CellEdited;
		TreeViewColumn answerColumn = new TreeViewColumn ();
		answerColumn.Title = "Answer";
		answerColumn.PackStart (answerRenderer, true);
		answerColumn.AddAttribute (answerRenderer, "text", 4);
		answerColumn.AddAttribute (answerRenderer, "editable", 5);
		answerColumn.Expand = true;
		JList.AppendColumn (answerColumn);	      
		
		JList.Selection.Mode = SelectionMode.Single;
		
		JDataViewPort.Add(JList);		
		ScrolledResults.Add (JDataViewPort);
		
		EditSpace.Add(ScrolledResults);
		EditSpace.Add(toolbar1);
		EditSpace.SetChildPacking(toolbar1, false, false,0,PackType.Start);
		Add(EditSpace);
		  SetSizeRequest(600, 400);
		  BtnAddTopic.Clicked += new EventHandler(BtnAddTopic_Clicked);
		  // Add and Edit share one handler per kind; the handler compares sender with the Add
		  // button to pick its mode.
		  BtnEditTopic.Clicked += new EventHandler(BtnAddTopic_Clicked);
		  BtnAddQues.Clicked += new EventHandler(BtnAddQues_Clicked);
		  BtnEditQues.Clicked += new EventHandler(BtnAddQues_Clicked);
		  BtnDelete.Clicked += new EventHandler(BtnDelete_Clicked);
		  BtnSave.Clicked += new EventHandler(BtnSave_Clicked);
		  JList.Selection.Changed += new EventHandler(SelectionChanged);
		  JList.RowActivated += new RowActivatedHandler(RowClicked);
	     
	      }
  	    /// <summary>
  	    /// Builds a toolbar button with the icon stacked above the label and returns it so the
  	    /// constructor can attach Clicked.
  	    /// </summary>
  	    private Button SetToolbarButton(string Label, string stock_id, Toolbar SetToolbar, IconSize IconSize1)
	      {
		Button btn = new Button();
		VBox box = new VBox();		
		Image img = new Image(stock_id,IconSize1);
		Label lb = new Label(Label);
		box.Add(img);
		box.Add(lb);
		btn.Add(box);
		SetToolbar.Add(btn);
		return btn;
	      }
	  /// <summary>
	  /// Only shows the window; OpenJeopardy and TemplateDialogResp call it after filling the
	  /// store.
	  /// </summary>
	  public void Load()
	      {	
		  ShowAll();
	      }
		  public void LoadFile()
	      {
		 FileChooserDialog LoadFileChoose = new FileChooserDialog("Choose Jeopardy File",this,FileChooserAction.Open, ButtonsType.Ok);
		 LoadFileChoose.Icon = RenderIcon("BYOJ16", Gtk.IconSize.Dialog,"Build Your Own Jeopardy");

		 LoadFileChoose.AddButton ("Cancel", Gtk.ResponseType.Cancel);
		 LoadFileChoose.AddButton ("OK", Gtk.ResponseType.Ok);
		 LoadFileChoose.Response += new ResponseHandler(OpenJeopardy);
		 LoadFileChoose.Run();


	      }
	  /// <summary>
	  /// Parses the chosen file into the store, appending to any rows already there.
	  /// </summary>
	  void OpenJeopardy(object sender, ResponseArgs args)
	      {
		  FileChooserDialog filechooser = (FileChooserDialog) sender;
		  filechooser.Icon = RenderIcon("BYOJ16", Gtk.IconSize.Dialog,"Build Your Own Jeopardy");

		  if (args.ResponseId == ResponseType.Ok)
		      {
			  if(File.Exists(filechooser.Filename))
			      {			

				  FileName = filechooser.Filename;
			      	  try 
					      {
						  StreamReader JReader = File.OpenText(filechooser.Filename);
						  string strLine = JReader.ReadLine();
						  if(strLine != null)  
						      {
							  
							  // Each pass of the outer loop turns strLine into a topic row, and
							  // the inner loop then adds each following line that splits into more
							  // than one field as a question child. A line without a semicolon
							  // breaks the inner loop and, since it is not read again, becomes the
							  // next topic. Example: the lines History, 100;Q;A, 200;Q2;A2,
							  // Science give two topics, with both questions under History.
							  do 
							      {
								  TreeIter DataIter = new TreeIter(); 
								  DataIter = Store.AppendNode();
								  Store.SetValue (DataIter, 0, strLine);
								  Store.SetValue (DataIter, 1, true);
								  strLine = JReader.ReadLine();
								  if(strLine != null)
								  {
								  do
									 {

									      string[] strData = strLine.Split(';');
									      // Fields are value, question and answer; a line with
									      // exactly two fields makes strData[2] throw, which the
									      // catch below reports.
									      if(strData.Length > 1)
										  {									      
											  TreeIter ChildIter = new TreeIter(); 
											  ChildIter=Store.AppendNode(DataIter);
											  Store.SetValue (ChildIter, 0, strData[0]);
											  Store.SetValue (ChildIter, 1, true);
											  Store.SetValue (ChildIter, 2,  strData[1]);
											  Store.SetValue (ChildIter, 3, true);
											  Store.SetValue (ChildIter, 4, strData[2]);
											  Store.SetValue (ChildIter, 5, true);
										      	strLine = JReader.ReadLine();
										  }else
										      {
										      
											  break;
										      }
									 }while(strLine != null);
								      }
							      }while(strLine != null);
						      }
						  JReader.Close();
					      }
				      
					  catch(Exception ex)
					      {
						  // On any read or parse error the rows already appended stay in the store
						  // and the method returns without calling Load.
						  Console.WriteLine("Error: opening file..." + ex.Message);
						  return;
					      }
				      
					  finally
					      {
						  
						  
					      }

			  this.Load();
				      }
			  }
		  filechooser.Destroy();
	      }
	      private void BtnAddTopic_Clicked (object sender, EventArgs e)
	      {

		  // Add and Edit Topic both open this dialog; Topic is recreated each time because
		  // AddDialogResp reads it after the dialog responds.
		  Dialog AddTopicDialog = new Dialog("Add Topic",this,DialogFlags.DestroyWithParent,"");
		  AddTopicDialog.Icon = RenderIcon("BYOJ16", Gtk.IconSize.Dialog,"Build Your Own Jeopardy");

		  AddTopicDialog.AddButton ("Cancel", Gtk.ResponseType.Cancel);
		AddTopicDialog.AddButton ("OK", Gtk.ResponseType.Ok);
		
		 Topic = new Entry();	      
		 Topic.ActivatesDefault = true;
		 // Row activation also passes BtnEditTopic as sender, so toolbar and double-click editing
		 // both reach the else branch.
		 if(sender.Equals(BtnAddTopic))
		     {
		 AddTopic = true;
		     }else
			 {   AddTopic = false;
			     Topic.Text = Store.GetValue(SelectedTopic, 0).ToString();
			     AddTopicDialog.Title = "Edit Topic";
			 }
		 AddTopicDialog.VBox.Add(Topic); 
		AddTopicDialog.Response += new ResponseHandler(AddDialogResp);
		AddTopicDialog.ShowAll();
		AddTopicDialog.Run();
	      }

	  /// <summary>
	  /// Handles both adding and editing a topic according to the AddTopic flag; any response other
	  /// than OK leaves the store untouched, and the dialog is destroyed in every case.
	  /// </summary>
	  void AddDialogResp(object sender, ResponseArgs args)
	      {
		      	if(args.ResponseId == ResponseType.Ok)
		     {
		     	if(AddTopic)
		     	{
				TreeIter DataIter = new TreeIter(); 
				DataIter = Store.AppendNode();
				// A semicolon would split the line when the file is loaded, so it becomes a full
				// stop.
				Store.SetValue (DataIter, 0, Topic.Text.Replace(";","."));
			}else
			{
				Store.SetValue (SelectedTopic, 0, Topic.Text.Replace(";","."));
			}

		    }

		      Dialog AddDlg = (Dialog) sender;
		      AddDlg.Destroy();
	  }



	      /// <summary>
	      /// Finds which view column owns the edited renderer, then writes to model column index*2,
	      /// the text column for that view column; the Answer renderer sits in view column 2, so
	      /// model column 4 is written.
	      /// </summary>
	      private void CellEdited (object sender, EditedArgs e)
	      {
	
		  int column = 0;
		
		  CellRendererText CR = (CellRendererText) sender;
		  for(int i=0;i < JList.Columns.Length;i++)
		      {
			  
			  for (int j=0; j < JList.Columns[i].CellRenderers.Length;j++)
			      {
				  if(JList.Columns[i].CellRenderers[j].Equals(CR))
				      {
				  
					  column =i;
					  // Setting i past the end stops the outer loop as well as the inner one.
					  i=JList.Columns.Length;
					  break;
					  
				      }
			      }
		      }
		  
		  TreeModel model;
		  TreeIter selectedIter;
		  // The row written is the current selection, not e.Path; with nothing selected the
		  // iterator stays default and the edit is dropped.
		  JList.Selection.GetSelected(out model, out selectedIter);

		  if(!selectedIter.Equals(default(TreeIter)))
		      {	  
			  model.SetValue(selectedIter, (column*2), e.NewText.Replace(";","."));
		      }
		      
	      }


 	      private void BtnAddQues_Clicked (object sender, EventArgs e)
	      {

		  Dialog AddQuesDialog = new Dialog("Add Question",this,DialogFlags.DestroyWithParent,"");
		  AddQuesDialog.Icon = RenderIcon("BYOJ16", Gtk.IconSize.Dialog,"Build Your Own Jeopardy");

		  AddQuesDialog.AddButton ("Cancel", Gtk.ResponseType.Cancel);
		 AddQuesDialog.AddButton ("OK", Gtk.ResponseType.Ok);
		
		  Value = new Entry();	   
		   Question = new Entry();
		  Answer = new Entry();
		  
		  Label lb = new Label();
		 // Add mode suggests a value one step above the topic's last question, and edit mode loads
		 // the selected question's three text columns.
		 if(sender.Equals(BtnAddQues))
		     {
			  AddQues = true;
			  lb.Text = "Add Question to " + Store.GetValue(SelectedTopic, 0).ToString();
			  try
			      {  
				  TreeIter ChildIter = new TreeIter(); 
				  
				  if(Store.IterHasChild(SelectedTopic)  == true)
				      {
					  // Reads the topic's last child: a last value of 300 gives 400, or 500 in
					  // Double Jeopardy mode. If that value is not an integer, Convert throws and
					  // the empty catch leaves the Value entry blank.
					  Store.IterNthChild (out ChildIter, SelectedTopic, Store.IterNChildren(SelectedTopic) - 1);
					  if(DoubleJeopardy)
					      {
					      Value.Text = Convert.ToString(Convert.ToInt32(Store.GetValue(ChildIter, 0).ToString()) + 200);
					  }else
					      {
						  Value.Text = Convert.ToString(Convert.ToInt32(Store.GetValue(ChildIter, 0).ToString()) + 100);
					      }
					  
				      }else
					  {
						   // A topic with no questions starts at the first step, 100 or 200.
						   if(DoubleJeopardy)
					      	{
				     	 		     Value.Text = "200";
					      	}else
					      	{
						 	    Value.Text = "100";
					      	}
					  }
			      }catch{
			      
			  
			      }finally
				  {
				      
				  
				  }

		     }else
			 {   AddQues = false;
			     AddQuesDialog.Title = "Edit Question";
			     lb.Text = "Edit Question to " + Store.GetValue(SelectedTopic, 0).ToString();
			     Value.Text = Store.GetValue(SelectedQues, 0).ToString();
				Question.Text = Store.GetValue(SelectedQues, 2).ToString();
				Answer.Text = Store.GetValue(SelectedQues, 4).ToString();
			 }
		 HBox hbValue = new HBox();
		  HBox hbQuestion = new HBox();
		   HBox hbAnswer = new HBox();
		 Label lbValue = new Label("Value");
		 lbValue.WidthRequest = 75;
		  Label lbQuestion = new Label("Question");
		 lbQuestion.WidthRequest = 75;
		  Label lbAnswer = new Label("Answer");
		 lbAnswer.WidthRequest = 75;
		hbValue.Add(lbValue);
		  hbValue.Add(Value);
		  hbValue.SetChildPacking(lbValue, false, false,2, PackType.Start);
		  
		  
		  
		  hbQuestion.Add(lbQuestion);
		  hbQuestion.Add(Question);
		  hbQuestion.SetChildPacking(lbQuestion, false, false, 2, PackType.Start);
		  
		  hbAnswer.Add(lbAnswer);
		  hbAnswer.Add(Answer);
		  hbAnswer.SetChildPacking(lbAnswer, false, false, 2, PackType.Start);
		  
		  AddQuesDialog.VBox.Add(lb);
		  AddQuesDialog.VBox.Add(hbValue);
		  AddQuesDialog.VBox.Add(hbQuestion);
		  AddQuesDialog.VBox.Add(hbAnswer);

		AddQuesDialog.Response += new ResponseHandler(AddQuesResp);
		AddQuesDialog.ShowAll();
		AddQuesDialog.Run();
	      }

		      /// <summary>
		      /// Writes the dialog's entries into a new child of SelectedTopic or over
		      /// SelectedQues, depending on the AddQues flag set when the dialog opened.
		      /// </summary>
		      void AddQuesResp(object sender, ResponseArgs args)
	      {
		  

		      	if(args.ResponseId == ResponseType.Ok)
		     {
		     	if(AddQues)
		     	{
				TreeIter DataIter = new TreeIter(); 
				DataIter = Store.AppendNode(SelectedTopic);
				Store.SetValue (DataIter, 0, Value.Text.Replace(";","."));
				Store.SetValue (DataIter, 2, Question.Text.Replace(";","."));
				Store.SetValue (DataIter, 4, Answer.Text.Replace(";","."));
			}else
			{
				Store.SetValue (SelectedQues, 0, Value.Text.Replace(";","."));
				Store.SetValue (SelectedQues, 2, Question.Text.Replace(";","."));
				Store.SetValue (SelectedQues, 4, Answer.Text.Replace(";","."));

				}

		    }

		      Dialog AddDlg = (Dialog) sender;
		      AddDlg.Destroy();
	  }


	      private void BtnDelete_Clicked (object sender, EventArgs e)
	      {
		  // Acts only when a topic is selected. With a question selected just that row is removed;
		  // otherwise the topic row goes together with its question children.
		  if(!SelectedTopic.Equals(default(TreeIter)))
		      {
		  if(!SelectedQues.Equals(default(TreeIter)))
		      {
			  
			  Store.Remove(ref SelectedQues)	;
		      }else
			  {  
			      Store.Remove(ref SelectedTopic);
			      // Store.Remove moves the iterator on, so it is reset to default to mark that no
			      // topic is selected.
			      SelectedTopic = new TreeIter();
			  }
		      }
		  
	      }

	      private void BtnSave_Clicked (object sender, EventArgs e)
	      {
		 FileChooserDialog SaveFileChoose = new FileChooserDialog("Save Jeopardy File",this,FileChooserAction.Save, ButtonsType.Ok);
		 SaveFileChoose.Icon = RenderIcon("BYOJ16", Gtk.IconSize.Dialog,"Build Your Own Jeopardy");

		 SaveFileChoose.AddButton ("Cancel", Gtk.ResponseType.Cancel);
		 SaveFileChoose.AddButton ("OK", Gtk.ResponseType.Ok);
		SaveFileChoose.SetFilename(FileName);
		 SaveFileChoose.Response += new ResponseHandler(SaveJeopardy);
		 SaveFileChoose.Run();
	      }
	  
	  /// <summary>
	  /// Writes only when the store has at least one row, creating or overwriting the chosen file.
	  /// Each topic name goes on its own line, followed by one value;question;answer line per
	  /// question, the format OpenJeopardy reads.
	  /// </summary>
	  void SaveJeopardy(object sender, ResponseArgs args)
	      {
		  
		  FileChooserDialog filechooser = (FileChooserDialog) sender;
		  if (args.ResponseId == ResponseType.Ok)
		      {
			  
			  TreeIter DataIter;
			  if(Store.GetIterFirst(out DataIter) == true)
			      {

				  StreamWriter JWriter = File.CreateText(filechooser.Filename);
				  // IterNChildren with no iterator counts top-level rows, that is, topics.
				  for(int i = 0; i < Store.IterNChildren();i++)
				      {
					  Store.IterNthChild (out DataIter, i);
					  JWriter.WriteLine(Store.GetValue(DataIter, 0));
					  if(Store.IterHasChild(DataIter) == true)
					      {
						  TreeIter ChildIter;
							for(int j = 0; j < Store.IterNChildren(DataIter);j++)
							      {
								  Store.IterNthChild (out ChildIter, DataIter, j);
								  JWriter.WriteLine(Store.GetValue(ChildIter, 0).ToString() + ";" + Store.GetValue(ChildIter, 2).ToString() + ";" + Store.GetValue(ChildIter, 4).ToString());
							      }
					      }
					  
				      
				      }
				  JWriter.Close();
			      }
			  
		      }
			    
		  filechooser.Destroy();
	      }

	   void RowClicked(object o, RowActivatedArgs args)
	      {
		  
		  TreeModel model;
		  TreeIter selectedIter;
		  
		  JList.Selection.GetSelected(out model, out selectedIter);
		  // For a question row IterParent fills SelectedTopic with its parent; for a topic row it
		  // returns false and SelectedTopic is then set to the row itself.
		  if(model.IterParent(out SelectedTopic, selectedIter) == false)
		      {
			  
			 
			  SelectedQues = new TreeIter();
			  
			  SelectedTopic = selectedIter;
			  // Passing the Edit button as sender selects the handler's edit branch.
			  this.BtnAddTopic_Clicked(BtnEditTopic, new EventArgs());
		      }else
			  {
			      SelectedQues = selectedIter;
			      this.BtnAddQues_Clicked(BtnEditQues, new EventArgs());


			  }
				 
		  
	      }
	  
	  /// <summary>
	  /// Keeps SelectedTopic and SelectedQues in step with the view and enables only the buttons
	  /// whose handlers can use them.
	  /// </summary>
	  void SelectionChanged(object o, EventArgs args)
	      {
			 // Add Question and Edit Topic need only some selected row, because a question
			 // selection also sets SelectedTopic to its parent.
			 BtnAddQues.Sensitive = JList.Selection.CountSelectedRows() > 0;
			BtnEditTopic.Sensitive = JList.Selection.CountSelectedRows() > 0;
		  TreeModel model;
		  TreeIter selectedIter;
		  
		  JList.Selection.GetSelected(out model, out selectedIter);
		  // With nothing selected the short-circuit skips IterParent and both iterators end up
		  // default, so Delete then does nothing.
		  if(JList.Selection.CountSelectedRows() == 0 || model.IterParent(out SelectedTopic, selectedIter) == false)
		      {
			  
			 
			  SelectedQues = new TreeIter();
			  
			  SelectedTopic = selectedIter;
			    
			  BtnEditQues.State = StateType.Insensitive;
		      }else
			  {
				SelectedQues = selectedIter;   
				BtnEditQues.Sensitive = true;	   
	      			
			  }
				 
		  
	      }

	  	  /// <summary>
	  	  /// Offers three radio buttons in one group; the response handler fills the store
	  	  /// according to the one chosen.
	  	  /// </summary>
	  	  public void NewFile()
	      {

		  Dialog TemplateDialog = new Dialog("Create File",this,DialogFlags.DestroyWithParent,"");
		  TemplateDialog.Icon = RenderIcon("BYOJ16", Gtk.IconSize.Dialog,"Build Your Own Jeopardy");

		  TemplateDialog.AddButton ("Cancel", Gtk.ResponseType.Cancel);
		 TemplateDialog.AddButton ("OK", Gtk.ResponseType.Ok);		  
		RBtnNormalJeopardy = new RadioButton("Create Normal Jeopardy Template");
		RBtnDoubleJeopardy = new RadioButton(RBtnNormalJeopardy, "Create Double Jeopardy Template");
		RadioButton RBtnNone = new RadioButton(RBtnNormalJeopardy, "Create empty Jeopardy");

		
		 
		 TemplateDialog.VBox.Add(RBtnNormalJeopardy); 
		 TemplateDialog.VBox.Add(RBtnDoubleJeopardy); 
		 TemplateDialog.VBox.Add(RBtnNone); 
		TemplateDialog.Response += new ResponseHandler(TemplateDialogResp);
		TemplateDialog.ShowAll();
		TemplateDialog.Run();
	      }
	  	void TemplateDialogResp(object sender, ResponseArgs args)
	      {
		  if(args.ResponseId == ResponseType.Ok)
		      {
			  // Normal gives five topics of five questions valued 100 to 500; Double gives values
			  // 200 to 1000 and sets DoubleJeopardy. The empty choice adds no rows.
			  if(RBtnNormalJeopardy.Active | RBtnDoubleJeopardy.Active)
			      {
				  for(int i = 1; i <= 5; i++)
				      {
					  TreeIter TopicIter = new TreeIter(); 
					  TopicIter = Store.AppendNode();
					  Store.SetValue (TopicIter, 0, "Edit Topic " + i + " Here");
					  Store.SetValue (TopicIter, 1, true);
					  for (int j = 1; j <= 5; j++)
					      {

						  TreeIter QuestionIter = new TreeIter(); 
						  QuestionIter = Store.AppendNode(TopicIter);
						  string TemplateValue = "";
						  if(RBtnNormalJeopardy.Active)
						      {
							  TemplateValue = Convert.ToString(j*100);
						      }else
							  {
							      
							      TemplateValue = Convert.ToString(j*200);
							      DoubleJeopardy = true;
							  }
						  Store.SetValue (QuestionIter, 0, TemplateValue);
						  Store.SetValue (QuestionIter, 1, true);
						  Store.SetValue (QuestionIter, 2, "Edit Question Here");
						  Store.SetValue (QuestionIter, 3, true);
						  Store.SetValue (QuestionIter, 4, "Edit Answer Here");
						  Store.SetValue (QuestionIter, 5, true);
 
					      }
				      }

			      }else
				  {
				      Console.WriteLine("Gottcha3");
				  }

			  // Shown for any OK response, even when no template rows were added.
			  this.Load();
			  
			  }
		  Dialog TemplateDlg = (Dialog) sender;
		  TemplateDlg.Destroy();
	  }
	  

  }
  
}
