/*
 * Handles results that come back to the GIS display fragment from the image review, signature and
 * sketch screens, and reacts to taps on the image and barcode elements of the main form. Each
 * result path finds the matching element in elementsForMainForm and maps it to its on-screen field
 * through GetField. It then changes that element's item or closes the activity, and a handled
 * result sets GisDataChanged. A shared isConfigured flag makes the image and barcode handlers
 * ignore taps while it is set, and the image handlers set it before they start work. For GNSS
 * photo definitions, delete and replace results store the current graphic's node indices in
 * DeleteNodeIdList through GetNodeList.
 */
using Android.Content;
using Android.Dialog.Results;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Brimeto.Solvarix.Application.Droid.Activities;
using Brimeto.Solvarix.Application.Droid.Dialogs;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Storage;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Core.Utils.Enums;
using Brimeto.Solvarix.Core.Utils.Interfaces;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.IFolderProvider;
using Brimeto.OBVANEX.Dialog.Droid;
using Brimeto.OBVANEX.Elements;
using Dialog = Android.App.Dialog;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Diagnostics;

namespace Brimeto.Solvarix.Application.Droid.Fragments
{
    #pragma warning disable CS8629, CS8602
    public partial class GisDisplayFragment : SolvarixFragment
    {
        /// <summary>
        /// Only a result code of Ok is processed, and any other result leaves the form untouched.
        /// Inside the Ok branch, every exception is caught and passed to diagnostics, so a failed
        /// cast or a null field lookup does not reach the framework.
        /// </summary>
        public override void OnActivityResult(int requestCode, int resultCode, Intent data)
        {
            SignatureField signatureField;
            DrawViewResult drawviewResult;
            SketchField sketchField;
            DrawViewResult drawviewResult2;

            if (resultCode == (int)Android.App.Result.Ok)
            {
                try
                {
                    // The flag is set before the request code is inspected, so any Ok result marks
                    // the GIS data as changed, even one that matches none of the branches below.
                    GisDataChanged = true;
                    if (requestCode == Image_Review_Request)
                    {
                        ImageReviewResult result = ImageReviewResult.FromIntent(data);
                        bool isReplace = result.Replaced;
                        bool isDelete = result.Deleted;
                        // A definition counts as a GNSS photo when its ExtendedType contains
                        // gnss_photo. This decides between removing the whole graphic's nodes and
                        // editing only the image field.
                        bool isBrimetoInternal = HasExtendedType("gnss_photo");
                        var imageElement = elementsForMainForm.FirstOrDefault(e => e is ImageElement) as ImageElement;
                        var field = (ImageField)GetField(imageElement);
                        // Deleting a GNSS photo records every node index of the current graphic in
                        // DeleteNodeIdList and closes the activity. For other definitions, only
                        // the selected image is removed from the field.
                        if (isDelete)
                        {
                            if (isBrimetoInternal)
                            {
                                DeleteNodeIdList = GetNodeList();
                                Activity?.Finish();
                                return;
                            }
                            else
                            {
                                field.RemoveSelectedImage();
                                return;
                            }
                        }
                        else
                        if (isReplace)
                        {
                            // A plain replace opens the camera page for a node chosen by
                            // LastGISNodeId: either the last node of the graphic, or the last
                            // point of the code being recorded.
                            if (false == isBrimetoInternal)
                            {
                                int nodeIndex = LastGISNodeId(graphicId);
                                _navigationManager.ShowCameraPage(isBrimetoInternal, nodeIndex);
                                return;
                            }
                            // A GNSS photo replacement needs a running GNSS unit. Because the
                            // comparison is with false, a null unit gives null == false, which is
                            // false, so it does not block here.
                            if (_solvarix.GNSSUnit?.Running == false)
                            {
                                _navigationManager.ShowDialog(DialogType.GnssPhotoRequiresUnitRunning);
                                return;
                            }

                            // The current graphic's nodes are queued in DeleteNodeIdList before
                            // the camera page opens, and the camera page receives -1 as its node
                            // index.
                            DeleteNodeIdList = GetNodeList();

                            _navigationManager.ShowCameraPage(isBrimetoInternal, -1);
                            return;
                        }

                    }
                    // Signature results work like this: a cleared drawing sets the item to null,
                    // and a drawn one stores a new image item that points at the result's file
                    // name. If neither flag is set, the element keeps its previous item.
                    if (requestCode == Signature_Draw_Request)
                    {
                        var signatureElement = elementsForMainForm.FirstOrDefault(e => e is SignatureElement) as SignatureElement;
                        signatureField = (SignatureField)GetField(signatureElement);
                        drawviewResult = DrawViewResult.FromIntent(data);
                        if (drawviewResult.IsCleared)
                        {
                            signatureField.SignatureElement.Item = null;
                            return;
                        }
                        else
                        if (drawviewResult.IsDrawn)
                        {
                            signatureField.SignatureElement.Item = new ImageElementItem(drawviewResult.FileName);
                        }
                        return;
                    }
                    else
                    if (requestCode == 103)
                    {
                        // Sketch results follow the same cleared/drawn rule as signatures. There
                        // is no early return, so control goes on to the next request-code check.
                        var sketchElement = elementsForMainForm.FirstOrDefault(e => e is SketchElement) as SketchElement;
                        sketchField = (SketchField)GetField(sketchElement);
                        drawviewResult2 = DrawViewResult.FromIntent(data);
                        if (drawviewResult2.IsCleared)
                        {
                            sketchField.SketchElement.Item = null;
                        }
                        else
                        if (drawviewResult2.IsDrawn)
                        {
                            sketchField.SketchElement.Item = new ImageElementItem(drawviewResult2.FileName);
                        }
                    }
                    if (requestCode == GisDisplayFragment.Relationship_Request)
                    {
                        var eRelationshipElement = elementsForMainForm.FirstOrDefault(e => e is RelationshipElement) as RelationshipElement;
                        var relationshipField = (Brimeto.OBVANEX.Dialog.Droid.RelationshipField)GetField(eRelationshipElement);

                        _navigationManager.ShowToast("OnActivityResult for Relation needs implementation", ToastType.Error);
                    }
                }

                catch (Exception ex)
                {
                    _idiagnostics.CommonDiagnostics(ex, "GIS display dialog: OnActivityResult");
                }
            }
            else
            {

                return;
            }
        }
        /// <summary>
        /// get node id of current GPS or Rover point
        /// </summary>
        private int LastGISNodeId(int nodeId)
        {
            // While GIS is being added to an unfinished graphic, the node comes from the last
            // point of the current code, and -1 is returned when there is no current code or it
            // has no points. Otherwise the parameter indexes GraphicModelList and the last of that
            // graphic's node indices is returned; for indices [4, 9, 12] that is 12.
            if (gisEntryStatus == GisEntryStatus.AddGisToUnfinishedGraphic)
            {
                escode current = _solvarix.EscodeWorker.ESCODE_GetCurrentCode();

                escodepoint point =  current?.ThePointsList.LastOrDefault();
                if (point != null)
                {
                    return point.NodeIndex;
                }
                else
                {
                    return -1;
                }
            }
                

            return _solvarix.Store.GraphicModelList[nodeId].NodeIndices.Last();
        }

