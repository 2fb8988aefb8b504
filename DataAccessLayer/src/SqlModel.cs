/*
 * Uses reflection over Model properties marked with BindAttribute to build SqlParameter objects
 * and to write values back into entities. GetSqlParameters turns each required bound property into
 * a parameter keyed by the property name, unwrapping NonSignable values. SetFieldsValueFromParams
 * reads InputOutput parameters from such a dictionary back into the entity, so both depend on the
 * same property-name keys. The primary-key helpers pick the first property whose BindAttribute has
 * IsPrimaryKey set.
 */
using System.Collections.Generic;
using ModelLayer;
using System.Reflection;
using Microsoft.Data.SqlClient;


namespace DataAccessLayer
{
    public static partial class SqlModel
    {
        /// <summary>
        /// Returns the last matching attribute found, inherited ones included, or null when none is
        /// present.
        /// </summary>
        private static T GetAttribute<T>(this PropertyInfo propertyInfo)
            where T : System.Attribute
        {
            T result = default;
            foreach (var item in propertyInfo.GetCustomAttributes(typeof(T), true))
            {
                result = item as T;
            }


            return result;
        }

        /// <summary>
        /// Property names are compared case-insensitively through ToLower. Null comes back both
        /// when no property matches and when the matching property lacks the attribute.
        /// </summary>
        public static T GetAttributeValue<T>(Model model, string FieldName) where T : System.Attribute
        {
            foreach (var field in model.GetType().GetProperties())
            {
                if (field.Name.ToLower() == FieldName.ToLower())
                {
                    return field.GetAttribute<T>();
                }
            }

            return null;
        }

        public static SqlParameter CreateSqlParameter(InstanceMember mi)
        {
            var fieldName = mi.Member.Name;

            var bindAttr = BindAttribute.GetBindAttribute(mi.Member);
            // The parameter name comes from the attribute's FieldName, unlike GetSqlParameters,
            // which uses the property name.
            SqlParameter result = new SqlParameter(bindAttr.FieldName, bindAttr.DbType);

            // Looks the property up again by exact name on the reflected type to read its current
            // value from the instance. If no property matches, Value is left unset.
            var fieldInfos = mi.Member.ReflectedType.GetProperties(BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
            for (int i = 0; i < fieldInfos.Length; i++)
            {
                if (fieldInfos[i].Name != fieldName)
                {
                    continue;
                }
                object data = fieldInfos[i].GetValue(mi.Instance);
                result.Value = data;
                break;
            }


            return result;
        }

        public static Dictionary<string, SqlParameter> GetSqlParameters<T>(T entity)
            where T : Model
        {
            Dictionary<string, SqlParameter> result = new Dictionary<string, SqlParameter>();
            PropertyInfo[] fieldInfos = typeof(T).GetProperties(BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);

            foreach (var field in fieldInfos)
            {
                BindAttribute fieldBindAttr = field.GetAttribute<BindAttribute>();
                // Unbound and optional properties are skipped, so they produce no parameter.
                if (fieldBindAttr == null || fieldBindAttr.IsOptional)
                {
                    continue;
                }

                var data = field.GetValue(entity);

                // For a generic NonSignable property, its Value property is read so that the
                // parameter carries the inner value rather than the wrapper object.
                if (field.PropertyType.FullName.StartsWith("ModelLayer.NonSignable`1["))
                {
                    data = field.PropertyType.GetProperty("Value").GetValue(data);
                }
                SqlParameter sqlParam = new SqlParameter(field.Name, fieldBindAttr.DbType);
                sqlParam.Value = data;
                sqlParam.Direction = fieldBindAttr.ParameterDirection;
                // Dictionary.Add throws ArgumentException if the same property name is added
                // twice.
                result.Add(field.Name, sqlParam);
            }


            return result;
        }

        public static PropertyInfo GetPrimaryKeyInfo<T>()
            where T : Model
        {
            // Properties are scanned in reflection order and the first primary-key property wins.
            // Null is returned when there is none.
            foreach (var field in typeof(T).GetProperties(BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance))
            {
                BindAttribute fieldBindAttr = field.GetAttribute<BindAttribute>();
                if (fieldBindAttr != null)
                {
                    if (fieldBindAttr.IsPrimaryKey)
                    {
                        return field;
                    }
                }
            }

            return null;
        }

        public static System.Data.SqlDbType GetSqlDbType(PropertyInfo field)
        {
            // Throws NullReferenceException if the property has no BindAttribute.
            return field.GetAttribute<BindAttribute>().DbType;
        }

        public static void SetPrimaryKey<T>(ref T entity, object value)
            where T : Model
        {
            // Uses the same first-match search as GetPrimaryKeyInfo. The value must be assignable
            // to the property's type, or SetValue throws.
            foreach (var field in typeof(T).GetProperties(BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance))
            {
                BindAttribute fieldBind = field.GetAttribute<BindAttribute>();
                if (fieldBind != null && fieldBind.IsPrimaryKey)
                {
                    field.SetValue(entity, value);
                    return;
                }
            }

            throw new System.Exception("The entity has not the primary key in BindAttribute");
        }

        public static void SetFieldsValueFromParams<T>(ref T entity, Dictionary<string, SqlParameter> sqlParams)
            where T : Model
        {
            foreach (var field in typeof(T).GetProperties(BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance))
            {
                var bindAttr = field.GetAttribute<BindAttribute>();
                // Only InputOutput properties are updated. The indexer throws KeyNotFoundException
                // if the dictionary has no entry for the property name.
                if (bindAttr != null && bindAttr.ParameterDirection == System.Data.ParameterDirection.InputOutput)
                {
                    // Values are looked up by the property name, so the dictionary must be
                    // keyed by that name.
                    object value = (sqlParams[field.Name] != null) ? sqlParams[field.Name].Value : null;
                    field.SetValue(entity, value);
                }
            }
        }
    }
}
