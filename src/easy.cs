using UnityEngine;

// La partie en cours
public class easy : MonoBehaviour {
	public static easy me;

	public int score;
	public int score_distance;
	public int life = 3;
	public UIlife UIlife;
	public GameObject hit_pos;
	// L'entrée de chaque joueur, par Basic_anim.iam
	public Stick[] inpot;
	public int bot_killed;
	public bool over;

	[System.Serializable]
	public class Stick{
		public float h;
		public float v;
	}

	void Awake(){
		// Set in Awake so easy.me is there before any Start uses it.
		me = this;
	}

	public float Calcul_dmg(){
		return GameManager.me.Calcul(cc.Player_atk);
	}

	// Le point du sol sous l'objet, sinon sa propre position
	public Vector3 hit_the_ground(GameObject obj){
		RaycastHit hit;
		// Casts 1000 units straight down; on a miss the object's own position is returned.
		if(Physics.Raycast(obj.transform.position, -Vector3.up, out hit, 1000f)){
			return hit.point;
		}
		return obj.transform.position;
	}

	public void bot_dead(){
		bot_killed++;
	}

	public void finish(){
		over = true;
		Debug.Log("Finish score " + score);
	}
}
