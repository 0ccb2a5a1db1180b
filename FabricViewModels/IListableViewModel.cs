namespace Fabric.ViewModels
{
    /**
     * \brief Simple interface representing a view model that has items displayed in a list. Allows for the displayed list to be bound.
     * 
     *  Recipe:
     * 
     * -# Have the view model implement this interface class (e.g., public class MyViewModel : IListableViewModel<ItemClass> { ... }
     * -# Have a ReactiveList member of type item class. E.g., private readonly ReactiveList<ItemClass> _itemList;
     * -# As part of the view model constructor, instantiate the local list (e.g., _itemList = new ReactiveList<ItemClass>();)
     * -# Public property/accessor, from this interface, is set to the local list (e.g., Items => _itemList;)
     */
    public interface IListableViewModel<T>
    {
        /**
         * \brief List accessor, to be set to a local ReactiveList.
         */
        ObservableList<T> Items { get; }
    }
}
