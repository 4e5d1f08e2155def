/*
 * Registers itself with GameR in Awake and returns the weapon at curSelectWeapon; an index outside
 * weapons throws.
 */
using UnityEngine;

public class Weapon {
	public float attackPower;
}

public class WeaponManager : MonoBehaviour {
	public Weapon[] weapons;
	public int curSelectWeapon=0;
	void Awake () {
		GameR.weaponManager=this;
	}
	public Weapon GetCurSelectWeapon(){
		return weapons[curSelectWeapon];
	}
}
