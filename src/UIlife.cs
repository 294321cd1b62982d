using UnityEngine;

public class UIlife : MonoBehaviour {
	public string text;

	// Affiche les coeurs qui restent
	public void change(int life){
		text = "";
		for(int i = 0; i < life; i++){
			text += "♥";
		}
	}
}
