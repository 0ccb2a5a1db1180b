/*
 * Pairs a heading with a list of problem strings.
 */
using System.Collections.Generic;

namespace Fabric.ViewModels
{
    public class ApprovalProblemsItem
    {
        public string Heading { get; set; }
        public List<string> Problems { get; set; }
    }
}
