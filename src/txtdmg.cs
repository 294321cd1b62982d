using UnityEngine;

// Sur le prefab "txt_dmg" : le texte des dégats
public class txtdmg : MonoBehaviour {
	/// <summary>
	/// The damage as text; a 10-point hit shows "10".
	/// </summary>
	public string st;
	public bool boost;
}
