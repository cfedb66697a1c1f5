// Stand-in for Xamarin.Forms (not served by NuGet here): the XAML compilation option that the app's pages
// name. XAML is loaded at run time here whatever it says.
using System;

namespace Xamarin.Forms.Xaml
{
	public enum XamlCompilationOptions { Compile }

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class XamlCompilationAttribute : Attribute
	{
		public XamlCompilationAttribute(XamlCompilationOptions options) => Options = options;

		public XamlCompilationOptions Options { get; }
	}
}
