/*
 * Gives view models a bindable base with busy and title state. Through SetProperty, a change
 * notification is raised only when a value actually differs.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using TechnicalFriend.Models;
using TechnicalFriend.Services;
using Xamarin.Forms;

namespace TechnicalFriend.ViewModels
{
    public class BaseViewModel : BindableObject
    {
        /// <summary>
        /// This is resolved on every access: a registered IDataStore is used if DependencyService
        /// returns one, otherwise a new MockDataStore is built each time.
        /// </summary>
        public IDataStore<HomeMenuItem> DataStore => DependencyService.Get<IDataStore<HomeMenuItem>>() ?? new MockDataStore();

		bool isBusy = false;
		public bool IsBusy
		{
			get { return isBusy; }
			set { SetProperty(ref isBusy, value); }
		}

		string title = string.Empty;
		public string Title
		{
			get { return title; }
			set { SetProperty(ref title, value); }
		}

		protected bool SetProperty<T>(ref T backingStore, T value,
			[CallerMemberName]string propertyName = "",
			Action onChanged = null)
		{
			if (EqualityComparer<T>.Default.Equals(backingStore, value))
				return false;

			backingStore = value;
			onChanged?.Invoke();
			OnPropertyChanged(propertyName);
			return true;
		}

	}
}
