/*
 * A Jeopardy board tile: a button that shows its point value and, when clicked, opens a fullscreen
 * window with the value, topic, clue text and two buttons. The clue label, the Answer button and
 * that button's label and icon are fields created once per tile and placed into the window built
 * on each click, so the Answer handler can swap their contents later. Return destroys the window
 * and Answer flips the label between answer and question. After the first click the tile is made
 * insensitive, so the user cannot open it again.
 */
using System;
using Gdk;
using Gtk;
using Window = Gtk.Window;
using Image = Gtk.Image;

namespace BYOJeopardy
{
  public class JButton:Button
      {
	  /// <summary>
	  /// When true the window opens on the answer text and the Answer button is relabelled
	  /// Question; when false it opens on the question.
	  /// </summary>
	  public bool boolAnswer_as_Question = true;
	  public string strQuestion = "";
	  public string strAnswer = "";
	  public string strValue = "";
	  public string strTopic = "";
	  Window QuestionWindow = new Window("");
	  Label lbQuestion = new Label("");
	  Button BtnAnswer = new Button();
	  Label lbBtnAnswer = new Label("Answer");
	  Image imgBtnAnswer = new Image(Stock.GoForward,IconSize.Dialog);
	  public JButton ( string Value, string Topic, string Question,  string Answer, bool Answer_as_Question)
			
	      {
		  strValue = Value;
		  strTopic = Topic;
		  boolAnswer_as_Question = Answer_as_Question;
		  
		  strAnswer = Answer;
		  strQuestion = Question;		  
		  // Requesting the full screen width lets the wrapped clue text span the fullscreen
		  // window.
		  lbQuestion.WidthRequest = Screen.Width;		  	
		  lbQuestion.Justify = Justification.Center;

		  
		  SetthisButton(strValue);
		  ModifyBase(StateType.Normal, new Color(51,102,255));
		  Clicked +=  new EventHandler(this_Clicked);
		  Show();
	      }	
	  
	  void this_Clicked(object sender, EventArgs e)
	      {
		  if(boolAnswer_as_Question)
		      {
			  lbQuestion.Text = strAnswer;
			  // The text is escaped so that characters such as < or & in the data are not read as
			  // Pango markup; size is in Pango units of 1024 per point, so 48000 is roughly 47 pt.
			  lbQuestion.Markup = "<b><span size='48000'>" + GLib.Markup.EscapeText(strAnswer) + "</span></b>";
			  lbBtnAnswer.Text = "Question";
			  lbBtnAnswer.Markup = "<b><span size='xx-large'>Question</span></b>";
			}else
			    {
				lbQuestion.Text = strQuestion;
				lbQuestion.Markup = "<b><span size='48000'>" + GLib.Markup.EscapeText(strQuestion) + "</span></b>";
				lbBtnAnswer.Text = "Answer";		    
				lbBtnAnswer.Markup = "<b><span size='xx-large'>Answer</span></b>";
			    }


		lbQuestion.Wrap = true;		  
		  
		QuestionWindow = new Window("");
		QuestionWindow.ModifyBg(StateType.Normal, new Color(51,102,255));
		VBox QuestionVbox = new VBox();
		EventBox ValueAndTopicBox = new EventBox();
		HBox hbValueAndTopic = new HBox();
		Label lbValue = new Label(strValue);
		lbValue.Markup = "<span size='xx-large'>" + strValue + "</span>";	  
		Label lbTopic = new Label(strTopic);
		lbTopic.Markup = "<span size='xx-large'>" + GLib.Markup.EscapeText(strTopic) + "</span>";	  
		hbValueAndTopic.Add(lbValue);		  
		hbValueAndTopic.Add(lbTopic);			  
		  
		hbValueAndTopic.SetChildPacking(lbValue, false, false, 5, PackType.Start);
		hbValueAndTopic.SetChildPacking(lbTopic, false, false, 5, PackType.Start);   
		ValueAndTopicBox.Add(hbValueAndTopic);
	
		HBox hbButtons = new HBox();
		Button BtnReturn = new Button();
		VBox vbButtonReturn = new VBox();
		Label lbReturnButton = new Label("Return");
		lbReturnButton.Markup = "<span size='xx-large'>Return</span>";
		Image imgButtonReturn = new Image(Stock.Home, IconSize.Dialog);
		vbButtonReturn.Add(imgButtonReturn);		  
		vbButtonReturn.Add(lbReturnButton);
	          BtnReturn.Add(vbButtonReturn);
	      
		VBox vbButtonAnswer = new VBox();
	  
		vbButtonAnswer.Add(imgBtnAnswer);		
		vbButtonAnswer.Add(lbBtnAnswer);
		BtnAnswer.Add(vbButtonAnswer);


		hbButtons.Add(BtnReturn);
		hbButtons.Add(BtnAnswer);
		QuestionVbox.Add(ValueAndTopicBox);
		QuestionVbox.Add(lbQuestion);
		QuestionVbox.Add(hbButtons);
		QuestionWindow.Add(QuestionVbox);
		// Not expanding the button row or the value and topic header leaves all spare height to
		// the clue label.
		QuestionVbox.SetChildPacking(hbButtons, false, false, 0, PackType.Start);
		BtnReturn.Clicked += new EventHandler(BtnReturn_Clicked);

		BtnAnswer.Clicked += new EventHandler(BtnAnswer_Clicked);
		QuestionVbox.SetChildPacking(ValueAndTopicBox, false, false, 2, PackType.Start);
		QuestionWindow.Fullscreen();	    

		QuestionWindow.ShowAll();
		// Disables the tile so it cannot be clicked again; Return only closes the window and
		// leaves the tile disabled.
		State = StateType.Insensitive;
	      }
  
