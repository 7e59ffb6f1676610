using System;
using Gtk;
using Gdk;


namespace Jeopardy
{
	/// <summary>
	/// Editor window for a game file. Each topic is a top-level row in Store, and each question is
	/// a child row of its topic.
	/// </summary>
	public class JData : Gtk.Window
	{
		/// <summary>
		/// Column layout: 0 is topic text on topic rows and the value on question rows, 2 is the
		/// question, 4 is the answer. Columns 1, 3 and 5 are the "editable" flags for 0, 2 and 4.
		/// </summary>
		internal Gtk.TreeStore   Store       = new Gtk.TreeStore(typeof(string),typeof(bool),
											   typeof(string),typeof(bool),typeof(string),
											   typeof(bool));
		internal Gtk.TreeView    JList       = new TreeView();

		/// <summary>
		/// Set to true only by the Double Jeopardy template. It makes new questions step by 200
		/// instead of 100.
		/// </summary>
		internal bool 			 DoubleJeopardy = false;

		
	    internal Gtk.Button      BtnAddTopic  = new Gtk.Button();
	    internal Gtk.Button      BtnEditTopic = new Gtk.Button();
	    internal Gtk.Button      BtnAddQues   = new Gtk.Button();
	    internal Gtk.Button      BtnEditQues  = new Gtk.Button();
	    internal Gtk.Button      BtnDelete    = new Gtk.Button();

		internal Gtk.Entry Topic        = new Gtk.Entry();
		internal bool      AddTopic     = true;
		internal Gtk.Entry Value        = new Gtk.Entry();
		internal Gtk.Entry Question     = new Gtk.Entry();
		internal Gtk.Entry Answer       = new Gtk.Entry();
		internal bool      AddQues      = true;
		
		/// <summary>
		/// A default TreeIter means "nothing selected". BtnDelete_Clicked and CellEdited compare
		/// against new TreeIter() to check for this.
		/// </summary>
		internal Gtk.TreeIter SelectedTopic = new Gtk.TreeIter();
		internal Gtk.TreeIter SelectedQues  = new Gtk.TreeIter();
		
		internal Gtk.RadioButton RBtnNormalJeopardy = new Gtk.RadioButton("Create Normal Jeopardy Template");
		internal Gtk.RadioButton RBtnDoubleJeopardy = new Gtk.RadioButton("Create Double Jeopardy Template");
		
		internal string FileName="";
		
