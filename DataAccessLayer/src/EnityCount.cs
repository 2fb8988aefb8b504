/*
 * Model row holding an entity type and its link count, both marked with Bind column attributes.
 */
using System.Data;
using System.Runtime.Serialization;
using ModelLayer;

namespace DataAccessLayer;

public class EnityCount: Model
{
  [Bind("EntityTypeId",SqlDbType.TinyInt,true)]
  [Type(true)]
  [DataMember]
  public EnityType EntityTypeId { get; set; }

  [Bind("LinkCount",SqlDbType.Int,true)]
  [Type(true)]
  [DataMember]
  public int LinkCount { get; set; }
}
