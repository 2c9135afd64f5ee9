/*
 * Pairs a sprite with a text, set once in the constructor and read through getters.
 */
using UnityEngine;

public class UserProgress {
	private Sprite image;
	private string text;
	public UserProgress(Sprite image, string text){
		this.image = image;
		this.text = text;
	}

	public Sprite getImage(){
		return image;
	}

	public string getText(){
		return text;
	}
}
