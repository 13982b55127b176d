/*
 * Gives each MonoBehaviour type T one shared instance, found lazily.
 */
using UnityEngine;

public class SingletonMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour {
		private static T instance;
		public static T Instance {
				get {
						// The scene is searched only while no instance is cached; Unity compares a
						// destroyed object equal to null, so it is looked up again.
						if (instance == null) {
								instance = (T)FindObjectOfType(typeof(T));
						}
						return instance;
				}
				set {
					instance = value;
				}
		}
		/// <summary>
		/// インスタンスの存在チェック
		/// </summary>
		public static bool CheckInstance() {
			return instance != null;
		}

		/// <summary>
		/// インスタンスの破棄
		/// </summary>
		public void DestroyInstance() {
			if (instance != null) {
				Destroy(instance.gameObject);
				instance = null;
			}
		}
}
