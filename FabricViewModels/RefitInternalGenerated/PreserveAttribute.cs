/*
 * Attribute that can mark classes, members, enums, delegates and structs. It defines no behavior,
 * carries only the AllMembers and Conditional flags, and is excluded from code coverage.
 */
using System;
using System.Diagnostics.CodeAnalysis;


namespace Fabric.ViewModels.RefitInternalGenerated
{
    [ExcludeFromCodeCoverage]
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Constructor | AttributeTargets.Delegate | AttributeTargets.Enum | AttributeTargets.Event | AttributeTargets.Field | AttributeTargets.Interface | AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Struct)]
    internal sealed class PreserveAttribute : Attribute
    {
        public bool AllMembers;
        public bool Conditional;
    }
}
