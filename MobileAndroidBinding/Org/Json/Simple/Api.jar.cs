/*
 * Exposes four Java interfaces from the org.json.simple library to .NET. Two turn an object into
 * JSON text, either returned as a string or written to a java.io.Writer. The other two serve its
 * parser: one supplies the list and map containers the parser fills, and one receives start, end
 * and value callbacks as content is read. Each member's Register attribute ties it to its Java
 * name, JNI descriptor and a handler on an invoker type in the Mobile.Android.Binding assembly.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Java.Interop;
using Android.Support.V4.App;
using IList = System.Collections.IList;
using IDictionary = System.Collections.IDictionary;

namespace Org.Json.Simple
{
    /// <summary>
    /// Maps to org/json/simple/JSONAware; IJSONAwareInvoker wraps Java objects that implement it.
    /// </summary>
    [Register("org/json/simple/JSONAware", "", "Org.Json.Simple.IJSONAwareInvoker")]
    public interface IJSONAware : IJavaObject, IDisposable, IJavaPeerable
    {
        [Register("toJSONString", "()Ljava/lang/String;", "GetToJSONStringHandler:Org.Json.Simple.IJSONAwareInvoker, Mobile.Android.Binding")]
        string ToJSONString();
    }
}

namespace Org.Json.Simple
{
    [Register("org/json/simple/JSONStreamAware", "", "Org.Json.Simple.IJSONStreamAwareInvoker")]
    public interface IJSONStreamAware : IJavaObject, IDisposable, IJavaPeerable
    {
        /// <summary>
        /// Output goes to a Java.IO.Writer, the wrapper for java.io.Writer, not a .NET TextWriter.
        /// </summary>
        [Register("writeJSONString", "(Ljava/io/Writer;)V", "GetWriteJSONString_Ljava_io_Writer_Handler:Org.Json.Simple.IJSONStreamAwareInvoker, Mobile.Android.Binding")]
        void WriteJSONString(Java.IO.Writer writer);
    }
}

namespace Org.Json.Simple.Parser
{
    [Register("org/json/simple/parser/ContainerFactory", "", "Org.Json.Simple.Parser.IContainerFactoryInvoker")]
    public interface IContainerFactory : IJavaObject, IDisposable, IJavaPeerable
    {
        /// <summary>
        /// The registered Java name is creatArrayContainer, spelled exactly so; the Register string
        /// must match the Java name letter for letter. java.util.List comes back as the non-generic
        /// IList chosen by the alias above.
        /// </summary>
        [Register("creatArrayContainer", "()Ljava/util/List;", "GetCreatArrayContainerHandler:Org.Json.Simple.Parser.IContainerFactoryInvoker, Mobile.Android.Binding")]
        IList CreatArrayContainer();
        /// <summary>
        /// Returns java.util.Map, surfaced as the non-generic IDictionary from the alias.
        /// </summary>
        [Register("createObjectContainer", "()Ljava/util/Map;", "GetCreateObjectContainerHandler:Org.Json.Simple.Parser.IContainerFactoryInvoker, Mobile.Android.Binding")]
        IDictionary CreateObjectContainer();
    }
}

namespace Org.Json.Simple.Parser
{
    /// <summary>
    /// Maps to org/json/simple/parser/ContentHandler. Its Z-returning callbacks hand a boolean back
    /// to the json-simple parser, which uses it to decide whether to keep parsing.
    /// </summary>
    [Register("org/json/simple/parser/ContentHandler", "", "Org.Json.Simple.Parser.IContentHandlerInvoker")]
    public interface IContentHandler : IJavaObject, IDisposable, IJavaPeerable
    {
        [Register("endArray", "()Z", "GetEndArrayHandler:Org.Json.Simple.Parser.IContentHandlerInvoker, Mobile.Android.Binding")]
        bool EndArray();
        [Register("endJSON", "()V", "GetEndJSONHandler:Org.Json.Simple.Parser.IContentHandlerInvoker, Mobile.Android.Binding")]
        void EndJSON();
        [Register("endObject", "()Z", "GetEndObjectHandler:Org.Json.Simple.Parser.IContentHandlerInvoker, Mobile.Android.Binding")]
        bool EndObject();
        [Register("endObjectEntry", "()Z", "GetEndObjectEntryHandler:Org.Json.Simple.Parser.IContentHandlerInvoker, Mobile.Android.Binding")]
        bool EndObjectEntry();
        /// <summary>
        /// Each scalar value arrives as a Java.Lang.Object wrapping java.lang.Object, so its
        /// concrete Java type must be checked before use.
        /// </summary>
        [Register("primitive", "(Ljava/lang/Object;)Z", "GetPrimitive_Ljava_lang_Object_Handler:Org.Json.Simple.Parser.IContentHandlerInvoker, Mobile.Android.Binding")]
        bool Primitive(Java.Lang.Object value);
        [Register("startArray", "()Z", "GetStartArrayHandler:Org.Json.Simple.Parser.IContentHandlerInvoker, Mobile.Android.Binding")]
        bool StartArray();
        [Register("startJSON", "()V", "GetStartJSONHandler:Org.Json.Simple.Parser.IContentHandlerInvoker, Mobile.Android.Binding")]
        void StartJSON();
        [Register("startObject", "()Z", "GetStartObjectHandler:Org.Json.Simple.Parser.IContentHandlerInvoker, Mobile.Android.Binding")]
        bool StartObject();
        /// <summary>
        /// The entry's key arrives as a string before its value is reported.
        /// </summary>
        [Register("startObjectEntry", "(Ljava/lang/String;)Z", "GetStartObjectEntry_Ljava_lang_String_Handler:Org.Json.Simple.Parser.IContentHandlerInvoker, Mobile.Android.Binding")]
        bool StartObjectEntry(string key);
    }
}
