/*
 * Common base for screen view models: it holds bindable title and busy state, localization and
 * navigation access, and a list of subscriptions. The constructor only takes services; Setup must
 * run afterwards to supply navigation, the launch extras, the subscription list, a fresh Id and
 * the Screen value. O, Dismiss and every navigation call depend on Setup having run. Subclasses
 * register subscriptions with O, and Unbind disposes them.
 */
using System;
using System.Collections.Generic;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using Fabric.Assertions;
using Fabric.Services;
using ReactiveUI;

namespace Fabric.ViewModels
{
    public class BaseViewModel : ReactiveObject, IViewModel
    {
        #region Properties and Fields

        private string _title;
        private bool _isBusyVisible;
        private string _busyText;
        private bool _hasBusyOperationFailed;

        public RelayCommand DismissCommand { get; private set; }

        /// <summary>
        /// New on each Setup, and passed to navigation calls as this screen's identity.
        /// </summary>
        public Guid Id { get; private set; }

        public Screen Screen { get; private set; }

        protected ILocalizationService _localizationService;
        protected INavigationService _navigationService;
        protected IPersistentCache _persistentCache;
        protected Extras _extras;

        public INavigationService NavigationService
        {
            get { return _navigationService; }
        }

        public string Title
        {
            get { return _title; }
            set { this.RaiseAndSetIfChanged(ref _title, value); }
        }

        public bool IsBusyVisible
        {
            get { return _isBusyVisible; }
            set { this.RaiseAndSetIfChanged(ref _isBusyVisible, value); }
        }

        public string BusyText
        {
            get { return _busyText; }
            set { this.RaiseAndSetIfChanged(ref _busyText, value); }
        }

        public bool HasBusyOperationFailed
        {
            get { return _hasBusyOperationFailed; }
            set { this.RaiseAndSetIfChanged(ref _hasBusyOperationFailed, value); }
        }

        private List<IDisposable> _observables;

        #endregion

        #region Lifetime

        /// <summary>
        /// Both arguments are asserted to be non-null; the extras string is parsed into _extras.
        /// </summary>
        public void Setup(INavigationService navigationService, string extras)
        {
            Assert.IsNotNull(navigationService);
            Assert.IsNotNull(extras);

             _extras = new Extras(extras);
            _navigationService = navigationService;
            _observables = new List<IDisposable>();

            Id = Guid.NewGuid();
            DismissCommand = new RelayCommand(Dismiss);

            // The Screen value comes from the class name with "ViewModel" removed, for example
            // ApprovalSummaryViewModel becomes ApprovalSummary; a name with no matching Screen
            // value throws.
            if (Enum.TryParse(GetType().Name.Replace("ViewModel", string.Empty), out Screen screen))
            {
                Screen = screen;
            }
            else
            {
                throw new Exception("Failed to find Screen enum value for view model " + GetType().Name);
            }
        }

        public BaseViewModel(ILocalizationService localizationService, ISessionService sessionService)
        {
            _localizationService = localizationService;
            // Null when there is no current session.
            _persistentCache = sessionService.CurrentSession?.PersistentCache;
        }

        #endregion

        #region Internal

        /// <summary>
        /// Needs Setup first, because Setup creates the list.
        /// </summary>
        protected void O(IDisposable disposable)
        {
            _observables.Add(disposable);
        }

        public virtual void Bind()
        {
        }

        /// <summary>
        /// Disposes every registered subscription and then empties the list, so O calls after this
        /// start a new set.
        /// </summary>
        public virtual void Unbind()
        {
            foreach (var observable in _observables)
            {
                observable.Dispose();
            }

            _observables.Clear();
        }

        public virtual void InitialUpdate()
        {
        }

        public virtual void Update()
        {
        }

        public virtual void ScreenDismissed(Screen screen, string extras)
        {
        }

        /// <summary>
        /// Passes the format arguments on to Localize, as in L("{0} – {1}", a, b).
        /// </summary>
        protected string L(string str, params object[] args)
        {
            return _localizationService.Localize(str, args);
        }

        protected virtual void Dismiss()
        {
            // DismissCommand, created in Setup, runs this with a "result" extra of "cancel".
            _navigationService.Dismiss(Id, Screen, Extras.Create("result", "cancel"));
        }

        #endregion
    }
}