        /// <summary>
        /// Substring test on the definition's ExtendedType. A null or empty ExtendedType gives
        /// false, and a match anywhere in the text counts, so gnss_photo_x also matches gnss_photo.
        /// </summary>
        private bool HasExtendedType(string type)
        {
            if (!string.IsNullOrEmpty(gisDefinitionModel.ExtendedType))
            {
                return gisDefinitionModel.ExtendedType.Contains(type);
            }

            return false;
        }

        /// <summary>
        /// Reads an image path from the IMAGE_PATH entry of a bundle and adds or updates it on the
        /// form's first image field. A null bundle or an empty path changes nothing, including
        /// GisDataChanged.
        /// </summary>
        public void UpdateImageOfGISEditor(Bundle bundle)
        {
            ImageElement imageElement;

            if (bundle == null)
            {
                return;
            }


            string path = bundle.GetString("IMAGE_PATH");
            if (string.IsNullOrEmpty(path))
            {
                return;
            }
            GisDataChanged = true;
            ImageElementItem item = new ImageElementItem(path);
            imageElement = elementsForMainForm.FirstOrDefault(e => e is ImageElement) as ImageElement;
            ImageField field = (ImageField)GetField(imageElement);
            field.AddOrUpdateItem(item);
        }

        /// <summary>
        /// Wraps graphicId in a one-element sequence, looks up that graphic model and flattens its
        /// node indices. The result is the current graphic's node indices in stored order.
        /// </summary>
        public List<int> GetNodeList()
        {
            IEnumerable<int> nodeIdList = new List<int> { graphicId };
            var graphicModels = nodeIdList.Select(index => _solvarix.Store.GraphicModelList[index]).ToList();
            
            return graphicModels.SelectMany(x => x.NodeIndices).ToList();
        }

        /// <summary>
        /// Matches by reference against the form's fields. For a group field only its direct
        /// children are checked, and the group itself is never returned. Returns null for a null
        /// element or when nothing matches, and callers cast the result without checking.
        /// </summary>
        public Field GetField(Element element)
        {
            if (element == null)
            {
                return null;
            }

            foreach (Field field in dialogListFragment.Fields)
            {
                if (field is GroupField { ChildFields: var childFields })
                {
                    foreach (Field childField in childFields)
                    {
                        if (childField.Element == element)
                        {
                            return childField;
                        }
                    }

                    continue;
                }

                if (field.Element == element)
                {
                    return field;
                }
            }

            return null;
        }

