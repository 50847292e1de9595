/*
 * Plain row classes for the four tables mapped in LorriVioDbContext. Property names match column
 * names, and numeric columns are decimal. Nullable types are used for columns that may hold null.
 * Key columns are non-nullable because they form each table's composite key.
 */
namespace IntegrationKSSS.WebService.Infrastructure.Models;

public class RndtIpIeAu
{
    public decimal IP { get; set; }

    public decimal VERSION { get; set; }

    public decimal IE { get; set; }

    public decimal SEQ { get; set; }

    public decimal AU { get; set; }

    public decimal AUSEQ { get; set; }

    public string VALUE { get; set; }
}

public class RndtSp
{
    public decimal SP { get; set; }

    public decimal SP_VERSION { get; set; }

    public string DESCRIPTION { get; set; }

    public decimal? SS { get; set; }

    /// <summary>
    /// Single-character flag columns; null means no value is stored.
    /// </summary>
    public char? ALLOW_MODIFY { get; set; }

    public char? ACTIVE { get; set; }

    public string LAST_COMMENT { get; set; }
}

public class RndtSpIc
{
    public decimal SP { get; set; }

    public decimal SP_VERSION { get; set; }

    public decimal IC { get; set; }

    public string IC_SHORT_DESC { get; set; }

    /// <summary>
    /// ICNODE is part of the key even though it is declared after IC_SHORT_DESC. The key comes from
    /// the context configuration, not from property order.
    /// </summary>
    public decimal ICNODE { get; set; }

    public decimal? IP_VERSION { get; set; }

    public decimal? SS { get; set; }
}

public class RndtSpIi
{
    public decimal SP { get; set; }

    public decimal SP_VERSION { get; set; }

    public decimal IC { get; set; }

    public decimal ICNODE { get; set; }

    public decimal II { get; set; }

    public string II_SHORT_DESC { get; set; }

    public decimal IINODE { get; set; }
    
    public decimal? IE_VERSION { get; set; }

    public string IIVALUE { get; set; }
    
    public decimal? SS { get; set; }
}
