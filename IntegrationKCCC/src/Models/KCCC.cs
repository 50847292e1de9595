/*
 * Flat record that ExportKCCCActionBarButton serializes with Newtonsoft.Json, which writes each
 * public property under its own name, so these property names become the JSON keys.
 */
namespace IntegrationKCCC.Models
{
    public class KCCC
    {
        /// <summary>
        /// The int properties default to 0 and are always serialized; the string properties default
        /// to null and are dropped when unset under the exporter's NullValueHandling.Ignore.
        /// </summary>
        public int Ksss { get; set; }
        public string KSSS_ProductNameRus { get; set; }
        public string KSSS_ProductNameEng { get; set; }
        public string KSSS_SpecNameRus { get; set; }
        public string KSSS_SpecNameEng { get; set; }
        public string KSSS_ShortNameRu { get; set; }
        public string KSSS_ShortNameEn { get; set; }
        public int KSSS_Segment { get; set; }
        public int KSSS_ProductLine { get; set; }
        public string KSSS_GlobalCode { get; set; }
        public string KSSS_KKP { get; set; }
        public int KSSS_Volume { get; set; }
        public string KSSS_NormDoc { get; set; }
        public string KSSS_Numerator { get; set; }
        public string KSSS_Denominator { get; set; }
        public string KSSS_OKPD2 { get; set; }
        public int KSSS_Pack { get; set; }
        public int KSSS_ProductBrand { get; set; }
        public string KSSS_TNVED { get; set; }
        public string KSSS_DutyRate { get; set; }
        public string KSSS_CargoCode { get; set; }
        public string KSSS_Comments { get; set; }
    }
}
