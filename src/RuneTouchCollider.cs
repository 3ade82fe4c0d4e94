using UnityEngine;

/// For two-faced rune on skill selector.
public class RuneTouchCollider : MonoBehaviour 
{
	/// <summary>
	/// Must be assigned in the scene; clicks on this collider are forwarded to that Home.
	/// </summary>
	public Home home;
	
	private void OnMouseDown()
	{
		home.OnMouseDownCollider();
	}
}
