namespace IntegrationKSSS.Models
{
    /// <summary>
    /// Plain data record for one product specification; every property round-trips through JSON
    /// under its own name, so renaming a property changes the file keys.
    /// </summary>
    public class Ksss
    {
        /// <summary>
        /// Value types such as this default to 0 and are still written when unset, unlike null
        /// strings.
        /// </summary>
        public int KSSS_KSSS { get; set; }
        public int SP { get; set; }

        /// <summary>
        /// Гостранслитерация
        /// </summary>
        public string KSSS_ProductNameRus { get; set; }
        /// <summary>
        /// Перевод на английском
        /// </summary>
        public string KSSS_ProductNameEng { get; set; }
        
        /// <summary>
        /// Гостранслитерация
        /// </summary>
        public string KSSS_SpecNameRus { get; set; }
        /// <summary>
        /// Перевод на английском
        /// </summary>
        public string KSSS_SpecNameEng { get; set; }
        /// <summary>
        /// Краткое наименование в РФ
        /// </summary>
        public string KSSS_ShortNameRu { get; set; }
        public string KSSS_ShortNameEn { get; set; }
        /// <summary>
        /// Сегмент для моделей приборов
        /// </summary>
        public int KSSS_Segment { get; set; }
        /// <summary>
        /// Линейка продуктов с точки зрения учета затрат в ПТС
        /// </summary>
        public int KSSS_ProductLine { get; set; }
        public string KSSS_GlobalCode { get; set; }
        public string KSSS_KKP { get; set; }
        /// <summary>
        /// Integer units only; fractional volumes cannot be held here.
        /// </summary>
        public int KSSS_Volume { get; set; }
        public string KSSS_NormDoc { get; set; }
        /// <summary>
        /// Numerator and denominator are kept as strings, so no arithmetic or zero check happens on
        /// them.
        /// </summary>
        public string KSSS_Numerator { get; set; }
        public string KSSS_Denominator { get; set; }
        public string KSSS_OKPD2 { get; set; }
        public int KSSS_Pack { get; set; }
        public int KSSS_ProductBrand { get; set; }
        public string KSSS_TNVED { get; set; }
        /// <summary>
        /// Масса в кг
        /// </summary>
        public string KSSS_NettoWeight { get; set; }
        /// <summary>
        /// Ставка ввоза
        /// </summary>
        public string KSSS_DutyRate { get; set; }
        public string KSSS_CargoCode { get; set; }
        public string KSSS_Comments { get; set; }
    }
}
