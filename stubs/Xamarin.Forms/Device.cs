// Stand-in for Xamarin.Forms (not served by NuGet here), written from TechnicalFriend's calls: the
// platform's part. The UI thread, started when first used, runs one work item at a time under a
// SynchronizationContext of its own, so awaits and TaskScheduler.FromCurrentSynchronizationContext()
// come back to it. This host plays the Android platform.
using System;
using System.Collections.Concurrent;
using System.Threading;
using System.Threading.Tasks;

namespace Xamarin.Forms
{
	public static class Device
	{
		static readonly BlockingCollection<Action> work = new BlockingCollection<Action>();

		static Device()
		{
			new Thread(() =>
			{
				SynchronizationContext.SetSynchronizationContext(new UIThreadContext());
				foreach (var item in work.GetConsumingEnumerable())
					item();
			}) { IsBackground = true, Name = "UI" }.Start();
		}

		public static string RuntimePlatform => "Android";

		public static Task<T> InvokeOnMainThreadAsync<T>(Func<T> func)
		{
			var result = new TaskCompletionSource<T>(TaskCreationOptions.RunContinuationsAsynchronously);
			work.Add(() =>
			{
				try
				{
					result.SetResult(func());
				}
				catch (Exception e)
				{
					result.SetException(e);
				}
			});
			return result.Task;
		}

		public static Task InvokeOnMainThreadAsync(Action action) => InvokeOnMainThreadAsync(() =>
		{
			action();
			return true;
		});

		class UIThreadContext : SynchronizationContext
		{
			public override void Post(SendOrPostCallback callback, object state) => work.Add(() => callback(state));
		}
	}

	public static class DependencyService
	{
		// No platform project registers services in this host, so none is found.
		public static T Get<T>() where T : class => null;
	}

	public class Command
	{
		readonly Action<object> execute;

		public Command(Action execute) : this(parameter => execute())
		{
		}

		public Command(Action<object> execute) => this.execute = execute;

		public void Execute(object parameter) => execute(parameter);
	}

	public sealed class Command<T> : Command
	{
		public Command(Action<T> execute) : base(parameter => execute((T)parameter))
		{
		}
	}
}
