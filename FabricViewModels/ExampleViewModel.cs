/*
 * Template screen model with no list: it stores user settings, exposes an always-enabled command
 * that does nothing and a bindable text property, and its lifecycle overrides only call the base.
 * _anInstanceVariable is declared but never used.
 */
using Fabric.Model.DataObjects;
using Fabric.Services;
using ReactiveUI;

namespace Fabric.ViewModels
{
    public class ExampleViewModel : BaseViewModel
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
        public ExampleViewModel(ILocalizationService localizationService, ISessionService sessionService, IUserSettings userSettings) : base(localizationService, sessionService)
        {
            _userSettings = userSettings;
            // The can-execute function always returns true, so bound controls stay enabled.
            ExampleCommand = new RelayCommand(ExampleCommandExecutor, () =>  true);
        }
        #endregion

        #region BaseViewModel

        public override void InitialUpdate()
        {
            base.InitialUpdate();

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
