// Stand-in for Xamarin.Forms (not served by NuGet here), written from TechnicalFriend's calls: resources,
// styles, triggers and platform values. Styles are kept as the app builds them; with no renderer here,
// nothing applies them. An EventTrigger calls its actions when its element raises the named event.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Xamarin.Forms
{
	public class ResourceDictionary : Dictionary<string, object>
	{
		// An implicit style is kept under its target type's full name.
		public void Add(Style style) => Add(style.TargetType.FullName, style);
	}

	public class Style
	{
		public Style(Type targetType) => TargetType = targetType;

		public Type TargetType { get; }
		public bool ApplyToDerivedTypes { get; set; }
		public bool CanCascade { get; set; }
		public IList<Setter> Setters { get; } = new List<Setter>();
		public IList<TriggerBase> Triggers { get; } = new List<TriggerBase>();
	}

	public class Setter
	{
		public BindableProperty Property { get; set; }
		public object Value { get; set; }
	}

	public abstract class TriggerBase
	{
		internal virtual void AttachTo(VisualElement element)
		{
		}
	}

	public class Trigger : TriggerBase
	{
		public Trigger(Type targetType) => TargetType = targetType;

		public Type TargetType { get; }
		public BindableProperty Property { get; set; }
		public object Value { get; set; }
		public IList<Setter> Setters { get; } = new List<Setter>();
	}

	[ContentProperty("Actions")]
	public class EventTrigger : TriggerBase
	{
		public string Event { get; set; }
		public IList<TriggerAction> Actions { get; } = new List<TriggerAction>();

		internal override void AttachTo(VisualElement element)
		{
			var handler = element.GetType().GetEvent(Event);
			EventHandler raised = (sender, e) =>
			{
				foreach (var action in Actions)
					action.DoInvoke(element);
			};
			handler.AddEventHandler(element, Delegate.CreateDelegate(handler.EventHandlerType, raised.Target, raised.Method));
		}
	}

	public abstract class TriggerAction
	{
		internal abstract void DoInvoke(object sender);
	}

	public abstract class TriggerAction<T> : TriggerAction where T : BindableObject
	{
		protected abstract void Invoke(T sender);

		internal override void DoInvoke(object sender) => Invoke((T)sender);
	}

	[ContentProperty("Platforms")]
	public class OnPlatform<T>
	{
		public IList<On> Platforms { get; } = new List<On>();

		public static implicit operator T(OnPlatform<T> onPlatform) =>
			(T)Xaml.Extensions.Convert(onPlatform.Platforms.FirstOrDefault(on => on.Platform.Contains(Device.RuntimePlatform))?.Value, typeof(T));
	}

	public class On
	{
		public IList<string> Platform { get; set; }
		public object Value { get; set; }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ContentPropertyAttribute : Attribute
	{
		public ContentPropertyAttribute(string name) => Name = name;

		public string Name { get; }
	}
}