		//
		// JData Constructor - Class for Displaying the Main Jeopardy Menu to edit questions and create the .byj file
		//
		public JData() : base("Jeopardy Database") {
		
		    // Set Icon
		    this.Icon = RenderIcon("BYOJ16",IconSize.Dialog,"Build Your Own Jeopardy");
		    //
		    // Button panel on Left side of screen, to Add/Edit Topics and Questions
		    //
		    // Sets buttons to change questions and topics.....
		    Gtk.HBox     hbFrame = new Gtk.HBox();
		    Gtk.Toolbar  Toolbar = new Gtk.Toolbar();
		    Gtk.Button   BtnSave = new Gtk.Button();

		    Toolbar.Orientation=Gtk.Orientation.Vertical;
		    BtnAddTopic  = SetToolbarButton("Add Topic"     ,Stock.Add        ,Toolbar,IconSize.LargeToolbar);
		    BtnEditTopic = SetToolbarButton("Edit Topic"    ,Stock.Convert    ,Toolbar,IconSize.LargeToolbar);
		    BtnAddQues   = SetToolbarButton("Add Question"  ,Stock.DialogQuestion,Toolbar,IconSize.LargeToolbar);
		    BtnEditQues  = SetToolbarButton("Edit Question" ,Stock.Convert    ,Toolbar,IconSize.LargeToolbar);
		    BtnDelete    = SetToolbarButton("Delete"        ,Stock.Delete     ,Toolbar,IconSize.LargeToolbar);
		    BtnSave    	 = SetToolbarButton("Save"          ,Stock.Save       ,Toolbar,IconSize.LargeToolbar);
		    
		    // Sets appropriate buttons to inactive initially
		    BtnEditTopic.State=StateType.Insensitive;
		    BtnAddQues.State  =StateType.Insensitive;
		    BtnEditQues.State =StateType.Insensitive;
		
			// Create new Treeview model, with 6 colums, type boolean for editable feature as well
		    JList  = new Gtk.TreeView(Store);
		    Gtk.ScrolledWindow Scroll = new Gtk.ScrolledWindow();
		    Gtk.Viewport       Viewer = new Gtk.Viewport();

			// Creates column headings on the treeview
		    JList.HeadersVisible = true;

		    Gtk.CellRendererText TopicRenderer = new Gtk.CellRendererText();
		    TopicRenderer.Edited += new Gtk.EditedHandler(CellEdited);

		    Gtk.TreeViewColumn TopicColumn = new Gtk.TreeViewColumn();
	    	TopicColumn.Title = "Topic";
	    	TopicColumn.PackStart(TopicRenderer, true);
	    	TopicColumn.AddAttribute(TopicRenderer, "text", 0);
	    	TopicColumn.AddAttribute(TopicRenderer, "editable",1);
	    	TopicColumn.Expand=true;

	    	JList.AppendColumn(TopicColumn);

		    Gtk.CellRendererText QuestionRenderer = new Gtk.CellRendererText();
		    QuestionRenderer.Edited += new Gtk.EditedHandler(CellEdited);
		    
		    Gtk.TreeViewColumn QuestionColumn = new Gtk.TreeViewColumn();
	    	QuestionColumn.Title = "Question";
	    	QuestionColumn.PackStart(QuestionRenderer, true);
	    	QuestionColumn.AddAttribute(QuestionRenderer, "text", 2);
	    	QuestionColumn.AddAttribute(QuestionRenderer, "editable",3);
	    	QuestionColumn.Expand=true;

	    	JList.AppendColumn(QuestionColumn);    

		    Gtk.CellRendererText AnswerRenderer = new Gtk.CellRendererText();
		    AnswerRenderer.Edited += new Gtk.EditedHandler(CellEdited);
		    
		    Gtk.TreeViewColumn AnswerColumn = new Gtk.TreeViewColumn();
	    	AnswerColumn.Title = "Answer";
	    	AnswerColumn.PackStart(AnswerRenderer, true);
	    	AnswerColumn.AddAttribute(AnswerRenderer, "text", 4);
	    	AnswerColumn.AddAttribute(AnswerRenderer, "editable",5);
	    	AnswerColumn.Expand=true;

	    	JList.AppendColumn(AnswerColumn);    

		    JList.Selection.Mode = Gtk.SelectionMode.Single;
		    
		    Viewer.Add(JList);
		    
		    Scroll.Add(Viewer);
		    
		    // Pack Start widgets into main window
		    hbFrame.Add(Scroll);
		    hbFrame.Add(Toolbar);
		    
		    hbFrame.SetChildPacking(Toolbar,false,false,0,PackType.Start);
		    
		    this.Add(hbFrame);
		    
		    // Set size of main window, picked this based on a couple of questions
		    // The GTK VBoxes will auto-adjust themselves based upon question/answer size
		    // This size is small enough to exclude large browser toolbars
		    this.SetSizeRequest(600,400);
		    
		    // Pass control to events when user clicks a button or clicks on a treeview item
		    BtnAddTopic.Clicked += new EventHandler( BtnAddTopic_Clicked );
		    // Add and Edit share one handler. The sender decides which mode is used, so the button
		    // identities must stay distinct.
		    BtnEditTopic.Clicked+= new EventHandler( BtnAddTopic_Clicked );
		    BtnAddQues.Clicked  += new EventHandler( BtnAddQues_Clicked );
		    BtnEditQues.Clicked += new EventHandler( BtnAddQues_Clicked );
		    BtnDelete.Clicked   += new EventHandler( BtnDelete_Clicked );
		    BtnSave.Clicked     += new EventHandler( BtnSave_Clicked );

		    JList.Selection.Changed += new EventHandler( SelectionChanged );
           }
       
