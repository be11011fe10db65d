/*
 * Lazily creates one shared Global whose loadName field holds a scene name.
 */
using UnityEngine;

public class Global  {

	public string loadName;
	
	static  Global  instance;
	
	
	public static Global GetInstance(){
		
		
		if(instance == null){
			
			
			instance = new Global();
		}
		
		return instance;
	}
	
	
	
}
