// Stand-in for Xamarin.Forms (not served by NuGet here), written from TechnicalFriend's calls: the
// application and its pages. A page appears (OnAppearing runs) when it becomes MainPage or is pushed;
// DisplayAlert hands the alert to the host through AlertRequested.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Xamarin.Forms
{
	public class Application
	{
		Page mainPage;

		public Application() => Current = this;

		public static Application Current { get; set; }

		public ResourceDictionary Resources { get; } = new ResourceDictionary();

		public Page MainPage
		{
			get => mainPage;
			set
			{
				mainPage = value;
				// OnAppearing runs here as soon as MainPage is set, whereas in Xamarin.Forms the
				// platform raises it once the page is shown.
				value.SendAppearing();
			}
		}
	}

	public interface INavigation
	{
		Task PushAsync(Page page);
	}

	public class Page : VisualElement
	{
		public static event EventHandler<AlertArguments> AlertRequested;

		public string Title { get; set; }

		public INavigation Navigation { get; internal set; }

		public Task DisplayAlert(string title, string message, string cancel)
		{
			var alert = new AlertArguments(title, message, cancel);
			AlertRequested?.Invoke(this, alert);
			return alert.Result.Task;
		}

		protected virtual void OnAppearing()
		{
		}

		internal virtual void SendAppearing() => OnAppearing();
	}

	public class AlertArguments
	{
		public AlertArguments(string title, string message, string cancel)
		{
			Title = title;
			Message = message;
			Cancel = cancel;
		}

		public string Title { get; }
		public string Message { get; }
		public string Cancel { get; }

		// The host sets it when the user closes the alert.
		public TaskCompletionSource<bool> Result { get; } = new TaskCompletionSource<bool>();
	}

	[ContentProperty("Content")]
	public class ContentPage : Page
	{
		public View Content { get; set; }

		internal override IEnumerable<Element> LogicalChildren => Present(Content);
	}

	public class MasterDetailPage : Page
	{
		public Page Master { get; set; }
		public Page Detail { get; set; }

		internal override IEnumerable<Element> LogicalChildren => Present(Master, Detail);
	}

	public class NavigationPage : Page, INavigation
	{
		public static readonly BindableProperty BarBackgroundColorProperty = new BindableProperty(),
			BarTextColorProperty = new BindableProperty(), HasNavigationBarProperty = new BindableProperty();

		readonly List<Page> pages = new List<Page>();

		public NavigationPage(Page root) => Add(root);

		public Page CurrentPage => pages[pages.Count - 1];

		public static void SetHasNavigationBar(BindableObject page, bool value) => page.SetValue(HasNavigationBarProperty, value);

		public Task PushAsync(Page page)
		{
			// In Xamarin.Forms the page below also gets OnDisappearing, and the task ends after
			// the push is shown; this stub does neither.
			Add(page);
			page.SendAppearing();
			return Task.CompletedTask;
		}

		internal override void SendAppearing()
		{
			base.SendAppearing();
			CurrentPage.SendAppearing();
		}

		internal override IEnumerable<Element> LogicalChildren => pages;

		void Add(Page page)
		{
			page.Navigation = this;
			pages.Add(page);
		}
	}
}
