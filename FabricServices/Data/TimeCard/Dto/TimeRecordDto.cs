/*
 * One time record as received, which ToTimeRecord later maps into the model TimeRecord.
 */
using System;
using Fabric.Services.Data.Shared.Dto;

namespace Fabric.Services.Data.TimeCard.Dto
{
    public class TimeRecordDto
    {
        /// <summary>
        /// The id is kept as text; ToTimeRecord turns a blank value into a null ObjectId instead of
        /// throwing.
        /// </summary>
        public string id { get; set; }
        public DateTime date { get; set; }
        public string locationName { get; set; }
        public string locationNumber { get; set; }
        public Guid locationId { get; set; }
        public string costCodeName { get; set; }
        public string costCodeNumber { get; set; }
        public Guid costCodeId { get; set; }
        /// <summary>
        /// The start and stop times and the ot1, ot2 and reg values are nullable and are copied
        /// across unchanged.
        /// </summary>
        public DateTime? startTime { get; set; }
        public DateTime? stopTime { get; set; }
        public double? ot1 { get; set; }
        public double? ot2 { get; set; }
        public double? reg { get; set; }
        public TimeRecordProblemDto exceptions { get; set; }
    }
}
