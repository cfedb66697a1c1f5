// Stand-in for Xamarin.Forms (not served by NuGet here), written from TechnicalFriend's calls: the value
// types and enums that its code and XAML set.
using System;

namespace Xamarin.Forms
{
	public struct Color
	{
		readonly uint argb;

		Color(uint argb) => this.argb = argb;

		public static readonly Color Transparent = new Color(0), White = new Color(0xFFFFFFFF);

		// "#RRGGBB" (opaque) or "#AARRGGBB".
		public static Color FromHex(string hex)
		{
			var value = Convert.ToUInt32(hex.TrimStart('#'), 16);
			// Only a string of exactly seven characters gets full alpha here, so "#RGB", "#ARGB"
			// or hex without '#' keep their raw digits as ARGB, unlike Xamarin.Forms, which
			// expands the short forms and accepts a missing '#'.
			return new Color(hex.Length == 7 ? value | 0xFF000000 : value);
		}
	}

	public struct LayoutOptions
	{
		public static readonly LayoutOptions Center = new LayoutOptions(LayoutAlignment.Center, false),
			CenterAndExpand = new LayoutOptions(LayoutAlignment.Center, true),
			Fill = new LayoutOptions(LayoutAlignment.Fill, false),
			FillAndExpand = new LayoutOptions(LayoutAlignment.Fill, true);

		public LayoutOptions(LayoutAlignment alignment, bool expands)
		{
			Alignment = alignment;
			Expands = expands;
		}

		public LayoutAlignment Alignment { get; }
		public bool Expands { get; }
	}

	public struct Thickness
	{
		public Thickness(double uniformSize) : this(uniformSize, uniformSize, uniformSize, uniformSize)
		{
		}

		public Thickness(double left, double top, double right, double bottom)
		{
			Left = left;
			Top = top;
			Right = right;
			Bottom = bottom;
		}

		public double Left { get; }
		public double Top { get; }
		public double Right { get; }
		public double Bottom { get; }
	}

	public struct Rectangle
	{
		public Rectangle(double x, double y, double width, double height)
		{
			X = x;
			Y = y;
			Width = width;
			Height = height;
		}

		public double X { get; }
		public double Y { get; }
		public double Width { get; }
		public double Height { get; }
	}

	public struct GridLength
	{
		public GridLength(double value) => Value = value;

		public double Value { get; }
	}

	public enum LayoutAlignment { Start, Center, End, Fill }

	[Flags]
	public enum AbsoluteLayoutFlags { None = 0, All = -1 }

	public enum Aspect { AspectFit, AspectFill, Fill }

	public enum TextAlignment { Start, Center, End }

	[Flags]
	public enum FontAttributes { None = 0, Bold = 1, Italic = 2 }

	public enum SeparatorVisibility { Default, None }

	public enum StackOrientation { Vertical, Horizontal }
}
