using System;
using Gtk;
using Gdk;

namespace Jeopardy
{
	/// <summary>
	/// Board button for one clue, labelled with its value. Clicking it opens a fullscreen window
	/// that shows one side of the clue and can flip to the other side.
	/// </summary>
	public class JButton : Button
	{
		public string strQuestion="";
		public string strAnswer="";
		public string strValue="";
		public string strTopic="";

        /// <summary>
        /// These starting widgets are replaced on every click. Only the instances made in
        /// this_Clicked are ever shown.
        /// </summary>
        internal Gtk.Window	QuestionWindow  = new Gtk.Window("");
      	internal Gtk.Label     Question        = new Gtk.Label("");
     	internal Gtk.Button    BtnAnswer       = new Gtk.Button();
       	internal Gtk.Label     lbBtnAnswer     = new Gtk.Label("Answer");
        internal Gtk.Image     imgBtnAnswer    = new Gtk.Image(Stock.GoForward,IconSize.Dialog);
       	/// <summary>
       	/// When true, strAnswer is shown first and the flip button reads "Question". When false,
       	/// strQuestion is shown first.
       	/// </summary>
       	public bool boolAnswer_as_Question=true;

		//
		// JButton Constructor passes in 5 variables
		// 
		//		Value				Jepoardy Value ($$$)
		// 		Topic				Topic of Question
		//		Question			Jepoardy Question or Answer, Text to put on the question window
		//		Answer				Jepoardy Question or Answer, Text to put on the question window
		//		Answer_as_Question	Deterimines which is the actual question and which is the 
		//							answer, decided by user during template creation
		
		public JButton(string Value,string Topic,string Question, string Answer, bool Answer_as_Question)
		{
			this.strValue = Value;
			this.strTopic = Topic;
			this.boolAnswer_as_Question = Answer_as_Question;
			
			this.strAnswer=Answer;
			this.strQuestion = Question;

			// Sets the button on the main jeopardy window with Jeopardy Value printed
			SetthisButton(strValue);

			// Colorizes Button, to mimic orignal game
			this.ModifyBase (StateType.Normal, new Gdk.Color(51,102,255));
				
			// Passes control to event below when button is clicked
    		this.Clicked += new EventHandler( this_Clicked );
    		
    		// Displays everything that has been setup
    		this.Show();
		}
		
