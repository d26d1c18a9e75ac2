/*
 * Finds the scene's instance of T when first asked and caches it for static access through
 * Instance.
 */
using UnityEngine;

public class SingletonMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour {

	private static T instance;
	public static T Instance {
		get {
			// インスタンスがNULLだった場合は、シーン内から探す
			if (instance == null){ 
				// The search runs again on every access while no instance exists. If none is
				// found, an error is logged and null is returned.
				instance = (T) FindObjectOfType (typeof(T));
				if (instance == null) {
					Debug.LogError (typeof(T) + "is nothing");
				}
			}
			return instance;
		}
	}
}
