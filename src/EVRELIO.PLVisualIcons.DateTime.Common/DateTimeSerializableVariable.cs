/*
 * Defines the JSON shape of a date-time item's variable: a caption, plus a nested access object
 * under "access". The access object starts as an empty DateTimeSerializableAccess, so each of its
 * unset fields is left out when written.
 */
using EVRELIO.PLVisualIcons.DateTime.Common.Common.DateTimeSerializableEntities;
using EVRELIO.FENDETEC.FendeTecFramework.Entities.PL;

namespace EVRELIO.PLVisualIcons.DateTime.Common
{
    /// <summary>
    /// 数据库序列化实体，因为系统类中仅支持json序列化，而序列化的字段名需要重新定义。
    /// </summary>
    public class DateTimeSerializableVariable : SerializableVariableMappingBase
   {
        private string caption;
        private DateTimeSerializableAccess dateTimeSerializableAccess = new DateTimeSerializableAccess();

        [Newtonsoft.Json.JsonProperty("caption")]
		public string Caption
		{
			get
			{
				return caption;
			}
			set
			{
				caption = value;
			}
		}

        [Newtonsoft.Json.JsonProperty("access")]
        public DateTimeSerializableAccess DateTimeSerializableAccess
        {
            get
            {
                return dateTimeSerializableAccess;
            }
            set
            {
                dateTimeSerializableAccess = value;
            }
        }
	}
}