    	//
    	// Set each of the main toolbar buttons 
    	//
       private Gtk.Button SetToolbarButton(string Label, string stock_id, Gtk.Toolbar SetToolbar, Gtk.IconSize IconSize1) {
       	
       		// Main button
			Gtk.Button setBtn = new Gtk.Button();
			// Separate VBox packed with button to allow Icon and label together
			Gtk.VBox ToolBarVert = new Gtk.VBox();
					
			Gtk.Image ToolBarImg = new Gtk.Image(stock_id,IconSize1);
		    Gtk.Label ToolBarLabel = new Gtk.Label(Label);

		    ToolBarVert.Add(ToolBarImg);
		    ToolBarVert.Add(ToolBarLabel);
		    
		    // Assemble button 
		    setBtn.Add(ToolBarVert);
		    SetToolbar.Add(setBtn);
		    
		    // For future screen updates
		    return setBtn;
		}
		//
		// Load/Editor Functions
		//	
        public void Load( ) {
		    this.ShowAll();     	
        }
        
        // Opens a jeopardy file
        public void LoadFile() {
        	// Run blocks until a response arrives. OpenJeopardy does the loading and destroys the
        	// dialog.
        	Gtk.FileChooserDialog fcDialog = new Gtk.FileChooserDialog("Choose Jeopardy File", 
        		this,Gtk.FileChooserAction.Open, 
			   Gtk.ButtonsType.Ok);
			   
			 fcDialog.Icon=RenderIcon("BYOJ16",IconSize.Dialog,"Build Your Own Jeopardy");
			 
			 fcDialog.AddButton("Cancel", Gtk.ResponseType.Cancel);
			 fcDialog.AddButton("OK", Gtk.ResponseType.Ok);
			   
			fcDialog.Response += new Gtk.ResponseHandler(OpenJeopardy);
			   
			fcDialog.Run();
        }
        
        //
        // Response from a user selecting a .byj file to open
        //
        private void OpenJeopardy(object sender, Gtk.ResponseArgs args) {
			Gtk.FileChooserDialog fcOpenJeopardyFile=(Gtk.FileChooserDialog)sender;
			fcOpenJeopardyFile.Icon=RenderIcon("BYOJ16",IconSize.Dialog,"Build Your Own Jeopardy");
			
			if (args.ResponseId == Gtk.ResponseType.Ok) {
				// If the chosen path does not exist, nothing is loaded and the dialog is simply
				// destroyed.
				if (System.IO.File.Exists(fcOpenJeopardyFile.Filename)) {
					this.FileName=fcOpenJeopardyFile.Filename;
					// Try to catch an error if it says it exists, but does not.  Ref: Session management
					// Jeopardy File is open for READ access
					try {
						System.IO.StreamReader file = new System.IO.StreamReader(fcOpenJeopardyFile.Filename);
						string line;
						
						// Read the file until it is at the end
						line=file.ReadLine();
						// File layout: a topic line, followed by "value;question;answer" lines.
						// The first line without a ';' ends the topic and becomes the name of the
						// next topic.
						while (line != null) {
							// Read line by line
							Gtk.TreeIter InputTopicOpen = new Gtk.TreeIter();
							InputTopicOpen=Store.AppendNode();
							// Set First Column as Topic
							Store.SetValue(InputTopicOpen,0,line);
							// Only the topic text is made editable here. Topic rows have no
							// question or answer.
							Store.SetValue(InputTopicOpen,1,true);
							
							// Read next line
							line=file.ReadLine();
							while (line != null) {
								// Format of data..
								// Question Value;Question;Answer
								char[] delimeter={';'};
								string[] split=line.Split(delimeter);
								
								// If anything is read that does not meet this formatting
								if (split.Length > 1 ) {
									// Insert node 
									Gtk.TreeIter InputQuestion = new Gtk.TreeIter();
									InputQuestion = Store.AppendNode(InputTopicOpen);
									
									// Gtk.Treeview has columns 0,2,4 are the editable strings
									Store.SetValue(InputQuestion,0,split[0]);
									Store.SetValue(InputQuestion,1,true);
									Store.SetValue(InputQuestion,2,split[1]);
									Store.SetValue(InputQuestion,3,true);
									Store.SetValue(InputQuestion,4,split[2]);
									Store.SetValue(InputQuestion,5,true);
								} else {
									// If not a valid question set, stop reading this topic to see if
									// its a new topic
									break;
								}
								// Read Next line
								line=file.ReadLine();
							}
							// Keep reading files until completion
							
						}
						
						// and close file
						file.Close();
					} catch (Exception JeopardyOpenError) {
							// On a read error the method returns here. Topics read before the
							// error stay in Store, and Load is not called.
							Console.WriteLine("Error: opening file..." + JeopardyOpenError.Message);
							return;
					}
					
					//Force load
					Load();
				}
				
			}
			// wipe out file chooser
			fcOpenJeopardyFile.Destroy();	
        
        }
        
