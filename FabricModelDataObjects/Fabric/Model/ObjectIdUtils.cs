/*
 * Wraps LiteDB's ObjectId.NewObjectId, which Schedule calls to get a fresh document identifier.
 */
using LiteDB;

namespace Fabric.Model
{
    // ReSharper disable once InconsistentNaming
    public static class ObjectIdUtils
    {
        public static ObjectId NewObjectId()
        {
            return ObjectId.NewObjectId();
        }
    }
}
