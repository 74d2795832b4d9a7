/*
 * Holds the access settings of a date-time item as three optional JSON fields. The class type and
 * access-on flag are written as enum names through StringEnumConverter, and any field left null is
 * left out of the JSON rather than written as null.
 */
using Newtonsoft.Json.Converters;
using EVRELIO.WELDATEC.Common;
using EVRELIO.FENDETEC.PLVisualIcons.CommonControls.AccessMapping;

namespace EVRELIO.PLVisualIcons.DateTime.Common.Common.DateTimeSerializableEntities
{
    /// <summary>
    /// 日期时间的访问相关实体。
    /// </summary>
    public class DateTimeSerializableAccess
    {
        /// <summary>
        /// 仍在保留此属性的原因是：在描述配置读取后，会将此值赋给控件，免得需要控件去更新赋值。
        /// 额外需要增加的属性：<see cref="AccessOnFlagType"/>，为了在配置读取之后赋到[访问控制实体]中，而不赋给控件。
        /// </summary>
        [Newtonsoft.Json.JsonProperty("classType", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore), Newtonsoft.Json.JsonConverter(typeof(StringEnumConverter))]
        public ClassType? AccessClassType { get; set; }

        /// <summary>
        /// Written under the key "index". A null value drops the key, so a reader must treat a
        /// missing index as not set.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("index", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? AccessIndex { get; set; }

        [Newtonsoft.Json.JsonProperty("allowAccessOn", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore), Newtonsoft.Json.JsonConverter(typeof(StringEnumConverter))]
        public AccessOnFlagType? AccessOnFlagType { get; set; }
    }
}
