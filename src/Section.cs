/*
 * Base store-section component: Show activates the object and reports it to StoreGeneral.instance,
 * Hide deactivates it, and Back defers to StoreGeneral.
 */
using UnityEngine;

public class Section : MonoBehaviour {
	
	//Classe general de las secciones de la tienda.

	public enum SectionType{
		Store = 0,
		Pinata = 1,
		Meemos = 2,
		Challenges = 3,
		Stats = 4,
		Options = 5,
		Ranking = 6,
		Social = 7,
		Upgrades = 8,
		Powerups = 9
	}
	public virtual void Show(){
		this.gameObject.SetActive (true);
		StoreGeneral.instance.Shown (this);
	}
	public virtual void Hide(){
		this.gameObject.SetActive (false);
	}
	public virtual void Back(){
		StoreGeneral.instance.Back ();
	}
	/// <summary>
	/// Returns zero unless a subclass overrides it.
	/// </summary>
	public virtual int Notifications(){
		return 0;
	}
}
