/*
 * Declares Batch as a class with no fields, properties or methods.
 */
namespace Fabric.Model.DataObjects
{
    public class Batch
    {

    }
}
