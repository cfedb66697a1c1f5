/*
 * Declares the item source contract: a synchronous filter by category and an asynchronous fetch of
 * every item.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TechnicalFriend.Models;

namespace TechnicalFriend.Services
{
    public interface IDataStore<T>
    {
        IEnumerable<T> GetItemAsync(string category);
        Task<IEnumerable<T>> GetItemsAsync(bool forceRefresh = false);
    }
}
