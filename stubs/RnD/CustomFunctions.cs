// Stand-in for the LorriVio host's custom function types (the host program is not rebuilt): the
// attribute by which the host finds a plug-in's class, the base class that it creates with its API,
// and the action bar button contract with its metadata and result.
using RnD.API;
using RnD.Common.Enums;
using RnD.Model;
using RnD.Model.EF;
using System;
using System.Collections.Generic;

namespace RnD.Attributes
{
    [AttributeUsage(AttributeTargets.Class)]
    public class CustomFunctionAttribute : Attribute
    {
        public CustomFunctionAttribute(string aName)
        {
            Name = aName;
        }

        public string Name { get; }
    }
}

namespace RnD.Common.Enums
{
    public enum MessageType
    {
        Success,
        Done,
        Error
    }

    public enum ActionBarButtonVisibility
    {
        Details,
        SingleObjectAndItsListView
    }
}

namespace RnD.Common.Model.ActionBarButtons
{
    public class ActionBarButtonResult
    {
        public string Message { get; set; }

        public MessageType MessageType { get; set; }
    }

    public class ActionBarButtonMetadata
    {
        public string Description { get; set; }

        public int Position { get; set; }

        public string IconClass { get; set; }

        public string DropdownIdentifier { get; set; }

        public List<ActionBarButtonVisibility> IsVisibleWhen { get; set; }
    }
}

namespace RnD.CustomFunctionTypes
{
    using RnD.Common.Model.ActionBarButtons;

    public abstract class AdvancedCustomFunction
    {
        protected AdvancedCustomFunction(IAPI aAPI)
        {
            API = aAPI;
            DatabaseContext = aAPI.DatabaseContext;
        }

        public IAPI API { get; }

        public RnDConnection DatabaseContext { get; }
    }

    public interface ICustomActionBarButton
    {
        ActionBarButtonResult Execute(List<ICustomizationObject> aCustomisationObject);

        ActionBarButtonMetadata GetActionBarButtonMetadata();
    }
}
