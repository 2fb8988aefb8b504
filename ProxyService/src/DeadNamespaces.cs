// A namespace that a `using` in CRMWebService/EntityExtensions.cs names but nothing in it is needed
// (a leftover of the code the file came from). Declared empty so the directive resolves.
namespace ModelQuerySystem
{
}
