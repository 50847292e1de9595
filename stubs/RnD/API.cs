// Stand-in for the LorriVio host's API (RnD.API): the host program is not rebuilt. It keeps the
// specifications that a host hands in in memory, and the connection to the host's database.
using RnD.Model;
using RnD.Model.EF;
using System.Collections.Generic;
using System.Linq;

namespace RnD.API
{
    public interface IAPI
    {
        SpecificationAPI Specification { get; }

        RnDConnection DatabaseContext { get; }
    }

    public class API : IAPI
    {
        public API(RnDConnection aDatabaseContext)
        {
            DatabaseContext = aDatabaseContext;
        }

        public SpecificationAPI Specification { get; } = new SpecificationAPI();

        public RnDConnection DatabaseContext { get; }
    }

    public class SpecificationAPI
    {
        public List<ISpecification> Specifications { get; } = new List<ISpecification>();

        public ISpecification GetSpecification(decimal aID, decimal aVersion)
        {
            return Specifications.FirstOrDefault(s => s.ID == aID && s.Version == aVersion);
        }
    }
}
