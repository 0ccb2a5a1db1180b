/*
 * Declares an attribute that can be placed on classes, constructors, enums, events, fields,
 * interfaces, methods, parameters, properties and structs, carrying two settable flags and no
 * behaviour of its own.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace Fabric.Android.RefitInternalGenerated
{

#pragma warning disable
    /// <summary>
    /// The class has no constructor or methods, so only its two public fields carry data.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [AttributeUsage(
        AttributeTargets.Class
        | AttributeTargets.Constructor
        | AttributeTargets.Enum
        | AttributeTargets.Event
        | AttributeTargets.Field
        | AttributeTargets.Interface
        | AttributeTargets.Method
        | AttributeTargets.Parameter
        | AttributeTargets.Property
        | AttributeTargets.Struct
    )]
    internal sealed class PreserveAttribute : Attribute
    {
        public bool AllMembers;
        public bool Conditional;
    }
#pragma warning restore
}
