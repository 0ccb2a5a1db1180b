/*
 * Template list screen model: it builds an empty Items list in the constructor, and on the first
 * update fills it with 60 text rows in one batch. Its command does nothing and can always run, and
 * its lifecycle overrides only call the base. _anInstanceVariable and _userSettings are stored but
 * not read.
 */
using System;
using System.Linq;
using Fabric.Model.DataObjects;
using Fabric.Services;
using ReactiveUI;

namespace Fabric.ViewModels
{
    public class ExampleListViewModel : BaseViewModel, IListableViewModel<ExampleItem>
    {
        #region Commands / Bindable Properties
        public RelayCommand ExampleCommand { get; private set; }

        private string _exampleProperty;
        public string ExampleProperty
        {
            get { return _exampleProperty; }
            set { this.RaiseAndSetIfChanged(ref _exampleProperty, value); }
        }

        #endregion

        #region Services
        private readonly IUserSettings _userSettings;
        #endregion

        #region Member variables
        private int _anInstanceVariable;
        #endregion

        #region Lifetime

        public ObservableList<ExampleItem> Items { get; set; }

        public ExampleListViewModel(ILocalizationService localizationService, ISessionService sessionService, IUserSettings userSettings) : base(localizationService, sessionService)
        {
            _userSettings = userSettings;
            // The can-execute function returns true, so the command is always enabled.
            ExampleCommand = new RelayCommand(ExampleCommandExecutor, () =>  true);
            // Created here, once, so bindings see the same list instance for the whole lifetime.
            Items = new ObservableList<ExampleItem>();
        }

        #endregion

        #region BaseViewModel

        public override void InitialUpdate()
        {
            base.InitialUpdate();

            Items.BeginUpdate();
            // Range(0, 60) yields 0 through 59, so the rows read "Item 0" to "Item 59".
            var items = Enumerable.Range(0, 60).Select(n => new ExampleItem { Value = $"Item {n}" }).ToList();
            for (var i = 0; i < items.Count; i++)
            {
                // Inserting at index i appends in order inside the single BeginUpdate/CommitUpdate
                // batch.
                Items.Insert(i, items[i]);
            }
            Items.CommitUpdate();
        }

        public override void Bind()
        {
            base.Bind();
        }

        public override void Unbind()
        {
            base.Unbind();
        }

        public override void ScreenDismissed(Screen screen, string extras)
        {
            base.ScreenDismissed(screen, extras);
        }
        #endregion

        private void ExampleCommandExecutor()
        {
        }
    }
}
