/*
 * Defines the comparison kinds a find filter can apply, and whether a field is used for searching,
 * ordering or both.
 */
using DataAccessLayer;
using FlexiCRMService;
using ModelLayer;
using SearchModeEntity = System.Collections.Generic.Dictionary<ModelLayer.ModelProperty, BaseLib.FindFilters.CmpMode>;

namespace BaseLib.FindFilters
{
    public enum CmpMode
    {
        EQUAL,
        LESS,
        MORE,
        LESS_OR_EQUAL,
        MORE_OR_EQUAL,
        /// <summary>
        /// STARTS_WITH is an alias carrying LIKE's value, so the two are indistinguishable at run
        /// time.
        /// </summary>
        LIKE, STARTS_WITH = LIKE,
        CONTAINS,
        WILDCARD,
        SMART_FULL_NAME,
        SMART_BRIEF_NAME
    }
    /// <summary>
    /// SearchAndOrder equals Search | Order (1 | 2 = 3), so each bit can be tested on its own.
    /// </summary>
    public enum FieldOpMode { Search = 0x1, Order = 0x2, SearchAndOrder = 0x3 }
}
