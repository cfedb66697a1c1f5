/*
 * Fills the application's resource dictionary from code and then opens the first page inside a
 * navigation stack. The constructor runs InitializeComponent, which adds raw colors, then
 * per-platform values built partly from those colors, then keyed styles, then implicit styles.
 * That order is required because AddPlatformValues and ResourceSetter read Resources[key] at the
 * moment they run, so every key has to be added before anything reads it. Category and Title are
 * static, so they are shared by the whole process rather than stored on one page.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TechnicalFriend {
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class App : Application {
		/// <summary>
		/// Static and shared by every page; nothing in this class assigns or reads it.
		/// </summary>
		public static string Category { get; set; }
		public static string Title { get; set; }

		/// <summary>
		/// Resources are filled before the first page is constructed, so any resource lookup made
		/// while that page is built can find its keys.
		/// </summary>
		public App() {
			InitializeComponent();
			// The NavigationPage created here receives the implicit NavigationPage style added in
			// AddImplicitStyles, which colours its bar.
			MainPage = new NavigationPage(new Views.RadialMenuPage());
		}

		/// <summary>
		/// Stands in for the XAML-generated initializer; each later step reads keys added by the
		/// earlier ones, so the calls cannot be reordered.
		/// </summary>
		private void InitializeComponent() {
			AddColors();
			AddPlatformValues();
			AddNamedStyles();
			AddImplicitStyles();
		}

		/// <summary>
		/// Raw colour entries; later steps look up several of these keys by name, so renaming one
		/// breaks those lookups.
		/// </summary>
		void AddColors() {
			Resources.Add("PrimaryDark", Color.FromHex("#C43C00"));
			Resources.Add("PrimaryLight", Color.FromHex("#FF6D00"));
			Resources.Add("NavigationColor", Color.FromHex("#FF6D00"));
			Resources.Add("TextColor", Color.FromHex("#FFFFFF"));
			Resources.Add("WhiteColor", Color.FromHex("#FFFFFF"));
			Resources.Add("BlackColor", Color.FromHex("#000000"));
			Resources.Add("BackgroundColor", Color.FromHex("#F4F6FA"));
			Resources.Add("AccentColor", Color.FromHex("#00857D"));
			Resources.Add("LightGreenColor", Color.FromHex("#83D01B"));
			Resources.Add("GreenColor", Color.FromHex("#008B00"));
			Resources.Add("DarkGreenColor", Color.FromHex("#00857D"));
			Resources.Add("GrayColor", Color.FromHex("#E2E2E2"));
			Resources.Add("DarGrayColor", Color.FromHex("#808080"));
			Resources.Add("ErrorColor", Color.FromHex("#FF5252"));
			Resources.Add("InverseTextColor", Color.FromHex("#FFFFFF"));
			Resources.Add("LightTextColor", Color.FromHex("#979797"));
			Resources.Add("iOSDefaultTintColor", Color.FromHex("#007AFF"));
			Resources.Add("SeparatorLineColor", Color.FromHex("#CCCCCC"));
			Resources.Add("AndroidDefaultButtonClassBackgroundColor", Color.FromHex("#C9C9C9"));
			Resources.Add("iOSDefaultButtonClassBackgroundColor", Color.Transparent);
			Resources.Add("AndroidDefaultButtonClassBorderColor", Color.Transparent);
			Resources.Add("iOSDefaultButtonClassBorderColor", Color.FromHex("#007AFF"));
			Resources.Add("AndroidDefaultButtonClassTextColor", Color.FromHex("#FFFFFF"));
			Resources.Add("iOSDefaultButtonClassTextColor", Color.FromHex("#007AFF"));
			Resources.Add("AndroidEntryBackgroundColor", Color.Transparent);
			Resources.Add("iOSEntryBackgroundColor", Color.FromHex("#FFFFFF"));
			Resources.Add("AndroidDefaultAccentColorColor", Color.FromHex("#1FAECE"));
			Resources.Add("AndroidListViewBackgroundColor", Color.Transparent);
			Resources.Add("iOSListViewBackgroundColor", Color.Transparent);
		}

		/// <summary>
		/// Every entry added here is an OnPlatform&lt;T&gt; object rather than a resolved value; it
		/// resolves to the On entry whose Platform list contains the running platform, and string
		/// values such as "6" or "Bold" are converted to T at that point. Platforms with no
		/// matching entry fall back to the OnPlatform's Default, which is never set here.
		/// </summary>
		void AddPlatformValues() {
			// Only iOS is listed, so on every other platform this resolves to the Default of
			// OnPlatform<Color>.
			Resources.Add("ActivityIndicatorColor", OnPlatforms<Color>(
				PlatformValue(Resources["iOSDefaultTintColor"], "iOS")));
			Resources.Add("DefaultButtonClassBackgroundColor", OnPlatforms<Color>(
				PlatformValue(Resources["iOSDefaultButtonClassBackgroundColor"], "iOS"),
				PlatformValue(Resources["AndroidDefaultButtonClassBackgroundColor"], "Android")));
			Resources.Add("DefaultButtonClassBorderColor", OnPlatforms<Color>(
				PlatformValue(Resources["iOSDefaultButtonClassBorderColor"], "iOS"),
				PlatformValue(Resources["AndroidDefaultButtonClassBorderColor"], "Android")));
			Resources.Add("DefaultButtonClassTextColor", OnPlatforms<Color>(
				PlatformValue(Resources["iOSDefaultButtonClassTextColor"], "iOS"),
				PlatformValue(Resources["AndroidDefaultButtonClassTextColor"], "Android")));
			Resources.Add("EntryBackgroundColor", OnPlatforms<Color>(
				PlatformValue(Resources["iOSEntryBackgroundColor"], "iOS"),
				PlatformValue(Resources["AndroidEntryBackgroundColor"], "Android")));
			Resources.Add("ThemeListViewBackgroundColor", OnPlatforms<Color>(
				PlatformValue(Resources["iOSListViewBackgroundColor"], "iOS"),
				PlatformValue(Resources["AndroidListViewBackgroundColor"], "Android")));

			// Only iOS gets a radius of 6; on Android and elsewhere the implicit button style
			// receives the unset Default.
			Resources.Add("BaseButtonBorderRadius", OnPlatforms<double>(
				PlatformValue("6", "iOS")));
			// One On entry can cover several platforms: both iOS and Android resolve to 0 here.
			Resources.Add("BaseButtonBorderWidth", OnPlatforms<double>(
				PlatformValue("0", "iOS", "Android")));

			// On iOS the font is named directly, while Android and the Windows platforms use a
			// file path plus "#" and the family name.
			Resources.Add("MontserratRegular", OnPlatforms<string>(
				PlatformValue("Montserrat-Regular", "iOS"),
				PlatformValue("Fonts/Montserrat-Regular.ttf#Montserrat", "Android"),
				PlatformValue("Assets/Fonts/Montserrat-Regular.ttf#Montserrat", "UWP", "WinRT", "WinPhone")));
			Resources.Add("MontserratBold", OnPlatforms<string>(
				PlatformValue("Montserrat-Bold", "iOS"),
				PlatformValue("Fonts/Montserrat-Bold.ttf#Montserrat", "Android"),
				PlatformValue("Assets/Fonts/Montserrat-Bold.ttf#Montserrat", "UWP", "WinRT", "WinPhone")));
			Resources.Add("SourceSansProRegular", OnPlatforms<string>(
				PlatformValue("SourceSansPro-Regular", "iOS"),
				PlatformValue("Fonts/SourceSansPro-Regular.ttf#Source Sans Pro", "Android"),
				PlatformValue("Assets/Fonts/SourceSansPro-Regular.ttf#Source Sans Pro", "UWP", "WinRT", "WinPhone")));

			// Resolves to 18 on iOS and 16 on Android; any other platform falls back to the unset
			// Default.
			Resources.Add("BaseButtonFontSize", OnPlatforms<double>(
				PlatformValue("18", "iOS"),
				PlatformValue("16", "Android")));
			Resources.Add("BaseFontSize", OnPlatforms<double>(
				PlatformValue("16", "iOS"),
				PlatformValue("15", "Android")));
			// The first argument applies to iOS and the second to Android and the Windows
			// platforms, so LittleSize resolves to 11 on iOS and 12 on Android.
			Resources.Add("LittleSize", SizeForPlatforms("11", "12"));
			Resources.Add("MidMediumSize", SizeForPlatforms("12", "14"));
			Resources.Add("MediumSize", SizeForPlatforms("14", "16"));
			Resources.Add("LargeSize", SizeForPlatforms("16", "18"));
			Resources.Add("LargerSize", SizeForPlatforms("18", "20"));
			Resources.Add("BigSize", SizeForPlatforms("20", "24"));
			Resources.Add("ExtraBigSize", SizeForPlatforms("24", "32"));
			Resources.Add("HugeSize", SizeForPlatforms("32", "48"));

			// The strings "Bold" and "None" are converted to FontAttributes only when the value is
			// resolved for the running platform.
			Resources.Add("BaseButtonFontAttributes", OnPlatforms<FontAttributes>(
				PlatformValue("Bold", "iOS"),
				PlatformValue("None", "Android")));
		}

		/// <summary>
		/// Keyed styles are applied only to elements that ask for them by key. Their setters copy
		/// each resource value when the style is built, not as a dynamic reference, so replacing a
		/// key in Resources afterwards does not change these styles.
		/// </summary>
		void AddNamedStyles() {
			var newsTitle = new Style(typeof(Label));
			newsTitle.Setters.Add(ResourceSetter(Label.FontSizeProperty, "BaseFontSize"));
			newsTitle.Setters.Add(ResourceSetter(Label.FontFamilyProperty, "MontserratBold"));
			newsTitle.Setters.Add(ResourceSetter(Label.TextColorProperty, "BlackColor"));
			Resources.Add("NewsTitle", newsTitle);

			var boldLargerText = new Style(typeof(Label));
			boldLargerText.Setters.Add(ResourceSetter(Label.FontSizeProperty, "LargerSize"));
			boldLargerText.Setters.Add(ResourceSetter(Label.FontFamilyProperty, "MontserratBold"));
			boldLargerText.Setters.Add(ResourceSetter(Label.TextColorProperty, "PrimaryDark"));
			Resources.Add("BoldLargerText", boldLargerText);

			var boldLargeText = new Style(typeof(Label));
			boldLargeText.Setters.Add(ResourceSetter(Label.FontSizeProperty, "LargeSize"));
			boldLargeText.Setters.Add(ResourceSetter(Label.FontFamilyProperty, "MontserratBold"));
			boldLargeText.Setters.Add(ResourceSetter(Label.TextColorProperty, "BlackColor"));
			Resources.Add("BoldLargeText", boldLargeText);

			var footerText = new Style(typeof(Label));
			footerText.Setters.Add(ResourceSetter(Label.FontSizeProperty, "BaseFontSize"));
			footerText.Setters.Add(ResourceSetter(Label.FontFamilyProperty, "MontserratRegular"));
			footerText.Setters.Add(ResourceSetter(Label.TextColorProperty, "WhiteColor"));
			Resources.Add("FooterText", footerText);

			var descriptionText = new Style(typeof(Label));
			descriptionText.Setters.Add(ResourceSetter(Label.FontSizeProperty, "BaseFontSize"));
			descriptionText.Setters.Add(ResourceSetter(Label.FontFamilyProperty, "SourceSansProRegular"));
			descriptionText.Setters.Add(ResourceSetter(Label.TextColorProperty, "BlackColor"));
			Resources.Add("DescriptionText", descriptionText);

			var boldLargerBtn = new Style(typeof(Button));
			boldLargerBtn.Setters.Add(ResourceSetter(Button.FontSizeProperty, "LargerSize"));
			boldLargerBtn.Setters.Add(ResourceSetter(Button.FontFamilyProperty, "MontserratBold"));
			boldLargerBtn.Setters.Add(ResourceSetter(Button.TextColorProperty, "WhiteColor"));
			// A literal value rather than a resource key, so this button background stays
			// transparent whatever the colour resources hold.
			boldLargerBtn.Setters.Add(new Setter { Property = VisualElement.BackgroundColorProperty, Value = Color.Transparent });
			Resources.Add("BoldLargerBtn", boldLargerBtn);

			// CreateEntryStyle is called twice, so EntryStyle and UwpEntryStyle are two separate
			// Style objects with identical setters and separate trigger instances.
			Resources.Add("EntryStyle", CreateEntryStyle());
			Resources.Add("UwpEntryStyle", CreateEntryStyle());
		}

		/// <summary>
		/// Styles added without a key become implicit and are keyed by their target type, so at
		/// most one can be added per type. ApplyToDerivedTypes extends each one to subclasses of
		/// its target.
		/// </summary>
		void AddImplicitStyles() {
			var buttonStyle = new Style(typeof(Button)) { ApplyToDerivedTypes = true, CanCascade = true };
			buttonStyle.Setters.Add(ResourceSetter(Button.FontSizeProperty, "BaseButtonFontSize"));
			buttonStyle.Setters.Add(ResourceSetter(Button.FontAttributesProperty, "BaseButtonFontAttributes"));
			buttonStyle.Setters.Add(ResourceSetter(Button.BorderRadiusProperty, "BaseButtonBorderRadius"));
			buttonStyle.Setters.Add(ResourceSetter(Button.BorderWidthProperty, "BaseButtonBorderWidth"));
			// On iOS the text colour resolves to the tint blue, and on Android it resolves to
			// white, both drawn over this black background.
			buttonStyle.Setters.Add(ResourceSetter(VisualElement.BackgroundColorProperty, "BlackColor"));
			buttonStyle.Setters.Add(ResourceSetter(Button.BorderColorProperty, "WhiteColor"));
			buttonStyle.Setters.Add(ResourceSetter(Button.TextColorProperty, "DefaultButtonClassTextColor"));
			Resources.Add(buttonStyle);

			var labelStyle = new Style(typeof(Label)) { ApplyToDerivedTypes = true, CanCascade = true };
			labelStyle.Setters.Add(ResourceSetter(Label.FontSizeProperty, "BaseFontSize"));
			labelStyle.Setters.Add(ResourceSetter(Label.TextColorProperty, "WhiteColor"));
			Resources.Add(labelStyle);

			// This style sets no base opacity, so the focus trigger changes opacity to 1 only
			// while the entry has focus; when focus leaves, the entry returns to its own opacity.
			var entryStyle = new Style(typeof(Entry)) { ApplyToDerivedTypes = true, CanCascade = true };
			entryStyle.Triggers.Add(FocusedOpacityTrigger());
			entryStyle.Setters.Add(ResourceSetter(Entry.TextColorProperty, "WhiteColor"));
			entryStyle.Setters.Add(ResourceSetter(Entry.PlaceholderColorProperty, "LightTextColor"));
			entryStyle.Setters.Add(ResourceSetter(VisualElement.BackgroundColorProperty, "BlackColor"));
			Resources.Add(entryStyle);

			var imageCellStyle = new Style(typeof(ImageCell)) { ApplyToDerivedTypes = true, CanCascade = true };
			// ImageCell derives from TextCell, so the TextCell properties set here apply to it.
			imageCellStyle.Setters.Add(ResourceSetter(TextCell.TextColorProperty, "InverseTextColor"));
			imageCellStyle.Setters.Add(ResourceSetter(TextCell.DetailColorProperty, "AccentColor"));
			Resources.Add(imageCellStyle);

			var textCellStyle = new Style(typeof(TextCell)) { ApplyToDerivedTypes = true, CanCascade = true };
			textCellStyle.Setters.Add(ResourceSetter(TextCell.TextColorProperty, "InverseTextColor"));
			textCellStyle.Setters.Add(ResourceSetter(TextCell.DetailColorProperty, "AccentColor"));
			Resources.Add(textCellStyle);

			var listViewStyle = new Style(typeof(ListView)) { ApplyToDerivedTypes = true, CanCascade = true };
			listViewStyle.Setters.Add(ResourceSetter(VisualElement.BackgroundColorProperty, "ThemeListViewBackgroundColor"));
			listViewStyle.Setters.Add(ResourceSetter(ListView.SeparatorColorProperty, "SeparatorLineColor"));
			listViewStyle.Setters.Add(new Setter { Property = ListView.SeparatorVisibilityProperty, Value = SeparatorVisibility.Default });
			Resources.Add(listViewStyle);

			var activityIndicatorStyle = new Style(typeof(ActivityIndicator)) { ApplyToDerivedTypes = true, CanCascade = true };
			activityIndicatorStyle.Setters.Add(ResourceSetter(ActivityIndicator.ColorProperty, "ActivityIndicatorColor"));
			Resources.Add(activityIndicatorStyle);

			// ApplyToDerivedTypes is not set, so this style applies only to NavigationPage itself,
			// such as the one created in the constructor.
			var navigationPageStyle = new Style(typeof(NavigationPage));
			navigationPageStyle.Setters.Add(ResourceSetter(NavigationPage.BarBackgroundColorProperty, "NavigationColor"));
			navigationPageStyle.Setters.Add(ResourceSetter(NavigationPage.BarTextColorProperty, "WhiteColor"));
			Resources.Add(navigationPageStyle);
		}

		/// <summary>
		/// Builds a fresh Entry style on each call. The entry rests at opacity 0.6 and the trigger
		/// raises it to 1 while focused, so a focused entry shows at 1 and drops back to 0.6 when
		/// focus leaves. Its font size resolves through LargeSize to 16 on iOS and 18 on Android.
		/// </summary>
		Style CreateEntryStyle() {
			var style = new Style(typeof(Entry));
			style.Triggers.Add(FocusedOpacityTrigger());
			style.Setters.Add(ResourceSetter(Entry.FontFamilyProperty, "MontserratRegular"));
			style.Setters.Add(ResourceSetter(Entry.TextColorProperty, "BlackColor"));
			style.Setters.Add(ResourceSetter(Entry.PlaceholderColorProperty, "BlackColor"));
			style.Setters.Add(ResourceSetter(Entry.FontSizeProperty, "LargeSize"));
			style.Setters.Add(new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.FillAndExpand });
			style.Setters.Add(new Setter { Property = Entry.FontAttributesProperty, Value = FontAttributes.Bold });
			style.Setters.Add(new Setter { Property = VisualElement.BackgroundColorProperty, Value = Color.Transparent });
			style.Setters.Add(new Setter { Property = VisualElement.OpacityProperty, Value = 0.6 });
			return style;
		}

		/// <summary>
		/// Returns a new trigger on every call, so no two styles hold the same trigger object.
		/// </summary>
		static Trigger FocusedOpacityTrigger() {
			// The trigger fires while IsFocused is true and removes its setter when IsFocused
			// returns to false.
			var trigger = new Trigger(typeof(Entry)) { Property = VisualElement.IsFocusedProperty, Value = true };
			trigger.Setters.Add(new Setter { Property = VisualElement.OpacityProperty, Value = 1d });
			return trigger;
		}

		/// <summary>
		/// Looks the key up at the moment of the call, so the key must already be in Resources when
		/// a style is built.
		/// </summary>
		Setter ResourceSetter(BindableProperty property, string key) {
			return new Setter { Property = property, Value = Resources[key] };
		}

		/// <summary>
		/// Lists the Windows platform names explicitly because any platform missing from the list
		/// would get the unset Default instead of otherSize.
		/// </summary>
		static OnPlatform<double> SizeForPlatforms(string iOSSize, string otherSize) {
			return OnPlatforms<double>(
				PlatformValue(iOSSize, "iOS"),
				PlatformValue(otherSize, "Android", "UWP", "WinRT", "WinPhone"));
		}

		/// <summary>
		/// Adds the On entries in the order given; resolution uses the first entry whose platform
		/// list contains the running platform.
		/// </summary>
		static OnPlatform<T> OnPlatforms<T>(params On[] values) {
			var onPlatform = new OnPlatform<T>();
			foreach (var value in values)
				onPlatform.Platforms.Add(value);
			return onPlatform;
		}

		/// <summary>
		/// The params array becomes the entry's platform list directly, and each name is compared
		/// with the running platform's name string.
		/// </summary>
		static On PlatformValue(object value, params string[] platforms) {
			return new On { Platform = platforms, Value = value };
		}
	}
}