        // When Add a  Topic is clicked, present user with new window to add, or edit a topic
        private void BtnAddTopic_Clicked(object sender, EventArgs e) {
        	// Sets window title and who is parent of window
			Gtk.Dialog TopicDialog = 
				new Gtk.Dialog("Add Topic",this,
				Gtk.DialogFlags.DestroyWithParent,"");  	
				
			TopicDialog.Icon=RenderIcon("BYOJ16",IconSize.Dialog,"Build Your Own Jeopardy");				
			 
			 // Create button system, responce CANCEL = -6, OK = -5
			 TopicDialog.AddButton("Cancel", Gtk.ResponseType.Cancel); // 
			 TopicDialog.AddButton("OK", Gtk.ResponseType.Ok); // 
			 
			 // Placed a text field in the dialog window, create a user to type in text box
			 Topic = new Gtk.Entry();
			 // May have multi-topics, enable text editing for topic names
			 Topic.ActivatesDefault=true;
			 
			// check to see if this is an edit button clicked or an "new" clicked
			 if (sender.Equals(BtnAddTopic)) {
			 	// The flag is kept in a field because AddDialogResp runs later and must know which
			 	// mode the dialog was opened in.
			 	AddTopic=true;
			 } else {
			 	AddTopic=false;
			 	// If this is an edit, fill textbox with previous entry
			 	Topic.Text=Store.GetValue(SelectedTopic,0).ToString();
			 	TopicDialog.Title="Edit Topic";	// Change title now as it was an edit button
			 }
							  
			 // Add the entry as a child of the dialog
			 TopicDialog.VBox.Add(Topic);
			 
			 TopicDialog.Response += new ResponseHandler(AddDialogResp);
			 
			 TopicDialog.ShowAll();
			 TopicDialog.Run();
        }
        
        private void AddDialogResp ( object sender, ResponseArgs args) {
             	Gtk.TreeIter InputTopic = new Gtk.TreeIter();
             	
             	// Got through user desicion to add/edit the topic
       			if (args.ResponseId == Gtk.ResponseType.Ok) {
			   		if (AddTopic) {
			   			// If new topic - Set column 0 to the topic
			   			InputTopic = Store.AppendNode();
			   			// ';' is the field separator in the saved file. A topic containing ';'
			   			// would be read back as a question line, so it is replaced with '.'.
			   			Store.SetValue(InputTopic,0, Topic.Text.Replace(";","."));
			   		} else { 	
			   			Store.SetValue(SelectedTopic,0, Topic.Text.Replace(";",".")); // edit topic
			   		}
			   	}
				
				// Wipe out the text box
				Gtk.Dialog TopicWindow = (Gtk.Dialog)sender;
				TopicWindow.Destroy();
			    
        	
        }
		