        /// <summary>
        /// Event hook that only marks the GIS data as changed.
        /// </summary>
        private void OnGisValueChanged(object sender, EventArgs e)
        {
            GisDataChanged = true;
        }

        /// <summary>
        /// Shows a choice dialog for the barcode's first item with no, yes and delete options.
        /// Index 1 deletes the matching file from the project media folder and shows a toast, index
        /// 2 closes the hosting activity, and any other index does nothing. Items must hold at
        /// least one entry, because Items[0] is read to build the question.
        /// </summary>
        private void OnBarcodeClick(BarcodeElement element, int index)
        {
            if (isConfigured)
            {
                return;
            }

            GisDisplayFragment gisDisplayFragment = this;
            if (element != null)
            {
                List<string> strings = new List<string>
        {
          Resources.GetString(Resource.String.no),
          Resources.GetString(Resource.String.yes),
          Resources.GetString(Resource.String.content_action_delete)
        };
                string question = "GIS " + element.Caption + " <" + element.Items[0] + ">?";
                _navigationManager.ShowChoiceAlert(element.Caption, question, strings, delegate (int c0)
                {
                    if (c0 == 1)
                    {
                        var prjFolder = _folderProviderAndroid.GetProjectMediaFolder(_solvarix.ProjectName);
                        // Only the file-name part of the stored item is kept and joined with the
                        // current project's media folder. The delete therefore targets that
                        // folder, whatever directory the item path names.
                        System.IO.File.Delete(System.IO.Path.Combine(prjFolder, System.IO.Path.GetFileName(element.Items[0])));
                        gisDisplayFragment._navigationManager.ShowToast(Resources.GetString(Resource.String.trimput_photo_deleted), ToastType.Info);
                    }
                    else if (c0 == 2)
                    {
                        gisDisplayFragment.Activity?.Finish();
                    }
                }
                );
            }
        }

        /// <summary>
        /// isConfigured is set before TakePhoto, so this and the other guarded handlers ignore
        /// further taps until the flag is cleared.
        /// </summary>
        private void OnImageClick(object sender, EventArgs e)
        {
            if (!isConfigured)
            {
                isConfigured = true;
                TakePhoto((ImageElement)sender);
            }
        }

        /// <summary>
        /// Opens the image review screen for the tapped item, passing the caption, the item's file
        /// name and the project media folder. Its result comes back through OnActivityResult under
        /// Image_Review_Request. isConfigured stays set even when launching fails; in that case the
        /// error goes to diagnostics and a toast is shown.
        /// </summary>
        private void OnImageIconClick(ImageElement element, int index)
        {
            if (isConfigured)
            {
                return;
            }

            isConfigured = true;
            try
            {
                var name = element.ColumnName;
                var prjFolder = _folderProviderAndroid.GetProjectMediaFolder(_solvarix.ProjectName);
                Intent intent;
                intent = ImageReviewView.CreateIntent(Context, element.Caption, element.Items[index].FileName, prjFolder);
                StartActivityForResult(intent, Image_Review_Request);
            }
            catch (Exception ex)
            {
                _idiagnostics.CommonDiagnostics(ex, "GIS Display dialog, OnImageIconClick");
                _navigationManager.ShowToast(Resources.GetString(Resource.String.not_adding_photo), ToastType.Error);
            }
        }


        /// <summary>
        /// Ignored while isConfigured is set. Otherwise it asks whether to scan again and calls
        /// ScanBarcode on the same element when the dialog callback reports 2.
        /// </summary>
        private async void OnBarcodeScanAgain(BarcodeElement element)
        {
            if (isConfigured)
            {
                return;
            }

            _navigationManager.ShowChoiceAlert("", Resources.GetString(Resource.String.action_scan_again), new List<string>
        {
          Resources.GetString(Resource.String.no),
          Resources.GetString(Resource.String.yes)
        }, delegate (int c0)
        {
            if (c0 == 2)
            {
                ScanBarcode(element);
            }
        });
        }


        /// <summary>
        /// Loads the record by gisId when that is set, or else by graphicId when it is zero or
        /// more. With neither, GisRecordModel keeps its previous value. The title then follows the
        /// table name of whatever model is present.
        /// </summary>
        private void LoadGisRecordModel()
        {
            if (!string.IsNullOrEmpty(gisId))
            {
                GisRecordModel = _solvarix.GisMain.ReadGisRecordModelForGraphic(gisId, true, true);
            }
            else if (graphicId >= 0)
            {
                GisRecordModel = _solvarix.GisMain.ReadGisRecordModelForGraphic(graphicId, true, true);
            }
            if (GisRecordModel != null)
            {
                Title = GisRecordModel.TableName;
            }
        }
    }
}
