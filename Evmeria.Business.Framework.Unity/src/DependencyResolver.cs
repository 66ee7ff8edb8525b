/*
 * Builds one shared Unity container when the class is first used, loading registrations from the
 * "unity" configuration section if it exists, and resolves services from it. Resolve throws a
 * typed exception for types with no registration.
 */
using System;
using Microsoft.Practices.Unity;
using System.Configuration;
using Microsoft.Practices.Unity.Configuration;

namespace Evmeria.Business.Framework.Unity
{
	public class DependencyResolver
	{
		private static IUnityContainer _container;
		public static IUnityContainer Container
		{ 
			get {
				return _container;
			} 
			
			private set {
				_container = value;
			}
		}

		static DependencyResolver()
		{
			var container = new UnityContainer();
			UnityConfigurationSection section = (UnityConfigurationSection)ConfigurationManager.GetSection("unity");

			// Without a "unity" section the container stays empty, so every Resolve call throws.
			if(section != null)
			{
				section.Configure(container);
			}
			_container = container;
		}

		public static T Resolve<T>()
		{
			T svc = default(T);

			// Checking registration first makes unregistered types, even concrete classes, throw
			// UnityTypeNotRegisteredException instead of being built by Unity.
			if (Container.IsRegistered(typeof(T)))
			{
				svc = Container.Resolve<T>();
			}
			else
				throw new UnityTypeNotRegisteredException<T>();

			return svc;
		}
	}

	public class UnityTypeNotRegisteredException<T> : System.Exception
	{
		public UnityTypeNotRegisteredException() : base(string.Format("Type {0} is not registered in the Unity Configuration", typeof(T).ToString()))
		{
		}
	}
}