		//
		// Function to call when the treeview cell is edited
		// by the user.  This will give the user a pop-up window
		// to change the text value of current topic or question
		//       
        private void CellEdited(object sender, EditedArgs e) {
        	// used to find out what column was edited, 0=topic,2=question,4=answer
        	int ColumnNumber = 0; 
        	CellRendererText SendRenderer = (CellRendererText)sender;
        	 
        	// Cycle through columns to see what was edited
       		for (int i=0; i<JList.Columns.Length;i++) {
        		for (int j=0; j<JList.Columns[i].CellRenderers.Length; j++) {
        			if (JList.Columns[i].CellRenderers[j].Equals(SendRenderer))
        				ColumnNumber = i; 
        		}
        	} 
        	
        	TreeModel model;
        	TreeIter selectedIter;
        	
        	// Get the current selection on treeview
        	JList.Selection.GetSelected(out model, out selectedIter);
        	
        	// As long as it exists, set it to changed text
        	if (!selectedIter.Equals(new TreeIter()))
        		model.SetValue(selectedIter,(ColumnNumber*2),e.NewText.Replace(";","."));      	

        }
        
        // Functions similar to Add/Edit topic, except this fills in the
        // Question window with values allowed other than Topic
        private void BtnAddQues_Clicked(object sender, EventArgs e) {
			Gtk.Dialog QuestionDialog = 
				new Gtk.Dialog("Add Question",this,
				Gtk.DialogFlags.DestroyWithParent,"");   	
			 QuestionDialog.Icon=RenderIcon("BYOJ16",IconSize.Dialog,"Build Your Own Jeopardy");
			 
			 QuestionDialog.AddButton("Cancel", Gtk.ResponseType.Cancel); // 
			 QuestionDialog.AddButton("OK", Gtk.ResponseType.Ok); // 
			 
			 Value    = new Gtk.Entry();
			 Question = new Gtk.Entry();
			 Answer   = new Gtk.Entry();
			 
			 Gtk.Label lbQues = new Gtk.Label();
			 
			 // Button added before topic, or button edit was pressed
			 if (sender.Equals(BtnAddQues)) {
			 	AddQues=true;
			 	lbQues.Text="Add Question to "+Store.GetValue(SelectedTopic,0).ToString();
			 	
			 	// Attempt to find out what the next value should be in Jeopardy value $$$
			 	try {
			 		Gtk.TreeIter ValueFinder = new Gtk.TreeIter();
			 		if (Store.IterHasChild(SelectedTopic)) {
				 		// Get the last child of this topic
				 		Store.IterNthChild(out ValueFinder, SelectedTopic, Store.IterNChildren(SelectedTopic)-1); 
				 		
				 		// Take the previous value and increment by 100 (or 200 for double jep)
				 		if (DoubleJeopardy)
		 					Value.Text=Convert.ToString(Convert.ToInt32(Store.GetValue(ValueFinder,0).ToString()) +  200);
				 		else
				 			Value.Text=Convert.ToString(Convert.ToInt32(Store.GetValue(ValueFinder,0).ToString()) +  100);
				 	} else {
				 		// if no children, set beginning value
				 		if (DoubleJeopardy)
		 					Value.Text="200";
		 				else
				 			Value.Text="100";			 		
				 	}
			 	} catch {
			 		// if error, do nothing
			 	}
			 	
			 // Button edit was clicked, fill textbox with appropriate
			 // values from treeview
			 } else {
			 	AddQues=false;
			 	QuestionDialog.Title="Edit Question";
			 	lbQues.Text="Edit Question to "+Store.GetValue(SelectedTopic,0).ToString();
			 	Value.Text=Store.GetValue(SelectedQues,0).ToString();
			 	Question.Text=Store.GetValue(SelectedQues,2).ToString();
			 	Answer.Text=Store.GetValue(SelectedQues,4).ToString();			  
			 }
			 
			 Gtk.HBox hbValue    = new Gtk.HBox();
			 Gtk.HBox hbQuestion = new Gtk.HBox();
			 Gtk.HBox hbAnswer   = new Gtk.HBox();
			 
			 Gtk.Label lbValue    = new Gtk.Label("Value");
			 lbValue.WidthRequest=75;
			 Gtk.Label lbQuestion = new Gtk.Label("Question");
			 lbQuestion.WidthRequest=75;
			 Gtk.Label lbAnswer   = new Gtk.Label("Answer");
			 lbAnswer.WidthRequest=75;
			 
			 // Place window collectively together
			 hbValue.Add(lbValue);
			 hbValue.Add(Value);
			 hbValue.SetChildPacking(lbValue,false,false,2,PackType.Start);
			 hbQuestion.Add(lbQuestion);
			 hbQuestion.Add(Question);
			 hbQuestion.SetChildPacking(lbQuestion,false,false,2,PackType.Start);
			 hbAnswer.Add(lbAnswer);
			 hbAnswer.Add(Answer);
			 hbAnswer.SetChildPacking(lbAnswer,false,false,2,PackType.Start);
			 	
			 // ALl internal fields that were created, package in window and on another HBOX to make it look nice!
			 QuestionDialog.VBox.Add(lbQues);
			 QuestionDialog.VBox.Add(hbValue);
			 QuestionDialog.VBox.Add(hbQuestion);
			 QuestionDialog.VBox.Add(hbAnswer);
			 
			 QuestionDialog.Response += new ResponseHandler(AddQuesResp);			 
			 
			 QuestionDialog.ShowAll();
			 QuestionDialog.Run();
             
		}
		
