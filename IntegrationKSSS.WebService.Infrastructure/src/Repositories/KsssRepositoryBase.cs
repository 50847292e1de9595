namespace IntegrationKSSS.WebService.Infrastructure.Repositories;

public abstract class KsssRepositoryBase
{
    /// <summary>
    /// Prefix of an info card key, such as "ic" in "ic101", stripped to leave the card's number.
    /// </summary>
    protected static readonly char[] StartString = "ic".ToCharArray();

    /// <summary>
    /// A number for a name that stays the same in every process and run (FNV-1a), unlike
    /// string.GetHashCode.
    /// </summary>
    protected static int GetHashCode(string value)
    {
        unchecked
        {
            var hash = (int)2166136261;
            foreach (var character in value)
            {
                hash = (hash ^ character) * 16777619;
            }
            return hash;
        }
    }
}
