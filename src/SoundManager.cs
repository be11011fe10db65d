/*
 * Plays named clips from acList on three audio sources made in Start: goal and miss sounds on a
 * quieter surround source, crowd_normal on a looping music source, and all other names on player.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {
	public AudioClip[] acList;
	AudioSource player,surround,music;
	void Start(){
		player = gameObject.AddComponent<AudioSource>();
		surround = gameObject.AddComponent<AudioSource>();
		surround.volume = 0.8f;
		music = gameObject.AddComponent<AudioSource>();
		music.loop = true;
	}
	public void PlaySfx(string sfxName){
		AudioSource s;
		if(sfxName == "gol_1" || sfxName == "gol_2" || sfxName == "miss"){
			s = surround;
		}
		else if(sfxName == "crowd_normal"){
			s = music;
		}
		else{
			s = player;
		}
		// The sources only exist after Start has run.
		if(s == null)return;
		for(int i=0;i<acList.Length;i++){
			if(acList[i].name == sfxName){
				s.clip = acList[i];
				s.Play();
			}
		}
	}
	public void playBgm(){
		
		
	}
	
}
