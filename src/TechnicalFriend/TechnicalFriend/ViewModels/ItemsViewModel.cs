/*
 * Runs a one-question-at-a-time quiz for a topic against the TechiFriend web API. LoadItemsCommand
 * fetches the question at currentIndex, and the next and previous commands shift currentIndex by
 * one and fetch again. Each fetch awaits the service call and then, on the captured
 * synchronization context, either shows an error alert or stores the returned question. On success
 * it numbers the question text with QuestionIndex and refreshes the IsNext and IsPrevious flags
 * that gate navigation. IsBusy is shared by all three fetch paths, so a command returns early
 * while another fetch is still in progress.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using TechnicalFriend.Models;
using TechnicalFriend.Views;
using Xamarin.Forms;

namespace TechnicalFriend.ViewModels
{
    public class ItemsViewModel : BaseViewModel
    {
        QuestionModel _question;
        int _questionIndex;
        bool _isPrevious;
        bool _isNext;
        /// <summary>
        /// Zero-based position sent to the server, while QuestionIndex is the one-based number
        /// shown to the user; they start at 0 and 1 and are kept one apart by the navigation
        /// commands.
        /// </summary>
        public int currentIndex;

		public QuestionModel Question {
			get => _question;
			set => SetProperty(ref _question, value);
		}

		public int QuestionIndex
		{
			get => _questionIndex;
			set => SetProperty(ref _questionIndex, value);
		}

		public bool IsPrevious
		{
			get => _isPrevious;
			set => SetProperty(ref _isPrevious, value);
		}

		public bool IsNext
		{
			get => _isNext;
			set => SetProperty(ref _isNext, value);
		}

		public string Topic { get; set; }
		public ObservableCollection<Item> Items { get; set; }
        public Command LoadItemsCommand { get; set; }

        Command _previousQuestionCommand;
        Command _nextQuestionCommand;
        Command _goToHomeCommand;
        public ItemsViewModel()
        {
            Title = App.Title;
            QuestionIndex = 1;
            Items = new ObservableCollection<Item>();
            // The topic arrives as the command parameter and is passed straight into the fetch.
            LoadItemsCommand = new Command<string>(async (t) => await ExecuteLoadItemsCommand(t));
		}

        private async Task ExecuteLoadItemsCommand(string topic)
		{
			// Skips the load entirely while any other fetch holds IsBusy, so overlapping requests
			// cannot race on Question and currentIndex.
			if (IsBusy)
				return;

            // Maps topics to the server's path names, e.g. "C++" becomes "C-Plus-Plus" and "C#"
            // becomes "C", while "Java" passes through unchanged; a null topic throws here, before
            // IsBusy is set.
            Topic = topic.Equals("C++") ? "C-Plus-Plus" : topic.Equals("C#") ? "C" : topic;
            IsBusy = true;
            // Cleared up front so the next command stays inert until a successful response reports
            // that another question exists.
            IsNext = false;
            try
			{

				// The request path is topic then index, e.g. ".../Question/C-Plus-Plus/0"; the
				// continuation is scheduled on the caller's synchronization context so the alert
				// and property updates run there.
				await ServiceHandler.GetAjaxAsync<QuestionResponse>("http://techifriend.example/api/TechiFriend/Question/" + Topic + "/" + currentIndex)
                                    .ContinueWith(async t =>
                                {
                                    if (t.IsFaulted) {
                                        await Application.Current.MainPage.DisplayAlert("Response Error", t.Exception.Message, "OK" );
                                    } else {
                                        Question = t.Result.Question;
                                        // Prefixes the display number into the stored question's
                                        // text, e.g. QuestionIndex 1 and "What is a pointer?"
                                        // gives "1) What is a pointer?".
                                        Question.Question = $"{QuestionIndex}) {Question.Question}";
                                        IsNext = t.Result.IsNext;

                                     await EnableDesableButton();
                                    }
                                }, TaskScheduler.FromCurrentSynchronizationContext());
			}
			catch (Exception ex)
			{
				
			}
			finally
			{
				IsBusy = false;
			}
		}

        /// <summary>
        /// Yields the backing field if set, otherwise wraps ExecuteNextQuestionCommandAsync in a
        /// new Command.
        /// </summary>
        public Command NextQuestionCommand => _nextQuestionCommand ??
                                              new Command(async () => await ExecuteNextQuestionCommandAsync());

        public Command PreviousQuestionCommand => _previousQuestionCommand ??
                                   new Command(async () => await ExecutePreviousQuestionCommand());

        public Command GoToHomeCommand => _goToHomeCommand ??
                                          new Command(() => ExecuteGoToHomeCommand());

        void ExecuteGoToHomeCommand()
        {
            // Replacing MainPage discards the current navigation stack and restarts at the radial
            // menu.
            Application.Current.MainPage = new NavigationPage(new RadialMenuPage());
        }

        async Task ExecutePreviousQuestionCommand()
        {
            // IsPrevious comes from EnableDesableButton and is false at index 0, so going back
            // from the first question does nothing.
            if (!IsPrevious) return;

            if (IsBusy)
                return;

            IsBusy = true;
			// Moved before the request so the URL asks for the preceding question; the failure
			// branch below restores it.
			--currentIndex;
            try
			{
				await ServiceHandler.GetAjaxAsync<QuestionResponse>("http://techifriend.example/api/TechiFriend/Question/" + Topic + "/" + currentIndex)
                                    .ContinueWith(async t =>
                                    {
                                        if (t.IsFaulted)
                                        {
                                            ++currentIndex;
                                            await Application.Current.MainPage.DisplayAlert("Response Error", t.Exception.Message, "OK");
                                        }
                                        else
                                        {
                                            // The displayed number only changes after a successful
                                            // fetch, keeping it one above currentIndex.
                                            QuestionIndex -= 1;

                                            Question = t.Result.Question;
                                            Question.Question = $"{QuestionIndex}) {Question.Question}";

                                            IsNext = t.Result.IsNext;

                                            await EnableDesableButton();
                                        }
                                    }, TaskScheduler.FromCurrentSynchronizationContext());
			}
			catch (Exception ex)
			{

			}
			finally
			{
				IsBusy = false;
			}
        }

		async Task ExecuteNextQuestionCommandAsync()
        {
            if (!IsNext) return;

            if (IsBusy)
                return;

            IsBusy = true;
            // Advanced before the request so the URL asks for the following question; on failure
            // it is stepped back so a retry asks for the same index.
            ++currentIndex;
			try
			{
				await ServiceHandler.GetAjaxAsync<QuestionResponse>("http://techifriend.example/api/TechiFriend/Question/" + Topic + "/" + currentIndex)
                                    .ContinueWith(async t =>
                                    {
                                        if (t.IsFaulted)
                                        {
                                            --currentIndex;
                                            await Application.Current.MainPage.DisplayAlert("Response Error", t.Exception.Message, "OK");
                                        }
                                        else
                                        {
                                            QuestionIndex += 1;

                                            Question = t.Result.Question;
                                            Question.Question = $"{QuestionIndex}) {Question.Question}";

                                            IsNext = t.Result.IsNext;

                                           await EnableDesableButton();
                                        }
                                    }, TaskScheduler.FromCurrentSynchronizationContext());
			}
			catch (Exception ex)
			{
				
			}
			finally
			{
				IsBusy = false;
			}
		}

        /// <summary>
        /// Sets IsPrevious from currentIndex on a thread-pool thread: at 0 or below it is false, so
        /// from index 1 a successful back step to 0 disables going back again.
        /// </summary>
        async Task EnableDesableButton()
        {
            await Task.Run(() =>
            {
                if (currentIndex <= 0) IsPrevious = false;
                else IsPrevious = true;
            });
        }

    }
}
