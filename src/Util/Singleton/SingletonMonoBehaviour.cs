namespace Util.Singleton
{
	using UnityEngine;

	public abstract class SingletonMonoBehaviour<T> : MonoBehaviour where T : SingletonMonoBehaviour<T>
	{
		public static T Instance { get; private set; }

		void Awake()
		{
			Instance = (T)this;
			Initialize();
		}

		protected virtual void Initialize()
		{
		}
	}
}
