/*
 * Holds the single text value shown by one example list row.
 */
namespace Fabric.ViewModels
{
    public class ExampleItem
    {
        public string Value { get; set; }
    }
}
