/*
 * Plain title and subtitle pair for one collection detail row; both default to null.
 */
namespace Fabric.ViewModels
{
    public class CollectionDetailItem
    {
        public CollectionDetailItem(string title = null, string subtitle = null)
        {
            Title = title;
            Subtitle = subtitle;
        }

        public string Title { get; set; }
        public string Subtitle { get; set; }
    }
}
