/*
 * Keeps the most recent Unity log message and its stack trace and shows them in an on-screen text
 * area that survives scene loads; it also formats seconds as minutes and seconds.
 */
using UnityEngine;

public class Console : MonoBehaviour {
	
	public string output = string.Empty;
	public string stack = string.Empty;	
	
	void OnEnable()
	{
		Application.RegisterLogCallback( HandleLog );
	}
	
	void OnDisable()
	{
		Application.RegisterLogCallback( null );
	}
	
	void HandleLog( string logString, string stackTrace, LogType type )
	{
        // Each new log replaces the previous one, so only the latest message is shown.
        output = logString;
		stack = stackTrace;
	}
	
	void OnGUI()
	{
		GUI.TextArea(new Rect(10,250,Screen.width,300),output + "\n"+stack);
	}
	
	void Awake()
	{
			DontDestroyOnLoad(this);	
	}
	 public static string TimeToString(float time)
 {
	// For 3725 seconds: minutes is 62 and seconds 5, then 62 % 60 gives 2, so the result is 02:05
	// and whole hours are dropped.
	float minutes = Mathf.Floor(time / 60.0f);
	float seconds = (int)(time % 60);
	minutes = Mathf.RoundToInt(minutes % 60);
	
   //prepend zero function
       return string.Format("{0}:{1}", minutes.ToString("00"), seconds.ToString("00"));
 }
}
