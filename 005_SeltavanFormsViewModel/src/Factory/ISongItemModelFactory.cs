/*
 * Contract for turning a song entity into a bindable list item.
 */
using Seltavan.Business;
using Seltavan.Forms.ViewModel.ItemModel;

namespace Seltavan.Forms.ViewModel.Factory
{
    public interface ISongItemModelFactory
    {
        SongItemModel CreateItem(SongEntity song);
    }
}
