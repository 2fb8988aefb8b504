/*
 * Declares an empty internal class; it adds no members or behaviour.
 */
using ModelLayer;
using ProxyService.Format;

namespace ProxyService.EntitiesExtensions
{
  class MaintenanceJobRegistryExtensions {

  }
}
