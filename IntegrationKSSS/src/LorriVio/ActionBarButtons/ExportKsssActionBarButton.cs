/*
 * Exports a specification to KSSS from an action bar button. Execute takes the first specification
 * among the selected objects, loads it through the API by ID and version, and passes it with the
 * database context to KsssService.ExportKsss. The service's result is returned unchanged. If no
 * specification is selected, the Russian error text and type from MessageList are returned
 * instead. The metadata shows the button for a single object and its list view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IntegrationKSSS.Models;
using IntegrationKSSS.Services;
using RnD.API;
using RnD.Attributes;
using RnD.Common.Enums;
using RnD.Common.Model.ActionBarButtons;
using RnD.CustomFunctionTypes;
using RnD.Model;
using ISpecification = RnD.Model.ISpecification;

namespace IntegrationKSSS.LorriVio.ActionBarButtons
{
    /// <summary>
    ///     Кнопка, передающая спецификацию в KSSS.
    /// </summary>
    [CustomFunction("IntegrationKSSSutomActionBar")]
    public class ExportKsssActionBarButton : AdvancedCustomFunction, ICustomActionBarButton
    {
        /// <inheritdoc />
        public ExportKsssActionBarButton(IAPI aAPI) : base(aAPI)
        {
        }

        /// <inheritdoc />
        public ActionBarButtonResult Execute(List<ICustomizationObject> aCustomisationObject)
        {
            // Only the first ISpecification counts, and the rest are ignored; an empty list also
            // yields the error result.
            if (aCustomisationObject.FirstOrDefault(c => c is ISpecification) is not ISpecification specification)
                return new ActionBarButtonResult
                {
                    Message = MessageList.ObjectNotSpecification.Rus,
                    MessageType = MessageList.ObjectNotSpecification.Type
                };

            // Loads the specification at the selected object's exact version, so the export uses
            // the API's copy of that version.
            var projectSpecification =
                API.Specification.GetSpecification(specification.ID, specification.Version);

            // Success or failure messages come from the service.
            return KsssService.ExportKsss(projectSpecification, DatabaseContext);
        }

        /// <inheritdoc />
        public ActionBarButtonMetadata GetActionBarButtonMetadata() =>
            new()
            {
                Description = "Передать ПК в КССС",
                Position = 0,
                IconClass = "icon-cmdJson24",
                DropdownIdentifier = "",
                IsVisibleWhen = new List<ActionBarButtonVisibility>
                    {ActionBarButtonVisibility.SingleObjectAndItsListView}
            };
    }
}
