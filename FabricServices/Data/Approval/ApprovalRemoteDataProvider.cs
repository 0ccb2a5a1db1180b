/*
 * Fetches pay-period time card summaries and sends employee approval changes through a
 * Refit-generated HTTP client, then maps the response DTOs into model objects. CurrentSummary and
 * PreviousSummary call TimeCardSummary with a pay period value and pass the raw response to
 * FromSummaryResponseDto. That mapper relies on ParseApprovalAvailability, FromProblemDtoList and
 * FromBits. ChangeApproval posts a request and maps the reply through ToDataObject. Both network
 * calls run inside the base class's WithAuthorization, which hands the lambda its auth value, and
 * read the company id from the current session when the call runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Fabric.Assertions;
using Fabric.Model.DataObjects;
using Fabric.Services.Data.Approval.Dto;
using Fabric.Services.Data.Shared.Dto;
using Fabric.Services.Interfaces;
using Refit;

namespace Fabric.Services.Data.Approval
{   
    public class ApprovalRemoteDataProvider : BaseRemoteDataProvider, IApprovalRemoteDataProvider
    {
        public ApprovalRemoteDataProvider(IApiUrlService apiUrlService, IDateTimeService dateTimeService, ISessionService sessionService) : 
            base(apiUrlService, dateTimeService, sessionService)
        {
        }

        public async Task<PayPeriodSummary> CurrentSummary(Guid userId, Guid employeeId)
        {
            var response = await TimeCardSummary(userId, employeeId, ApprovalPayPeriod.Current);
            return FromSummaryResponseDto(response, ApprovalPayPeriod.Current);
        }

        public async Task<PayPeriodSummary> PreviousSummary(Guid userId, Guid employeeId)
        {
            var response = await TimeCardSummary(userId, employeeId, ApprovalPayPeriod.Previous);
            return FromSummaryResponseDto(response, ApprovalPayPeriod.Previous);
        }

        /// <summary>
        /// Builds a new HttpClient with a logging handler for every call, using the base address
        /// that ResolveUrl returns at that moment. The pay period enum is sent as its integer
        /// value.
        /// </summary>
        public Task<TimeCardSummaryResponseDto> TimeCardSummary(Guid userId, Guid employeeId, ApprovalPayPeriod payPeriod)
        {
            return WithAuthorization(async auth =>
            {
                var api = RestService.For<IApiService>(new HttpClient(new HttpLoggingHandler())
                {
                    BaseAddress = _apiUrlService.ResolveUrl()
                });

                // The company id comes from the session when the request is made, so it reflects
                // whichever session is current at that point, not the one at construction.
                var companyId = _sessionService.CurrentSession.CompanyId;
                return await api.TimeCardSummary(auth, companyId, userId, employeeId, (int)payPeriod);
            });

        }

        public Task<ChangeApproval> ChangeApproval(Guid employeeId, ApprovalPayPeriod payPeriod, bool approve, string deviceType, string signature, string mimetype)
        {
            return WithAuthorization(async auth =>
            {
                var api = RestService.For<IApiService>(new HttpClient(new HttpLoggingHandler())
                {
                    BaseAddress = _apiUrlService.ResolveUrl()
                });

                var companyId = _sessionService.CurrentSession.CompanyId;
                // The approval type is always "Employee", and payPeriodOffset carries the integer
                // value of the chosen pay period.
                var request = new ChangeApprovalRequestDto()
                {
                    approve = approve,
                    approvalType = "Employee",
                    payPeriodOffset = (int)payPeriod,
                    deviceType = deviceType,
                    signature = signature,
                    mimetype = mimetype
                };
                
                // The same employee id fills both id arguments of ApprovePayPeriod.
                var response = await api.ApprovePayPeriod(auth, companyId, employeeId, employeeId, request);
                // Any result string other than exactly "Success" throws ApprovalException, which
                // carries the raw result. On this path ToDataObject therefore only sees successful
                // replies, so its Result is Success.
                if (response.result != "Success")
                {
                    throw new ApprovalException(response.result, "Approve result was \"" + response.result + "\"");
                }
                
                return ToDataObject(response);
            });
        }
        
        public static ChangeApproval ToDataObject(ChangeApprovalResponseDto dto)
        {
            var (isApproved, canChangeApproval) = ParseApprovalAvailability(dto.approvalAvailability);
            
            return new ChangeApproval
            {
                IsApproved = isApproved,
                CanChangeApproval = canChangeApproval,
                Result = ParseChangeApprovalResult(dto.result)
            };
        }
        
        /// <summary>
        /// Maps the four known availability strings to a pair of flags. For example,
        /// "LockedForUnapproval" means approved but not changeable. The match is exact and
        /// case-sensitive. Any other non-null string throws ServiceException, and a null input
        /// fails the assertion first.
        /// </summary>
        public static (bool isApproved, bool canChangeApproval) ParseApprovalAvailability(string availability)
        {
            Assert.IsNotNull(availability);

            switch (availability)
            {
                case "Approved": return (isApproved: true, canChangeApproval: true);
                case "NotApproved": return (isApproved: false, canChangeApproval: true);
                case "LockedForApproval": return (isApproved: false, canChangeApproval: false);
                case "LockedForUnapproval": return (isApproved: true, canChangeApproval: false);
                default: break;
            }

            throw new ServiceException("Unrecognized approval availability: " + availability);
        }

        /// <summary>
        /// Converts the server's result string to the matching enum member by exact, case-sensitive
        /// name. An unrecognized string throws ServiceException instead of falling back to
        /// GeneralFailure.
        /// </summary>
        public static ChangeApprovalResult ParseChangeApprovalResult(string result)
        {
            Assert.IsNotNull(result);

            switch (result)
            {
                case "Success": return ChangeApprovalResult.Success;
                case "GeneralFailure": return ChangeApprovalResult.GeneralFailure;
                case "InvalidPayPeriodOffset": return ChangeApprovalResult.InvalidPayPeriodOffset;
                case "InvalidApprovalType": return ChangeApprovalResult.InvalidApprovalType;
                case "AuthorizationFailure": return ChangeApprovalResult.AuthorizationFailure;
                case "InvalidApprover": return ChangeApprovalResult.InvalidApprover;
                case "InvalidPayPeriodState": return ChangeApprovalResult.InvalidPayPeriodState;
                case "InvalidApprovalState": return ChangeApprovalResult.InvalidApprovalState;
            }

            throw new ServiceException("Unrecognized approval result: " + result);
        }

        /// <summary>
        /// Each problem flag is a distinct power of two, so several can be combined in one integer.
        /// None is zero, so the bitwise test in FromBits never selects it.
        /// </summary>
        private enum BitDefinition
        {
            None = 0,
            MissingStartTime = 1,
            MissingStopTime = 2,
            MissingLocation = 4,
            MissingCostCode = 8,
            OverlappingTime = 16,
        }

        /// <summary>
        /// Approval flags come from the same availability parser that ChangeApproval uses, so an
        /// unknown availability string throws here too. The response's employee and
        /// currentPayPeriod are dereferenced without a null check.
        /// </summary>
        public static PayPeriodSummary FromSummaryResponseDto(TimeCardSummaryResponseDto response, ApprovalPayPeriod payPeriod)
        {
            Assert.IsNotNull(response);

            var (isApproved, canChangeApproval) = ParseApprovalAvailability(response.approvalAvailability);
            var problems = FromProblemDtoList(response.exceptions);

            return new PayPeriodSummary
            {
                Employee = new EmployeeV2
                {
                     Id = response.employee.id,
                     Number = response.employee.number,
                     FirstName = response.employee.firstName,
                     MiddleName = response.employee.middleName,
                     LastName = response.employee.lastName,
                     Suffix = response.employee.suffix
                },
                StartDate = response.currentPayPeriod.startDate,
                StopDate = response.currentPayPeriod.endDate,
                Reg = response.regular,
                OT1 = response.ot1,
                OT2 = response.ot2,
                IsApproved = isApproved,
                CanChangeApproval = canChangeApproval,
                Problems = problems
            };
        }

        /// <summary>
        /// A null list gives null rather than an empty list, so a summary's Problems can be null.
        /// Each problem's integer exceptionType is expanded into errors by FromBits.
        /// </summary>
        public static IList<TimeRecordProblem> FromProblemDtoList(IList<TimeRecordProblemDto> problemList)
        {
            if (problemList == null)
            {
                return null;
            }

            return problemList.Select(problem => new TimeRecordProblem
            {
                TimeRecordTime = problem.timeRecordTime,
                Errors = FromBits(problem.exceptionType)
            }).ToList();
        }

        /// <summary>
        /// Each known flag present adds one error, in ascending flag order, and is cleared from a
        /// working copy. Any bits left over add a single Unknown error. Example: 35 (32 + 2 + 1)
        /// gives MissingStartTime, MissingStopTime, Unknown. Zero gives an empty list.
        /// </summary>
        public static IList<TimeRecordError> FromBits(int bits)
        {
            // Known flags are cleared from this working copy while the original bits stay
            // untouched for the tests, so whatever remains at the end is the set of unrecognized
            // bits.
            var value = bits;
            var result = new List<TimeRecordError>();

            // Enum.GetValues returns the members sorted by value, which gives the ascending error
            // order described above.
            foreach (BitDefinition def in Enum.GetValues(typeof(BitDefinition)))
            {
                if ((bits & (int) def) != 0)
                {
                    value &= ~(int) def;
                    switch (def)
                    {
                        case BitDefinition.None: break;
                        case BitDefinition.MissingStartTime: result.Add(TimeRecordError.MissingStartTime); break;
                        case BitDefinition.MissingStopTime: result.Add(TimeRecordError.MissingStopTime); break;
                        case BitDefinition.MissingLocation: result.Add(TimeRecordError.MissingLocation); break;
                        case BitDefinition.MissingCostCode: result.Add(TimeRecordError.MissingCostCode); break;
                        case BitDefinition.OverlappingTime: result.Add(TimeRecordError.OverlappingTime); break;
                    }
                }
            }
            
            // Only one Unknown error is added, however many unrecognized bits remain. For example,
            // 96 (64 + 32) yields OverlappingTime plus a single Unknown.
            if (value != 0)
            {
                result.Add(TimeRecordError.Unknown);
            }

            return result;
        }
    }
}
