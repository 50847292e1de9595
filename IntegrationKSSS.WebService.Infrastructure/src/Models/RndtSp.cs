/*
 * One RNDT_SP row keyed by SP and SP_VERSION; ALLOW_MODIFY and ACTIVE are single characters that
 * the repository sets to '1'.
 */
namespace IntegrationKSSS.WebService.Infrastructure.Models
{
    public class RndtSp
    {        
        public decimal SP { get; set; }
        
        public decimal SP_VERSION { get; set; }
        
        public string DESCRIPTION { get; set; }

        public decimal? SS { get; set; }

        public char? ALLOW_MODIFY { get; set; }

        public char? ACTIVE { get; set; }

        public string LAST_COMMENT { get; set; }
    }
}
