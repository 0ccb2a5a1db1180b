/*
 * Describes a request run in observer style, delivering batches of results to onNext and failures
 * to onError.
 */
using System;
using System.Collections.Generic;

namespace Fabric.Services.Data
{
    public interface IRequest<TDataObject>
    {
        IDisposable Execute(Action<IEnumerable<TDataObject>> onNext, Action<Exception> onError, Action onCompleted);
    }
}
