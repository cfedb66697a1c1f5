// Stand-in for Xamarin.Forms' XAML loading (not served by NuGet here), written from TechnicalFriend's
// pages: InitializeComponent, which Xamarin.Forms.targets generates at build time, hands each page its
// XAML here. It builds the elements of the Forms xmlns and of clr-namespace xmlns, sets attributes
// converted to each property's type, attached properties, property elements and content properties,
// and takes x:Name, x:TypeArguments, {StaticResource key} and {Binding path}.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace Xamarin.Forms.Xaml
{
	public static class Extensions
	{
		const string Forms = "http://xamarin.com/schemas/2014/forms";
		static readonly XNamespace X = "http://schemas.microsoft.com/winfx/2009/xaml";

		public static TXaml LoadFromXaml<TXaml>(this TXaml view, string xaml) where TXaml : Element
		{
			Fill(view, XElement.Parse(xaml), view);
			return view;
		}

		// Values from XAML text, bindings and platform values, to the type of the property they go to.
		internal static object Convert(object value, Type type)
		{
			if (value == null)
				return type.IsValueType ? Activator.CreateInstance(type) : null;
			if (type.IsInstanceOfType(value))
				return value;
			var cast = value.GetType().GetMethods().Concat(type.GetMethods()).FirstOrDefault(method => method.Name == "op_Implicit"
				&& method.ReturnType == type && method.GetParameters()[0].ParameterType.IsInstanceOfType(value));
			if (cast != null)
				return cast.Invoke(null, new[] { value });
			var text = (string)value;
			if (type.IsEnum)
				return Enum.Parse(type, text);
			var named = type.GetField(text, BindingFlags.Public | BindingFlags.Static);
			if (named != null)
				return named.GetValue(null);
			if (type == typeof(Color))
				return Color.FromHex(text);
			if (type.IsAssignableFrom(typeof(string[])))
				return text.Split(',');
			if (type.IsPrimitive)
				return System.Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
			return Activator.CreateInstance(type, text.Split(',').Select(number => (object)double.Parse(number, CultureInfo.InvariantCulture)).ToArray());
		}

		static object Create(XElement element, Element root)
		{
			var typeArgument = element.Attribute(X + "TypeArguments")?.Value;
			var type = TypeOf(element.Name.Namespace, element.Name.LocalName + (typeArgument == null ? "" : "`1"), root);
			if (typeArgument != null)
				type = type.MakeGenericType(TypeOf(element.GetDefaultNamespace(), typeArgument, root));
			if (type == typeof(DataTemplate))
				return new DataTemplate(() => Create(element.Elements().Single(), root));
			var instance = Activator.CreateInstance(type);
			Fill(instance, element, root);
			return instance;
		}

		static void Fill(object target, XElement element, Element root)
		{
			foreach (var attribute in element.Attributes().Where(attribute => !attribute.IsNamespaceDeclaration && attribute.Name.Namespace != X))
				Set(target, attribute, element.GetDefaultNamespace(), root);
			var name = element.Attribute(X + "Name");
			if (name != null)
				root.NameScope.Add(name.Value, target);
			var content = element.Elements().Where(child => !child.Name.LocalName.Contains("."));
			if (content.Any())
				Assign(target, target.GetType().GetCustomAttribute<ContentPropertyAttribute>().Name, content, root);
			foreach (var property in element.Elements().Where(child => child.Name.LocalName.Contains(".")))
				Assign(target, property.Name.LocalName.Split('.')[1], property.Elements(), root);
		}

		static void Set(object target, XAttribute attribute, XNamespace forms, Element root)
		{
			var name = attribute.Name.LocalName.Split('.');
			if (name.Length == 2)
			{
				var setter = TypeOf(forms, name[0], root).GetMethod("Set" + name[1]);
				setter.Invoke(null, new[] { target, Convert(attribute.Value, setter.GetParameters()[1].ParameterType) });
				return;
			}
			var property = target.GetType().GetProperty(name[0]);
			// Only {Binding path} and {StaticResource key} are recognized here. Any other markup
			// extension, such as {DynamicResource} or {x:Static}, is taken as plain text, unlike
			// Xamarin.Forms.
			var path = Argument(attribute.Value, "Binding");
			var key = Argument(attribute.Value, "StaticResource");
			if (path != null)
				((BindableObject)target).SetBinding(property, path);
			else
				property.SetValue(target, Convert(key == null ? attribute.Value : Application.Current.Resources[key], property.PropertyType));
		}

		static void Assign(object target, string name, IEnumerable<XElement> elements, Element root)
		{
			var property = target.GetType().GetProperty(name);
			var values = elements.Select(element => Create(element, root)).ToList();
			if (property.GetValue(target) is IList list)
				values.ForEach(value => list.Add(value));
			else
				property.SetValue(target, Convert(values.Single(), property.PropertyType));
		}

		// The argument of a markup extension such as "{Binding Question.Answer}", or null.
		static string Argument(string text, string extension) =>
			text.StartsWith("{" + extension + " ") ? text.Substring(extension.Length + 2).TrimEnd('}').Trim() : null;

		static Type TypeOf(XNamespace xmlns, string name, Element root)
		{
			if (xmlns.NamespaceName == Forms)
				return typeof(Element).Assembly.GetType("Xamarin.Forms." + name, true);
			var parts = xmlns.NamespaceName.Substring("clr-namespace:".Length).Split(';');
			var assembly = parts.Length > 1 ? Assembly.Load(parts[1].Substring("assembly=".Length)) : root.GetType().Assembly;
			return assembly.GetType(parts[0] + "." + name, true);
		}
	}
}
