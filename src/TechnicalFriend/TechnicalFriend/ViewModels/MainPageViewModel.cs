/*
 * Backs a quiz page that shows one question at a time for a given topic from the TechiFriend web
 * API. The constructor stores the topic and title and starts fetching the question at currentIndex
 * without awaiting it, so the page gets its first question some time after construction. The next
 * and previous commands move currentIndex by one, fetch that question, and undo the move if the
 * fetch fails. Successful responses are numbered with QuestionIndex and set IsNext, and
 * EnableDesableButton derives IsPrevious from currentIndex. IsBusy serialises all fetches: a
 * command issued while one is running is dropped, not queued.
 */
using System;
using System.Threading.Tasks;
using TechnicalFriend.Models;
using TechnicalFriend.Views;
using Xamarin.Forms;

namespace TechnicalFriend.ViewModels
{
    public class MainPageViewModel : BaseViewModel
    {
        QuestionModel _question;
        int _questionIndex;
        bool _isPrevious;
        bool _isNext;
        /// <summary>
        /// Server-side question index, starting at 0; QuestionIndex is the visible one-based
        /// counter that tracks it, e.g. currentIndex 4 shows as question 5.
        /// </summary>
        public int currentIndex;

        #region Property

        public QuestionModel Question
        {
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

        #endregion Property

        #region Constructor
        public MainPageViewModel(string topic, string title)
        {
            Title = title;
            Topic = topic;
            // Starts at 1 to pair with currentIndex 0 for the first fetch.
            QuestionIndex = 1;
            _previousQuestionCommand = _nextQuestionCommand = _goToHomeCommand = null;
            // Not awaited: the constructor returns immediately, and load errors surface only
            // through the alert in the continuation.
            GetQuestionsAsync();
        }
        #endregion Constructor

        #region Method

        async Task GetQuestionsAsync()
		{
			// A second call while a fetch is running returns without doing anything.
			if (IsBusy)
				return;
            IsBusy = true;
            // Stays false until the response says a further question exists, so the next command
            // cannot advance meanwhile.
            IsNext = false;
            try
			{

				// Requests ".../Question/{Topic}/{currentIndex}"; the Topic is used exactly as
				// given, and the continuation runs on the synchronization context captured here,
				// where the alert and property changes happen.
				await ServiceHandler.GetAjaxAsync<QuestionResponse>("http://techifriend.example/api/TechiFriend/Question/" + Topic + "/" + currentIndex)
                                    .ContinueWith(async t =>
                                {
                                    if (t.IsFaulted) {
                                        await Application.Current.MainPage.DisplayAlert("Response Error", t.Exception.Message, "OK" );
                                    } else {
                                        // The number is written into the response object before it
                                        // is assigned, so Question is already numbered when
                                        // stored, e.g. "1) What is LINQ?".
                                        t.Result.Question.Question = $"{QuestionIndex}) {t.Result.Question.Question}";
                                        Question = t.Result.Question;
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
				// Released once the awaited continuation has been started and its task returned,
				// whether the request succeeded or failed.
				IsBusy = false;
			}
		}
        #endregion Method

        #region Command 
        Command _previousQuestionCommand;
        Command _nextQuestionCommand;
        Command _goToHomeCommand;

        /// <summary>
        /// Returns the backing field when set; otherwise wraps ExecuteNextQuestionCommandAsync in a
        /// fresh Command.
        /// </summary>
        public Command NextQuestionCommand => _nextQuestionCommand ??
                                               new Command(async () => await ExecuteNextQuestionCommandAsync());

        public Command PreviousQuestionCommand => _previousQuestionCommand ??
                                                   new Command(async () => await ExecutePreviousQuestionCommand());

        public Command GoToHomeCommand => _goToHomeCommand ??
                                           new Command(() => ExecuteGoToHomeCommand());

        void ExecuteGoToHomeCommand()
        {
            // Assigning a new root page replaces the whole navigation stack with the radial menu.
            Application.Current.MainPage = new NavigationPage(new RadialMenuPage());
        }

        async Task ExecutePreviousQuestionCommand()
        {
            // IsPrevious is false whenever currentIndex is 0 or less, so this returns on the first
            // question.
            if (!IsPrevious) return;

            if (IsBusy)
                return;

            IsBusy = true;
            // Decremented first because the URL is built from currentIndex; a failed response
            // increments it back, leaving position and display unchanged.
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
                                            // Only reached on success, so the visible number falls
                                            // by one together with the server index.
                                            QuestionIndex -= 1;

                                            t.Result.Question.Question = $"{QuestionIndex}) {t.Result.Question.Question}";
                                            Question = t.Result.Question;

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
            // IsNext reflects the most recent successful response, so this returns once the server
            // reports no further question.
            if (!IsNext) return;

            if (IsBusy)
                return;

            IsBusy = true;
            // Incremented first so the request targets the following question; the failure branch
            // below decrements it again, e.g. 3 becomes 4 and returns to 3 if the call faults.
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

                                            t.Result.Question.Question = $"{QuestionIndex}) {t.Result.Question.Question}";
                                            Question = t.Result.Question;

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
        /// Recomputes IsPrevious inside Task.Run: currentIndex 0 gives false and any positive index
        /// gives true, enabling the back command after the first successful next step.
        /// </summary>
        async Task EnableDesableButton()
        {
            await Task.Run(() => {
                if (currentIndex <= 0) IsPrevious = false;
                else IsPrevious = true;
            });
        }

        #endregion Command
    }
}
