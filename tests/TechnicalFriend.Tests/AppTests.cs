using System;
using System.Linq;
using System.Threading.Tasks;
using TechnicalFriend.ViewModels;
using TechnicalFriend.Views;
using Xamarin.Forms;
using Xunit;

namespace TechnicalFriend.Tests
{
	// What the app does, each through App as the platform starts it. One class, so that they run one at a time.
	public class AppTests
	{
		/// <summary>
		/// The main ring as Host.Ring prints it, with no back item, expected after each start and
		/// after going home.
		/// </summary>
		static readonly string[] Categories = { "N:programing.png", "E:scripting.png", "S:database.png", "W:mobile.png" };

		[Fact]
		public async Task StartShowsTheRadialMenuPageInANavigationPageWithTheTheme()
		{
			var app = await Host.Start();

			Assert.IsType<RadialMenuPage>(Assert.IsType<NavigationPage>(app.MainPage).CurrentPage);
			// An implicit style is keyed by its target type's FullName, so the Button style is
			// looked up under that string.
			Assert.Equal(Color.FromHex("#C43C00"), app.Resources["PrimaryDark"]);
			Assert.Equal(typeof(Button), Assert.IsType<Style>(app.Resources[typeof(Button).FullName]).TargetType);
		}

		[Fact]
		public async Task HomeOpensTheCategoriesAndACategoryShowsItsTopicsUntilBack()
		{
			var app = await Host.Start();
			Assert.Equal(Categories, await Host.Ring(app));

			await Host.Tap(app, "S");
			// Tapping S shows that category's three topics, then the back item that the menu
			// appends after them.
			Assert.Equal(new[] { "N:sql.png", "E:mongoDB.png", "S:db2.png", "Back:back_circle.png" }, await Host.Ring(app));
			await Host.Tap(app, "Back");

			Assert.Equal(Categories, await Host.Ring(app));
			Assert.IsType<RadialMenuPage>(Host.CurrentPage(app));
		}

		[Fact]
		public async Task ATopicPushesItsMainView()
		{
			// N opens a category ring and Ne picks a topic in it; Open then waits for the pushed
			// MainView.
			var view = await Host.Open(await Host.Start(), "N", "Ne");

			Assert.Equal("C++", view.Title);
			Assert.Equal("C-Plus-Plus", Assert.IsType<MainPageViewModel>(view.BindingContext).Topic);
		}

		[Fact]
		public async Task TheQuestionBrowserMovesThroughTheTopicAndGoesHome()
		{
			var app = await Host.Start();
			var view = await Host.Open(app, "N", "Se");
			var first = new[] { "1) What is the JVM?", "The Java Virtual Machine runs compiled Java bytecode." };
			var second = new[] { "2) What is the difference between == and equals()?", "== compares references; equals() compares values." };
			// The first question has nothing before it, so Previous starts disabled while Next is
			// enabled.
			await Host.Shows(view, first.Concat(new[] { "[Previous] (disabled)", "[Home]", "[Next]" }).ToArray());

			await Host.Click(view, "Next");
			await Host.Shows(view, second.Concat(new[] { "[Previous]", "[Home]", "[Next]" }).ToArray());
			await Host.Click(view, "Previous");
			await Host.Shows(view, first.Concat(new[] { "[Previous] (disabled)", "[Home]", "[Next]" }).ToArray());
			await Host.Click(view, "Next");
			await Host.Shows(view, second.Concat(new[] { "[Previous]", "[Home]", "[Next]" }).ToArray());
			var third = new[] { "3) Is Java pass by value or by reference?", "By value; object references are passed by value." };
			// The offline click must end in an alert; the next online Next lands on the third
			// question, so the failed request left the second in place.
			await Host.Offline(() => Host.Click(view, "Next"));
			await Host.Click(view, "Next");
			// The third question is the topic's last, so Next turns disabled.
			await Host.Shows(view, third.Concat(new[] { "[Previous]", "[Home]", "[Next] (disabled)" }).ToArray());
			await Host.Offline(() => Host.Click(view, "Previous"));
			await Host.Click(view, "Previous");
			await Host.Shows(view, second.Concat(new[] { "[Previous]", "[Home]", "[Next]" }).ToArray());

			var home = app.MainPage;
			await Host.Click(view, "Home");
			Assert.Equal(Categories, await Host.Ring(app));
			// Home is expected to set a new MainPage rather than return to the old one.
			Assert.NotSame(home, app.MainPage);
		}

		[Fact]
		public async Task AFailedRequestShowsResponseError()
		{
			await Host.Start();
			var alert = await Host.Alert(() => Device.InvokeOnMainThreadAsync(() => new MainView("COBOL", "COBOL")));

			Assert.Equal("Response Error", alert.Title);
			Assert.Contains("404", alert.Message);
		}

		// ItemsViewModel, which no page binds, browses and goes home as MainPageViewModel does.
		[Fact]
		public async Task ItemsViewModelKeepsItsPlaceWhenARequestFailsAndGoesHome()
		{
			var app = await Host.Start();
			var items = await Device.InvokeOnMainThreadAsync(() => new ItemsViewModel());
			Func<Command, Task> run = command => Device.InvokeOnMainThreadAsync(() => command.Execute(null));
			await Device.InvokeOnMainThreadAsync(() => items.LoadItemsCommand.Execute("JAVA"));
			// LoadItemsCommand takes the topic as its parameter; IsNext turning true shows that
			// the first question arrived.
			await Host.Until(() => items.IsNext ? items : null);

			await Host.Offline(() => run(items.NextQuestionCommand));
			await run(items.NextQuestionCommand);
			await Host.Until(() => items.IsPrevious ? items : null);
			Assert.Equal("2) What is the difference between == and equals()?", items.Question.Question);
			await Host.Offline(() => run(items.PreviousQuestionCommand));
			await run(items.PreviousQuestionCommand);
			await Host.Until(() => items.IsPrevious ? null : items);
			Assert.Equal("1) What is the JVM?", items.Question.Question);

			await run(items.GoToHomeCommand);
			Assert.Equal(Categories, await Host.Ring(app));
			Assert.Equal("JAVA", (await Host.Open(app, "N", "Se")).Title);
		}

		[Fact]
		public async Task TheSideMenuListsTheCategoryTopicsAndSetsTheTitle()
		{
			var app = await Host.Start();
			App.Category = "database";
			var view = await Host.Open(app, "S", "N");

			var menu = Assert.IsType<MenuPage>(view.Master);
			var list = await Device.InvokeOnMainThreadAsync(() => menu.Descendants().OfType<ListView>().Single());
			// The list runs DB2, MongoDB, SQL, unlike the ring's order, and with nothing selected
			// App.Title still takes the first entry.
			Assert.Equal(new[] { "DB2", "MongoDB", "SQL" }, list.Descendants().OfType<Label>().Select(label => label.Text));
			Assert.Equal("DB2", App.Title);
			Assert.Null(list.SelectedItem);

			// A category with no topics gives a MenuPage that leaves App.Title empty.
			App.Category = "games";
			await Device.InvokeOnMainThreadAsync(() => new MenuPage());
			Assert.Equal(string.Empty, App.Title);
		}
	}
}
