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
	float t = time;
   float h = Mathf.Floor(t / 60.0f);
   t = (int)(t % 60);
   float m = Mathf.Floor(h / 60.0f);
   h = Mathf.RoundToInt(h % 60);
	
   //prepend zero function
       return string.Format("{0}:{1}", h.ToString("00"), t.ToString("00"));
 }
}
