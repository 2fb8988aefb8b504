/*
 * Paging metadata from list responses, matched to camelCase JSON by the client's resolver.
 */
namespace CipherRestClient.DataTypes
{
    public class Page
    {
        public int Size { get; set; }
        public int TotalElements { get; set; }
        public int TotalPages { get; set; }
        public int Number { get; set; }
    }
}
