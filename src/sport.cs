using UnityEngine;

// Le jeu de balle des bots
public class sport : MonoBehaviour {
	public static sport me;

	public Transform ball;
	// Le Basic_anim qui a la balle
	public Basic_anim controler;
	// Par Basic_anim.team
	public Equip[] equip;

	[System.Serializable]
	public class Equip{
		public Transform goal;
	}

	void Awake(){
		// Set in Awake, ahead of any Start reading sport.me.
		me = this;
	}
}
