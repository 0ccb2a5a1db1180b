/*
 * Lists every stored collection session, newest first, and opens the detail screen for a tapped
 * item. Update rebuilds the list from the data service. It runs on the initial update and again
 * whenever a synchronizer completion notification arrives between Bind and Unbind, so the sent and
 * unsent icons stay current. Each item carries its session id, which ShowItem forwards to the
 * detail screen under sessionId.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fabric.Model.DataObjects;
using Fabric.Services;
using ReactiveUI;

namespace Fabric.ViewModels
{
    /// <summary>
    /// One display row per session. Id holds the session id that ShowItem forwards to the detail
    /// screen.
    /// </summary>
    public class CollectionListItem
    {
        #region Constructors

        /// <summary>
        /// The parameterless form is what Update uses, together with an object initializer.
        /// </summary>
        public CollectionListItem()
        {
        }

        public CollectionListItem(Guid id, string imageName, string title, string subtitle)
        {
            Id = id;
            ImageName = imageName;
            Title = title;
            Subtitle = subtitle;
        }

        #endregion

        #region Properties

        public Guid Id { get; set; }
        public string ImageName { get; set; }
        public string Title { get; set; }
        public string Subtitle { get; set; }

        #endregion
    }

    public class CollectionListViewModel : BaseViewModel, IListableViewModel<CollectionListItem>
    {
        #region ICommands

        public RelayCommand<CollectionListItem> ShowItemCommand { get; private set; }

        #endregion

        #region Constructors

        public CollectionListViewModel(IAnalyticsService analyticsService, IDataService dataService, ILocalizationService localizationService, INotificationService notificationService, ISessionService sessionService) : base(localizationService, sessionService)
        {
            _analyticsService = analyticsService;
            _dataService = dataService;
            _notificationService = notificationService;

            _items = new ObservableList<CollectionListItem>();
            ShowItemCommand = new RelayCommand<CollectionListItem>(ShowItem);

            // Bootstrap view with values
            EmptyMessage = L("No collections");
        }

        #endregion

        #region Bindings

        ObservableList<CollectionListItem> _items;
        public ObservableList<CollectionListItem> Items
        {
            get
            {
                return _items;
            }

            set
            {
                this.RaiseAndSetIfChanged(ref _items, value);
            }
        }

        bool _isItemsListVisible;
        public bool IsItemsListEmpty
        {
            get
            {
                return _isItemsListVisible;
            }

            set
            {
                this.RaiseAndSetIfChanged(ref _isItemsListVisible, value);
            }
        }

        string _emptyMessage;
        public string EmptyMessage
        {
            get
            {
                return _emptyMessage;
            }

            set
            {
                this.RaiseAndSetIfChanged(ref _emptyMessage, value);
            }
        }

        #endregion

        #region Fields, et al

        readonly IAnalyticsService _analyticsService;
        readonly IDataService _dataService;

        readonly INotificationService _notificationService;
        /// <summary>
        /// Handle returned by Subscribe in Bind and released in Unbind.
        /// </summary>
        Guid _token;

        #endregion

        #region IUI

        public override void Bind()
        {
            base.Bind();
            _analyticsService.Show(AnalyticsService.Feature.CollectionList);
            // Each completed synchronization rebuilds the whole list so that sent states refresh.
            _token = _notificationService.Subscribe("com.mitato.mobile.net.Synchronizer.COMPLETE", data =>
            {
                Update();
            });
        }

        public override void Unbind()
        {
            base.Unbind();
            _notificationService.Unsubscribe(_token);
        }

        public override void InitialUpdate()
        {
            base.InitialUpdate();
            Update();
        }

        /// <summary>
        /// Reads every session on each call, with one clock lookup per session, so the cost grows
        /// with the number of stored collections.
        /// </summary>
        public override void Update()
        {
            base.Update();
            var newItems = new List<CollectionListItem>();

            foreach (Session session in _dataService.Session.Get().OrderByDescending(x => x.Timestamp))
            {
                string title = session.Serial;
                // A clock saved for this serial and time adds its location name as "Location
                // (serial)"; otherwise the bare serial is the title.
                Fabric.Model.DataObjects.JobClock jobClock = _dataService.JobClock.Get(session.Serial, session.Timestamp);
                if (jobClock != null)
                {
                    title = $"{jobClock.LocationName} ({session.Serial})";
                }

                string subtitle = string.Empty;
                // Only Keytab records are counted. For example, one keytab record gives "1 time
                // record, <time>", while zero takes the plural form.
                int recordCount = session.Records.Count(x => x.Type == RecordType.Keytab);
                if (recordCount == 1)
                {
                    // ex: 1 time record, 10/02/2015 12:00:00 AM
                    subtitle = L("1 time record, {0}", _localizationService.PreciseTimeWithDate(session.Timestamp));
                }
                else
                {
                    // ex: 5 time records, 10/02/2015 12:00:00 AM
                    subtitle = L("{0} time records, {1}", recordCount, _localizationService.PreciseTimeWithDate(session.Timestamp));
                }

                // The icon name depends only on whether the session has been sent.
                CollectionListItem item = new CollectionListItem
                {
                    Id = session.Id,
                    ImageName = session.IsSent ? "ic_jobclockreader_list_sent" : "ic_jobclockreader_list_unsent",
                    Title = title,
                    Subtitle = subtitle
                };

                newItems.Add(item);
            }

            Items.BeginUpdate();
            Items.Set(newItems);
            Items.CommitUpdate();
            // Set after the list is replaced, so it reflects the new contents.
            IsItemsListEmpty = !newItems.Any();
        }

        #endregion

        #region Commands

        /// <summary>
        /// item.Id is the session id, which CollectionDetailViewModel reads back from sessionId.
        /// </summary>
        void ShowItem(CollectionListItem item)
        {
            _analyticsService.Tap(AnalyticsService.Feature.CollectionList, AnalyticsService.Property.CollectionItem);
            _navigationService.Present(Id, Screen.CollectionDetail, Extras.Create("sessionId", item.Id));
        }

        #endregion
    }
}
