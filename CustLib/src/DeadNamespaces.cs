// Namespaces that `using` lines of this part name but nothing in them is needed (leftovers of
// the code the files came from): declared empty so the directives resolve.
namespace CRMIFS.ErrorHandle
{
}

namespace CRMIFS.ModelLayer
{
}

namespace ModelLayer.ExtJS
{
}
