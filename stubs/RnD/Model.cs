// Stand-in for the LorriVio host's object model (the host program is not rebuilt): the interfaces
// that the plug-ins read, and the plain classes by which a host hands a specification in.
using System.Collections.Generic;

namespace RnD.Model
{
    public interface ICustomizationObject
    {
    }

    public interface ISpecification : ICustomizationObject
    {
        decimal ID { get; }

        decimal Version { get; }

        IEnumerable<IInfoCard> InfoCards { get; }
    }

    public interface IInfoCard
    {
        string ShortDescription { get; }

        IEnumerable<IInfoField> InfoFields { get; }
    }

    public interface IInfoField
    {
        decimal ID { get; }

        string ShortDescription { get; }

        string InfoFieldValue { get; set; }
    }

    public class Specification : ISpecification
    {
        public decimal ID { get; set; }

        public decimal Version { get; set; }

        public IEnumerable<IInfoCard> InfoCards { get; set; } = new List<IInfoCard>();
    }

    public class InfoCard : IInfoCard
    {
        public string ShortDescription { get; set; }

        public IEnumerable<IInfoField> InfoFields { get; set; } = new List<IInfoField>();
    }

    public class InfoField : IInfoField
    {
        public decimal ID { get; set; }

        public string ShortDescription { get; set; }

        public string InfoFieldValue { get; set; }
    }
}
