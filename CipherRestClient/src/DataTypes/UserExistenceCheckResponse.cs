/*
 * Internal response that holds only whether the queried user exists.
 */
namespace CipherRestClient.DataTypes
{
    class UserExistenceCheckResponse
    {
        public bool UserExist { get; set; }
    }
}
