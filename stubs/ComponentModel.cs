// Stand-in for the ElreVia host: an in-memory component model that hands registered services and
// the [TypeGuid] classes of loaded plug-in assemblies to the properties that ask for them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using PELTELOR.ElreVia.Core.Components;

namespace PELTELOR.ElreVia.Core.ComponentModel
{
	public interface IDependencyInjectable
	{
		void InjectionComplete();
	}

	[AttributeUsage(AttributeTargets.Property)]
	public class InjectSingleInstanceAttribute : Attribute
	{
		public bool Shared { get; set; }
	}

	[AttributeUsage(AttributeTargets.Property)]
	public class InjectFrameFormAttribute : Attribute { }

	public interface ISharedSingleInstanceProvider<T>
	{
		T Value { get; }
	}

	public interface ISingleInstanceProvider<T>
	{
		T Create();
	}

	public class ComponentModel
	{
		public static ComponentModel Singleton { get; } = new ComponentModel();

		readonly Dictionary<Type, object> _instances = new Dictionary<Type, object>();

		/// <summary>The main window, handed out as the owner of dialogs.</summary>
		public Form FrameForm { get; set; }

		public void Register<T>(T instance) { _instances[typeof(T)] = instance; }

		/// <summary>A new instance of each [TypeGuid] class of the loaded assemblies that implements T.</summary>
		public List<T> CreateAll<T>()
		{
			var types = new List<Type>();
			foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
			{
				try { types.AddRange(assembly.GetTypes()); }
				catch (ReflectionTypeLoadException) { }
			}
			return types.Where(t => !t.IsAbstract && typeof(T).IsAssignableFrom(t) && t.IsDefined(typeof(TypeGuidAttribute), false))
				.Select(t => (T)Activator.CreateInstance(t, true)).ToList();
		}

		public T Resolve<T>()
		{
			object instance;
			if (!_instances.TryGetValue(typeof(T), out instance))
				_instances[typeof(T)] = instance = CreateAll<T>().FirstOrDefault();
			return (T)instance;
		}

		public void InjectDependencies(object target, Type type)
		{
			foreach (PropertyInfo property in type.GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
			{
				if (property.IsDefined(typeof(InjectSingleInstanceAttribute), false))
					property.SetValue(target, Activator.CreateInstance(typeof(Provider<>).MakeGenericType(property.PropertyType.GetGenericArguments()[0]), this));
				else if (property.IsDefined(typeof(InjectFrameFormAttribute), false))
					property.SetValue(target, new FrameFormProxy(this));
			}
			(target as IDependencyInjectable)?.InjectionComplete();
		}

		class Provider<T> : ISharedSingleInstanceProvider<T>, ISingleInstanceProvider<T>
		{
			readonly ComponentModel _model;
			public Provider(ComponentModel model) { _model = model; }
			public T Value { get { return _model.Resolve<T>(); } }
			public T Create() { return _model.CreateAll<T>().FirstOrDefault(); }
		}

		class FrameFormProxy : IWinFormWrapperProxy
		{
			readonly ComponentModel _model;
			public FrameFormProxy(ComponentModel model) { _model = model; }
			public Form Form { get { return _model.FrameForm; } }
		}
	}
}
