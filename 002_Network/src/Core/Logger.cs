/*
 * Implements common.log_interface over the Unity console. debug and info print a timestamped line
 * only while the static ENABLE_LOG switch is on, and warn always prints a timestamped warning.
 * error, fatal and exception always print the bare message as an error.
 */
using UnityEngine;

namespace Core
{
public class Logger : common.log_interface
{
	 public static bool ENABLE_LOG = false;
     public void debug(string msg)
     {
		if (ENABLE_LOG) {
       		// Every ':' in the local time becomes " || ".
       		string date_time = System.DateTime.Now.ToString().Replace( ":"," || " );
       		string logData = date_time + " || " + msg;
       		Debug.Log(logData);
		}
     }

    public void warn(string msg)
    {
        string date_time = System.DateTime.Now.ToString().Replace(":", " || ");
        string logData = date_time + " || " + msg;
        Debug.LogWarning(logData);
    }
    
    public void error(string msg)
     {
        Debug.LogError(msg);
     }

     public void info(string msg)
     {
		if (ENABLE_LOG) {
       		string date_time = System.DateTime.Now.ToString().Replace( ":"," || " );
       		string logData = date_time + " || " + msg;
       		Debug.Log(logData);
		}
     }

     public void fatal(string msg)
     {
        Debug.LogError(msg);
     }

     public void exception(string msg)
     {
        Debug.LogError(msg);
     }
}

}