		// Add/Edit question dialog response
		private void AddQuesResp ( object sender, ResponseArgs args) {
			Gtk.TreeIter InputQues = new Gtk.TreeIter();
             	
             	// Got through dialog responce, if okay - either add/edit question
       			if (args.ResponseId == Gtk.ResponseType.Ok) {
			   		// AddQues was set when the dialog was opened. New questions go under
			   		// SelectedTopic.
			   		if (AddQues) {
			   			// Insert new question, binding it to the Variable of the parent topic (selectedtopic)
			   			InputQues = Store.AppendNode(SelectedTopic);
			   			// ';' is replaced in all three fields so each saved line still splits into
			   			// exactly value, question and answer.
			   			Store.SetValue(InputQues,0,Value.Text.Replace(";","."));
			   			Store.SetValue(InputQues,2,Question.Text.Replace(";","."));
			   			Store.SetValue(InputQues,4,Answer.Text.Replace(";","."));
			   		} else { 	
			   			Store.SetValue(SelectedQues,0,Value.Text.Replace(";","."));
			   			Store.SetValue(SelectedQues,2,Question.Text.Replace(";","."));
			   			Store.SetValue(SelectedQues,4,Answer.Text.Replace(";","."));
			   		}
			   	}
				
				// Wipe out the text box
				Gtk.Dialog AQWindow = (Gtk.Dialog)sender;
				AQWindow.Destroy();
			    
        	
        }
        
        /// <summary>
        /// With a question selected, only that question is removed. With only a topic selected, the
        /// topic and all its questions are removed.
        /// </summary>
        private void BtnDelete_Clicked(object sender, EventArgs e) {
        	// main call back from user to Topic or Question delete
        	if (!SelectedTopic.Equals(new Gtk.TreeIter())) {
        		// If selected question var has no data, but topic does, remove entire topic
        		if (!SelectedQues.Equals(new Gtk.TreeIter())) {
        			// Remove questions
        			Store.Remove(ref SelectedQues);
        		} else  {
        			// Remove Topics
        			Store.Remove(ref SelectedTopic);
        			// Remove moved the iter on to the next topic, which is not selected
        			SelectedTopic = new Gtk.TreeIter();
				}	        	
        	} 	
        }
        
        //
        // User callback for Save
        //
        private void BtnSave_Clicked(object sender, EventArgs e) {
			Gtk.FileChooserDialog fcDialog = new Gtk.FileChooserDialog("Save Jeopardy File",this,Gtk.FileChooserAction.Save, 
			Gtk.ButtonsType.Ok);
			
			fcDialog.Icon=RenderIcon("BYOJ16",IconSize.Dialog,"Build Your Own Jeopardy");
			
			fcDialog.AddButton("Cancel", Gtk.ResponseType.Cancel); // 
			fcDialog.AddButton("OK", Gtk.ResponseType.Ok); // 
			
			// If an existing file, this should set whatever the filename is
			fcDialog.SetFilename(FileName);
			fcDialog.Response += new ResponseHandler(SaveJeopardy);
			
			fcDialog.Run();
        }
        
