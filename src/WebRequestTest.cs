using UnityEngine;
using System.IO;
using System.Net;


public	class WebRequestTest {

	const string const_url = "http://192.168.25.139/1.txt";
	public static string  GetRemoteVal()	{

		HttpWebRequest objWebRequest =(HttpWebRequest)WebRequest.Create(const_url);
		
		//Set Properties 
		objWebRequest.Timeout = 2000;		
		objWebRequest.Accept = "/*";				
		HttpWebResponse objWebResponse =(HttpWebResponse)objWebRequest.GetResponse();		
		StreamReader   sr =  new  StreamReader(objWebResponse.GetResponseStream());		
		string    myStr   =  sr.ReadToEnd();		
	
		objWebResponse.Close();
		return myStr;
		
	}
}
