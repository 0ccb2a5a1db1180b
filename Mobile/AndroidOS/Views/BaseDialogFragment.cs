/*
 * Hosts a view model in a dialog fragment and ties its life to the fragment's life. OnCreate
 * builds the view model once from the "extras" argument; OnStart and OnStop bind and unbind it.
 * Disposables passed to B live until OnDestroyView disposes them.
 */
using System;
using System.Collections.Generic;
using System.Reactive.Disposables;
using Android.OS;
using Android.Views;
using DryIoc;
using Fabric.Services;
using Fabric.ViewModels;
using Mobile.Shared;
using ReactiveUI.AndroidSupport;

namespace Mobile.AndroidOS.Views
{
public abstract class BaseDialogFragment<TViewModel> : ReactiveDialogFragment<TViewModel>
    where TViewModel : BaseViewModel
{
    /// <summary>
    /// Created in OnCreate, so B works only after OnCreate has run.
    /// </summary>
    private List<IDisposable> _bindings;
    /// <summary>
    /// Kept on the retained instance, so it stays set across configuration changes.
    /// </summary>
    private bool _didInitialUpdate;

    protected abstract View CreateView(
        LayoutInflater inflater,
        ViewGroup container);

    public override void OnCreate(Bundle savedInstanceState)
    {
        base.OnCreate(savedInstanceState);

        _bindings = new List<IDisposable>();

        // Some fragments don't need extras, so fall back on empty extras if nothing was provided.
        var extras = this.Arguments?.GetString("extras") ?? Extras.Empty.ToJson();
        RetainInstance = true;    // Fragment will survive configuration changes
        ViewModel = CreateViewModel(extras);
    }

    private TViewModel CreateViewModel(string extras)
    {
        // Create the new view model.
        var navigationService = Ioc.Container.Resolve<Fabric.Services.INavigationService>();
        ((INavigationService) navigationService).Setup(this);
        var viewModel = Ioc.Container.Resolve<TViewModel>();
        viewModel.Setup(navigationService, extras);
        return viewModel;
    }

    public override View OnCreateView(
        LayoutInflater inflater,
        ViewGroup container,
        Bundle savedInstanceState)
    {
        return CreateView(inflater, container);
    }

    public override void OnDestroyView()
    {
        base.OnDestroyView();

        // Clearing the list afterwards keeps a later view from disposing these bindings again.
        foreach (var disposable in _bindings)
        {
            disposable.Dispose();
        }

        _bindings.Clear();
    }

    public override void OnStart()
    {
        base.OnStart();

        ViewModel.Bind();
        // Bind runs on every start, but InitialUpdate runs only on the first start of this
        // instance.
        if (!_didInitialUpdate)
        {
            _didInitialUpdate = true;
            ViewModel.InitialUpdate();
        }
    }

    public override void OnStop()
    {
        base.OnStop();

        ViewModel.Unbind();
    }

    protected void B(IDisposable disposable)
    {
        _bindings.Add(disposable);
    }
}
}
