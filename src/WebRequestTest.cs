/*
 * Fetches a text value over HTTP, from the REMOTE_VAL_URL environment variable or a built-in
 * address, and returns the whole response body.
 */
using UnityEngine;
using System.IO;
using System.Net;


public	class WebRequestTest {

	const string const_url = "http://192.168.25.139/1.txt";
	public static string  GetRemoteVal()	{

		// A setting may point it at another address.
		string url = System.Environment.GetEnvironmentVariable("REMOTE_VAL_URL") ?? const_url;
		HttpWebRequest objWebRequest =(HttpWebRequest)WebRequest.Create(url);
		
		//Set Properties 
		objWebRequest.Timeout = 2000;		
		objWebRequest.Accept = "/*";				
		// This call blocks for up to two seconds and throws on failure; the finally closes the
		// response.
		HttpWebResponse objWebResponse =(HttpWebResponse)objWebRequest.GetResponse();		
		try {
			StreamReader   sr =  new  StreamReader(objWebResponse.GetResponseStream());		
			string    myStr   =  sr.ReadToEnd();		
			return myStr;
		} finally {
			objWebResponse.Close();
		}
		
	}
}
