/*
 * Holds a cost code's fields as get/set properties with lowercase names and has no behaviour.
 */
using System;

namespace Fabric.Services.Data.CostCode.Dto
{
public class CostCodeDto
{
	public bool isDefault { get; set; }
	public int color { get; set; }
	public bool isActive { get; set; }
	public bool excludeFromPolicyGroup { get; set; }
	public Guid id { get; set; }
	public string description { get; set; }
	public string type { get; set; }
	public string activityNumber { get; set; }
	public string notes { get; set; }
}
}
