/*
 * Holds game-wide state on the instance stored in me at Awake, where scripts can reach the level,
 * life and stuff.
 */
using UnityEngine;

public class GameManager : MonoBehaviour {
	public static GameManager me;

	[Header("Niveau")]
	public int ilvl;
	public int fakeloot;
	public int inlevel;
	// La vie du joueur, gardée d'une partie à l'autre
	public float life;
	public float factor_degat_multiple = 1;

	[Header("Stuff")]
	public Weapon[] weapon;
	public int inweapon;
	public Perso[] perso;
	public int inperso;

	[System.Serializable]
	public class Perso{
		public int level;
	}

	void Awake(){
		me = this;
	}

	/// <summary>
	/// Scales a base stat by the level: stat 10 at ilvl 2 gives 10 * 3 = 30.
	/// </summary>
	public float Calcul(float stat){
		return stat * (1 + ilvl);
	}

	public string txt_int(float value){
		return ((int)value).ToString();
	}
}
