/*
 * Generic helpers for model entities: WrapGetEntityById filters service replies by reading the
 * entity's own id property through reflection, and the Model helpers fetch an entity, or an entity
 * with its history, by EntityId and entity type.
 */
using System;
using ModelLayer;
using System.Threading.Tasks;
using FlexiCRMService;

namespace ProxyService.CRMWebService
{
  public static class ModelEntityExtensions
  {
    /// <summary>
    /// Возвращает запись из ответа вызова метода работы с сущностями
    /// как запись с валидным ID
    /// </summary>
    public static TEntity WrapGetEntityById<TEntity>(this Ref<TEntity> result) where TEntity : ModelEntity
    {
      var entity = result?.Value;
      if (entity == null) return default;
      var idStringName = entity.GetType().Name + "Id"; // Записи называются так как их названия классов (имя класса плюс "Id")
      // GetType gives the runtime class, so for an OfficialPerson this reads OfficialPersonId; a
      // missing property or an unset id yields null here.
      var idValue = entity.GetType().GetProperty(idStringName)?.GetValue(entity);
      // Only Int64, Int32 or Byte ids count as valid; any other outcome returns default, which is
      // null for these reference types.
      if (!((idValue is Int64) || (idValue is Int32) || (idValue is Byte))) return default;
      return entity;
    }
    
    public static async ValueTask<Model> GetEntityById(this Model entity)
    {
      // EntityId must have a value or .Value throws; the reply is not passed through
      // WrapGetEntityById.
      Ref<ModelEntity> result = await DataSetPager.Service.GetEntityById(new IFlexiCRMService.GetEntityRequest(entity.EntityId.Value, ModelEntity.GetEntityType(entity.GetType()))).ConfigureAwait(false);
      return (Model)(ModelEntity)result;
    }

    public static async ValueTask<(Model entity, HistoryEntry[] history)> GetEntityAndHistoryById(this Model entity)
    {
      var entityAndHistory = await DataSetPager.Service
        .GetEntityAndHistory(new IFlexiCRMService.GetEntityHistoryRequest(ModelEntity.GetEntityType(entity.GetType()), entity.EntityId.Value))
        .ConfigureAwait(false);
      return ((Model)entityAndHistory.ModelEntity, entityAndHistory.HistoryEntries);
    }

  }
}
