// Stand-in for Xamarin.Forms (not served by NuGet here), written from TechnicalFriend's calls: bindable
// objects and bindings. A binding sets its target when the binding context is set, and again when an
// object on its path raises PropertyChanged for the next name on it; nothing re-reads it later.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace Xamarin.Forms
{
	// A key for styles and attached values; the values that the app sets live in plain properties here.
	public sealed class BindableProperty
	{
	}

	public class BindableObject : INotifyPropertyChanged
	{
		readonly Dictionary<BindableProperty, object> values = new Dictionary<BindableProperty, object>();
		readonly List<Binding> bindings = new List<Binding>();
		object bindingContext;
		bool ownBindingContext;

		public event PropertyChangedEventHandler PropertyChanged;

		public object BindingContext
		{
			get => bindingContext;
			set
			{
				ownBindingContext = true;
				SetBindingContext(value);
			}
		}

		public void SetValue(BindableProperty property, object value) => values[property] = value;

		protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null) =>
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

		protected virtual void OnBindingContextChanged()
		{
		}

		internal void SetInheritedBindingContext(object value)
		{
			if (!ownBindingContext)
				SetBindingContext(value);
		}

		internal void SetBinding(PropertyInfo property, string path) => bindings.Add(new Binding(this, property, path.Split('.')));

		void SetBindingContext(object value)
		{
			bindingContext = value;
			foreach (var binding in bindings)
				binding.Apply(value);
			OnBindingContextChanged();
		}
	}

	class Binding
	{
		readonly BindableObject target;
		readonly PropertyInfo property;
		readonly string[] path;
		readonly List<Action> unwatch = new List<Action>();

		public Binding(BindableObject target, PropertyInfo property, string[] path)
		{
			this.target = target;
			this.property = property;
			this.path = path;
		}

		public void Apply(object context)
		{
			unwatch.ForEach(stop => stop());
			unwatch.Clear();
			var value = context;
			foreach (var name in path)
			{
				if (value == null)
					break;
				if (value is INotifyPropertyChanged source)
				{
					PropertyChangedEventHandler changed = (sender, e) => { if (e.PropertyName == name) Apply(context); };
					source.PropertyChanged += changed;
					unwatch.Add(() => source.PropertyChanged -= changed);
				}
				value = value.GetType().GetProperty(name).GetValue(value);
			}
			property.SetValue(target, Xaml.Extensions.Convert(value, property.PropertyType));
		}
	}

	public class Element : BindableObject
	{
		internal readonly Dictionary<string, object> NameScope = new Dictionary<string, object>();

		internal virtual IEnumerable<Element> LogicalChildren => Enumerable.Empty<Element>();

		public IEnumerable<Element> Descendants() => LogicalChildren.SelectMany(child => new[] { child }.Concat(child.Descendants()));

		public T FindByName<T>(string name) => (T)NameScope[name];

		protected override void OnBindingContextChanged()
		{
			foreach (var child in LogicalChildren)
				child.SetInheritedBindingContext(BindingContext);
		}

		internal static IEnumerable<Element> Present(params Element[] children) => children.Where(child => child != null);
	}
}
