// The start: no phone runtime can be had here, so this host does the platform's part. It starts the UI
// thread, creates App and shows its MainPage, then reads one action a line: a ring location (N, Ne, E,
// Se, S, Sw, W, Nw) or Back taps the radial menu's item, a button's text (Previous, Next, Home) clicks
// that button. After the start and each action it lets the page settle and prints the screen.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using TechnicalFriend;
using Xamarin.Forms;
using Xamarin.Forms.RadialMenu.Models;

var alerts = new List<string>();
Page.AlertRequested += (page, alert) =>
{
	alerts.Add($"Alert: {alert.Title}: {alert.Message} [{alert.Cancel}]");
	alert.Result.SetResult(false);
};
var app = Device.InvokeOnMainThreadAsync(() => new App()).Result;
Show();
for (var action = Console.ReadLine(); action != null; action = Console.ReadLine())
{
	action = action.Trim();
	Console.WriteLine($"> {action}");
	if (!Device.InvokeOnMainThreadAsync(() => Act(action)).Result)
		Console.WriteLine($"Nothing on this screen answers to '{action}'.");
	Show();
}

Page CurrentPage() => ((NavigationPage)app.MainPage).CurrentPage;

// What an element shows, for the elements that the screen prints; a tappable or clickable one is named
// by what the action says to reach it.
string Shown(Element element) => element switch
{
	Page page => $"-- {page.Title ?? page.GetType().Name} --",
	RadialMenuItem item => $"{item.Location}: {((FileImageSource)item.Source).File} {item.Title}".TrimEnd(),
	Image image when image.GestureRecognizers.Count > 0 => $"Back: {((FileImageSource)image.Source).File}",
	Button button => $"[{button.Text}]" + (button.IsEnabled ? "" : " (disabled)"),
	Label label when !string.IsNullOrEmpty(label.Text) => label.Text,
	_ => null
};

bool Act(string action)
{
	var target = CurrentPage().Descendants().OfType<View>().FirstOrDefault(view => Shown(view) is string shown
		&& (shown.StartsWith(action + ":") || shown.StartsWith($"[{action}]")));
	if (target is Button button)
		button.SendClicked();
	else
		target?.GestureRecognizers[0].SendTapped(target);
	return target != null;
}

void Show()
{
	Thread.Sleep(1000);
	Console.WriteLine(Device.InvokeOnMainThreadAsync(() =>
	{
		var lines = new[] { CurrentPage() }.Concat(CurrentPage().Descendants()).Select(Shown).Where(line => line != null).Concat(alerts).ToList();
		alerts.Clear();
		return string.Join(Environment.NewLine, lines) + Environment.NewLine;
	}).Result);
}