		/// <summary>
		/// Builds a new fullscreen question window each time the board button is clicked.
		/// </summary>
		private void this_Clicked(object sender, EventArgs e) {

			// New widgets for each question window, as closing the last one destroyed its own
			Question     = new Gtk.Label("");
			BtnAnswer    = new Gtk.Button();
			lbBtnAnswer  = new Gtk.Label("Answer");
			imgBtnAnswer = new Gtk.Image(Stock.GoForward,IconSize.Dialog);

			// Sets text of Question window depending on which was entered as question or answer
			if ( this.boolAnswer_as_Question ) {
				// User entered the actual wuestion as AnswerStatement and answer as Question
				Question.Text=strAnswer;
				// The text is escaped because Markup parses it as Pango markup. A '<' or '&' in
				// the clue would otherwise break the markup.
				Question.Markup="<b><span size='xx-large'>"+GLib.Markup.EscapeText(this.strAnswer)+"</span></b>";
				lbBtnAnswer.Text = "Question";
				lbBtnAnswer.Markup="<b><span size='xx-large'>Question</span></b>";
			} else {
				Question.Text=strQuestion;
				Question.Markup="<b><span size='xx-large'>"+GLib.Markup.EscapeText(this.strQuestion)+"</span></b>";
				lbBtnAnswer.Text = "Answer";
				lbBtnAnswer.Markup="<b><span size='xx-large'>Answer</span></b>";
			}
			
			// Sets text wrap for the questions, allowed multi-line questions
            Question.Wrap = true;
      	    		 
		    // A new window is built on every click, because Return destroys the previous one.
		    QuestionWindow = new Gtk.Window("");
		    
		    // Colorize question window like original game
		    QuestionWindow.ModifyBg(StateType.Normal,new Gdk.Color(51,102,255));
		    
		    // Contruct the question window
		    Gtk.VBox vbQuestionFrame = new Gtk.VBox();
		    Gtk.EventBox ebLabels    = new Gtk.EventBox();
		    Gtk.HBox hbLabels        = new Gtk.HBox();
		    Gtk.Label lbValue        = new Gtk.Label(this.strValue);
		    Gtk.Label lbTopic        = new Gtk.Label(this.strTopic);
		    Gtk.Label lbReturn       = new Gtk.Label("Return");

		  	Gtk.Image imgReturn      = new Gtk.Image(Gtk.Stock.Home, IconSize.Dialog);
		  	

		    lbValue.Markup="<span size='xx-large'>"+this.strValue+"</span>";		  		  	
		    lbTopic.Markup="<span size='xx-large'>"+GLib.Markup.EscapeText(this.strTopic)+"</span>";

		  	lbReturn.Markup="<span size='xx-large'>Return</span>";
		  
		    hbLabels.Add(lbValue);
		    hbLabels.Add(lbTopic);
		    
		    hbLabels.SetChildPacking(lbValue,false,false,5,PackType.Start);
		    hbLabels.SetChildPacking(lbTopic,false,false,5,PackType.Start);
		    

		    ebLabels.Add(hbLabels);
		
			Gtk.HBox hbButtons = new Gtk.HBox();
			
			// Return Button to close question window
			Gtk.Button BtnReturn = new Gtk.Button();
		    Gtk.VBox VertContainer = new Gtk.VBox();
			
			VertContainer.Add(imgReturn);
			VertContainer.Add(lbReturn);
		
    		BtnReturn.Add(VertContainer);
		
       		// To allow pictures to be in the Answer/Question button
    		Gtk.VBox VertContainerAnswer = new Gtk.VBox();
    		
			VertContainerAnswer.Add(imgBtnAnswer);
			VertContainerAnswer.Add(lbBtnAnswer);
    		
    		// add va a the button
    		BtnAnswer.Add(VertContainerAnswer);
    	    			
		    hbButtons.Add(BtnReturn);
			hbButtons.Add(BtnAnswer);
			
			vbQuestionFrame.Add(ebLabels);
			vbQuestionFrame.Add(Question);
			vbQuestionFrame.Add(hbButtons);

			QuestionWindow.Add(vbQuestionFrame);
				    
		    BtnReturn.Clicked += new EventHandler( BtnReturn_Clicked );
		    BtnAnswer.Clicked += new EventHandler( BtnAnswer_Clicked );

		    // Keep Buttons at bottom or window			
			vbQuestionFrame.SetChildPacking(hbButtons,false,false,0,PackType.Start);
			vbQuestionFrame.SetChildPacking(ebLabels,false,false,2,PackType.Start);

			QuestionWindow.Fullscreen();
			
			QuestionWindow.ShowAll();
			// Leaves the board button in the Selected state after its clue has been opened.
			this.State=StateType.Selected;
		
		}
		
		/// <summary>
		/// Destroying the window also destroys its child widgets. This is why this_Clicked rebuilds
		/// Question, BtnAnswer and their contents each time.
		/// </summary>
		private void BtnReturn_Clicked(object sender, EventArgs e) {
			QuestionWindow.Destroy();
		}
			
		/// <summary>
		/// Flips the label between the two sides of the clue. The arrow icon also changes
		/// direction, so the two sides show opposite arrows.
		/// </summary>
		private void BtnAnswer_Clicked(object sender, EventArgs e) {
			// Set Answer/Question Button text depending on what shown.
			// Send Answer or Question to the Question Text box
			if ( Question.Text == strQuestion ) {
				Question.Text=strAnswer;
				Question.Markup="<b><span size='xx-large'>"+GLib.Markup.EscapeText(this.strAnswer)+"</span></b>";
				lbBtnAnswer.Markup="<b><span size='xx-large'>Question</span></b>";
				if (boolAnswer_as_Question)
					imgBtnAnswer.Stock = Gtk.Stock.GoForward;
				else
					imgBtnAnswer.Stock = Gtk.Stock.GoBack;
					
			} else {
				Question.Text=strQuestion;
				Question.Markup="<b><span size='xx-large'>"+GLib.Markup.EscapeText(strQuestion)+"</span></b>";
				lbBtnAnswer.Markup="<b><span size='xx-large'>Answer</span></b>";
				if ( boolAnswer_as_Question )
					imgBtnAnswer.Stock = Gtk.Stock.GoBack;
				else
					imgBtnAnswer.Stock = Gtk.Stock.GoForward;
			}		


		}
		
		/// <summary>
		/// Called once from the constructor. A Button holds a single child, so this VBox is the
		/// button's only content.
		/// </summary>
		private void SetthisButton(string Label) {

			/* Sets what the button will look like on the starting window */
			Gtk.VBox vbButton   = new Gtk.VBox();
		    Gtk.Label lbButton  = new Gtk.Label(Label);
		    
		    lbButton.Markup="<b><span size='xx-large'>"+Label+"</span></b>";
		    
		    vbButton.Add(lbButton);
			this.Add(vbButton);
			
		}
	}
 }
