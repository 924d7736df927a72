/*
 * Handles taps on relationship, signature and sketch fields of a GIS record form, and detaches the
 * event handlers that fields carry. A relationship tap either opens one linked record for editing
 * or opens a record picker. When several definitions share the source table name, a template
 * dialog comes before the picker. Each relationship path subscribes to a MessagingCenter result
 * before it navigates, and OnGisRecordEditResult later unsubscribes and refreshes the affected
 * field. The isConfigured busy flag and SelectedRelationshipColumnName are state shared by these
 * handlers and are set before any page or drawing screen opens.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

using Android.Content;

using Brimeto.OBVANEX.Dialog.Droid;
using Brimeto.OBVANEX.Elements;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Core.Utils.Enums;
using Brimeto.Solvarix.Application.ViewModels.GisManager;
using Brimeto.Solvarix.Application.ViewModels.GisManager.Results;
using Brimeto.Solvarix.Storage.Core.Types;
using Brimeto.Solvarix.Storage.Core.Model.Gis;

using MessagingCenter = Xamarin.Forms.MessagingCenter;
using RelationshipElement = Brimeto.OBVANEX.Elements.RelationshipElement;

namespace Brimeto.Solvarix.Application.Droid.Fragments
{
    /// <summary>
    /// To display the attributes of a GIS Record.
    /// </summary>
    public partial class GisDisplayFragment : SolvarixFragment
    {
        #region relationships

        /// <summary>
        /// Handles a tap on a relationship field; relationId is non-empty when a specific linked
        /// record was tapped, and empty for the field itself.
        /// </summary>
        private void OnRelationshipClick(object sender, string relationId)
        {
            // Prevent user from triggering multiple clicks (this fragment and it's popup).
            if (isConfigured)
            {
                // isConfigured is the busy flag shared with the signature and sketch handlers. While it is
                // set, further taps are ignored.
                return;
            }
            isConfigured = true;
            RelationshipElement relationshipElement = sender as RelationshipElement;
            if (relationshipElement == null)
            {
                // This path leaves isConfigured set, so later relationship, signature and sketch taps are
                // ignored.
                return;
            }
            try
            {
                // SelectedRelationshipColumnName records which column the result handlers must update once a linked record is
                // edited or picked.
                SelectedRelationshipColumnName = ((Element)relationshipElement).ColumnName;
                // Stays empty when the field holds no value, so the picker opens with nothing
                // preselected.
                var selectedValues = new List<string>();
                if (!string.IsNullOrEmpty(((StringElement)relationshipElement).StringValue))
                {
                    // Stored links are joined with a pipe, so "a|b" gives two selected values and
                    // a value without a pipe gives one.
                    selectedValues = ((StringElement)relationshipElement).StringValue.Split("|").ToList();
                }
                // SourceIndex selects this field's definition. A definition of another kind gives
                // null and ends the handler early, with isConfigured still set.
                GisDefinitionRelationshipElementModel relationshipDefinition = gisDefinitionModel.DefinitionElementModelList[((Element)relationshipElement).SourceIndex] as GisDefinitionRelationshipElementModel;
                if (relationshipDefinition == null)
                {
                    return;
                }
                // A tapped link goes straight to that record's edit page, whatever the
                // relationship type.
                if (!string.IsNullOrEmpty(relationId))
                {
                    // The channel name carries the source record id, so each edit result is routed
                    // to the subscription for that record.
                    MessagingCenter.Subscribe<GisRecordEditViewModel, GisRecordEditResult>(this, "GisRecordEditResult_" + relationshipElement.SourceRecordId, OnGisRecordEditResult);
                    // Guids are lowered on both sides, so the match ignores case.
                    GisRecordModel relatedRecord = _solvarix.Store.GisDataModelList.FirstOrDefault(record => record.SolvarixGuid.ToLower() == relationId.ToLower());
                    _navigationManager.ShowGisDisplayPage(GisEntryStatus.EditGis, -1, null, relatedRecord.SolvarixGuid, relationshipElement.SourceRecordId);
                    isConfigured = false;
                    return;
                }
                // For one-to-one and one-to-many links, a single stored value can be opened
                // directly. With zero values or several, the code falls through to the picker.
                if ((RelationshipType)relationshipElement.RelationshipType == RelationshipType.OneToOne || (RelationshipType)relationshipElement.RelationshipType == RelationshipType.OneToMany)
                {
                    // It would be the same record if only one is selected.
                    if (selectedValues.Count == 1)
                    {
                        MessagingCenter.Subscribe<GisRecordEditViewModel, GisRecordEditResult>(this, "GisRecordEditResult_" + relationshipElement.SourceRecordId, OnGisRecordEditResult);
                        GisRecordModel relatedRecord;
                        // When the relation is keyed on the record guid, the whole stored string
                        // is the guid, because only one value exists here.
                        if (string.Equals(relationshipElement.RelationIndexName, "SolvaRix_Guid", StringComparison.CurrentCultureIgnoreCase))
                        {
                            relatedRecord = _solvarix.Store.GisDataModelList.FirstOrDefault(record => record.SolvarixGuid.ToLower() == ((StringElement)relationshipElement).StringValue.ToLower());
                        }
                        else
                        {
                            // Finds the position of the key column in this form's definition. That
                            // position is then used to index each record's value list, so value
                            // lists must follow the same order as the definition elements.
                            int indexPosition = gisDefinitionModel.DefinitionElementModelList.FindIndex(definitionElement => definitionElement.Name == relationshipElement.RelationIndexName);
                            relatedRecord = _solvarix.Store.GisDataModelList.FirstOrDefault(record =>
                            {
                                // Only string values are compared, ignoring case. Records whose
                                // value at that position is not a string or is null do not match.
                                return (record.GisRecordValueList[indexPosition] as GisRecordValueStringModel)?.Value?.ToLower() == selectedValues[0].ToLower();
                            });
                        }
                        _navigationManager.ShowGisDisplayPage(GisEntryStatus.EditGis, -1, null, relatedRecord.SolvarixGuid, relationshipElement.SourceRecordId);
                        isConfigured = false;
                        return;
                    }
                }
                
                // Candidate tables are the definitions whose name equals the field's source table
                // name.
                var definitions = _solvarix.Store.GisDefinitionModelList.Where(definition => definition.Name == relationshipElement.SourceTableName);
                List<GisDefinitionViewModel> definitionViewModels = definitions.Select(GisDefinitionViewModel.GetViewModel).ToList();
                // With one candidate or none, no dialog is shown. An empty list yields null below,
                // and ShowRelationshipRecordSelection then returns without opening anything.
                if (definitionViewModels.Count > 1)
                {
                    // isConfigured is cleared as soon as the dialog opens, and again after a choice is
                    // made. The picker therefore stays reachable whether or not a template is
                    // picked.
                    _navigationManager.ShowSelectionDialog(DialogType.GisRelationshipTableSelection, definitionViewModels, selectedDefinition =>
                    {
                        // Proceed with relationship selection.
                        ShowRelationshipRecordSelection(relationshipElement, selectedValues, selectedDefinition);
                        isConfigured = false;
                    }, "", Resources.GetString(Resource.String.select_template));
                    isConfigured = false;
                    return;
                }
                // Opens the picker for the single matching definition, or does nothing if no
                // definition matched.
                ShowRelationshipRecordSelection(relationshipElement, selectedValues, definitionViewModels.FirstOrDefault());
                isConfigured = false;
            }
            catch (Exception ex)
            {
                // Any failure in the steps above is logged and shown as a red toast. Execution
                // then reaches the reset below, so an exception does not leave taps blocked.
                _idiagnostics.CommonDiagnostics(ex, "GIS Display dialog, OnRelationshipClick");
                _solvarix.SendNotification(Resources.GetString(Resource.String.error_notification), ToastType.SolvarixRed);
            }

            isConfigured = false;
        }

        /// <summary>
        /// Opens the record picker for the chosen definition, passing the current selection and the
        /// relationship type so the picker can preselect values and respect the cardinality.
        /// </summary>
        private void ShowRelationshipRecordSelection(RelationshipElement relationshipElement, List<string> selectedValues, GisDefinitionViewModel definitionViewModel)
        {
            if (definitionViewModel == null)
            {
                return;
            }
            // Uses a fixed channel name, unlike edit results, which are keyed per source record.
            MessagingCenter.Subscribe<GisRecordRelationshipSelectionViewModel, GisRecordRelationshipSelectionResult>(this, "GisRecordRelationshipSelectionResult", OnGisRecordRelationshipSelectionResult);
            _navigationManager.ShowGisRecordSelectionPage(definitionViewModel.Name, relationshipElement.RelationIndexName, (RelationshipType)relationshipElement.RelationshipType, selectedValues, GisRecordModel.SolvarixGuid, relationshipElement.SourceTableName);
        }

        /// <summary>
        /// Runs when an edited linked record reports back. A null result is ignored and leaves the
        /// subscription and the selected column untouched.
        /// </summary>
        private void OnGisRecordEditResult(GisRecordEditViewModel viewModel, GisRecordEditResult result)
        {
            if (result == null)
            {
                return;
            }
            // Unsubscribes using the id carried in the result, so a repeat of the same result on
            // this channel is not handled again.
            MessagingCenter.Unsubscribe<GisRecordEditViewModel, GisRecordEditResult>(this, "GisRecordEditResult_" + result.SourceGisId);
            // Finds the relationship field that was tapped, using the column name saved by
            // OnRelationshipClick.
            var relationshipElement = this.elementsForMainForm.FirstOrDefault(element => element.ColumnName == SelectedRelationshipColumnName) as RelationshipElement;
            if (relationshipElement != null)
            {
                ((Element)relationshipElement).RaiseValueChanged();
            }
            // Cleared so a later result cannot update this column by mistake.
            SelectedRelationshipColumnName = null;
        }

        #endregion

        #region events
        
        /// <summary>
        /// Detaches this fragment's handlers from a field. ValueChanged is removed from every
        /// field, and then only the handlers for the field's own kind are removed.
        /// </summary>
        private void UnsubscribeFieldEvents(Field field)
        {
            field.Element.ValueChanged -= OnGisValueChanged;

            // Group.
            var groupField = field as GroupField;
            if (groupField != null)
            {
                // Groups recurse into their children. A group itself carries no click handlers, so
                // the method stops here.
                groupField.ChildFields.ForEach(UnsubscribeFieldEvents);
                return;
            }
            
            // Image:
            var imageField = field as ImageField;
            if (imageField != null)
            {
                imageField.ImageElement.Clicked -= OnImageClick;
                imageField.ImageElement.ImageItemClick -= OnImageIconClick;
                return;
            }

            // Barcode:
            var barcodeField = field as BarcodeField;
            if (barcodeField != null)
            {
                barcodeField.BarCodeElement.Clicked -= BarcodeElement_Clicked;
                barcodeField.BarCodeElement.BarcodeItemClick -= OnBarcodeClick;
                return;
            }

            // Signature:
            if (field is SignatureField)
            {
                field.Element.Clicked -= OnSignatureClick;
                return;
            }

            // Sketch:
            if (field is SketchField)
            {
                field.Element.Clicked -= OnSketchClick;
                return;
            }

            // Relationship:
            var relationshipField = field as RelationshipField;
            if (relationshipField == null)
            {
                return;
            }
            // Relationship fields carry five handlers, and both add-new and add-link map to
            // AddLink_Clicked.
            relationshipField.RelationshipElement.Clicked -= RelationshipElement_Clicked;
            relationshipField.RelationshipElement.RelationClicked -= OnRelationshipClick;
            relationshipField.RelationshipElement.AddNewClicked -= AddLink_Clicked;
            relationshipField.RelationshipElement.AddLinkClicked -= AddLink_Clicked;
            relationshipField.RelationshipElement.DeleteClicked -= DeleteElement_Clicked;
        }

        /// <summary>
        /// Opens the drawing screen for a signature, passing the current file path or null for a
        /// new drawing. isConfigured stays set here and is not cleared in this method.
        /// </summary>
        private void OnSignatureClick(object sender, EventArgs args)
        {
            if (isConfigured)
            {
                return;
            }
            isConfigured = true;
            var signatureElement = sender as Brimeto.OBVANEX.Elements.SignatureElement;
            if (signatureElement != null)
            {
                try
                {
                    // The column name is shared with the relationship handlers and marks which
                    // field the drawing result belongs to.
                    SelectedRelationshipColumnName = signatureElement.ColumnName;
                    string fileName = signatureElement.Item?.FileName;
                    if (fileName != null)
                    {
                        // Stored file names may be bare or already full paths. A bare "sig.png" is
                        // combined with the project media folder, while a path that already
                        // contains the folder is kept as is.
                        string mediaFolder = _folderProviderAndroid.GetProjectMediaFolder(this._solvarix.ProjectName);
                        if (!fileName.Contains(mediaFolder))
                        {
                            fileName = Path.Combine(mediaFolder, fileName);
                        }
                    }
                    Intent drawIntent = Brimeto.OBVANEX.Dialog.Droid.DrawActivity.CreateIntent(fileName);
                    // The result comes back to this fragment under Signature_Draw_Request, and SelectedRelationshipColumnName
                    // identifies the column for it.
                    this.StartActivityForResult(drawIntent, GisDisplayFragment.Signature_Draw_Request);
                }
                catch (Exception err)
                {
                    _idiagnostics.CommonDiagnostics(err, "GIS Display dialog, OnSignatureClick");
                    _solvarix.SendNotification(Resources.GetString(Resource.String.error_notification), ToastType.SolvarixRed);
                }
            }
        }

        /// <summary>
        /// Opens the sketch drawing screen with the current file path, or with null when the field
        /// has no file yet.
        /// </summary>
        private void OnSketchClick(object sender, EventArgs args)
        {
            if (isConfigured)
            {
                return;
            }
            isConfigured = true;
            var sketchElement = sender as Brimeto.OBVANEX.Elements.SketchElement;
            if (sketchElement != null)
            {
                try
                {
                    // Records the sketch's column so the result can be matched to this field.
                    SelectedRelationshipColumnName = sketchElement.ColumnName;
                    string fileName = sketchElement.Item?.FileName;
                    if (fileName != null)
                    {
                        string mediaFolder = _folderProviderAndroid.GetProjectMediaFolder(this._solvarix.ProjectName);
                        if (fileName.Contains(mediaFolder) == false)
                        {
                            fileName = Path.Combine(mediaFolder, fileName);
                        }
                    }
                    // Started through the hosting Activity, while the signature screen is started
                    // from this fragment with a request code.
                    Brimeto.OBVANEX.Dialog.Droid.Draw_SkActivity.LaunchWithResult(Activity, fileName);
                }
                catch (Exception err)
                {
                    // Errors are logged and reported as a red toast, and isConfigured is left as
                    // it was set above.
                    _idiagnostics.CommonDiagnostics(err, "GIS Display dialog, OnSketchClick");
                    _solvarix.SendNotification(Resources.GetString(Resource.String.error_notification), ToastType.SolvarixRed);
                }
            }
        }
        #endregion
    }
}
