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
		  MainForm Splash = new MainForm();
		  Splash.DeleteEvent += new DeleteEventHandler(delete_cb);
		  Splash.Load();
		  
		  Application.Run();
	      }
          static void delete_cb(object o, DeleteEventArgs args)
          {
               Application.Quit();
           }
            
      }

  }
