using UnityEngine;

//This just sends the player to their preferred email app with a message pre-filled with what an email should contain
public class EmailButton : MonoBehaviour 
{
	void OnClick()
	{
		string recipient = "support@studio.example";
		
		//Fetch the subject from the language manager and escape stray symbols and the gaps between the words
		string subject = Escape(LocalizationSettings.GetText("Email_subject"));
		string body = Escape(LocalizationSettings.GetText("Email_body"));
		
		Application.OpenURL("mailto:" + recipient + "?subject=" + subject + "&body=" + body);
	}
	
	//Properly escapes the passed string so that stray characters and spaces are parsed correctly
	string Escape(string _input)
	{
		//WWW.EscapeURL will allow spaces to be represented as "+" rather than "%20", which will cause problems later on
		return WWW.EscapeURL(_input).Replace("+", "%20");
	}
}
