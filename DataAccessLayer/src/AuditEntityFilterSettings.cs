/*
 * Holds serializable filter settings for audit queries: a view filter with value equality over a
 * point in time and two include switches, and a separate filter that carries only an outdated
 * cutoff.
 */
using System;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using ModelLayer;

namespace DataAccessLayer;

[DataContract]
public class AuditEntityViewFilter : IEquatable<AuditEntityViewFilter>
{
  [DataMember] public DateTime? ActualOn { get; set; }

  [DataMember] public bool IncludeActual { get; set; } = true;

  [DataMember] public bool IncludeDeleted { get; set; } = false;

  public bool Equals(AuditEntityViewFilter other)
  {
    if (other is null)
    {
      return false;
    }

    return ReferenceEquals(this, other) || (Nullable.Equals(ActualOn,other.ActualOn)
                                            && IncludeDeleted == other.IncludeDeleted
                                            && IncludeActual == other.IncludeActual);
  }
  public override bool Equals(object obj)
  {
    if (obj == null)
    {
      return false;
    }

    // Requires the exact runtime type, so an instance of a derived class never equals an instance
    // of this class.
    return ReferenceEquals(this,obj) ||
           (obj.GetType() == typeof(AuditEntityViewFilter) && Equals((AuditEntityViewFilter)obj));
  }
  public override int GetHashCode()
  {
    // Mixes the three fields with multiply-by-397 and XOR, wrapping on overflow; a default filter
    // (ActualOn null, IncludeDeleted false, IncludeActual true) gives 0, then 0*397^0 = 0, then
    // 0*397^1 = 1.
    unchecked
    {
      var hashCode = ActualOn.GetHashCode();
      hashCode = (hashCode * 397) ^ IncludeDeleted.GetHashCode();
      hashCode = (hashCode * 397) ^ IncludeActual.GetHashCode();
      return hashCode;
    }
  }
}
[DataContract]
public class AuditEntityFilter
{
  [DataMember] public DateTime? Outdated { get; set; }
}
