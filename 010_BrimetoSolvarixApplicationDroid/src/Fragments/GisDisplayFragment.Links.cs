/*
 * Wires the form's field elements to this fragment's handlers and runs the relationship-link
 * workflow: adding links to related GIS records, choosing among related tables, and removing
 * links. Adding a link goes from AddLink_Clicked to DisplayAddLink, which picks the related
 * definition, and then to DisplayAddLinkSelection, which opens either a new-record page or a
 * record selection page. When the form has unsaved changes, a confirm alert comes first. The
 * selection result comes back through MessagingCenter, and SelectedRelationshipColumnName carries
 * which relationship element to update between those calls. Removing a link goes from
 * DeleteElement_Clicked's choice alert to CleanUpFieldValue, which edits the element's "|" joined
 * value and may delete the linked record and its graphics.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Brimeto.Solvarix.Application.ViewModels.GisManager;
using Brimeto.Solvarix.Application.ViewModels.GisManager.Results;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Core.Utils.Enums;
using Brimeto.Solvarix.Storage.Core.Model.Gis;
using Brimeto.Solvarix.Storage.Core.Types;
using Element = Brimeto.OBVANEX.Elements.Element;
using StringElement = Brimeto.OBVANEX.Elements.StringElement;
using RelationshipElement = Brimeto.OBVANEX.Elements.RelationshipElement;
using MessagingCenter = Xamarin.Forms.MessagingCenter;
using MainThread = Xamarin.Essentials.MainThread;

namespace Brimeto.Solvarix.Application.Droid.Fragments
{
    public partial class GisDisplayFragment : SolvarixFragment
    {
        /// <summary>
        /// Attaches handlers to a field and, for group fields, to every child field recursively.
        /// Each field's element gets ValueChanged. After that, only the first matching type among
        /// image, barcode, signature, sketch and relationship gets its click handlers.
        /// </summary>
        private void HookEvents(Brimeto.OBVANEX.Dialog.Droid.Field pField)
        {
            pField.Element.ValueChanged += OnGisValueChanged;

            if (pField is Brimeto.OBVANEX.Dialog.Droid.GroupField groupField)
            {
                groupField.ChildFields.ForEach(HookEvents);
            }
            else
            {
                if (pField is Brimeto.OBVANEX.Dialog.Droid.ImageField imageField)
                {
                    ((Element)imageField.ImageElement).Clicked += OnImageClick;
                    imageField.ImageElement.ImageItemClick += OnImageIconClick;
                }
                else
                {
                    if (pField is Brimeto.OBVANEX.Dialog.Droid.BarcodeField barcodeField)
                    {
                        ((Element)barcodeField.BarCodeElement).Clicked += BarcodeElement_Clicked;
                        barcodeField.BarCodeElement.BarcodeItemClick += OnBarcodeClick;
                    }
                    else
                    {
                        if (pField is Brimeto.OBVANEX.Dialog.Droid.SignatureField)
                        {
                            pField.Element.Clicked += OnSignatureClick;
                        }
                        else
                        {
                            if (pField is Brimeto.OBVANEX.Dialog.Droid.SketchField)
                            {
                                pField.Element.Clicked += OnSketchClick;
                            }
                            else
                            {
                                // Any field that is none of the listed types returns here with
                                // only ValueChanged hooked.
                                if (!(pField is Brimeto.OBVANEX.Dialog.Droid.RelationshipField relationshipField))
                                    return;

                                ((Element)relationshipField.RelationshipElement).Clicked += RelationshipElement_Clicked;

                                relationshipField.RelationshipElement.DeleteClicked += DeleteElement_Clicked;

                                relationshipField.RelationshipElement.RelationClicked += OnRelationshipClick;

                                // Both add-new and add-link requests go to AddLink_Clicked, and
                                // the bool they pass later decides whether a new-record page or
                                // the record selection page opens.
                                relationshipField.RelationshipElement.AddNewClicked += AddLink_Clicked;

                                relationshipField.RelationshipElement.AddLinkClicked += AddLink_Clicked;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Starts the add-link flow for a relationship element. When the edit view model reports no
        /// changes, it goes straight to DisplayAddLink. Otherwise the user is asked through a
        /// choice alert, and the flow goes on only for the first choice. Senders that are not a
        /// RelationshipElement are ignored.
        /// </summary>
        private void AddLink_Clicked(object pSender, bool pAddToComplete)
        {
            string title;
            string subtitle;

            var relationshipElement = pSender as RelationshipElement;
            if (relationshipElement == null)
                return;

            var items = new List<string> { Resources.GetString(Resource.String.edit_changed_save_title), Resources.GetString(Resource.String.alert_cancel) };

            if (!gisEditViewModel.GisChanged)
            {
                DisplayAddLink(relationshipElement, pAddToComplete);
                return;
            }

            title = Resources.GetString(Resource.String.edit_changed_save_title);
            subtitle = Resources.GetString(Resource.String.edit_changed_save_message);
            Action<int> result = (int res) =>
            {
                switch (res)
                {
                    // The choice alert reports the first entry in items, the save title, as 1.
                    // Cancel (2) leaves the form as it is.
                    case 1:
                        // The next dialog is posted to the main thread from the alert callback
                        // rather than opened inline.
                        MainThread.BeginInvokeOnMainThread(() =>
                        {
                            DisplayAddLink(relationshipElement, pAddToComplete);
                        });

                        break;
                    case 2:
                        break;
                }
            };

            _navigationManager.ShowChoiceAlert(title, subtitle, items, result, "save");
        }

        /// <summary>
        /// Resolves which related GIS definitions the element can link to. The element's
        /// SourceIndex indexes the definition's element model list, and the store's definitions are
        /// filtered to those whose Name appears in that model's RelationsTo.
        /// </summary>
        private void DisplayAddLink(RelationshipElement pRelationshipElement, bool pAddToComplete)
        {
            GisDefinitionRelationshipElementModel relationship = gisDefinitionModel.DefinitionElementModelList[((Element)pRelationshipElement).SourceIndex] as GisDefinitionRelationshipElementModel;

            // The column name is stored before the null check so
            // OnGisRecordRelationshipSelectionResult can find this element again when the
            // selection page returns.
            SelectedRelationshipColumnName = ((Element)pRelationshipElement).ColumnName;

            if (relationship is null)
                return;

            List<GisDefinitionViewModel> gisDefinitionViewModelList =
                _solvarix.Store.GisDefinitionModelList
                    .Where(
                        gisDefinitionModel => relationship.RelationsTo.Contains(gisDefinitionModel.Name))
                    .Select(gisDefinitionModel => new GisDefinitionViewModel(gisDefinitionModel)).ToList();

            // If there is only one available definition then there is no need to pop up a menu
            if (pRelationshipElement.RelationsTo.Count > 1)
            {
                // The count comes from the element's own RelationsTo, while the list comes from
                // the definition model. With two names, the user picks one definition in a
                // selection dialog and the callback continues the flow.
                Action<GisDefinitionViewModel> result = (gisDefinitionViewModel) =>
                    DisplayAddLinkSelection(pRelationshipElement, gisDefinitionViewModel, pAddToComplete);

                _navigationManager.ShowSelectionDialog(DialogType.GisRelationshipTableSelection
                    , gisDefinitionViewModelList
                    , result
                    , String.Empty
                    , Resources.GetString(Resource.String.menu_add_new));

                return;
            }

            // With zero or one entry, FirstOrDefault passes the single definition or null, and a
            // null ends the flow in DisplayAddLinkSelection.
            DisplayAddLinkSelection(pRelationshipElement, gisDefinitionViewModelList.FirstOrDefault(), pAddToComplete);
        }

        private void DisplayAddLinkSelection(RelationshipElement pRelationshipElement, GisDefinitionViewModel pGisDefinitionModel, bool pAddToComplete)
        {
            if (pGisDefinitionModel == null)
                return;

            if (pAddToComplete)
            {
                // Add-to-complete opens a new record entry of the chosen definition, with -1 as
                // the record id and the element's source record id passed along. No result
                // subscription is made on this path.
                _navigationManager.ShowGisDisplayPage(GisEntryStatus.AddGis, -1, pGisDefinitionModel.Name, null, pRelationshipElement.SourceRecordId);

                return;
            }

            // The subscription is made before the page is shown, and
            // OnGisRecordRelationshipSelectionResult removes it on the first message it receives.
            MessagingCenter.Subscribe<GisRecordRelationshipSelectionViewModel, Brimeto.Solvarix.Application.ViewModels.GisManager.Results.GisRecordRelationshipSelectionResult>(this, "GisRecordRelationshipSelectionResult", OnGisRecordRelationshipSelectionResult);

            // The records already linked ("|" joined) start selected, so the accepted selection keeps them.
            string linked = ((StringElement)pRelationshipElement).StringValue;
            // A stored value "12|15" gives the page the list ["12","15"], and an empty value gives
            // null. The current record's SolvarixGuid and the element's source table name are
            // passed too.
            _navigationManager.ShowGisRecordSelectionPage(pGisDefinitionModel.Name, pRelationshipElement.RelationIndexName, (RelationshipType)pRelationshipElement.RelationshipType, string.IsNullOrEmpty(linked) ? null : linked.Split('|').ToList(), GisRecordModel.SolvarixGuid, pRelationshipElement.SourceTableName);
        }

        /// <summary>
        /// Handles the selection page's result once. It unsubscribes first, so even a null result
        /// or a missing column name ends the subscription.
        /// </summary>
        private void OnGisRecordRelationshipSelectionResult(GisRecordRelationshipSelectionViewModel pVm, Brimeto.Solvarix.Application.ViewModels.GisManager.Results.GisRecordRelationshipSelectionResult pResult)
        {
            MessagingCenter.Unsubscribe<GisRecordRelationshipSelectionViewModel, Brimeto.Solvarix.Application.ViewModels.GisManager.Results.GisRecordRelationshipSelectionResult>(this, "GisRecordRelationshipSelectionResult");

            if (pResult == null)
                return;

            // The element is then found in elementsForMainForm by the stored column name, and its
            // value becomes the selected keys joined with "|", so ["7","9"] becomes "7|9".
            if (string.IsNullOrEmpty(SelectedRelationshipColumnName))
                return;

            ((Element)(elementsForMainForm.FirstOrDefault(x => x is RelationshipElement && x.ColumnName == SelectedRelationshipColumnName) as RelationshipElement)).Value = string.Join("|", pResult.SolvarixSelectedIndexList);

            // GisRecordDeleted is set here but not cleared, so one deletion reported by any
            // selection keeps it true.
            if (pResult.DeletedGisRecord)
            {
                GisRecordDeleted = true;
            }

            // With the column name cleared, a later result that arrives without a new
            // DisplayAddLink call stops at the empty check above.
            SelectedRelationshipColumnName = null;
        }

        /// <summary>
        /// Asks how to remove one entry of a relationship element. pCustomColumnName carries the
        /// key of that entry, and CleanUpFieldValue matches it against the joined value.
        /// </summary>
        private void DeleteElement_Clicked(object pSender, string pCustomColumnName)
        {
            var element = pSender as RelationshipElement;
            if (element == null)
                return;

            List<string> items;

            if (element.IsQuery)
            {
                items = new List<string> { Resources.GetString(Resource.String.menu_remove), Resources.GetString(Resource.String.alert_cancel) };
            }
            else
            {
                // Non-query elements get three entries, and their order fixes which number the
                // callback receives for each.
                items = new List<string> { Resources.GetString(Resource.String.sketch_delete), Resources.GetString(Resource.String.alert_cancel), Resources.GetString(Resource.String.menu_remove) };
            }

            var title = Resources.GetString(Resource.String.gis_remove_prompt_title);
            var message = Resources.GetString(Resource.String.gis_remove_prompt_label);
            Action<int> result = (int res) =>
            {
                // The choice alert reports the entries of items as 1, 2, 3. 1 clears the link only,
                // 3 also removes the linked record, and 2 does nothing. Query elements offer just
                // two entries, so 3 cannot occur for them.
                switch (res)
                {
                    case 1:
                        CleanUpFieldValue(element, pCustomColumnName, false);
                        break;
                    case 2:
                        break;
                    case 3:
                        CleanUpFieldValue(element, pCustomColumnName, true);
                        break;
                }
            };

            _navigationManager.ShowChoiceAlert(title, message, items, result, null);
        }

        /// <summary>
        /// Removes one entry from the element's joined value. When pRemoveRecord is set, it first
        /// looks up the linked record, removes it from the store, and deletes its graphics.
        /// </summary>
        private void CleanUpFieldValue(RelationshipElement pRelationshipElement, string pCustomColumnName, bool pRemoveRecord)
        {
            if (pRemoveRecord)
            {
                GisRecordModel gisRecordModelToRemove;
                // The record is matched on the key of the entry chosen (pCustomColumnName), not on
                // the whole "|" joined value. When the relation key is the global id, the record is
                // matched on GlobalId. Otherwise it is matched, among the records of the related
                // tables, on the value in the relation's index column.
                if (string.Equals(pRelationshipElement.RelationIndexName, "SolvaRix_Guid", StringComparison.CurrentCultureIgnoreCase))
                {
                    // The comparison with the relation index name ignores case, so "solvarix_guid"
                    // also takes this branch.
                    gisRecordModelToRemove = _solvarix.Store.GisDataModelList.FirstOrDefault(gisRecordModel => gisRecordModel.SolvarixGuid == pCustomColumnName);
                }
                else
                {
                    // A record matches only if its table is in the element's RelationsTo and its
                    // value named after the relation index is a string value equal to the key. A
                    // non-string value gives null and does not match a non-null key.
                    gisRecordModelToRemove = _solvarix.Store.GisDataModelList.FirstOrDefault(gisRecordModel => pRelationshipElement.RelationsTo.Contains(gisRecordModel.TableName) && (gisRecordModel.GisRecordValueList.FirstOrDefault(value => value.Name == pRelationshipElement.RelationIndexName) as GisRecordValueStringModel)?.Value == pCustomColumnName);
                }

                // If no record matched, null is passed for both the table name and the record.
                _solvarix.GisMain.RemoveGisRecord(gisRecordModelToRemove?.TableName, gisRecordModelToRemove);

                // Graphics are deleted using the id list of the removed linked record.
                if (gisRecordModelToRemove?.SolvarixGraphicIdList != null && gisRecordModelToRemove.SolvarixGraphicIdList.Any())
                {
                    _solvarix.Store.REA_DeleteGraphics_Entry(gisRecordModelToRemove.SolvarixGraphicIdList);
                }
            }

            // The key is taken out of the value whether or not a record was found or removed.
            string stringValue = ((StringElement)pRelationshipElement).StringValue;
            // Every "|" separated entry equal to the custom column name is taken out of the stored
            // value, with its separator; the other entries stay whole.
            string newValue = string.Join("|", stringValue.Split('|').Where(entry => entry != pCustomColumnName));

            // For example, "4|8|4" with key "4" leaves "8", while "4" alone leaves an empty
            // string, which is stored as null rather than as an empty value.
            if (!string.IsNullOrEmpty(newValue))
            {
                ((Element)pRelationshipElement).Value = newValue;
            }
            else
            {
                ((Element)pRelationshipElement).Value = null;
            }
        }

        /// <summary>
        /// A plain click on a relationship element reuses the relation-click handler, with null as
        /// its second argument.
        /// </summary>
        private void RelationshipElement_Clicked(object pSender, EventArgs pArgs)
        {
            OnRelationshipClick(pSender, null);
        }
    }
}
