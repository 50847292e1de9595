/*
 * One RNDT_SP_II row keyed by its parent's four columns plus II and IINODE. The repository gives
 * II and IINODE the same computed value and leaves IE_VERSION null.
 */
namespace IntegrationKSSS.WebService.Infrastructure.Models
{
    public class RndtSpIi
    {        
        public decimal SP { get; set; }
        
        public decimal SP_VERSION { get; set; }
        
        public decimal IC { get; set; }
        
        public decimal ICNODE { get; set; }
        
        public decimal II { get; set; }
        
        public string? II_SHORT_DESC { get; set; }
        
        public decimal IINODE { get; set; }
        
        public decimal? IE_VERSION { get; set; }
        
        public string? IIVALUE { get; set; }
        
        public decimal? SS { get; set; }        
    }
}
