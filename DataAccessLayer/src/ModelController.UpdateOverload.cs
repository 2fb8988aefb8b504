using ModelLayer;
using ModelSignProvider;
using System.Threading.Tasks;

namespace DataAccessLayer
{
    public sealed partial class ModelController
    {
        /// <summary>
        /// The two-signature update with no second entity: the alternate signature's ids still go to
        /// the procedure, but only the main entity's signature is verified.
        /// </summary>
        public Task<T> UpdateEntity<T>(string SessionId, EntitySign entitySign, EntitySign altEntitySign, T entity) where T : ModelEntity
        {
            return UpdateEntity(SessionId, entitySign, altEntitySign, entity, null);
        }
    }
}