        // Save The Jeopardy File
        private void SaveJeopardy(object sender, ResponseArgs args) {
			Gtk.FileChooserDialog fcSave=(Gtk.FileChooserDialog)sender; 
			Gtk.TreeIter SaveIterator;
			
			// If OK clicked and there is actual data
			if (args.ResponseId == Gtk.ResponseType.Ok && Store.GetIterFirst(out SaveIterator)) {
					System.IO.StreamWriter file = new System.IO.StreamWriter(fcSave.Filename);
					
					// set first location of topic
					for (int FirstLocation = 0; FirstLocation < Store.IterNChildren(); FirstLocation++) {
						// Go through all topics..
						Store.IterNthChild(out SaveIterator,FirstLocation);
						// Writes the same layout OpenJeopardy reads: the topic line, then one
						// "value;question;answer" line per question.
						file.WriteLine(Store.GetValue(SaveIterator,0)); // Topics

						// If there are questions From this topic
						if (Store.IterHasChild(SaveIterator)) {
							Gtk.TreeIter Questions;
							// Iterate through each question and write to file
							for (int SecondLocation = 0; SecondLocation < Store.IterNChildren(SaveIterator);SecondLocation++){
								Store.IterNthChild(out Questions, SaveIterator, SecondLocation);
								file.WriteLine(Store.GetValue(Questions,0)+";"+
											   Store.GetValue(Questions,2)+";"+
											   Store.GetValue(Questions,4)); // Questions
							}												
						}
					}	
					// Close file
					file.Close();
				
			}  
			fcSave.Destroy();
        	
        }
        
        // Main TreeView Callback
        // Call program based on topic or question edit if clicked
        private void RowClicked(object o, RowActivatedArgs args) {
        	
        	// Get the current selection
        	TreeModel model;
        	TreeIter selectedIter;
        	JList.Selection.GetSelected(out model, out selectedIter);
        	
        	// if there is not a parent, user clicked on topic...
        	if (!model.IterParent(out SelectedTopic,selectedIter)) {
        		// clean out question treeiter
        		SelectedQues = new Gtk.TreeIter();
        		SelectedTopic = selectedIter;
        		
        		// Edit Topic Window
				BtnAddTopic_Clicked(BtnEditTopic,new EventArgs());
			} else {
				SelectedQues = selectedIter;
				
				// Edit Question Window
        		BtnAddQues_Clicked(BtnEditQues,new EventArgs());
			}
        }
        
        //
        // Treeview Selection Callback
        //
        private void SelectionChanged(object o, EventArgs args) {
        	// Adding a question and editing a topic both need a selected row.
        	BtnAddQues.Sensitive = JList.Selection.CountSelectedRows() > 0;
			BtnEditTopic.Sensitive = JList.Selection.CountSelectedRows() > 0;
        	// same code as above, but just changes state of buttons
        	TreeModel model;
        	TreeIter selectedIter;
        	
        	JList.Selection.GetSelected(out model, out selectedIter);
        	
        	// if nothing is selected, or there is not a parent, user clicked on topic or on nothing...
        	if (JList.Selection.CountSelectedRows() == 0 || !model.IterParent(out SelectedTopic,selectedIter)) {
        		SelectedQues = new Gtk.TreeIter();
        		// For a topic row, IterParent fails, so the topic itself becomes SelectedTopic.
        		// For a question row, IterParent already stored the parent topic.
        		SelectedTopic = selectedIter;
        		
        		// Disable edit button for question
			   	BtnEditQues.State=StateType.Insensitive;
			   	
			} else {
				SelectedQues=selectedIter;
				// Allow an edit of a question
				BtnEditQues.Sensitive=true;
        	}
        }
        
