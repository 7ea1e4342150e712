// Stand-in for the first-person-shooter kit's look input, weapons and weapon switching.
using System.Collections;
using UnityEngine;

/// <summary>Look and fire input; each frame it turns its camera by the look values.</summary>
public class InputControl : MonoBehaviour
{
	public float lookX, lookY;
	public bool zoomHold, fireHold;
	public float sensitivity = 1f;

	void Update ()
	{
		transform.rotation = Quaternion.Euler (0, lookX * sensitivity, 0) * transform.rotation * Quaternion.Euler (-lookY * sensitivity, 0, 0);
	}
}

/// <summary>
/// A gun that casts its shots with Physics.Raycast, or a bow that looses its projectile when doReleaseFire is set.
/// </summary>
public class WeaponBehavior : MonoBehaviour
{
	public int bulletsLeft, bulletsPerClip, ammo;
	public float reloadTime = 2f;
	public bool doReleaseFire;
	public GameObject projectile;

	void Update ()
	{
		if (projectile != null && doReleaseFire) {
			doReleaseFire = false;
			projectile.transform.position = transform.position;
			projectile.transform.rotation = transform.rotation;
			projectile.SetActive (false);
			projectile.SetActive (true);
		}
	}

	/// <summary>
	/// Spends a round and sends the board struck shootBoard with the distance between its centre and the shot's line;
	/// an emptied magazine refills from ammo after reloadTime.
	/// </summary>
	public void Fire ()
	{
		if (bulletsLeft == 0) {
			return;
		}
		bulletsLeft--;
		RaycastHit hit;
		if (Physics.Raycast (transform.position, transform.forward, out hit)) {
			Vector3 centre = hit.transform.position - transform.position;
			hit.transform.gameObject.SendMessage ("shootBoard", (centre - transform.forward * Vector3.Dot (centre, transform.forward)).magnitude);
		}
		if (bulletsLeft == 0) {
			Invoke ("reload", reloadTime);
		}
	}

	void reload ()
	{
		int rounds = System.Math.Min (bulletsPerClip, ammo);
		bulletsLeft += rounds;
		ammo -= rounds;
	}
}

public class PlayerWeapons : MonoBehaviour
{
	public WeaponBehavior[] weapons;

	/// <summary>Activates the weapon of that one-based index and deactivates the others.</summary>
	public IEnumerator SelectWeapon (int index, bool playSound, bool instant)
	{
		for (int i = 0; i < weapons.Length; i++) {
			weapons[i].gameObject.SetActive (i == index - 1);
		}
		yield return null;
	}
}
