/*
 * Keeps one screen-sized box collider that other code can switch on to cover the whole screen with
 * a click target, and switch off again. The first instance to wake becomes Instance, and later
 * duplicates destroy their GameObject. Start caches the collider and stretches the widget to the
 * screen, so EnableCollider and DisableCollider work only after Start.
 */
using UnityEngine;

public class DMUIClickPrevent : MonoBehaviour {

	// ========================================================= //
	// === Singleton - Instance
	// ========================================================= //

	protected static DMUIClickPrevent instance = null;
	public static DMUIClickPrevent Instance {
		get {
			return instance;
		}
	}

	// ========================================================= //
	// === Singleton - MonoBehaviour
	// ========================================================= //

	void Awake() {
		if(instance != null && instance != this) {
			Destroy(this.gameObject);
			return;
		}
		
		instance = this;
	}

	/// <summary>
	/// Clears the static reference on quit so it does not outlive the object.
	/// </summary>
	void OnApplicationQuit() {
		instance = null;
	}

	// ========================================================= //
	// === Event Method
	// ========================================================= //

	private BoxCollider collider;

	// Use this for initialization
	void Start () {
		// The cast yields null if the attached collider is not a BoxCollider.
		collider = GetComponent<Collider>() as BoxCollider;

		//== Size ==//
		UIWidget widget = GetComponent<UIWidget>();

		widget.width = Screen.width;
		widget.height = Screen.height;
	}

	// ========================================================= //
	// === Instance Method
	// ========================================================= //

	public void EnableCollider() {
		collider.enabled = true;
	}
	
	public void DisableCollider() {
		collider.enabled = false;
	}
}