	  void BtnReturn_Clicked(object sender, EventArgs e)
	      {
		  
		  QuestionWindow.Destroy();
		  
	      }
  void BtnAnswer_Clicked(object sender, EventArgs e)
	      {
		  
		  // Picks which face to show by comparing the label's plain text with the question. The
		  // icon points forward while the first face is shown and back on the other: answer-first,
		  // one press shows the question with GoBack and a second press shows the answer with
		  // GoForward again.
		  if(lbQuestion.Text == strQuestion)
		      {
			  lbQuestion.Text = strAnswer;
			  lbQuestion.Markup = "<b><span size='48000'>" + GLib.Markup.EscapeText(strAnswer) + "</span></b>";
			  lbBtnAnswer.Markup = "<b><span  size='xx-large'>Question</span></b>";
			  if(boolAnswer_as_Question)
		      {
		
			  imgBtnAnswer.Stock = Stock.GoForward;		      
			}else
			    {
			  		imgBtnAnswer.Stock = Stock.GoBack;			    
			    }
		      }else
			  {
			  lbQuestion.Text = strQuestion;
			  lbQuestion.Markup = "<b><span size='48000'>" + GLib.Markup.EscapeText(strQuestion) + "</span></b>";
			  lbBtnAnswer.Markup = "<b><span size='xx-large'>Answer</span></b>";
			  if(boolAnswer_as_Question)
		      {
		
			  imgBtnAnswer.Stock = Stock.GoBack;		      
			}else
			    {
			  		imgBtnAnswer.Stock = Stock.GoForward;			    
			    }
			      
			      
			  }
			  

	      }
	  /// <summary>
	  /// Fills the tile with a bold xx-large label of the value, held in a VBox.
	  /// </summary>
	  private void SetthisButton(string Label)
	      {
		  VBox vbNormalBox = new VBox();
		  Label lb = new Label(Label);
		  lb.Markup = "<b><span size='xx-large'>" + Label + "</span></b>";
		  vbNormalBox.Add(lb);
		  this.Add(vbNormalBox);

	      }
      };
}
