/*
 * Body for creating a user: everything in UpdateUserRequest plus the user name, password and
 * initial status.
 */
using CipherRestClient.DataTypes;
using Newtonsoft.Json.Linq;

namespace CipherRestClient.Requests
{
    public class CreateUserRequest : UpdateUserRequest
    {
        public string? UserName { get; set; }
        public string? Password { get; set; }

        public TripleStatusEnum Status { get; set; }        
    }
}