        //
        // New Jeopardy File
        //
        public void NewFile() {
			// Create new dialog box - choose a template?
			Gtk.Dialog TemplateChooser = 
				new Gtk.Dialog("Create File",this,
				Gtk.DialogFlags.DestroyWithParent,"");   	
			
			TemplateChooser.Icon=RenderIcon("BYOJ16",IconSize.Dialog,"Build Your Own Jeopardy");
			 
			// Set okay and cancel - similar with add topic windows
			 TemplateChooser.AddButton("Cancel", Gtk.ResponseType.Cancel); // 
			 TemplateChooser.AddButton("OK", Gtk.ResponseType.Ok); // 
			 
			RBtnNormalJeopardy = new Gtk.RadioButton("Create Normal Jeopardy Template");
			
			// Passing RBtnNormalJeopardy joins all three buttons in one group. Normal is the first
			// member, so it starts active.
			RBtnDoubleJeopardy = new Gtk.RadioButton(RBtnNormalJeopardy,"Create Double Jeopardy Template");
			
			Gtk.RadioButton RBtnEmptyWindow = new Gtk.RadioButton(RBtnNormalJeopardy,"Create empty Jeopardy");
		
			TemplateChooser.VBox.Add(RBtnNormalJeopardy);
			TemplateChooser.VBox.Add(RBtnDoubleJeopardy);
			TemplateChooser.VBox.Add(RBtnEmptyWindow);
			
			 TemplateChooser.Response += new ResponseHandler(TemplateDialogResp);
			 
			 TemplateChooser.ShowAll();
			 TemplateChooser.Run();
             
		}
		
		// Templates chooser
		private void TemplateDialogResp ( object sender, ResponseArgs args) {
             	// Generate inital data if needed
       			if (args.ResponseId == Gtk.ResponseType.Ok) {
			   		
			   		
			   		// "Create empty Jeopardy" matches neither test. It adds no rows and goes
			   		// straight to the editor.
			   		if (RBtnNormalJeopardy.Active == true ||
			   			RBtnDoubleJeopardy.Active == true ) {
			   		
			   			// Create 5 topics
			   			for (int i=1;i <= 5; i++) {
			   				Gtk.TreeIter TemplateTopic = new Gtk.TreeIter();
			   				
			   				TemplateTopic = Store.AppendNode();
							Store.SetValue(TemplateTopic,0, "Edit Topic "+i.ToString()+" Here");
							Store.SetValue(TemplateTopic,1, true);
							
							// Create five questons per topic
							for (int j=1;j <= 5; j++) {
								Gtk.TreeIter TemplateQues = new Gtk.TreeIter();
								TemplateQues=Store.AppendNode(TemplateTopic);
														
								// Values are j*100, giving 100 to 500, or j*200, giving 200 to
								// 1000 in Double Jeopardy.
								string TemplateValue="";
								// if single jep (button active), set 100, 200, etc, else 200,400,etc
								if (RBtnNormalJeopardy.Active)
									TemplateValue=Convert.ToString(j*100);
								else {
									// double values for later added questions as well
									TemplateValue=Convert.ToString(j*200);
									// Set here so that questions added later in BtnAddQues_Clicked
									// step by 200.
									DoubleJeopardy=true;
								}

								Store.SetValue(TemplateQues,0,TemplateValue);
								Store.SetValue(TemplateQues,1,true);
								Store.SetValue(TemplateQues,2,"Edit Question Here");
								Store.SetValue(TemplateQues,3,true);
								Store.SetValue(TemplateQues,4,"Edit Answer Here");
								Store.SetValue(TemplateQues,5,true);
								
							}
							
			   			}
			   		
			   		} else {
			   			// create nothing - treat as open file since data can be inserted
			   			// when clicking on a treeview cell
			   			Console.WriteLine("Gottcha3");
			   		}
			   		
			   		// Send to editor
			   		Load();
			   		
			   	} 
			   	// Close dialog window
				Gtk.Dialog NewWindow = (Gtk.Dialog)sender;
				NewWindow.Destroy();
			    
        	
        }
	}
}
