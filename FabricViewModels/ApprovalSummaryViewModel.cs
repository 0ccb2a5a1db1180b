/*
 * Drives a pay-period approval screen. It loads the signed-in employee's current or previous
 * period summary, turns it into rows (a summary row, an optional problems row and a command row
 * that stays last), and approves or unapproves that period. Loads and approval changes go through
 * the data service, and their subscriptions are registered with O so Unbind disposes them.
 * _selectedPayPeriod is the shared state: it decides which period buttons show and which period an
 * approval change targets. When signature is enabled, approving goes to the signature screen
 * first, and the outcome returns through ScreenDismissed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Windows.Input;
using Fabric.Assertions;
using Fabric.Extensions;
using Fabric.Model.DataObjects;
using Fabric.Services;
using Fabric.Services.Interfaces;
using Fabric.ViewModels.Extensions;
using ReactiveUI;

namespace Fabric.ViewModels
{
    /// <summary>
    /// Items is typed as object because it mixes summary, problems and command rows; UpdateApproval
    /// finds the command row by its type.
    /// </summary>
    public class ApprovalSummaryViewModel : BaseViewModel, IListableViewModel<object>
    {
        #region Commands, Properties, and Fields

        public ICommand LoadPreviousPayPeriodCommand { get; }

        public ICommand LoadNextPayPeriodCommand { get; }

        public ICommand NavigateToDetailsCommand { get; }

        public ICommand ChangeApprovalCommand { get; }

        public ICommand TryAgainCommand { get; }

        /// <summary>
        /// Set true by the first UpdateWithSummary; until then Refresh puts a placeholder row in
        /// the list while loading.
        /// </summary>
        private bool _isInitialized;
        public bool IsInitialized
        {
            get { return _isInitialized; }
            set { this.RaiseAndSetIfChanged(ref _isInitialized, value); }
        }

        private bool _isLoading;
        public bool IsLoading
        {
            get { return _isLoading; }
            set { this.RaiseAndSetIfChanged(ref _isLoading, value); }
        }

        private bool _isPrevPayPeriodButtonVisible;
        public bool IsPrevPayPeriodButtonVisible
        {
            get { return _isPrevPayPeriodButtonVisible; }
            set { this.RaiseAndSetIfChanged(ref _isPrevPayPeriodButtonVisible, value); }
        }

        private string _dateText;
        public string DateText
        {
            get { return _dateText; }
            set { this.RaiseAndSetIfChanged(ref _dateText, value); }
        }

        private bool _isNextPayPeriodButtonVisible;
        public bool IsNextPayPeriodButtonVisible
        {
            get { return _isNextPayPeriodButtonVisible; }
            set { this.RaiseAndSetIfChanged(ref _isNextPayPeriodButtonVisible, value); }
        }

        private string _approvalStatusText;
        public string ApprovalStatusText
        {
            get { return _approvalStatusText; }
            set { this.RaiseAndSetIfChanged(ref _approvalStatusText, value); }
        }

        /// <summary>
        /// ChangeApproval and both command item factories read this backing field rather than the
        /// property; UpdateWithApprovalAvailability keeps it current through the setter.
        /// </summary>
        private bool _isApproved;
        public bool IsApproved
        {
            get { return _isApproved; }
            set { this.RaiseAndSetIfChanged(ref _isApproved, value); }
        }

        private bool _isOffline;
        public bool IsOffline
        {
            get { return _isOffline; }
            set { this.RaiseAndSetIfChanged(ref _isOffline, value); }
        }

        private string _offlineText;
        public string OfflineText
        {
            get { return _offlineText; }
            set { this.RaiseAndSetIfChanged(ref _offlineText, value); }
        }

        private string _tryAgainButtonText;
        public string TryAgainButtonText
        {
            get { return _tryAgainButtonText; }
            set { this.RaiseAndSetIfChanged(ref _tryAgainButtonText, value); }
        }

        private readonly IAnalyticsService _analyticsService;
        private readonly IConnectivityService _connectivityService;
        private readonly IDataService _dataService;
        private readonly IDateTimeService _dateTimeService;
        private readonly IDeviceInfoService _deviceInfoService;
        private readonly IUserSettings _userSettings;

        /// <summary>
        /// Rows in order: the summary, the problems row when there are problems, then the command
        /// row.
        /// </summary>
        public ObservableList<object> Items { get; set; }

        /// <summary>
        /// The period the list shows and the one ChangeApproval sends to the server; each load sets
        /// it before its request and restores the old value if the load fails.
        /// </summary>
        private ApprovalPayPeriod _selectedPayPeriod;
        /// <summary>
        /// Whether the shown period's approval may be changed, possibly forced to false by
        /// UpdateWithSummary; ChangeApproval asserts it is true.
        /// </summary>
        private bool _canChangeApproval;
        /// <summary>
        /// Null until the first successful current-period load, and the timing analytics are
        /// skipped while it is null.
        /// </summary>
        private DateTime? _whenInitialLoadFinished;
        /// <summary>
        /// Set by the first details tap and never reset, so the details-timing and
        /// details-not-tapped events stop after that.
        /// </summary>
        private bool _didTapDetails;
        /// <summary>
        /// Set only when an approval request is actually sent, not when the signature screen opens,
        /// and never reset, so the approve timing event logs only before the first sent request.
        /// </summary>
        private bool _didTapApproveOrUnapprove;
        /// <summary>
        /// Read once in the constructor, so later changes to the approvalSignature setting are not
        /// seen by this instance.
        /// </summary>
        private bool _hasSignatureMessage;

        #endregion

        #region Lifetime

        /// <summary>
        /// Only stores services and builds commands and the list; the navigation service and the
        /// subscription list used by O come later from BaseViewModel.Setup, so no load may start
        /// here.
        /// </summary>
        public ApprovalSummaryViewModel(IAnalyticsService analyticsService, IConnectivityService connectivityService, IDataService dataService, IDateTimeService dateTimeService, IDeviceInfoService deviceInfoService, ILocalizationService localizationService, ISessionService sessionService, IUserSettings userSettings) :
            base(localizationService, sessionService)
        {
            _analyticsService = analyticsService;
            _connectivityService = connectivityService;
            _dataService = dataService;
            _dateTimeService = dateTimeService;
            _deviceInfoService = deviceInfoService;
            _userSettings = userSettings;

            // Initialize bindable strings and commands.

            Title = L("Approvals");
            LoadPreviousPayPeriodCommand = new RelayCommand(LoadPreviousPeriod);
            // The next-period button reloads the current period, the only period after the
            // previous one that this class loads.
            LoadNextPayPeriodCommand = new RelayCommand(LoadCurrentPeriod);
            NavigateToDetailsCommand = new RelayCommand<ApprovalSummaryItem>(NavigateToDetails);
            ChangeApprovalCommand = new RelayCommand<ApprovalCommandItem>(ChangeApproval);
            TryAgainCommand = new RelayCommand(Refresh);
            OfflineText = L("Your device needs to be online to approve. Please try again when you have an Internet connection.");
            TryAgainButtonText = L("Try Again");
            // Only the exact value "message" switches unapproved periods to the message command
            // row.
            _hasSignatureMessage = _userSettings.GetString("approvalSignature", null) == "message";

            // Observable lists need to be created here in the constructor so that they are not created
            // during an update; if an update happens to null out the item list then the table/collection
            // view will crash.

            Items = new ObservableList<object>();
        }

        #endregion

        #region BaseViewModel

        /// <summary>
        /// Starts the first load; when offline, Refresh only sets IsOffline and the Try Again
        /// command repeats it later.
        /// </summary>
        public override void InitialUpdate()
        {
            base.InitialUpdate();
            Refresh();
        }

        public override void Bind()
        {
            base.Bind();

            // Records the screen being shown each time it binds.
            _analyticsService.Show(AnalyticsService.Feature.ApprovalSummary);
        }

        public override void Unbind()
        {
            base.Unbind();
        }

        /// <summary>
        /// The signature screen returns the approval outcome in its dismissal extras; both flags
        /// must be present, and a dismissal without them leaves the rows as they were.
        /// </summary>
        public override void ScreenDismissed(Screen screen, string extras)
        {
            base.ScreenDismissed(screen, extras);

            if (screen == Screen.ApprovalSignature)
            {
                var e = new Extras(extras);

                if (e.HasExtra("CanChangeApproval") && e.HasExtra("IsApproved"))
                {
                    var canChangeApproval = e.GetBool("CanChangeApproval");
                    var isApproved = e.GetBool("IsApproved");
                    UpdateApproval(canChangeApproval, isApproved);
                }
            }
        }

        #endregion

        #region Internal (View)

        /// <summary>
        /// Shared by the initial update and Try Again. Offline, it loads nothing and leaves the
        /// rows untouched.
        /// </summary>
        private void Refresh()
        {
            IsOffline = !_connectivityService.HasConnectivity;

            if (IsOffline)
            {
                return;
            }

            // IsInitialized becomes true only in UpdateWithSummary, so the placeholder appears
            // just before the first real summary.
            if (!IsInitialized)
            {
                UpdateWithPlaceholder();
            }

            LoadCurrentPeriod();
        }

        /// <summary>
        /// Toggles approval for _selectedPayPeriod by asking the server for the opposite of
        /// _isApproved; the server's answer then goes through UpdateApproval.
        /// </summary>
        private void ChangeApproval(ApprovalCommandItem arg)
        {
            // The command row is expected to be enabled only when _canChangeApproval is true.
            Assert.IsTrue(_canChangeApproval);

            if (_isApproved)
            {
                _analyticsService.Tap(AnalyticsService.Feature.ApprovalSummary, AnalyticsService.Property.UnapproveButton);
            }
            else
            {
                _analyticsService.Tap(AnalyticsService.Feature.ApprovalSummary, AnalyticsService.Property.ApproveButton);

                if (!_didTapDetails)
                {
                    _analyticsService.Custom(AnalyticsService.Feature.ApprovalSummary, AnalyticsService.Property.ApproveButton, AnalyticsService.Value.DetailsNotTapped);
                }

                // Example thresholds: 3.2 s logs LessThanFiveSeconds, exactly 5 s or 30 s logs
                // FiveToThirtySeconds, and 30.5 s logs GreaterThanThirtySeconds.
                if (!_didTapApproveOrUnapprove && _whenInitialLoadFinished != null)
                {
                    var secondsSinceLoad = (_dateTimeService.Now - _whenInitialLoadFinished.Value).TotalSeconds;
                    AnalyticsService.Value v;

                    if (secondsSinceLoad < 5)
                    {
                        v = AnalyticsService.Value.LessThanFiveSeconds;
                    }
                    else if (secondsSinceLoad <= 30)
                    {
                        v = AnalyticsService.Value.FiveToThirtySeconds;
                    }
                    else
                    {
                        v = AnalyticsService.Value.GreaterThanThirtySeconds;
                    }

                    _analyticsService.Custom(AnalyticsService.Feature.ApprovalSummary, AnalyticsService.Property.ApproveButton, v);
                }
            }

            //---------------------------------------------------------------
            //  Check if signature is enabled.
            //---------------------------------------------------------------

            var approvalSignature = _userSettings.GetString("approvalSignature", null);

            // Only approving goes through the signature screen; unapproving is always sent
            // directly. This path returns before _didTapApproveOrUnapprove is set, so the next tap
            // can log the timing event again.
            if ((approvalSignature == "signature" || approvalSignature == "both") && !_isApproved)
            {
                var extras = new Extras();
                // The period is passed as a string so the signature screen can approve the same
                // period.
                extras.Put("selectedPayPeriod", _selectedPayPeriod.ToString());
                _navigationService.Present(Id, Screen.ApprovalSignature, extras);
                return;
            }

            //---------------------------------------------------------------

            _didTapApproveOrUnapprove = true;
            // The error and no-argument callbacks below both hide this overlay again.
            IsBusyVisible = true;
            
            // Guid.Empty is sent when no employee guid is stored.
            var authenticatedEmployeeGuid = _userSettings.GetGuid("employeeGuid", Guid.Empty);
            // Every platform other than iOS is reported as "Android".
            var platform = _deviceInfoService.Platform == DevicePlatform.iOS ? "iPhone" : "Android";
            // The first callback gets the server result, the second an exception, and the third
            // takes no arguments; registering with O lets Unbind dispose a pending request.
            O(_dataService.Approval
                          .ChangeApproval(authenticatedEmployeeGuid, _selectedPayPeriod, !_isApproved, platform, null, null)
                          .Execute(
                (result) =>
            {
                // Uses only the first element; an empty result makes First throw.
                var first = result.First();
                UpdateApproval(first.CanChangeApproval, first.IsApproved);
            },
                (e) =>
            {
                if (e is ServiceException)
                {
                    // _isApproved still holds the old state here, because it only changes on
                    // success, so the message names the change that failed.
                    var str = _connectivityService.HasConnectivity ? (_isApproved ? L("Unable to unapprove") : L("Unable to approve")) : L("Internet not available.");
                    _navigationService.ShowSnackbar(str);
                }

                IsBusyVisible = false;
                HasBusyOperationFailed = true;
            },
                () =>
            {
                IsBusyVisible = false;
            }
            ));
        }

        /// <summary>
        /// Applies an approval state from a successful change or a signature screen dismissal. The
        /// status fields are updated first because the command item factories read them, and then
        /// the command row is swapped.
        /// </summary>
        private void UpdateApproval(bool canChangeApproval, bool isApproved)
        {
            UpdateWithApprovalAvailability(isApproved, canChangeApproval);

            ApprovalCommandItem item;
            if (!isApproved && _hasSignatureMessage)
                item = CreateMessageCommandItem();
            else
                item = CreateCommandItem();

            Items.BeginUpdate();
            // Replaces the single command row, which stays the last row. This relies on Items
            // already holding a command row, so it assumes UpdateWithSummary has run.
            Items.Delete(Items.First(x => x is ApprovalCommandItem));
            // Inserting at Count appends, so the new command row stays last.
            Items.Insert(Items.Count, item);
            Items.CommitUpdate();
        }

        /// <summary>
        /// Opens the detail screen using the dates and employee id of the PayPeriodSummary the
        /// summary row carries.
        /// </summary>
        private void NavigateToDetails(ApprovalSummaryItem arg)
        {
            _analyticsService.Tap(AnalyticsService.Feature.ApprovalSummary, AnalyticsService.Property.DetailsButton);

            // Only the first details tap after the first load can log the under-five-seconds
            // event.
            if (!_didTapDetails && _whenInitialLoadFinished != null)
            {
                var secondsSinceLoad = (_dateTimeService.Now - _whenInitialLoadFinished.Value).TotalSeconds;

                if (secondsSinceLoad < 5)
                {
                    _analyticsService.Custom(AnalyticsService.Feature.ApprovalSummary, AnalyticsService.Property.DetailsButton, AnalyticsService.Value.LessThanFiveSeconds);
                }
            }

            _didTapDetails = true;

            //-----------------------------------------------------------

            var extras = new Extras();

            extras.Put("StartDateArg", arg.Item.StartDate);
            extras.Put("EndDateArg", arg.Item.StopDate);
            extras.Put("EmployeeIdArg", arg.Item.Employee.Id);

            _navigationService.Present(Id, Screen.ApprovalDetail, extras);
        }

        #endregion

        #region Internal

        /// <summary>
        /// _selectedPayPeriod is set before the request because UpdateWithSummary reads it to
        /// choose button visibility; the old value is kept so a failed load can restore it.
        /// </summary>
        private void LoadCurrentPeriod()
        {
            var shownPayPeriod = _selectedPayPeriod;
            _selectedPayPeriod = ApprovalPayPeriod.Current;
            IsLoading = true;

            var authenticatedEmployeeGuid = _userSettings.GetGuid("employeeGuid", Guid.Empty);

            // On success, the first summary replaces all rows, with the details button enabled.
            O(_dataService.Approval
                          .CurrentPayPeriodSummary(authenticatedEmployeeGuid)
                          .Execute(
                (summary) =>
            {
                // Update the view.
                UpdateWithSummary(summary.First(), true);

                // Track the timestamp of the first load if it hasn't been recorded yet.
                if (_whenInitialLoadFinished == null)
                {
                    // Only current-period loads record this timestamp; LoadPreviousPeriod never
                    // does.
                    _whenInitialLoadFinished = _dateTimeService.Now;
                }
            },
                (e) =>
            {
                if (e is ServiceException)
                {
                    var str = _connectivityService.HasConnectivity ? L("There was a problem, try again.") : L("Internet not available.");
                    _navigationService.ShowSnackbar(str);
                }

                // The period shown before stays shown, and stays the one that approving changes.
                _selectedPayPeriod = shownPayPeriod;
                HasBusyOperationFailed = true;
                IsLoading = false;
            },
                () =>
            {
                // Restates the Current-period button visibility that UpdateWithSummary already
                // set.
                IsPrevPayPeriodButtonVisible = true;
                IsNextPayPeriodButtonVisible = false;
                IsLoading = false;
            }
            ));
        }

        /// <summary>
        /// Same pattern as LoadCurrentPeriod for the previous period, plus a selector analytics
        /// event; it does not touch the first-load timestamp.
        /// </summary>
        private void LoadPreviousPeriod()
        {
            _analyticsService.Custom(AnalyticsService.Feature.ApprovalSummary, AnalyticsService.Property.PayPeriodSelector, AnalyticsService.Value.CurrentToPrevious);

            var shownPayPeriod = _selectedPayPeriod;
            _selectedPayPeriod = ApprovalPayPeriod.Previous;
            IsLoading = true;

            var authenticatedEmployeeGuid = _userSettings.GetGuid("employeeGuid", Guid.Empty);

            O(_dataService.Approval
                          .PreviousPayPeriodSummary(authenticatedEmployeeGuid)
                          .Execute(
                (summary) =>
            {
                // Update the view.
                UpdateWithSummary(summary.First(), true);
            },
                (e) =>
            {
                if (e is ServiceException)
                {
                    var str = _connectivityService.HasConnectivity ? L("There was a problem, try again.") : L("Internet not available.");
                    _navigationService.ShowSnackbar(str);
                }

                // The period shown before stays shown, and stays the one that approving changes.
                _selectedPayPeriod = shownPayPeriod;
                HasBusyOperationFailed = true;
                IsLoading = false;
            },
                () =>
            {
                // Previous period shown, so only the button back to the current period is visible.
                IsPrevPayPeriodButtonVisible = false;
                IsNextPayPeriodButtonVisible = true;
                IsLoading = false;
            }
            ));
        }

        /// <summary>
        /// Replaces all rows with one zero-hour, unapproved, unchangeable summary row with details
        /// disabled; no command row is added.
        /// </summary>
        public void UpdateWithPlaceholder()
        {
            //-------------------------------------------------------
            //  Compute placeholder pay period dates.
            //-------------------------------------------------------

            var today = default(DateTime);

            // today is default(DateTime), 1 January of year 1, a Monday (DayOfWeek 1), so the
            // start offset is (1 - 1 + 7) % 7 = 0 and the stop offset is (1 - 5 + 7) % 7 = 3. The
            // + 7 keeps the operand non-negative, so for a Sunday (0) the start offset would be (0
            // - 1 + 7) % 7 = 6.
            var startDate = today.AddDays(((int)today.DayOfWeek - 1 + 7) % 7);
            var stopDate = today.AddDays(((int)today.DayOfWeek - 5 + 7) % 7);

            var summary = new PayPeriodSummary
            {
                IsApproved = false,
                CanChangeApproval = false,
                StartDate = startDate,
                StopDate = stopDate,

                Reg = 0,
                OT1 = 0,
                OT2 = 0,
                Problems = new List<TimeRecordProblem>()
            };

            var summaryItem = CreateSummaryItem(summary, false);
            // Clear runs outside the Begin/Commit batch, just as it does in UpdateWithSummary.
            Items.Clear();
            Items.BeginUpdate();
            Items.Insert(0, summaryItem);
            Items.CommitUpdate();
        }

        /// <summary>
        /// Rebuilds everything from a server summary in this order: the approval permission check,
        /// date text, button visibility, approval flags, then two or three rows. It changes
        /// summary.CanChangeApproval in place, and the summary row keeps that same object.
        /// </summary>
        public void UpdateWithSummary(PayPeriodSummary summary, bool detailsButtonEnabled)
        {
            // If the timecard has problems, ensure that the employee doesn't have permission to change approval unless
            // they have permssion to approval time cards with problems. This is just a check in case we accidentally gave
            // them approval but didn't match the permission during sync, which is really bad.
            
            if (summary.CanChangeApproval && summary.Problems.Any() && (_userSettings.GetLong("employeePermissions", 0L) & (1L << 28)) == 0L)
            {
                summary.CanChangeApproval = false;
            }

            IsInitialized = true;
            var cultureInfo = _localizationService.GetCultureForUser();
            // Each date uses "MMM d" in the user's culture, for example "Mar 3" in en-US.
            DateText = L("{0} – {1}", summary.StartDate.ToString("MMM d", cultureInfo), summary.StopDate.ToString("MMM d", cultureInfo));

            if (_selectedPayPeriod == ApprovalPayPeriod.Current)
            {
                IsPrevPayPeriodButtonVisible = true;
                IsNextPayPeriodButtonVisible = false;
            }
            else
            {
                IsPrevPayPeriodButtonVisible = false;
                IsNextPayPeriodButtonVisible = true;
            }

            // This must come before the command item is built, because the factories read
            // _isApproved and _canChangeApproval.
            UpdateWithApprovalAvailability(summary.IsApproved, summary.CanChangeApproval);

            var summaryItem = CreateSummaryItem(summary, detailsButtonEnabled);
            var problemsItem = CreateProblemsItem(summary.Problems);

            ApprovalCommandItem item;
            // IsApproved was just set from the summary, so an unapproved period with the message
            // setting gets the message row.
            if (!IsApproved && _hasSignatureMessage)
                item = CreateMessageCommandItem();
            else
                item = CreateCommandItem();

            Items.Clear();
            Items.BeginUpdate();

            // itemCount is the next free index, so the command row lands at index 1 without
            // problems or at index 2 with them.
            var itemCount = 0;
            Items.Insert(itemCount++, summaryItem);
            if (problemsItem != null) Items.Insert(itemCount++, problemsItem);
            Items.Insert(itemCount++, item);

            Items.CommitUpdate();
        }

        /// <summary>
        /// The only place both approval fields are set; it is called by UpdateWithSummary and
        /// UpdateApproval before they build command rows.
        /// </summary>
        private void UpdateWithApprovalAvailability(bool isApproved, bool canChangeApproval)
        {
            _canChangeApproval = canChangeApproval;
            IsApproved = isApproved;

            if (isApproved)
            {
                ApprovalStatusText = L("Approved");
            }
            else
            {
                ApprovalStatusText = L("Unapproved");
            }
        }

        public ApprovalSummaryItem CreateSummaryItem(PayPeriodSummary summary, bool detailsButtonEnabled)
        {
            // When summary.Employee is null, every name part is null before formatting.
            var employeeName = new Employee
            {
                EmployeeNumber = summary.Employee?.Number,
                EmployeeFirstName = summary.Employee?.FirstName,
                EmployeeMiddleName = summary.Employee?.MiddleName,
                EmployeeLastName = summary.Employee?.LastName,
                EmployeeSuffix = summary.Employee?.Suffix,
            }.FormatName(_userSettings);

            // Labels are localized on each call, and the Details text is upper-cased after
            // localizing.
            var item = new ApprovalSummaryItem
            {
                EmployeeName = employeeName,
                TotalHoursLabel = L("Total"),
                RegularHoursLabel = L("Reg"),
                Overtime1HoursLabel = L("OT1"),
                Overtime2HoursLabel = L("OT2"),
                DetailsButtonText = L("Details").ToUpper(),

                TotalHours = new TimeCardHours(summary.Reg + summary.OT1 + summary.OT2, _localizationService),
                RegularHours = new TimeCardHours(summary.Reg, _localizationService),
                Overtime1Hours = new TimeCardHours(summary.OT1, _localizationService),
                Overtime2Hours = new TimeCardHours(summary.OT2, _localizationService),
                Item = summary,

                DetailsButtonEnabled = detailsButtonEnabled,
            };

            return item;
        }

        /// <summary>
        /// Returns null for a null or empty list, and UpdateWithSummary then leaves the problems
        /// row out.
        /// </summary>
        public ApprovalProblemsItem CreateProblemsItem(IList<TimeRecordProblem> problems)
        {
            if (problems != null && problems.Any())
            {
                return new ApprovalProblemsItem
                {
                    Heading = L("Time Card Problems"),
                    Problems = ConvertTimeCardProblems(problems),
                };
            }

            return null;
        }

        /// <summary>
        /// Produces one or more lines per problem, in time order, each prefixed with the problem's
        /// date ("ddd MMM d") and short time ("t").
        /// </summary>
        private List<string> ConvertTimeCardProblems(IList<TimeRecordProblem> problems)
        {
            var strings = new List<string>();

            foreach (var problem in problems.OrderBy(x => x.TimeRecordTime))
            {
                var cultureInfo = _localizationService.GetCultureForUser();
                var time = problem.TimeRecordTime.ToString("ddd MMM d", cultureInfo) + " " + problem.TimeRecordTime.ToString("t", cultureInfo);

                // Unknown takes precedence: that problem yields only "Problem with Punch" and none
                // of the other lines.
                if (problem.Errors.Contains(TimeRecordError.Unknown))
                {
                    strings.Add(time + " " + L("Problem with Punch"));
                }
                else
                {
                    // A missing in-punch hides the cost-code and location lines, but the
                    // missing-out and overlap lines still follow. For example, MissingStartTime,
                    // MissingCostCode and OverlappingTime yield "Missing In Punch" then
                    // "Overlapping Time".
                    if (problem.Errors.Contains(TimeRecordError.MissingStartTime))
                    {
                        strings.Add(time + " " + L("Missing In Punch"));
                    }
                    else
                    {
                        if (problem.Errors.Contains(TimeRecordError.MissingCostCode))
                        {
                            strings.Add(time + " " + L("Missing Cost Code"));
                        }

                        if (problem.Errors.Contains(TimeRecordError.MissingLocation))
                        {
                            strings.Add(time + " " + L("Missing Location"));
                        }
                    }

                    if (problem.Errors.Contains(TimeRecordError.MissingStopTime))
                    {
                        strings.Add(time + " " + L("Missing Out Punch"));
                    }

                    if (problem.Errors.Contains(TimeRecordError.OverlappingTime))
                    {
                        strings.Add(time + " " + L("Overlapping Time"));
                    }
                }
            }

            return strings;
        }

        /// <summary>
        /// Builds the plain command row from the fields UpdateWithApprovalAvailability last set.
        /// </summary>
        public ApprovalCommandItem CreateCommandItem()
        {
            return new ApprovalCommandItem
            {
                IsApproved = _isApproved,
                ButtonText = _isApproved ? L("Unapprove") : L("Approve"),
                CanChangeApproval = _canChangeApproval,
            };
        }

        /// <summary>
        /// Uses the English message unless the employee language is Spanish or French and that
        /// translation is not blank; otherwise it falls back to English, which is null when unset.
        /// </summary>
        public ApprovalMessageCommandItem CreateMessageCommandItem()
        {
            var message = _userSettings.GetString("approvalMessageEn", null);
            var siteLanguage = _userSettings.GetInt("employeeLanguage", 0);
            var messageEs = _userSettings.GetString("approvalMessageEs", null);
            var messageFr = _userSettings.GetString("approvalMessageFr", null);

            if (siteLanguage == (int)LocalizationConstants.Language.SPANISH && !string.IsNullOrWhiteSpace(messageEs))
                message = messageEs;
            else if (siteLanguage == (int)LocalizationConstants.Language.FRENCH && !string.IsNullOrWhiteSpace(messageFr))
                message = messageFr;

            return new ApprovalMessageCommandItem
            {
                Message = message,
                IsApproved = _isApproved,
                ButtonText = _isApproved ? L("Unapprove") : L("Approve"),
                CanChangeApproval = _canChangeApproval,
            };
        }

        #endregion
    }
}
