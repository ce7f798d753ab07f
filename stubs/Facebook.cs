// Stand-in for the Facebook SDK's loader types (namespace FB): no Facebook here. A loader hands the
// IFacebook it makes to FacebookSdk at Start; FBComponentFactory keeps its components on one object
// that is kept across scenes.
using UnityEngine;

namespace FB
{
	public interface IFacebook
	{
	}

	public enum IfNotExist { AddNew }

	public class IOSFacebook : MonoBehaviour, IFacebook
	{
	}

	public static class FacebookSdk
	{
		public static IFacebook facebook;
	}

	public abstract class CompiledFacebookLoader : MonoBehaviour
	{
		protected abstract IFacebook fb { get; }

		void Start()
		{
			FacebookSdk.facebook = fb;
		}
	}

	public static class FBComponentFactory
	{
		static GameObject holder;

		public static T GetComponent<T>(IfNotExist ifNotExist) where T : MonoBehaviour
		{
			if (holder == null)
			{
				holder = new GameObject("FacebookSdk");
				Object.DontDestroyOnLoad(holder);
			}
			T component = holder.GetComponent<T>();
			if (component == null)
			{
				component = holder.AddComponent<T>();
			}
			return component;
		}
	}
}
