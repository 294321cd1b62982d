using UnityEngine;

[System.Serializable]
public class Weapon {
	// Le prefab de l'arme que le joueur reçoit à son stuffpos
	public GameObject iam;
}
