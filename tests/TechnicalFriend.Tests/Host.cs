using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using TechnicalFriend.Views;
using Xamarin.Forms;
using Xamarin.Forms.RadialMenu;
using Xamarin.Forms.RadialMenu.Models;
using Xunit;

namespace TechnicalFriend.Tests
{
	// Plays the platform's part for the tests: the question server stand-in on a loopback port, with
	// HttpClient's proxy pointed at it, and taps, clicks and looks made on the UI thread.
	static class Host
	{
		/// <summary>
		/// Starts the server before any test sends a request, so every request the app makes
		/// reaches it through the proxy.
		/// </summary>
		static Host()
		{
			var port = FreePort();
			var url = $"http://127.0.0.1:{port}";
			// The server's entry point blocks in Run, so it gets a background thread that ends
			// with the test process.
			new Thread(() => Assembly.Load("TechiFriendApi").EntryPoint.Invoke(null, new object[] { new[] { "--urls", url } })) { IsBackground = true }.Start();
			// Set before the app builds any HttpClient, so requests to the app's own host go to
			// the loopback server.
			HttpClient.DefaultProxy = new WebProxy(url);
			// Up to 100 refused connects, 100 ms apart, about ten seconds; the 101st failure is
			// thrown.
			for (var tries = 0; ; tries++)
			{
				try
				{
					new TcpClient("127.0.0.1", port).Dispose();
					return;
				}
				catch (SocketException) when (tries < 100)
				{
					Thread.Sleep(100);
				}
			}
		}

		static int FreePort()
		{
			// Port 0 lets the system pick a free port, which is then released for the caller to
			// bind.
			var listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			var port = ((IPEndPoint)listener.LocalEndpoint).Port;
			listener.Stop();
			return port;
		}

		public static Task<App> Start() => Device.InvokeOnMainThreadAsync(() => new App());

		public static Page CurrentPage(App app) => ((NavigationPage)app.MainPage).CurrentPage;

		// The radial menu's ring as it shows now: "Location:image" for each item, "Back:image" for the back item.
		public static async Task<string[]> Ring(App app) => (await Until(() => Tappables(app))).Select(Shown).ToArray();

		public static async Task Tap(App app, string name)
		{
			// Matches the location before the colon, so "N" does not also pick "Ne".
			var view = (await Until(() => Tappables(app))).First(tappable => Shown(tappable).StartsWith(name + ":"));
			// The menu gives each tappable exactly one recognizer, so the first is the tap.
			await Device.InvokeOnMainThreadAsync(() => view.GestureRecognizers[0].SendTapped(view));
		}

		/// <summary>
		/// Null until a RadialMenuPage is on top and its menu has content, so Until keeps waiting.
		/// </summary>
		static View[] Tappables(App app) => (CurrentPage(app) as RadialMenuPage)?.Descendants().OfType<RadialMenu>().Single().Content?
			.Descendants().OfType<View>().Where(view => view.GestureRecognizers.Count > 0).ToArray();

		/// <summary>
		/// Only the back item is a bare Image; every other tappable must be a RadialMenuItem with a
		/// file image, or the casts throw.
		/// </summary>
		static string Shown(View view) => view is RadialMenuItem item
			? $"{item.Location}:{((FileImageSource)item.Source).File}" : $"Back:{((FileImageSource)((Image)view).Source).File}";

		// Taps the ring's items one after another, then waits for the MainView that the app pushes.
		public static async Task<MainView> Open(App app, params string[] names)
		{
			foreach (var name in names)
				await Tap(app, name);
			return await Until(() => CurrentPage(app) as MainView);
		}

		// Waits until the question page shows these lines: its label texts, then "[button]" or "[button] (disabled)".
		public static async Task Shows(MainView view, params string[] lines)
		{
			Func<string[]> screen = () => view.Detail.Descendants().Select(element => element is Button button
				? $"[{button.Text}]" + (button.IsEnabled ? "" : " (disabled)") : (element as Label)?.Text).Where(line => line != null).ToArray();
			// Not required, so that after a timeout the Assert below reports the screen actually
			// seen.
			await Until(() => screen().SequenceEqual(lines) ? lines : null, false);
			Assert.Equal(lines, await Device.InvokeOnMainThreadAsync(screen));
		}

		public static Task Click(MainView view, string text) =>
			Device.InvokeOnMainThreadAsync(() => view.Detail.Descendants().OfType<Button>().Single(button => button.Text == text).SendClicked());

		// Runs the action and returns the alert that the app shows after it, closed with its button.
		public static async Task<AlertArguments> Alert(Func<Task> action)
		{
			var shown = new TaskCompletionSource<AlertArguments>();
			EventHandler<AlertArguments> alerted = (page, alert) => shown.TrySetResult(alert);
			// AlertRequested is static, so the handler is removed in finally, or later tests would
			// still feed this source.
			Page.AlertRequested += alerted;
			try
			{
				await action();
				var alert = await shown.Task.WaitAsync(TimeSpan.FromSeconds(10));
				// Answers the alert so the code awaiting it can go on.
				alert.Result.SetResult(true);
				return alert;
			}
			finally
			{
				Page.AlertRequested -= alerted;
			}
		}

		// Runs the action with the network down, the proxy pointed at a port that nothing listens on,
		// and returns the alert that the app shows.
		public static async Task<AlertArguments> Offline(Func<Task> action)
		{
			var proxy = (WebProxy)HttpClient.DefaultProxy;
			var online = proxy.Address;
			// A just-freed port that nothing binds, so connects are refused rather than left
			// hanging.
			proxy.Address = new Uri($"http://127.0.0.1:{FreePort()}");
			try
			{
				return await Alert(action);
			}
			finally
			{
				proxy.Address = online;
			}
		}

		// Looks on the UI thread until the probe finds something, for ten seconds at most.
		public static async Task<T> Until<T>(Func<T> probe, bool required = true) where T : class
		{
			// 200 tries with 50 ms pauses make the ten seconds, plus the time each probe takes.
			for (var tries = 0; tries < 200; tries++)
			{
				var found = await Device.InvokeOnMainThreadAsync(probe);
				if (found != null)
					return found;
				await Task.Delay(50);
			}
			Assert.False(required, "Not seen in ten seconds");
			return null;
		}
	}
}
