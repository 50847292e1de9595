/*
 * One RNDT_SP_IC row keyed by SP, SP_VERSION, IC and ICNODE; the repository fills IC and ICNODE
 * with the same computed value.
 */
namespace IntegrationKSSS.WebService.Infrastructure.Models
{
    public class RndtSpIc
    {        
        public decimal SP { get; set; }

        public decimal SP_VERSION { get; set; }

        public decimal IC { get; set; }

        public string IC_SHORT_DESC { get; set; }

        public decimal ICNODE { get; set; }

        public decimal? IP_VERSION { get; set; }

        public decimal? SS { get; set; }
    }
}
