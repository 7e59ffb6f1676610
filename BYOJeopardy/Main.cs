/*
 * Entry point: initialises GTK, creates the main form and calls its Load, then runs the event loop
 * until the form's delete event quits it.
 */
using Gdk;
using Gtk;




namespace BYOJeopardy
{
  public class GtkStart
      {
	  public GtkStart()
		
	      {
	      }

	  public static void Main(string[] args) 
	      {
		  Application.Init();
		  MainForm Form = new MainForm();
		  Form.DeleteEvent += new DeleteEventHandler(delete_cb);
		  Form.Load();
		  
		  Application.Run();
	      }
          static void delete_cb(object o, DeleteEventArgs args)
          {
               Application.Quit();
           }
            
      }

  }
